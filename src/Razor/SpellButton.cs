/*
 * Renders a spell-check button for Razor pages. getHtml first builds a script that creates and
 * configures a LiveSpellInstance, with more options than the as-you-type helper. It then appends
 * the button markup from drawButton, whose click handler calls CheckInWindow on that same instance
 * id. drawButton writes into an HtmlTextWriter wrapped around a StringWriter, and GetString reads
 * the text back by casting InnerWriter. This means the writer must be the one drawButton creates.
 */
using System;
using System.Web;
using FenleZa.Razor.ScriptHelpers;
using FenleZa.Razor.Base;
using System.Web.UI;
using System.Reflection;
using System.IO;
using System.Text;
namespace FenleZa.Razor
{
public class SpellButton : SpellBase
{

/// <summary>
/// When true, the settings script tag gets defer='defer'.
/// </summary>
public bool DeferScripts;

/// <summary>
/// Used as the input's value, the link's text or the image's alt, depending on ButtonType.
/// </summary>
public string ButtonText = "Spell Check";
public string MeaningProvider = "";
public bool ShowMeaningsAndThesaurous=true;
public bool ShowSummaryScreen=true;
public bool BypassAuthentication=false;
/// <summary>
/// Picks one of the three branches in drawButton. A value outside those three produces an empty
/// button string.
/// </summary>
public SpellButtonType ButtonType = SpellButtonType.ImageButton;
public string CSSClass = "";
public string CSSStyle = "";
/// <summary>
/// When empty, the default spellicon.gif under the installation path is used.
/// </summary>
public string Image = "";
/// <summary>
/// When empty, a default hover image is used only if Image is also empty.
/// </summary>
public string RollOverImage = "";
		/// <summary>
		/// Only false is emitted, and it sets WindowMode to 'popup'. True leaves the client
		/// default.
		/// </summary>
		public bool ModalDialog = true;


		/// <summary>
		/// Reads the text rendered so far from the writer's public InnerWriter, the StringWriter
		/// that drawButton created it over, on both .NET and Mono.
		/// </summary>
		private string GetString(HtmlTextWriter writer)
		{
			return ((StringWriter)writer.InnerWriter).GetStringBuilder().ToString();
		}


		/// <summary>
		/// The script comes before the button, so the variable named by id is declared before
		/// anyone can click.
		/// </summary>
		public string getHtml()
		{
			string st = RazorSpellScriptHelper.getScriptIncludeHtml(InstallationPath);
			string id = JavaScriptId();
			string defer=(DeferScripts ? "defer='defer'" : "");
			st +="<script "+defer+" type='text/javascript'>try{"; 
			st +="var  " + id + "= new LiveSpellInstance();";
			st +=id + ".isNetSpell=true;";
			if(SafeAjaxHandler)
				st +=id + ".ServerModel = 'aspx';";
			else
				st +=id + ".ServerModel = 'asp.net';";

			st +=id + ".Fields = '" + FieldsToSpellCheck + "';";
			if (BypassAuthentication)
				st +=id + ".BypassAuthentication = true;";
			if (DictionaryLanguage != "English (International)")
				st +=id + ".Language = '" + HttpUtility.HtmlEncode(DictionaryLanguage)  + "';";
			if(AddWordsToDictionary != Base.AddToDicType.None)
				st +=id + ".AddWordsToDictionary = '" + AddWordsToDictionary.ToString().ToUpper() + "';";
			if (UserInterfaceLanguage != "en")
				st +=id + ".UserInterfaceLanguage = '" + HttpUtility.HtmlEncode(UserInterfaceLanguage)  + "';";
			if (MeaningProvider != "")
				st +=id + ".MeaningProvider = '" + HttpUtility.HtmlEncode(MeaningProvider)  + "';";
			if (CSSTheme != "classic")
				st +=id + ".CSSTheme = '" + HttpUtility.HtmlEncode(CSSTheme) + "';";
			if(HiddenButtons != "")
				st +=id + ".HiddenButtons = '" + HttpUtility.HtmlEncode(HiddenButtons) + "';";

			if(!ModalDialog)
				st += id + ".WindowMode = '" + (ModalDialog ? "modal" : "popup") + "';";
			if(!IgnoreAllCaps)
				st +=id + ".IgnoreAllCaps = " + (IgnoreAllCaps ? "true" : "false") + ";";
			if(!IgnoreNumeric)
				st +=id + ".IgnoreNumeric = " + (IgnoreNumeric ? "true" : "false") + ";";
			if (!CaseSensitive)
				st +=id + ".CaseSensitive = " + (CaseSensitive ? "true" : "false") + ";";
			if (!CheckGrammar)
				st +=id + ".CheckGrammar = " + (CheckGrammar ? "true" : "false") + ";";
			// Like the other flags, these are written only when false.
			if(!ShowMeaningsAndThesaurous)
				st +=id + ".ShowMeaning = " + (ShowMeaningsAndThesaurous ? "true" : "false") + ";";
			if(!ShowSummaryScreen)
				st +=id + ".ShowSummaryScreen = " + (ShowSummaryScreen ? "true" : "false") + ";";
			if(!StrictSpellCheck)
				st +=id + ".Strict = " + (StrictSpellCheck ? "true" : "false") + ";";

			st +="}catch(e){}</script>";

			// The button's handlers call CheckInWindow on the id declared above, so both parts
			// must use the same id.
			st += drawButton(id, ButtonText, CSSClass, CSSStyle, Image, RollOverImage);
			return st;
		}


