using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

namespace FenleZa
{
	public class SpellHelper
	{
		public const String ContactLink = "http://www.vendor.example/Special:Contact";
		public const String DocumentationLink = "http://www.vendor.example/Manual";
		public const String DemosLink = "http://www.vendor.example/Examples";
		
		/// <summary>
		/// Given a string, normalize the most common language strings to ISO normal Locale, if no mapping is found it will return the same string
		/// </summary>
		/// <param name="strinput">The input locale</param>
		/// <returns>The locale for the most common mappings, or the exact same string if there is not mapping found for known locales</returns>
		public static String NormalizeLocale(String strinput)
		{
			// The table is rebuilt on every call. Add throws on a duplicate key, so each name must
			// appear once, and only in lowercase, since lookups are lowercased.
			Dictionary<string, string> dicLanguageCodes = new Dictionary<string, string>();

			dicLanguageCodes.Add("afrikaans", "af");
			dicLanguageCodes.Add("albanian", "sq");
			dicLanguageCodes.Add("arabic", "ar");
			dicLanguageCodes.Add("belorussian", "be");
			dicLanguageCodes.Add("bulgarian", "bg");
			dicLanguageCodes.Add("catalan", "ca");
			dicLanguageCodes.Add("chinese", "cn");
			dicLanguageCodes.Add("traditional chinese", "tw");
			dicLanguageCodes.Add("croatian", "hr");
			dicLanguageCodes.Add("czech", "cs");
			dicLanguageCodes.Add("danish", "da");
			dicLanguageCodes.Add("dutch", "nl");
			dicLanguageCodes.Add("english", "en");
			dicLanguageCodes.Add("english (simplified)", "simple");
			dicLanguageCodes.Add("estonian", "et");
			dicLanguageCodes.Add("filipino", "tl");
			dicLanguageCodes.Add("finnish", "fi");
			dicLanguageCodes.Add("french", "fr");
			dicLanguageCodes.Add("galician", "gl");
			dicLanguageCodes.Add("german", "de");
			dicLanguageCodes.Add("greek", "el");
			dicLanguageCodes.Add("hebrew", "iw");
			dicLanguageCodes.Add("hindi", "hi");
			dicLanguageCodes.Add("hungarian", "hu");
			dicLanguageCodes.Add("icelandic", "is");
			dicLanguageCodes.Add("indonesian", "id");
			dicLanguageCodes.Add("irish", "ga");
			dicLanguageCodes.Add("italian", "it");
			dicLanguageCodes.Add("japanese", "ja");
			dicLanguageCodes.Add("korean", "ko");
			dicLanguageCodes.Add("latvian", "lv");
			dicLanguageCodes.Add("lithuanian", "lt");
			dicLanguageCodes.Add("macedonian", "mk");
			dicLanguageCodes.Add("malay", "ms");
			dicLanguageCodes.Add("maltese", "mt");
			dicLanguageCodes.Add("norwegian", "no");
			dicLanguageCodes.Add("persian", "fa");
			dicLanguageCodes.Add("polish", "pl");
			dicLanguageCodes.Add("portuguese", "pt");
			dicLanguageCodes.Add("romanian", "ro");
			dicLanguageCodes.Add("russian", "ru");
			dicLanguageCodes.Add("serbian", "sr");
			dicLanguageCodes.Add("slovak", "sk");
			dicLanguageCodes.Add("slovenian", "sl");
			dicLanguageCodes.Add("spanish", "es");
			dicLanguageCodes.Add("swahili", "sw");
			dicLanguageCodes.Add("swedish", "sv");
			dicLanguageCodes.Add("thai", "th");
			dicLanguageCodes.Add("turkish", "tr");
			dicLanguageCodes.Add("ukrainian", "uk");
			dicLanguageCodes.Add("vietnamese", "vi");
			dicLanguageCodes.Add("welsh", "cy");
			dicLanguageCodes.Add("yiddish", "yi");

			// Null input becomes an empty key, so it never matches and null is returned. Only the
			// lookup key is lowercased and trimmed: " French " gives "fr", but an unmatched "
			// Klingon " comes back with its spaces.
			string key = (strinput ?? "").ToLower().Trim();

			if (dicLanguageCodes.ContainsKey(key))
				return dicLanguageCodes[key];
			else
				return strinput;

		}
		
