/*
 * Requests pages from a temporary copy of the example site served by SiteHost. The fixture adds
 * the FenleZaInclude folder with include.js taken from the stubs folder, plus a page whose
 * InstallationPath points to a folder that does not exist. The tests check the script each control
 * writes, a postback raised by the spell button, and the installation help that appears until
 * include.js is found under Content.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Xunit;

namespace FenleZa.Tests
{
	/// <summary>The example site as example/start lays it out, in a temp copy.</summary>
	public class ExampleSite
	{
		public readonly string Dir = Path.Combine(Repo.Copy("example"), "example");
		public readonly SiteHost Host;

		public ExampleSite()
		{
			Repo.CopyDir(Path.Combine(Repo.Root, "FenleZaInclude"), Path.Combine(Dir, "FenleZaInclude"));
			// Overwriting is required because the folder copy above has already placed an
			// include.js at this path.
			File.Copy(Path.Combine(Repo.Root, "stubs/FenleZaInclude/include.js"), Path.Combine(Dir, "FenleZaInclude/include.js"), true);
			// This page points at ~/Nowhere/, which holds no include.js, for the last test in this
			// class.
			File.WriteAllText(Path.Combine(Dir, "Elsewhere.aspx"), "<%@ Page Language=\"C#\" %><%@ Register Assembly=\"FenleZa\" Namespace=\"FenleZa\" TagPrefix=\"fz\" %>" +
				"<form runat=\"server\"><fz:SpellTextBox ID=\"Box\" runat=\"server\" InstallationPath=\"~/Nowhere/\" /></form>");
			Host = SiteHost.Start(Dir);
		}
	}

	public class ExampleSiteTests : IClassFixture<ExampleSite>
	{
		readonly ExampleSite site;

		public ExampleSiteTests(ExampleSite site) { this.site = site; }

		[Fact]
		public void DefaultPageStartsEachControlOnce()
		{
			string page = site.Host.Get("Default.aspx");

			// A single match shows the include script tag is written once, even though several
			// controls are on the page.
			Assert.Single(Regex.Matches(page, "<script src=\"FenleZaInclude/include.js\""));
			Assert.Contains("FenleZa__Story.Fields = 'Story';FenleZa__Story.Delay = 500;try{document.getElementById('Story').setAttribute('maxlength',400);}catch(e){}FenleZa__Story.ActivateAsYouTypeOnLoad();", page);
			Assert.Contains("FenleZa__Check.Fields = 'Letter';FenleZa__Check.AddWordsToDictionary = 'SERVER';", page);
			Assert.Contains("FenleZa__Check.UniqueIDNetPostBack = 'Check';", page);
			Assert.Contains("onclick=\"try{FenleZa__Check.CheckInWindow();}catch(e){}\"", page);
			Assert.Contains("FenleZa__Automator.Fields = 'Title';FenleZa__Automator.ActivateAsYouTypeOnLoad();", page);
		}

		[Fact]
		public void RazorPageShowsTheHelpersOutput()
		{
			string page = site.Host.Get("Razor.aspx");
			Assert.Contains("<script type='text/javascript' src='FenleZaInclude/include.js'></script>", page);
			Assert.Contains(".Fields = 'Story';", page);
			Assert.Contains(".ActivateAsYouTypeOnLoad();", page);
			Assert.Contains("<input type=\"button\" value=\"Spell Check\"", page);
		}

		[Fact]
		public void ClosingTheSpellButtonPostsBackItsEvent()
		{
			string page = site.Host.Get("Default.aspx");
			Assert.DoesNotContain("Spell check complete.", page);
			// The event argument "thier;rievr" is what the page echoes back as the words left.
			// __VIEWSTATE and __EVENTVALIDATION are copied from the first response so that ASP.NET
			// accepts the postback.
			string form = "__EVENTTARGET=Check&__EVENTARGUMENT=thier%3Brievr&Story=&Letter=&Title=";
			foreach (string field in new[] { "__VIEWSTATE", "__EVENTVALIDATION" })
				form += "&" + field + "=" + HttpUtility.UrlEncode(Regex.Match(page, "id=\"" + field + "\" value=\"([^\"]*)\"").Groups[1].Value);

			Assert.Contains("<span id=\"Message\">Spell check complete. Words left: thier;rievr</span>", site.Host.Get("Default.aspx", "", form));
		}

		[Fact]
		public void AMissingIncludeShowsHelpUntilTheContentFolderHasIt()
		{
			string page = site.Host.Get("Elsewhere.aspx");
			Assert.Contains("FenleZa Installation", page);
			Assert.DoesNotContain("include.js", page);

			// The fixture is shared by every test in this class, so this folder remains for the
			// rest of the run. Once it exists, the page loads /Content/FenleZaInclude/include.js
			// instead of showing the help.
			Directory.CreateDirectory(Path.Combine(site.Dir, "Content/FenleZaInclude"));
			File.Copy(Path.Combine(site.Dir, "FenleZaInclude/include.js"), Path.Combine(site.Dir, "Content/FenleZaInclude/include.js"));
			page = site.Host.Get("Elsewhere.aspx");
			Assert.DoesNotContain("FenleZa Installation", page);
			Assert.Contains("<script src=\"/Content/FenleZaInclude/include.js\"", page);
		}
	}
}
