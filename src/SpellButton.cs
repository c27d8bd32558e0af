using System;
using System.Web;
using System.ComponentModel;
using System.Web.UI.WebControls;
using Microsoft.Win32;
using FenleZa;
using System.Drawing;
using System.Web.UI;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace FenleZa
{
	/// <summary>
	/// International spell checking button for ASP.Net TexBoxes, HTMLTextareas, HTMLTextInputs and all known Rich HTML Editors.
	///</summary>
	[Description("International spell checking button for ASP.Net TexBoxes, HTMLTextareas, HTMLTextInputs and all known Rich HTML Editors."),
	ToolboxData("<{0}:SpellButton runat=server></{0}:SpellButton>"),
	ToolboxBitmap(typeof(SpellButton),"Resources.Images.SpellButton.bmp"),
	Designer(typeof(SpellCheckButtonDesigner)),
	DefaultProperty("FieldsToSpellCheck")]
	public class SpellButton:System.Web.UI.WebControls.WebControl, IPostBackEventHandler 
	{

		/// <summary>
		/// Adds defer to the inline setup block and is passed to IncludeFenleZa for the include
		/// scripts.
		/// </summary>
		public bool DeferScripts=true;

		#region Constructors
		/// <summary>
		/// Creates a SpellButton Instance
		/// </summary>
		public SpellButton(){}
		#endregion

		#region Enumerations
		/// <summary>
		/// Defines how user dictionary words are stored when the user chooses 'add to the dictionary'
		/// </summary>
		public enum AddToDicType
		{
			/// <summary>
			/// Words are added to a browser cookies
			/// </summary>
			User,
			/// <summary>
			/// Words are added to a central dictionary on your server and affect all users.
			/// </summary>
			Server,
			/// <summary>
			/// Disable all 'add to dictionary...' buttons
			/// </summary>
			None
		}
		/// <summary>
		/// The type of button anchor.
		/// </summary>
		public enum SpellButtonType
		{
			/// <summary>
			/// Standard HTML button
			/// </summary>
			Button,
			/// <summary>
			/// HTML Image Button
			/// </summary>
			ImageButton,
			/// <summary>
			/// HTML Button stylized as a hyperlink
			/// </summary>
			Link
		}
		#endregion

		#region Private Members
		bool m_BypassAuthentication = false;
		AddToDicType m_AddWordsToDictionary = AddToDicType.User;
		/// <summary>
		/// These defaults are mirrored by the comparisons in scriptinclude, which skip any setting
		/// equal to them. Keep both in step.
		/// </summary>
		string m_DictionaryLanguage = "English (International)";
		bool m_binInit=false;
		string m_UserInterfaceLanguage = "en";
        string m_CSSTheme = "classic";
        bool m_ModalDialog = true;
        string m_MeaningProvider = "http://www.thefreedictionary.com/{word}";
        public string m_HiddenButtons = "";
        bool m_StrictSpellCheck = true;
        bool m_SafeAjaxHandler = true;
        bool m_CaseSensitive = true;
        bool m_IgnoreAllCaps = true;
        bool m_IgnoreNumeric = true;
        bool m_CheckGrammar = true;
        bool m_ShowMeaningsAndThesaurous = true;
        bool m_ShowSummaryScreen = true;
		public string m_InstallationPath = "~/FenleZaInclude/";
		string m_Fields  = "ALL";
	    #endregion

		#region Public Scripting Attributes
        /// <summary>
        /// Bypasses windows authentication logins wherever possible by using iFrame web remoting instead of XMLHTTPRequests.
        /// </summary>
        [DefaultValue(false),
        Description("Bypasses windows authentication logins wherever possible by using iFrame web remoting instead of XMLHTTPRequests."),
        Category(" FenleZa")]
        public bool BypassAuthentication
        {
            get { return this.m_BypassAuthentication; }
            set { this.m_BypassAuthentication = value; }
        }
        /// <summary>
		/// A comma seperated list of *dictionary languages.  E.g. English (International), English (US), English (ENGLAND), French...
		/// </summary>
		[Description("Go to www.dictionaries-vendor.example/downloads for free dictionaries. Use commas for multiple simultaneous languages. "),
		Editor(typeof(FenleZa.UITypeEditorClasses.LanguageControlTypeEditor), typeof(UITypeEditor)),
		DefaultValue("English (International)"),Category(" FenleZa")]
		public string DictionaryLanguage
		{
			get{return this.m_DictionaryLanguage;}
			set{m_DictionaryLanguage = value;}
        }

        /// <summary>
        /// The user interface language of the spell check dialog window
        /// </summary>
        [Category(" FenleZa Appearance"),
        Editor(typeof(FenleZa.UITypeEditorClasses.UILangControlTypeEditor), typeof(UITypeEditor)),
        DefaultValue("en"),
        Description("The User Interface language for the spellchecker dialog. Over 50 translations which can be customized.")]
        public string UserInterfaceLanguage
        {
            get { return this.m_UserInterfaceLanguage; }
            // The value is stored through SpellHelper.NormalizeLocale, so the getter may not
            // return the exact string assigned. scriptinclude sees the stored form.
            set { m_UserInterfaceLanguage = SpellHelper.NormalizeLocale(value);}
        }
        

		/// <summary>
		/// Where to save user dictionary words when 'add to the dictionary' button is chosen
		/// </summary>
		[Description("Where to save words when a user uses the 'adds to the dictionary' feature.  'User' saves locally in the user's browser cache.  'Server' saves centrally on your server and affects all other users.  'None' disables the feature."),
        Category(" FenleZa"),
        DefaultValue(AddToDicType.User)]
        public AddToDicType AddWordsToDictionary
		{
			get{return m_AddWordsToDictionary;}
			set{ m_AddWordsToDictionary=value;}
        }

       
        /// <summary>
        /// The visual theme of the spell check window
        /// </summary>
        [DefaultValue("classic"),
        Category(" FenleZa Appearance"),
        Description("Visual theme for the spellchecker dialog.  Refers to a folder in ~/FenleZaInclude/themes/ ")]
        public string CSSTheme
        {
            get { return m_CSSTheme; }
            set { m_CSSTheme = value; }
        }

        [DefaultValue(true),
        Description("Opens the spell checker as modal dialog window instead of a conventional browser popup."),
        Category(" FenleZa Appearance")]
        public bool ModalDialog
        {
            get { return m_ModalDialog; }
            set { m_ModalDialog = value; }
        }

        [
        Description("URL expression for 'Lookup Meaning...' feature of the spellcheck dialog."),
        Category(" FenleZa Appearance")]
        public string MeaningProvider
        {
            get { return m_MeaningProvider; }
            set { m_MeaningProvider = value; }
        }

        [
          Category(" FenleZa Appearance"),
        Description("A comma seperated list of button ids to remove from the dialog.  E.g. 'btnAddToDict' ")]
        public string HiddenButtons
        {
            get { return this.m_HiddenButtons; }
            set { m_HiddenButtons = value; }
        }

 		/// <summary>
		/// Check banj.dic (banned words) dictionaries and replace.dic (enforced corrections) with negative feedback, disabling the 'ignore' and 'ignore all' buttons.
		/// </summary>
		[Category(" FenleZa"), 
		Description("The user cannot ignore banned words and enforced corrections located within: ~/FenleZaInclude/dictionaries/language-rules/"),
        DefaultValue(true)]
        public bool StrictSpellCheck
        {
			get{return m_StrictSpellCheck;}
			set{m_StrictSpellCheck = value; }

        }
        [
        Description("Turning off the SafeAjaxHandler will improve performance by referencing a raw ASHX web handler for spelling requests. This may not work on some locked-down IIS hosting environments.  "),
        Category(" FenleZa"),
        DefaultValue(true)
        ]
        public bool SafeAjaxHandler
        {
            get { return this.m_SafeAjaxHandler; }
            set { m_SafeAjaxHandler = value; }
        }

		/// <summary>
		/// Indicates whether or not iNCoRReCtLy CaSed WordS should be checked case-insensitively.
		/// </summary>
		[Category(" FenleZa")]
		[Description("iNCoRReCtLy CaSed WordS ArE CoRRectEd"),
		DefaultValue(true)]
		public bool CaseSensitive
		{
			get{return m_CaseSensitive;}
			set{m_CaseSensitive = value;}

        }
        /// <summary>
        /// Words in block capitals are ignored.
        /// </summary>
        [Category(" FenleZa"),
        DefaultValue(true),
        Description("WORDS IN BLOCK CAPITALS ARE IGNORED")]
        public bool IgnoreAllCaps
        {
            get { return m_IgnoreAllCaps; }
            set { m_IgnoreAllCaps = value; }
        }

        [Description("Words containing numbers such as 55BS73J or High5 are ignored"),
        Category(" FenleZa"),
        DefaultValue(true)]
        public bool IgnoreNumeric
        {
            get { return m_IgnoreNumeric; }
            set { m_IgnoreNumeric = value; }
        }
        
		/// <summary>
		/// Basic structural grammar, repeated words and capitalized new sentences are corrected.
		/// </summary>
		[Description("Basic structural grammar, repeated words and capitalized new sentences are corrected."),
        DefaultValue(true),
        Category(" FenleZa")]
        public bool CheckGrammar
        {
			get{return m_CheckGrammar;}
			set{m_CheckGrammar = value; }

        }
		/// <summary>
		/// Shows a meanings and thesarous provider button next to each suggestion.
		/// </summary>
        [Category(" FenleZa Appearance"),
        DefaultValue(true),
		Description("Shows a 'lookup meaning...' feature for each spell cheecking suggestion")]
		public bool ShowMeaningsAndThesaurous
		{
			get{return m_ShowMeaningsAndThesaurous;}
			set{m_ShowMeaningsAndThesaurous= value;}

        }
        

		/// <summary>
		/// Shows a summary screen upon spell check completion displaying usage statistics.
		/// </summary>
        [Category(" FenleZa Appearance"),
		Description("Shows/Hides a summary screen upon spellchecking completion displaying usage statistics."),
        DefaultValue(true)]
        public bool ShowSummaryScreen
        {
			get{return m_ShowSummaryScreen;}
			set{m_ShowSummaryScreen = value; }

        }

		/// <summary>
		/// The path where you copied (installed) the FenleZa include directory into your web application.
		/// </summary>
        [Category(" FenleZa"),
        Editor(typeof(DirectoryUrlEditor), typeof(UITypeEditor)),
        DefaultValue("~/FenleZaInclude/"),
        Description("The path where you copied (installed) the FenleZa include directory into your website.  It is simplest set this as '~/FenleZaInclude'.")]
        public string InstallationPath
        {
			get{return this.m_InstallationPath;}
			set{m_InstallationPath = value;}
        }

		/// <summary>
		/// A comma separated list of element ID's to spell-check.  Use ALL for all known textboxes, textareas and known online HTML Rich Text editors like FCKeditor, eWebEditPRO, dotNetCKeditor, FreeTextBox, dotnetCHARTeditor, HTMLArea, etc.
		/// </summary>
		[Category(" FenleZa"), 
		Editor(typeof(FenleZa.UITypeEditorClasses.FieldsEditor), typeof(UITypeEditor)),
        DefaultValue("ALL"),
        Description("ID or ClientID of the Control to spellcheck. Use commas for multiple.")]
        public string FieldsToSpellCheck
        {
			get{return m_Fields;}
			set{m_Fields = value;}
        }
        #endregion

        #region Public ButtonOnly Attributes
		/// <summary>
		/// The Button text or Image Tooltip of the spell button.  Defaults to 'Spell Check'
		/// </summary>
        [Category(" FenleZa SpellButton Appearance"),
		 Description("Button Text / Alt"),
        Bindable(true),
        Localizable(true),
        DefaultValue("Spell Check")]
        public string Text{
			get
			{
				
				// Text lives in ViewState, so it survives postbacks. Null, including an explicit
				// null assignment, reads back as "Spell Check".
				string strTxt = (string)ViewState["Text"];
				return ((strTxt == null) ?  "Spell Check" : strTxt); 
			}
			
			set
			{
				ViewState["Text"] = value; 
			}
        }
		/// <summary>
		/// The button's image if the button type is ImageButton.  themes/buttons/spellicon.gif is used as the default.
		/// </summary>
        [Category(" FenleZa SpellButton Appearance"),
        Description("Button Image used when SpellButtonType = ImageButton "),
        DefaultValue(""),
        Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor))]
        public string Image
        {
        get{return m_Image;}
        set{m_Image = value;}
        }
		/// <summary>
		/// The button's image rollover if the button type is ImageButton.  themes/buttons/spelliconover.gif is used as the default.
		/// </summary>
        [Category(" FenleZa SpellButton Appearance"),
        Description("Button Image Rollover used when SpellButtonType = ImageButton "),
        Editor(typeof(System.Web.UI.Design.ImageUrlEditor), typeof(UITypeEditor)),
        DefaultValue("")]
        public string RolloverImage
        {
			get{return m_RolloverImage;}
			set{m_RolloverImage = value;}

        }
		string m_Image = "";
        string m_RolloverImage = "";
		
		/// <summary>
		///The type of button anchor to render:  Button (HTML Button), ImageButton(HTML Image), Link (HTML Anchor).
		/// </summary>
        [Category(" FenleZa SpellButton Appearance"),
        DefaultValue(SpellButtonType.ImageButton),
        Description("Style of the spellchecking button")]
        public SpellButtonType ButtonType
        {
			get{return m_ButtonType;}
			set{m_ButtonType = value;}

		}
        SpellButtonType m_ButtonType = SpellButtonType.ImageButton;
        #endregion

		#region Private Scripting Attributes

		/// <summary>
		/// Gets the Javascript Object Id of the spell checker instance
		/// </summary>
		public string JavaScriptId{
			get
			{
                 // Dots are replaced because they cannot appear in a JavaScript identifier. A
                 // ClientID of "a.b" gives "FenleZa__a_b".
                 return "FenleZa__" + this.ClientID.Replace('.','_');
			}
		}
		/// <summary>
		/// Gets the Include Script for the JavaScript object of the current spell checker instance;
		/// </summary>
		/// <returns></returns>
		private String scriptinclude()
		{
			string InstanceId = "FenleZa__" + this.ClientID.Replace('.','_');

			String returnValue = "";

            string defer =  (DeferScripts==true)?"defer='defer'":"";
            // The whole setup block sits in try/catch. If LiveSpellInstance is not defined when it
            // runs, the error is swallowed and the instance variable stays undefined, so the
            // button clicks do nothing.
            returnValue = "<script type='text/javascript' " + defer + " >try{";
           
            // A top-level var in a classic script is a global, so the onclick and href handlers
            // written in Render can reach it by name. The id built here, in JavaScriptId and in
            // Render must stay identical, or the handlers call an undefined object.
            returnValue +=  "var  " + InstanceId + "= new LiveSpellInstance();";
            returnValue += InstanceId + ".isNetSpell=true;";

            if (BypassAuthentication)
            {
                returnValue += InstanceId + ".BypassAuthentication = true;";
            }
            if (this.SafeAjaxHandler)
            {
                returnValue += InstanceId + ".ServerModel = 'aspx';";
            }
            else
            {
                returnValue += InstanceId + ".ServerModel = 'asp.net';";                
            }

			returnValue += InstanceId + ".Fields = '" + SpellHelper.IdsToGlobalClientIds(m_Fields,this.Page,this) + "';";


			// Each option below is emitted only when it differs from its default, so the client
			// object's own defaults apply otherwise. These literals must be kept equal to the
			// field initialisers above.
			if(this.DictionaryLanguage !="English (International)")
			{
				returnValue += InstanceId + ".Language = '" + this.Page.Server.HtmlEncode(DictionaryLanguage) +"';";
			}
			if(this.AddWordsToDictionary !=AddToDicType.User)
			{
				// This writes the upper-cased enum name: Server gives 'SERVER' and None gives
				// 'NONE'.
				returnValue += InstanceId + ".AddWordsToDictionary = '" + this.AddWordsToDictionary.ToString().ToUpper() +"';";
			}

            // This compares the value after NormalizeLocale has run in the setter, so only the
            // normalised form equal to "en" is skipped.
            if (UserInterfaceLanguage!="en")
            {
                returnValue +=  InstanceId + ".UserInterfaceLanguage = '" + Page.Server.HtmlEncode(UserInterfaceLanguage) + "';";
            }
            // The default MeaningProvider is non-empty, so this setting is emitted unless the
            // property is set to an empty string. The "{word}" placeholder is passed through as
            // is.
            if (this.MeaningProvider != "")
            {
                returnValue += InstanceId + ".MeaningProvider = '" + Page.Server.HtmlEncode(this.MeaningProvider) + "';";
            }

            if (CSSTheme!="classic")
            {
                returnValue += InstanceId + ".CSSTheme = '" + Page.Server.HtmlEncode(CSSTheme) + "';";
            }

            if (HiddenButtons!="")
            {
                returnValue += InstanceId + ".HiddenButtons = '" + Page.Server.HtmlEncode(HiddenButtons) + "';";
            }

            if (!this.ModalDialog)
            {
                // Inside this branch ModalDialog is false, so the value written is always 'popup'.
                returnValue += InstanceId + ".WindowMode = '" + ((this.ModalDialog)? "modal":"popup") +"';";
            }

            
            // The flags below follow one pattern: each is written only when false, so each line
            // always emits false.
            if (IgnoreAllCaps==false)
            {
                returnValue += InstanceId + ".IgnoreAllCaps = " +((IgnoreAllCaps)?"true":"false") +";";
            }

            if (IgnoreNumeric==false)
            {
                returnValue += InstanceId + ".IgnoreNumeric = " + ((IgnoreNumeric) ? "true" : "false") + ";";
            }

            if (CaseSensitive==false)
            {
                returnValue += InstanceId + ".CaseSensitive = " + ((CaseSensitive) ? "true" : "false") + ";";
            }

			if(this.CheckGrammar==false)
			{
                returnValue += InstanceId + ".CheckGrammar = " + ((CheckGrammar) ? "true" : "false") + ";";
            }

			if(this.ShowMeaningsAndThesaurous==false)
			{
                returnValue += InstanceId + ".ShowMeaning = " + ((ShowMeaningsAndThesaurous) ? "true" : "false") + ";";
            }
            		
			if(this.ShowSummaryScreen==false)
			{
                returnValue += InstanceId + ".ShowSummaryScreen = " + ((ShowSummaryScreen) ? "true" : "false") + ";";
            }
			
			if(this.StrictSpellCheck==false)
			{
                returnValue += InstanceId + ".Strict = " + ((StrictSpellCheck) ? "true" : "false") + ";";
			}
			
			// The client is told where to post back only when at least one SpellCheckCompleteEvent
			// handler is attached. With none, no postback information is emitted.
			if(Events[m_SpellCheckCompleteEvent] !=null)
			{
				// Called for its side effect. Asking for a postback reference makes ASP.NET
				// register its postback script on the page, so that script is present when the
				// client object is given UniqueID below. The returned string is not used.
				this.Page.ClientScript.GetPostBackEventReference(this,"");
                returnValue += InstanceId + ".UniqueIDNetPostBack = '" + this.UniqueID + "';";
			}
            

            returnValue += "}catch(e){}</script>";
            
			return returnValue;
		}

		#endregion
		#region Private Methods

		/// <summary>
		/// OnPreRender and Render both call this. The flag keeps the button check and the includes
		/// from running twice for one instance.
		/// </summary>
		void initScripts()
		{	
			// make sure we only initialize the net spell object once
			if(m_binInit==true) return;

			SpellHelper.CheckMVCButton(this,this.Page);
			SpellHelper.IncludeFenleZa(this.InstallationPath,this.Page,this.DeferScripts);

			m_binInit=true;

		}
		#endregion
		#region Overridden Methods
        protected override void OnPreRender(EventArgs e)
		{
			// In design mode neither the includes nor base.OnPreRender run.
			if (!DesignMode)
			{
				initScripts();
			
				base.OnPreRender (e);
			}
        }


		private string htmlencode(string input)
		{
		    // Null becomes empty, so callers can pass unset properties.
		    input = input ?? "";
		
		    try
		    {
		        // In design mode, or when anything throws (for example when there is no current
		        // HttpContext), the input comes back unencoded.
		        if (!DesignMode)
		        {
		            HttpServerUtility server = HttpContext.Current.Server;
		            return server.HtmlEncode(input);
		        }
		        return input;
		    }
		    catch (Exception )
		    {
		        return input;
		    }

		}
        protected override void Render(System.Web.UI.HtmlTextWriter writer) 
		{
			string InstanceId = "FenleZa__" + this.ClientID.Replace('.','_');  
			if(!this.DesignMode){
			initScripts();
			// The key includes ClientID, so each button on a page registers its own startup block.
			SpellHelper.RegisterStartupScript(this, this.GetType(),"livespell_"+ this.ClientID + "_init",scriptinclude(),this.Page);			
			}
			// The outer span carries the ClientID. The inner input, link or image gets no id.
			writer.AddAttribute(HtmlTextWriterAttribute.Id,htmlencode(this.ClientID));
		
            writer.RenderBeginTag(HtmlTextWriterTag.Span);

			if(this.ButtonType  == SpellButtonType.Button)
			{	
				writer.AddAttribute(HtmlTextWriterAttribute.Type,"button");
				writer.AddAttribute(HtmlTextWriterAttribute.Value,htmlencode(this.Text));
				writer.AddAttribute(HtmlTextWriterAttribute.Class,htmlencode(this.CssClass));
				writer.AddAttribute(HtmlTextWriterAttribute.Style,htmlencode(this.Style.Value));
				if((ToolTip??"").Length>0){writer.AddAttribute("ToolTip",htmlencode(ToolTip));}
				
				// A disabled input fires no click events, so the onclick added below is never
				// reached while disabled.
				if(!this.Enabled){writer.AddAttribute(HtmlTextWriterAttribute.Disabled,"disabled");}
				
				if(!DesignMode)writer.AddAttribute(HtmlTextWriterAttribute.Onclick,"try{" + htmlencode(InstanceId) + ".CheckInWindow();}catch(e){}");

				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
            }
          
            if(this.ButtonType == SpellButtonType.Link)
			{		
                // Disabled or design-time links point to "#", so clicking them starts no spell
                // check.
                if (!this.DesignMode && this.Enabled)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:try{" + htmlencode(InstanceId) + ".CheckInWindow();}catch(e){}");
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, "#");
                }

				if((ToolTip??"").Length>0){writer.AddAttribute("ToolTip",htmlencode(ToolTip));}
				
				writer.AddAttribute(HtmlTextWriterAttribute.Class,htmlencode(this.CssClass));

				writer.AddAttribute(HtmlTextWriterAttribute.Style,htmlencode(this.Style.Value));
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(htmlencode(this.Text));
				writer.RenderEndTag();

			}

			if(this.ButtonType  == SpellButtonType.ImageButton)
			{	
				// These lines only fill gaps, so a cursor or border already set on the control
				// wins. The writes go into the control's Style and stay there.
				if(Style["cursor"]==null)	{Style["cursor"] = "pointer";}
				if(Style["border"]==null)	{Style["border"] = "0";}
				string installationURI = this.InstallationPath;
				// This appends a missing trailing slash, so "~/FenleZaInclude" becomes
				// "~/FenleZaInclude/". For an empty path LastIndexOf gives -1, which equals Length
				// - 1, so nothing is appended. ResolveClientUrl then makes the path usable from
				// the current page.
				if(installationURI.LastIndexOf('/') != installationURI.Length -1){installationURI = installationURI +"/";}
				installationURI = this.Page.ResolveClientUrl(installationURI);
		
				string imgSrc="";
				string imgsrcmo="";
				if(this.Image=="")
				{
					imgSrc= installationURI + "themes/buttons/spellicon.gif";
 
				}else{ 
					imgSrc = this.Page.ResolveClientUrl(this.Image);
				}

				// The rollover is defaulted only when no custom Image is set. A custom image
				// without RolloverImage gets no rollover, so the stock rollover never pairs with a
				// custom image.
				if(this.RolloverImage=="")
				{
				
					if(this.Image=="")
					{
						imgsrcmo= installationURI + "themes/buttons/spelliconover.gif";
					}

				}else{ 
					imgsrcmo = this.Page.ResolveClientUrl(this.RolloverImage);
				}

				// At design time a fixed prompt replaces Text and ToolTip.
				if(this.DesignMode)
				{
					writer.AddAttribute("ToolTip",htmlencode("Install FenleZa Directory"));
					writer.AddAttribute(HtmlTextWriterAttribute.Alt,htmlencode("Install FenleZa Directory"));
				}
					else
				{
					if((ToolTip??"").Length>0){writer.AddAttribute("ToolTip",htmlencode(ToolTip));}
					writer.AddAttribute(HtmlTextWriterAttribute.Alt,htmlencode(this.Text));
				}
				
				writer.AddAttribute(HtmlTextWriterAttribute.Class,htmlencode(this.CssClass));
				writer.AddAttribute(HtmlTextWriterAttribute.Style,htmlencode(this.Style.Value));
				
				if(!this.DesignMode && this.Enabled)writer.AddAttribute(HtmlTextWriterAttribute.Onclick,"try{" + htmlencode(InstanceId) + ".CheckInWindow();}catch(e){}");
				
				writer.AddAttribute(HtmlTextWriterAttribute.Src,htmlencode(imgSrc));

				// onmouseout restores imgSrc, so the two attributes are added together or not at
				// all.
				if(imgsrcmo!="" && !this.DesignMode)
				{
					writer.AddAttribute("onmouseover","this.src='"+ htmlencode(imgsrcmo)  + "'");
					writer.AddAttribute("onmouseout","this.src='"+ htmlencode(imgSrc) + "'");
				}

				writer.RenderBeginTag(HtmlTextWriterTag.Img);

				writer.RenderEndTag();
			}
		// Closes the span opened before the ButtonType branches.
		writer.RenderEndTag();
		}

        #endregion

        #region IPostBackEventHandler Members

        private static readonly object m_SpellCheckCompleteEvent = new object();
		/// <summary>
		///  Fires upon completion of spellchecking.  A command value containing a serialized semicolon seperated list of exceptions will be passed.
		/// </summary>
		[Category("Action"), 
		Description("PostBack Event Fired Upon Sucessful Spell Checking.")]
		public event SpellCheckCompleteEventHandler SpellCheckCompleteEvent
		{
			add { Events.AddHandler(m_SpellCheckCompleteEvent, value); }
			remove { Events.RemoveHandler(m_SpellCheckCompleteEvent, value); }
		}

		public delegate void SpellCheckCompleteEventHandler(object sender,EventArgs e );

		protected void OnSpellCheckCompleteEvent(string str_eventData)
		{
		   // Handlers are kept in the control's Events list under a static key and are invoked
		   // with CommandEventArgs whose CommandArgument is the posted exception list.
		   SpellCheckCompleteEventHandler handler = (SpellCheckCompleteEventHandler) Events[m_SpellCheckCompleteEvent];
		   if (handler != null) handler(this, new CommandEventArgs("SpellCheckComplete", str_eventData));
		}

		/// <summary>
		/// Reached when the client posts back to this control's UniqueID.
		/// </summary>
		public void RaisePostBackEvent(string eventArgument)
		{
			OnSpellCheckCompleteEvent(eventArgument);
		}

		#endregion


    }
}