		/// <summary>
		/// Returns the ClientID seperated by a comma for FenleZa.ControlId formatting
		/// </summary>
		/// <param name="ctrls">Comma delemited list of local ids</param>
		/// <param name="page">The hosting page. Use "this"</param>
		/// <param name="me">The control that we would use a *,$,#, etc</param>
		/// <returns>Comma delimited list of client ids; ids that are not found are returned as given</returns>
		public static String IdsToGlobalClientIds(String ctrls, Page page, Control me)
		{
			// Each comma-separated entry is resolved separately. Empty entries such as the middle
			// of "a,,b" are looked up as "" and, if not found, kept as empty strings in the
			// output.
			string[] ids = ctrls.Split(',');

			List<string> clientIds = new List<string>();
			foreach (string a in ids)
			{
				string id = a.Trim();
				Control found = FindControlAnyWhere(id, page, me);
				if (found != null)
				{
					clientIds.Add(found.ClientID);
				}
				else
				{
					clientIds.Add(id);
				}
			}
			return String.Join(",", clientIds.ToArray());
		}
		
		/// <summary>
		/// Just finds a control, it first looks in the calling control, then its naming container, then recursively in the master page if it exists or else the page.
		/// </summary>
		/// <param name="Id">Id to search for</param>
		/// <param name="page">Page to use as the source</param>
		/// <param name="me">The control that called it</param>
		/// <returns>returns the found control, or null</returns>
		public static Control FindControlAnyWhere(String Id, Page page, Control me)
		{
			// Lookup failures are swallowed, including a null "me" or a missing naming container,
			// so the search falls through to the page-wide pass.
			try
			{
				if (me.FindControl(Id) != null)
				{
					return me.FindControl(Id);
				}
			}
			catch { }
			try
			{
				if (me.NamingContainer.FindControl(Id) != null)
				{
					return me.NamingContainer.FindControl(Id);
				}
			}
			catch { }

			// With a master page, the search starts at the master. Its control tree contains the
			// content page's controls, so they are still reached.
			Control findIn = page;
			if (page.Master != null)
			{
				findIn = page.Master;
			}
			return FindControlRecursive(findIn, Id);
		}
		
		/// <summary>
		/// the recursive caller for FindControlAnyWhere
		/// </summary>
		/// <param name="Root">Root Element to start at</param>
		/// <param name="Id">Control Id to look for</param>
		/// <returns>Returns the control, or null</returns>
		private static Control FindControlRecursive(Control Root, string Id)
		{
			// Depth-first search: the first control whose ID matches is returned, even if other
			// controls in different naming containers share that ID.
			if (Root.ID == Id)
			{
				return Root;
			}
			foreach (Control Ctl in Root.Controls)
			{
				Control FoundCtl = FindControlRecursive(Ctl, Id);
				if (FoundCtl != null)
				{
					return FoundCtl;
				}
			}
			return null;
		}
		/// <summary>
		/// Registers a startup script on the page through ClientScript, retrying once if the first attempt fails.
		/// </summary>
		/// <param name="control">This control</param>
		/// <param name="type">Typeof: typeof(MyControl)</param>
		/// <param name="key">The unique key to use. Ex: MyUniqueID_Start</param>
		/// <param name="scriptblock">The actually script to add ex: Function Foo() { }</param>
		/// <param name="page">The page to add it to, Usually can just use the this.page</param>
		public static void RegisterStartupScript(Control control, System.Type type, string key, string scriptblock, Page page)
		{
			// Only an empty string is rejected here. A null scriptblock passes this check and is
			// handed to ClientScript.
			if (scriptblock == "" || control == null || page == null)
			{
				return;
			}
			try
			{
				page.ClientScript.RegisterStartupScript(type, key, scriptblock);
			}
			catch (Exception)
			{
				// The retry uses identical arguments. If it throws again, the exception reaches
				// the caller.
				page.ClientScript.RegisterStartupScript(type, key, scriptblock);
			}
		}

