/*
 * Renders a WebForms control whose output is a client-side script that creates a spell-check
 * instance and configures it from the control's properties. Almost all of the properties just
 * store values in private fields. SpellInterval clamps its input, and UserInterfaceLanguage passes
 * its value through SpellHelper.NormalizeLocale. The include step in initScripts can be reached
 * from both OnPreRender and Render but runs once per control instance. Render then builds the
 * startup script and writes a setting only when it differs from a hard-coded default, so those
 * defaults must match the field initializers.
 */
using System.ComponentModel;
namespace FenleZa
{
	public enum AddToDicType
	{
        User, Server, None
	}
    public enum ContentMenuClickType
    {
        RightClick, AnyClick
    }

    [
    Description("Adds As-You-Type spellchecing any or all textareas in your web page."),
    DefaultProperty("FieldsToSpellCheck")
    ]
    public class SpellAsYouTypeAutomator:System.Web.UI.WebControls.WebControl
    {
        /// <summary>
        /// Used twice: it is passed to SpellHelper.IncludeFenleZa, and in Render it adds a defer
        /// attribute to the inline startup script tag.
        /// </summary>
        public bool DeferScripts = false;

        bool m_BypassAuthentication = false;
        AddToDicType m_AddWordsToDictionary = AddToDicType.User;
        ContentMenuClickType m_ContentMenuClickType = ContentMenuClickType.RightClick;

        /// <summary>
        /// Set after the first successful include in initScripts; it stops the Render call from
        /// repeating the include already done in OnPreRender.
        /// </summary>
        bool m_binInit;
        /// <summary>
        /// Render compares against this exact string, so a different initializer would change which
        /// dictionary setting is emitted.
        /// </summary>
        string m_DictionaryLanguage = "English (International)";
        string m_UserInterfaceLanguage = "en";
        string m_CSSTheme = "classic";
        /// <summary>
        /// Render emits a Delay only when the value is not 888, so this initializer and that
        /// comparison have to stay equal.
        /// </summary>
        int m_SpellInterval = 888;
        bool m_StrictSpellCheck = true;
        bool m_CaseSensitive = true;
        bool m_SafeAjaxHandler = true;
        bool m_IgnoreAllCaps = true;
        bool m_IgnoreNumeric = true;
        bool m_CheckGrammar = true;
        /// <summary>
        /// Render emits HiddenButtons only when this is non-empty, and nothing shown here assigns
        /// it.
        /// </summary>
        string HiddenButtons = "";

        //these are user settable
        public string m_InstallationPath = "~/FenleZaInclude/";
        string m_Fields = "TEXTAREAS";

        public SpellAsYouTypeAutomator()
        {

        }

        [
        Category(" FenleZa"),
        Description("Bypasses windows authentication logins wherever possible by using iFrame web remoting instead of XMLHTTPRequests.")
        ,
        DefaultValue(false)
        ]
        public bool BypassAuthentication
        {
            get { return m_BypassAuthentication; }
            set
            {
                m_BypassAuthentication = value;
            }
        }


