/*
 * Produces the HTML that turns on as-you-type spell checking for the listed fields. The output is
 * the shared include markup followed by one script block. That block creates a LiveSpellInstance,
 * copies the configured options onto it and activates it.
 */
using System;
using System.Web;
using FenleZa.Razor.ScriptHelpers;
using FenleZa.Razor.Base;
namespace FenleZa.Razor
{
public class SpellAsYouType : SpellBase
{

/// <summary>
/// RightClick emits nothing. Any other value sets RightClickOnly to false on the client.
/// </summary>
public ContentMenuClickType MouseButton;

		/// <summary>
		/// Settings equal to their defaults are left out, so the client-side default applies to
		/// them.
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
			if (MouseButton != ContentMenuClickType.RightClick)
				st +=id + ".RightClickOnly = false;";
			// Only values that differ from the defaults are written. Text values are HTML-encoded
			// before being placed inside the quoted script string.
			if (DictionaryLanguage != "English (International)")
				st +=id + ".Language = '" + HttpUtility.HtmlEncode(DictionaryLanguage)  + "';";
			if(AddWordsToDictionary != Base.AddToDicType.None)
				st +=id + ".AddWordsToDictionary = '" + AddWordsToDictionary.ToString().ToUpper() + "';";
			if (UserInterfaceLanguage != "en")
				st +=id + ".UserInterfaceLanguage = '" + HttpUtility.HtmlEncode(UserInterfaceLanguage)  + "';";
			if (CSSTheme != "classic")
				st +=id + ".CSSTheme = '" + HttpUtility.HtmlEncode(CSSTheme) + "';";
			if(HiddenButtons != "")
				st +=id + ".HiddenButtons = '" + HttpUtility.HtmlEncode(HiddenButtons) + "';";
			// Each flag is written only when it is false, so the ternary inside always yields
			// "false".
			if(!IgnoreAllCaps)
				st +=id + ".IgnoreAllCaps = " + (IgnoreAllCaps ? "true" : "false") + ";";
			if(!IgnoreNumeric)
				st +=id + ".IgnoreNumeric = " + (IgnoreNumeric ? "true" : "false") + ";";
			if (!CaseSensitive)
				st +=id + ".CaseSensitive = " + (CaseSensitive ? "true" : "false") + ";";
			if (!CheckGrammar)
				st +=id + ".CheckGrammar = " + (CheckGrammar ? "true" : "false") + ";";
			if (!StrictSpellCheck)
				st +=id + ".Strict = " + (StrictSpellCheck ? "true" : "false") + ";";

			// Activation runs after every option has been assigned, so it sees the final settings.
			st +=id + ".ActivateAsYouTypeOnLoad();";
			// Any script error is caught and ignored, which leaves the page itself working.
			st +="}catch(e){}</script>";

			return st;
		}


}
}
