using System;
using System.Resources;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Security.Permissions;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;

namespace FenleZa
{
	/// <summary>
	/// A TextBox that always renders multi-line and, unless disabled, registers a startup script
	/// for as-you-type spell checking.
	/// </summary>
	[ToolboxData("<{0}:SpellTextBox runat=server></{0}:SpellTextBox>"),
	ToolboxBitmap(typeof(SpellTextBox), "Resources.Images.SpellTextBox.bmp"),
	DefaultProperty("DictionaryLanguage"),
	Designer(typeof(FenleZa.SpellTextBoxDesigner)),
	Description("MuliLine TextBox with As-You-Type spellchecking suggestions.")]
	public class SpellTextBox:TextBox
	{

		#region Instance Variables

		public bool DeferScripts = true;

		private bool m_BypassAuthentication = false;
		private AddToDicType m_AddWordsToDictionary = AddToDicType.None;
		private ContentMenuClickType m_ContentMenuClickType = ContentMenuClickType.RightClick;
		/// <summary>
		/// Makes sure the scripts are included only once, even though PreRender and Render both
		/// call initScripts.
		/// </summary>
		private bool m_binInit = false;
		bool m_EnableSpellChecking = true;
		string m_DictionaryLanguage = "English (International)";
		string m_UserInterfaceLanguage = "en";
		string m_CSSTheme = "classic";
		/// <summary>
		/// The 888 here must match the DefaultValue and the check in Render, which leaves out Delay
		/// at this value.
		/// </summary>
		int m_SpellInterval = 888;
		bool m_StrictSpellCheck = true;
		bool m_CaseSensitive = true;
		bool m_SafeAjaxHandler = true;
		bool m_IgnoreAllCaps = true;
		bool m_IgnoreNumeric = true;
		bool m_CheckGrammar = true;
		/// <summary>
		/// These are private fields, not properties; Fields is overwritten with ClientID on every
		/// render.
		/// </summary>
		string HiddenButtons = "";
		string Fields="";
		public string m_InstallationPath = "~/FenleZaInclude/";

		#endregion

		#region Constructor

		public SpellTextBox() {}

		#endregion

		#region Public Properties

		/// <summary>
		/// Allows the developer to disable spell checking.
		/// </summary>
		[Description("Allows the developer to disable spell-checking, turning the SpellTextBox into a regular TextBox.")]
		[Category(" FenleZa")]
		[DefaultValue(true)]		
		public bool EnableSpellChecking 
		{
			get
			{
				return m_EnableSpellChecking;
			}
			set
			{
				m_EnableSpellChecking = value;
			}
		}


		/// <summary>
		/// Bypasses windows authentication logins wherever possible by using iFrame web remoting instead of XMLHTTPRequests. 
		/// </summary>
		[Category(" FenleZa")]
		[DefaultValue(false)]
		[Description("Bypasses windows authentication logins wherever possible by using iFrame web remoting instead of XMLHTTPRequests.")]
		public bool BypassAuthentication 
		{
			get
			{
				return m_BypassAuthentication ;
			}
			set
			{
				m_BypassAuthentication  = value;
			}
		}		

	
		
		/// <summary>
		/// Makes this TextBox always multi-line so a developer doesnt have to set the TextMode
		/// </summary>
		public override TextBoxMode TextMode 
		{
			// Always reports MultiLine, and the setter ignores what it is given, so the spell
			// script condition in Render is met whenever checking is enabled.
			get
			{
				return TextBoxMode.MultiLine;
			}
			set
			{
				
			}
		}


		/// <summary>
		/// Language used for spell-checking.  
		/// </summary>
		[Editor(typeof(UITypeEditorClasses.LanguageControlTypeEditor), typeof(UITypeEditor)),
		Category(" FenleZa"),
		DefaultValue("English (International)"),
		Description("Go to www.webproofing.example/downloads for free dictionaries. Use commas for multiple simultaneous languages. ")]	
		public string DictionaryLanguage 
		{
			get
			{
				return m_DictionaryLanguage;
			}
			set
			{
				m_DictionaryLanguage = value;
			}
		}

		[DefaultValue(AddToDicType.None),
		Description("Where to save words when a user uses the 'adds to the dictionary' feature.  'User' saves locally in the user's browser cache.  'Server' saves centrally on your server and affects all other users.  'None' disables the feature."),
		Category(" FenleZa")]	
		public AddToDicType AddWordsToDictionary 
		{
			get
			{
				return m_AddWordsToDictionary;
			}
			set
			{
				m_AddWordsToDictionary = value;
			}
		}


		/// <summary>
		/// Menu content appears when a user uses a right click or left click so it doesnt need to be manually triggered.
		/// </summary>
		[Category(" FenleZa"),
		DefaultValue(ContentMenuClickType.RightClick),
		Description("Determines which mouse button will cause spelling suggestions to be displayed.")]
		public ContentMenuClickType MouseButton 
		{
			get
			{
				return m_ContentMenuClickType;
			}
			set
			{
				m_ContentMenuClickType = value ;
			}
		}
		