        [
        Category(" FenleZa")
        ,
        Editor(typeof(FenleZa.UITypeEditorClasses.LanguageControlTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
        ,
        DefaultValue("English (International)")
        ,
        Description("Go to www.spelldictionaries.example/downloads for free dictionaries. Use commas for multiple simultaneous languages. ")
        ]
        public string DictionaryLanguage
        {
            get { return m_DictionaryLanguage; }
            set
            {
               m_DictionaryLanguage=value;
            }
        }


        [
        Category(" FenleZa"),
        Description("Where to save words when a user uses the 'adds to the dictionary' feature.  'User' saves locally in the user's browser cache.  'Server' saves centrally on your server and affects all other users.  'None' disables the feature."),
        DefaultValue(AddToDicType.User)
        ]
        public AddToDicType AddWordsToDictionary
        {
            get { return m_AddWordsToDictionary; }
            set { m_AddWordsToDictionary = value; }
        }


        [DefaultValue(ContentMenuClickType.RightClick)
        ,Category(" FenleZa"),
        Description("Determines which mouse button will cause spelling suggestions to be displayed.")]
        public ContentMenuClickType MouseButton
        {
            get { return m_ContentMenuClickType; }
            set
            {
                m_ContentMenuClickType = value;
 
            }
        }


        [
        Category(" FenleZa Appearance"),
        Editor(typeof(FenleZa.UITypeEditorClasses.UILangControlTypeEditor), typeof(System.Drawing.Design.UITypeEditor))
        ,
        DefaultValue("en"),
        Description("The User Interface language for the spellchecker context menu. Over 50 translations which can be customized.")
        ]
        public string UserInterfaceLanguage
        {
            get { return m_UserInterfaceLanguage; }
            set
            {
                // The stored value is the normalized one, so Render's comparison with "en" sees
                // the result of NormalizeLocale and not the raw input.
                m_UserInterfaceLanguage= SpellHelper.NormalizeLocale(value);
            }
        }
        [
        Category(" FenleZa Appearance")
        ,
        DefaultValue("classic")
        ,
        Description("CSS file for the spellchecker context menu.  Refers to a folder in ~/FenleZaInclude/themes/ ")
        ]
        public string CSSTheme
        {
            get { return m_CSSTheme; }
            set
            {
               m_CSSTheme = value;
            }
        }

        [
        Category(" FenleZa"),
        DefaultValue(888),
        Description("Delay time in ms starting when user stops typing until As-You-Type spellchecking occurs.")
        ]
        public int SpellInterval
        {
            get { return m_SpellInterval; }
            set {
                // Only a lower bound applies: 150 is stored as 200, while 888 or 5000 are stored
                // unchanged.
                if(value<200) value=200;
                m_SpellInterval = value;
            }
        }

        [
        Category(" FenleZa"),
        Description("The user cannot ignore banned words  and enforced corrections located within: ~/FenleZaInclude/dictionaries/language-rules/")
        ,
        DefaultValue(true)
        ]
        public bool StrictSpellCheck
        {
            get { return m_StrictSpellCheck; }
            set
            {
                m_StrictSpellCheck = value;
            }
        }


        [
        Category(" FenleZa")
        ,
        DefaultValue(true)
        ,
        Description("iNCoRReCtLy CaSed WordS ArE CoRRectTed")
        ]
        public bool CaseSensitive
        {
            get { return m_CaseSensitive; }
            set
            {
                m_CaseSensitive = value;
            }
        }

        [
        Category(" FenleZa")
        ,
        Description("Turning off the SafeAjaxHandler will improve performance by referencing a raw ASHX web handler for spelling requests. This may not work on some locked-down IIS hosting environments.  ")
        ,
        DefaultValue(true)
        ]
        public bool SafeAjaxHandler
        {
            get { return m_SafeAjaxHandler; }
            set
            {
                m_SafeAjaxHandler = value;
            }
        }

        [
        Category(" FenleZa"),
        DefaultValue(true),
        Description("WORDS IN BLOCK CAPITALS ARE IGNORED")
        ]
        public bool IgnoreAllCaps
        {
            get { return m_IgnoreAllCaps; }
            set
            {
                m_IgnoreAllCaps = value;
            }
        }
        [
        Category(" FenleZa")
        ,
        DefaultValue(true)
        ,
        Description("Words containing numbers such as 55BS73J or High5 are ignored")
        ]
        public bool IgnoreNumeric
        {
            get { return m_IgnoreNumeric; }
            set
            {
                m_IgnoreNumeric = value;
            }
        }


        [
        Category(" FenleZa"),
        DefaultValue(true)
        ,
        Description("Basic structural grammar, repeated words and capitalized new sentences are corrected.")
        ]
        public bool CheckGrammar
        {
            get { return m_CheckGrammar; }
            set
            {
                m_CheckGrammar = value;
            }
        }

        [
        Category(" FenleZa"),
        DefaultValue("~/FenleZaInclude/"),
        Description("The path where you copied (installed) the FenleZa include directory into your website.  It is simplest set this as '~/FenleZa'."),
        Editor(typeof(DirectoryUrlEditor), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public string InstallationPath
        {
            get { return m_InstallationPath; }
            set
            {
                m_InstallationPath = value;
            }
        }
        /// <summary>
        /// Builds the same identifier that Render computes for the script variable; for a ClientID
        /// of "a.b" both give "FenleZa__a_b".
        /// </summary>
        public string JavaScriptId
        {  get { return "FenleZa__" + this.ClientID.Replace('.', '_'); } }

        [
        Category(" FenleZa")
        ,Description("ID or ClientID of the Control to spellcheck. Use commas for multiple.")
        ,
        Editor(typeof(FenleZa.UITypeEditorClasses.FieldsEditor), typeof(System.Drawing.Design.UITypeEditor))
        ,
        DefaultValue("ALL")
        ]
         public string FieldsToSpellCheck
        {
            get { return m_Fields; }
            set
            {
                  m_Fields = value;
            }
        }

        /// <summary>
        /// Each step here runs at most once per instance because of m_binInit. The helper calls run
        /// in a fixed order: the MVC check comes first, then the include using InstallationPath and
        /// DeferScripts.
        /// </summary>
        private  void initScripts()
        {
        if (m_binInit) return;
        SpellHelper.CheckMVCAutomator(this,this.Page);
        SpellHelper.IncludeFenleZa(InstallationPath, this.Page, DeferScripts);
        m_binInit = true;
        }


        protected override void OnPreRender(System.EventArgs e)
        {         
            // Doing the include here lets it happen before rendering starts; the call in Render
            // only covers the case where it has not run yet.
            initScripts();
            base.OnPreRender(e);
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // In the designer or when the control is disabled, only the base element is rendered,
            // and no script is built or registered.
            if (this.DesignMode || !Enabled)
            {
                base.Render(writer);
                return;
            }
            initScripts();
            // The dots in ClientID are replaced, so the result can be used as a JavaScript
            // variable name; declaring it with var puts each control's instance under its own
            // name.
            string Jsid = "FenleZa__" + this.ClientID.Replace('.', '_');
            string Jsdefer = DeferScripts ? "defer='defer'" : "";
            // The whole configuration sits inside try, and the matching catch at the end discards
            // any client-side error.
            string b = "<script type='text/javascript' " + Jsdefer + " >try{";
            b += "var  " + Jsid + "= new LiveSpellInstance();";
            b = b + Jsid + ".isNetSpell=true;";
            if (BypassAuthentication) b = b + Jsid + ".BypassAuthentication = true;";
            // SafeAjaxHandler picks the server model: true gives 'aspx' and false gives 'asp.net'.
            // One of the two is always written.
            if (SafeAjaxHandler) b = b + Jsid + ".ServerModel = 'aspx';";
            else b = b + Jsid + ".ServerModel = 'asp.net';";

            // Fields is always written, with no default comparison, so the client always receives
            // the configured list.
            b = b + Jsid + ".Fields = '" + m_Fields + "';";

            if(DictionaryLanguage != "English (International)") b = b+ Jsid + ".Language = '" + this.Page.Server.HtmlEncode(this.DictionaryLanguage) + "';";

            // RightClickOnly is written only when AnyClick is selected; the default RightClick
            // adds nothing to the script.
            if (MouseButton != ContentMenuClickType.RightClick) b += Jsid + ".RightClickOnly = false;";
            // The enum name is upper-cased, so Server becomes 'SERVER' and None becomes 'NONE'.
            // User, the default, is not emitted.
            if (AddWordsToDictionary != AddToDicType.User) b = b + Jsid + ".AddWordsToDictionary = '" + this.AddWordsToDictionary.ToString().ToUpper() + "';";
            if (HiddenButtons != "") b = b + Jsid + ".HiddenButtons = '" + this.Page.Server.HtmlEncode(HiddenButtons) + "';";
            if (UserInterfaceLanguage != "en") b = b + Jsid + ".UserInterfaceLanguage = '" + this.Page.Server.HtmlEncode(this.UserInterfaceLanguage) + "';";
            if (CSSTheme != "classic") b = b + Jsid + ".CSSTheme = '" + this.Page.Server.HtmlEncode(this.CSSTheme) + "';";
            // These lines run only when the option is off, so each one writes "false"; options
            // that are on add nothing to the script.
            if (!IgnoreAllCaps) b = b + Jsid + ".IgnoreAllCaps = " + (IgnoreAllCaps ? "true" : "false") + ";";
            if (!IgnoreNumeric) b = b + Jsid + ".IgnoreNumeric = " + (IgnoreNumeric ? "true" : "false") + ";";
            if (!CaseSensitive) b = b + Jsid + ".CaseSensitive = " + (CaseSensitive ? "true" : "false") + ";";
            if (!CheckGrammar) b = b + Jsid + ".CheckGrammar = " + (CheckGrammar ? "true" : "false") + ";";
            if (!StrictSpellCheck) b = b + Jsid + ".Strict = " + (StrictSpellCheck ? "true" : "false") + ";";
            // Sends the already-clamped interval, so any value written here is at least 200.
            if (SpellInterval != 888) b = b + Jsid + ".Delay = " + this.SpellInterval.ToString() + ";";

            // Activation must be the last call so it runs after every property above has been set
            // on the instance.
            b = b + Jsid + ".ActivateAsYouTypeOnLoad();";
            b = b + "}catch(e){}</script>";

            // The key includes ClientID, which gives each control on the page its own registration
            // key.
            SpellHelper.RegisterStartupScript(this,this.GetType(),"livespell_" + this.ClientID + "_init", b, this.Page);

            this.Controls.Add(new System.Web.UI.LiteralControl());

            // Children are rendered first, and then the base control's own markup.
            this.RenderChildren(writer);
            base.Render(writer);

        }

    }

}