		/// <summary>
		/// The markup is built with HtmlTextWriter. Attributes added before RenderBeginTag are
		/// attached to that tag.
		/// </summary>
		private string drawButton(string instanceId,string Text,string Class,string Style,string Image,string RollOverImage)
		{
			
			// GetString casts InnerWriter to StringWriter, so the writer must wrap a StringWriter.
			HtmlTextWriter writer = new HtmlTextWriter(new StringWriter());


			if (ButtonType == SpellButtonType.Button) 
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Type,"button");
				writer.AddAttribute(HtmlTextWriterAttribute.Value,Text);
				writer.AddAttribute(HtmlTextWriterAttribute.Class,Class);
				writer.AddAttribute(HtmlTextWriterAttribute.Style,Style);
				// The try/catch stops the click from throwing when the instance failed to load.
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick,"try{" + instanceId + ".CheckInWindow();}catch(e){}");
				writer.RenderBeginTag(HtmlTextWriterTag.Input);
				writer.RenderEndTag();
			}


			if (ButtonType == SpellButtonType.Link) 
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class,Class);
				writer.AddAttribute(HtmlTextWriterAttribute.Style,Style);
				// A javascript: href makes the link run the check without navigating away.
				writer.AddAttribute(HtmlTextWriterAttribute.Href,"javascript:try{" + instanceId + ".CheckInWindow();}catch(e){}");
				writer.RenderBeginTag(HtmlTextWriterTag.A);
				writer.Write(Text);
				writer.RenderEndTag();
			}


			if (ButtonType == SpellButtonType.ImageButton) 
			{
				// The fixed rules come first, so the caller's Style is written after them.
				Style="cursor:pointer;border:0;" + Style;
				string path = InstallationPath;
				// Makes sure the path ends in a slash. Given "/FenleZaInclude", the default icon
				// becomes "/FenleZaInclude/themes/buttons/spellicon.gif".
				if(path.LastIndexOf('/')!=path.Length-1)
					path = path + "/";

				// A custom Image replaces the default icon. With no RollOverImage, overimagesrc
				// then stays empty.
				string orgimagesrc="";
				if(Image=="")
					orgimagesrc= path + "themes/buttons/spellicon.gif";
				else	
					orgimagesrc= Image;

				string overimagesrc="";
				if(RollOverImage=="")
				{
					if(this.Image=="")
						overimagesrc=path + "themes/buttons/spelliconover.gif";
				}				
				else	
					overimagesrc= RollOverImage;
					
				
				writer.AddAttribute(HtmlTextWriterAttribute.Alt,Text);
				writer.AddAttribute(HtmlTextWriterAttribute.Class,Class);
				writer.AddAttribute(HtmlTextWriterAttribute.Style,Style);
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick,"try{" + instanceId + ".CheckInWindow();}catch(e){}");
				writer.AddAttribute(HtmlTextWriterAttribute.Src,orgimagesrc);
				// Hover handlers are added only when there is a rollover image. onmouseout
				// restores the original src.
				if(overimagesrc!="")
				{
					writer.AddAttribute("onmouseover","this.src='" + overimagesrc + "'");										
					writer.AddAttribute("onmouseout","this.src='" + orgimagesrc + "'");										
				}
				writer.RenderBeginTag(HtmlTextWriterTag.Img);
				writer.RenderEndTag();
			}
			// Returns the markup from the one branch that ran, or "" when no branch matched.
			return GetString(writer);
		}
	}
}