		/// <summary>
		/// Language used for user interface text.
		/// </summary>
		[Category(" FenleZa Appearance"),	
		DefaultValue("en"),
		Description("The User Interface language for the spellchecker context menu. Over 50 translations which can be customized."),
		Editor(typeof(UITypeEditorClasses.UILangControlTypeEditor), typeof(UITypeEditor))
		]
		public string UserInterfaceLanguage 
		{
			get
			{
				return m_UserInterfaceLanguage;
			}
			set
			{
				// Stored in normalized form, so the "en" comparison in Render sees the normalized
				// value.
				m_UserInterfaceLanguage = SpellHelper.NormalizeLocale(value);
			}
		}

		/// <summary>
		/// Color theme. 
		/// </summary>
		[DefaultValue("classic"),
		Description("CSS file for the spellchecker context menu.  Refers to a folder in ~/FenleZaInclude/themes/ "),	
		Category(" FenleZa Appearance")]	
		public string CSSTheme 
		{
			get
			{
				return m_CSSTheme;
			}
			set
			{
				m_CSSTheme = value;
			}
		}

			
		/// <summary>
		/// Delay in MS until As-You-Type spell check runs.
		/// This is measured in Milliseconds starting when the user stops typing.
		/// </summary>
		[Description("Delay time in ms starting when user stops typing until As-You-Type spellchecking occurs."),
		DefaultValue(888),
		Category(" FenleZa")]
		public int SpellInterval 
		{
			get
			{
				return m_SpellInterval;
			}
			set
			{
				// Values below 200 are raised to 200. For example, 50 is stored as 200, while 1000
				// stays 1000.
				if(value<200)
					value=200;
				m_SpellInterval = value;
			}
		}

		/// <summary>
		/// Forces the user to correct all spelling mistakes.
		/// The user cannot delay making the corrections until a later point.
		/// </summary>
		[Category(" FenleZa"),
		DefaultValue(true),
		Description("The user cannot ignore banned words  and enforced corrections located within: ~/FenleZaInclude/dictionaries/language-rules/")]	
		public bool StrictSpellCheck 
		{
			get
			{
				return m_StrictSpellCheck;
			}
			set
			{
				m_StrictSpellCheck = value;
			}
		}

		/// <summary>
		/// When enabled words must match the exact case of the words in the dictionary.
		/// </summary>
		[Category(" FenleZa"),
		DefaultValue(true),
		Description("iNCoRReCtLy CaSed WordS ArE CoRRectTed")]
		public bool CaseSensitive 
		{
			get
			{
				return m_CaseSensitive;
			}
			set
			{
				m_CaseSensitive = value;
			}
		}


		/// <summary>
		/// Remote spelling will be processed through safer http-handlers instead of a raw ASHX web handler.  
		/// Raw ASHX are faster but are often blocked in locked down enterprise environments.
		/// </summary>
		[Category(" FenleZa"),
		DefaultValue(true),
		Description("Turning off the SafeAjaxHandler will improve performance by referencing a raw ASHX web handler for spelling requests. This may not work on some locked-down IIS hosting environments.  ")]		
		public bool SafeAjaxHandler 
		{
			get
			{
				return m_SafeAjaxHandler;
			}
			set
			{
				m_SafeAjaxHandler = value;
			}
		}

		/// <summary>
		/// Words in ALLCAPS are ignored.  example: Words USING ALL CAPS are not checked.
		/// </summary>
		[Description("WORDS IN BLOCK CAPITALS ARE IGNORED"),
		Category(" FenleZa"),
		DefaultValue(true)]
		public bool IgnoreAllCaps
		{
			get
			{
				return m_IgnoreAllCaps;
			}
			set
			{
				m_IgnoreAllCaps = value;
			}
		}

		/// <summary>
		/// Words containing numbers are ignored.  example: Y2K56Q is not checked.
		/// </summary>
		[DefaultValue(true),
		Description("Words containing numbers such as 55BS73J or High5 are ignored"),
		Category(" FenleZa")]	
		public bool IgnoreNumeric
		{
			get
			{
				return m_IgnoreNumeric;
			}
			set
			{
				m_IgnoreNumeric = value;
			}
		}

		/// <summary>
		/// Grammar is checked using basic text pattern analysis.  
		/// </summary>
		[Description("Basic structural grammar, repeated words and capitalized new sentences are corrected."),
		DefaultValue(true),
		Category(" FenleZa")]	
		public bool CheckGrammar
		{
			get
			{
				return m_CheckGrammar;
			}
			set
			{
				m_CheckGrammar = value;
			}
		}


		/// <summary>
		/// Path relative to the website where FenleZa is installed.
		/// </summary>
		[Category(" FenleZa"),
		Editor(typeof(DirectoryUrlEditor), typeof(UITypeEditor)),
		DefaultValue("~/FenleZaInclude/"),
		Description("The path where you copied (installed) the FenleZa include directory into your website.  It is simplest set this as '~/FenleZa'.")]		
		public string InstallationPath 
		{
			get
			{
				return m_InstallationPath;
			}
			set
			{
				m_InstallationPath = value;
			}
		}
		#endregion