		public static void CheckMVCAutomator(SpellAsYouTypeAutomator Sender, Page page)
		{
			// Automatically detect the MVC paths for default content
			// Check default path first
			string installPath = Sender.InstallationPath;
			// Ensures a trailing slash before "include.js" is appended, so "/FenleZa" becomes
			// "/FenleZa/". An empty path gives LastIndexOf -1 and Length-1 -1, so no slash is
			// added and the check is on "include.js" alone.
			if (installPath.LastIndexOf('/') != installPath.Length - 1)
			{
				installPath += "/";
			}
			bool exists = false;
			try
			{
				// MapPath can throw for paths it cannot map, for example outside the application.
				// Any exception counts as the file being absent.
				exists = File.Exists(page.MapPath(installPath + "include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				// Default is valid, dont do anything
				return;
			}
			// The order matters. The configured path wins if it holds include.js and is left
			// untouched. Otherwise the site-root "/Content" folder is tried before the
			// application-relative "~/Content" one, and the first hit is written back to the
			// control.
			try
			{
				exists = File.Exists(page.MapPath("/Content/FenleZaInclude/include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				// Use this instead
				Sender.InstallationPath = "/Content/FenleZaInclude/";
				return;
			}
			try
			{
				exists = File.Exists(page.MapPath("~/Content/FenleZaInclude/include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				Sender.InstallationPath = "~/Content/FenleZaInclude/";
			}
		}
		/// <summary>
		/// Same detection as CheckMVCAutomator, applied to a SpellButton.
		/// </summary>
		public static void CheckMVCButton(SpellButton Sender, Page page)
		{
			// Automatically detect the MVC paths for default content
			// Check default path first
			string installPath = Sender.InstallationPath;
			if (installPath.LastIndexOf('/') != installPath.Length - 1)
			{
				installPath += "/";
			}
			bool exists = false;
			try
			{
				exists = File.Exists(page.MapPath(installPath + "include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				// Default is valid, dont do anything
				return;
			}
			try
			{
				exists = File.Exists(page.MapPath("/Content/FenleZaInclude/include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				// Use this instead
				Sender.InstallationPath = "/Content/FenleZaInclude/";
				return;
			}
			try
			{
				exists = File.Exists(page.MapPath("~/Content/FenleZaInclude/include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				Sender.InstallationPath = "~/Content/FenleZaInclude/";
			}
		}
		/// <summary>
		/// Same detection as CheckMVCAutomator, applied to a SpellTextBox.
		/// </summary>
		public static void CheckMVCBox(SpellTextBox Sender, Page page)
		{
			// Automatically detect the MVC paths for default content
			// Check default path first
			string installPath = Sender.InstallationPath;
			if (installPath.LastIndexOf('/') != installPath.Length - 1)
			{
				installPath += "/";
			}
			bool exists = false;
			try
			{
				exists = File.Exists(page.MapPath(installPath + "include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				// Default is valid, dont do anything
				return;
			}
			try
			{
				exists = File.Exists(page.MapPath("/Content/FenleZaInclude/include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				// Use this instead
				Sender.InstallationPath = "/Content/FenleZaInclude/";
				return;
			}
			try
			{
				exists = File.Exists(page.MapPath("~/Content/FenleZaInclude/include.js"));
			}
			catch (Exception)
			{
				exists = false;
			}
			if (exists)
			{
				Sender.InstallationPath = "~/Content/FenleZaInclude/";
			}
		}
		/// <summary>
		/// The purpose of this method is to automatically include 1 to n FenleZa includes using a single MVC type method. Since FenleZa only really needs to be included once per page, we can check to see if it is already there
		/// </summary>
		/// <param name="InstallationPath">relative URL</param>
		/// <param name="page">the current page</param>
		/// <param name="DeferScripts">bool for deferring scripts</param>
		/// <returns>true/false</returns>
		public static bool IncludeFenleZa(String InstallationPath, Page page, bool DeferScripts)
		{
			if (page == null)
			{
				return false;
			}
			// The key is built from InstallationPath exactly as given, so "/x" and "/x/" produce
			// different keys.
			if (page.ClientScript.IsClientScriptIncludeRegistered("FENLEZA_INIT_" + InstallationPath))
			{
				return true;
			}
			string myIncludeUrl = InstallationPath;
			// Same trailing-slash rule as the MVC checks. A path ending in "/" is used as is.
			if (myIncludeUrl.LastIndexOf('/') != myIncludeUrl.Length - 1)
			{
				myIncludeUrl += "/";
			}
			myIncludeUrl += "include.js";
			// If its not an absolute URL that may not resolve on the server, see if its there...
			if (InstallationPath.ToLower().IndexOf("http:") != 0 && InstallationPath.ToLower().IndexOf("https:") != 0)
			{
				// From here on myIncludeUrl is a client-relative URL. That resolved URL, not the
				// configured path, is what gets mapped and registered.
				myIncludeUrl = page.ResolveClientUrl(myIncludeUrl);
				// Do this just to check for mvc install dir
				bool IncludeExists = true;
				// If the outer MapPath throws, IncludeExists stays true, so the include is still
				// registered rather than showing the help box.
				try
				{
					if (!File.Exists(page.MapPath(myIncludeUrl)))
					{
						try
						{
							if (File.Exists(page.MapPath(myIncludeUrl + "Content/")))
							{
								IncludeExists = true;
							}
							else
							{
								IncludeExists = false;
							}
						}
						catch (Exception)
						{
							IncludeExists = false;
						}
					}
				}
				catch (Exception)
				{
				}
				if (!IncludeExists)
				{
					//We get the abosulte path, which usually is {appname}/
					// For MVC this will not work because ~/ is / and there would not be an include... 
					try
					{
						// A client URL of "./" for the application root is what this code treats
						// as an MVC layout, and it shows the MVC-specific instructions.
						if (page.ResolveClientUrl("~/") == "./")
						{
							page.Response.Write("<div style=\"border:dotted 2px #000000; font-family:Arial; font-size:13px; color:black; padding:5px; background:#ffdddd; \">" +
							" <strong> FenleZa Installation for MVC</strong><br />" +
							"Copy the <b>FenleZa</b> include directory from your downloaded ZIP to <em>/Content/FenleZaInclude/</em>.  Then set this FenleZa Control's 'InstalationPath' property to '/Content/FenleZaInclude/'. If running in a virtual directory set " +
							" the'InstalationPath' property to 'PathToMyApp/Content/FenleZaInclude/'.  <a target = '_blank' href='http://www.vendor.example/MVCInstallation'>Help...</a> </div>");
						}
						else
						{
							// Shows the physical folder the include was expected in, computed from
							// the configured InstallationPath.
							page.Response.Write("<div style=\"border:dotted 2px #000000; font-family:Arial; font-size:13px; color:black; padding:5px; background:#ddddff; \">" +
							" <strong> FenleZa Installation </strong><br />" +
							"Copy the <b>FenleZa</b> include directory from your downloaded ZIP to your <em>InstallPath</em> directory: " +
							" <br />" + page.MapPath(InstallationPath) +
							" <a target = '_blank' href='http://www.vendor.example/Installation'>Help...</a></div>");
						}
					}
					catch
					{
						// Fallback when building the detailed message throws, for example if
						// MapPath fails. This text shows no path.
						page.Response.Write("<div style=\"border:dotted 2px #000000; font-family:Arial; font-size:13px; color:black; padding:5px; background:#ddddff; \">" +
						" <strong> FenleZa Installation </strong><br />" +
						"Copy the  <b>FenleZa</b> include directory from your downloaded ZIP to your <em>InstallPath</em> directory. <a target = '_blank' href='http://www.vendor.example/Installation'>Help...</a></div>");
					}
					// When the include is missing, the help box is written into the response and
					// nothing is registered.
					return false;
				}
			}

			// The include is registered once per key. Later calls with the same InstallationPath
			// and key are ignored by ClientScript.
			page.ClientScript.RegisterClientScriptInclude("FENLEZA_INIT_" + InstallationPath, myIncludeUrl);
			return true;
		}
	}
}