		#region Public Properties returned without a database call


		/// <summary> The JavaScriptId variable name used to spell check this TextBox 
		/// </summary>
		public string JavaScriptId
		{
			get
			{
				// ClientID may contain dots, which are not valid in JavaScript identifiers. For
				// example, "a.b" becomes "FenleZa__a_b".
				string id = this.ClientID;
				return ("FenleZa__" + id.Replace('.','_'));
			}
		}
		#endregion

		/// <summary> Registers the script references for this TextBox once.
		/// </summary>
		/// 
		private void initScripts()
		{
		
			// The guard makes repeated calls from PreRender and Render do nothing.
			if(m_binInit)
				return ;

			SpellHelper.CheckMVCBox(this,Page);

			SpellHelper.IncludeFenleZa(InstallationPath,this.Page,DeferScripts);

			m_binInit=true;
		}


		protected override void OnPreRender(EventArgs e)
		{
			// Hidden controls skip this step here, but Render can still include the scripts later.
			if(!this.DesignMode && Visible)
			{
				initScripts();
			}
			
			base.OnPreRender(e);

		}


		// TextBox's own collection refuses child controls; Render adds a literal to this one.
		protected override ControlCollection CreateControlCollection()
		{
			return new ControlCollection(this);
		}

		protected override void Render(HtmlTextWriter writer) 
		{
			if (DesignMode) 
			{
				// Sets the base mode directly so the designer shows a multi-line box even though
				// this class ignores the TextMode setter.
				base.TextMode = TextBoxMode.MultiLine;
				base.Render(writer);		
				return ;
			}

			if (TextMode == TextBoxMode.MultiLine && m_EnableSpellChecking) 
			{

				// Called again in case PreRender was skipped; the guard keeps this from
				// duplicating the include.
				initScripts();

				Fields = ClientID;


				// Builds the same name as JavaScriptId; the two must stay in step.
				string id = "FenleZa__" + ClientID.Replace('.', '_');

				string defer=(this.DeferScripts ? "defer='defer'" : "");

				string st = "<script type='text/javascript' " + defer + " >try{";
				st +="var  " + id + "= new LiveSpellInstance();";
				st +=id + ".isNetSpell=true;";

				if(BypassAuthentication)
					st +=id + ".BypassAuthentication = true;";
				if(this.SafeAjaxHandler)
					st +=id + ".ServerModel = 'aspx';";
				else
					st +=id + ".ServerModel = 'asp.net';";

				st +=id + ".Fields = '" + Fields + "';";
				if(DictionaryLanguage != "English (International)")
					st +=id + ".Language = '" + this.Page.Server.HtmlEncode(DictionaryLanguage) + "';";
				if(MouseButton != ContentMenuClickType.RightClick)
					st +=id + ".RightClickOnly = false;";
				if(AddWordsToDictionary != AddToDicType.None)
					st +=id + ".AddWordsToDictionary = '" + AddWordsToDictionary.ToString().ToUpper() + "';";
				if(HiddenButtons !="")
					st +=id + ".HiddenButtons = '" + this.Page.Server.HtmlEncode(HiddenButtons) + "';";
				if(UserInterfaceLanguage != "en")
					st +=id + ".UserInterfaceLanguage = '" + this.Page.Server.HtmlEncode(UserInterfaceLanguage) + "';";
				if(this.CSSTheme != "classic") 
					st +=id + ".CSSTheme = '" + this.Page.Server.HtmlEncode(CSSTheme) + "';";
				if(!IgnoreAllCaps)
					st +=id + ".IgnoreAllCaps = " + (IgnoreAllCaps ? "true" : "false") + ";";
				if(!IgnoreNumeric)
					st +=id + ".IgnoreNumeric = " + (IgnoreNumeric ? "true" : "false") + ";";
				if(!CaseSensitive)
					st +=id + ".CaseSensitive = " + (CaseSensitive ? "true" : "false") + ";";
				if(!CheckGrammar)
					st +=id + ".CheckGrammar = " + (CheckGrammar ? "true" : "false") + ";";
				if(!StrictSpellCheck)
					st +=id + ".Strict = " + (StrictSpellCheck ? "true" : "false") + ";";
				// Delay is written only when the value differs from the 888 default.
				if(SpellInterval!=888)
					st +=id + ".Delay = " + SpellInterval.ToString() + ";";				
				// Copies MaxLength onto the element from script, because a multi-line TextBox does
				// not render a maxlength attribute itself.
				if(MaxLength > 0)
					st += "try{document.getElementById('" + this.ClientID + "').setAttribute('maxlength'," + this.MaxLength + ");}catch(e){}";

				st += id + ".ActivateAsYouTypeOnLoad();";
				st += "}catch(e){}</script>";

				// The key is unique per ClientID, so each box registers its own script once.
				SpellHelper.RegisterStartupScript(this,GetType(),"livespell_" + ClientID + "_init", st,Page);

			}
	
			// An empty literal is added on each render, so RenderChildren writes nothing visible.
			Controls.Add(new LiteralControl());
			base.RenderChildren(writer);
			base.Render(writer);

		}
	}
}
