using System;
using System.IO;
using Xunit;

namespace FenleZa.Tests
{
	public class HandlerSites
	{
		// Two copies of the FenleZaInclude folder: one as shipped, one whose site turns on the
		// central dictionary in a file of its own.
		public readonly SiteHost Plain = SiteHost.Start(Repo.Copy("FenleZaInclude"));
		public readonly string CentralDir = Repo.Copy("FenleZaInclude");
		public readonly SiteHost Central;

		public HandlerSites()
		{
			// This Web.config turns on the central dictionary and names central.txt, which the
			// next line creates empty so the site starts with no saved words.
			File.WriteAllText(Path.Combine(CentralDir, "Web.config"), "<configuration><appSettings><add key=\"fenleza_usecentraldictionary\" value=\"true\" /><add key=\"fenleza_centraldictionaryfile\" value=\"central.txt\" /></appSettings></configuration>");
			File.WriteAllText(Path.Combine(CentralDir, "FenleZaInclude/dictionaries/central.txt"), "");
			Central = SiteHost.Start(CentralDir);
		}
	}

	public class HandlerTests : IClassFixture<HandlerSites>
	{
		readonly HandlerSites sites;

		public HandlerTests(HandlerSites sites) { this.sites = sites; }

		// Asks both endpoints and checks that they agree.
		static string Ask(SiteHost site, string command, string args = null, string extra = "")
		{
			string query = "command=" + command + extra + (args == null ? "" : "&args=" + Uri.EscapeDataString(args));
			string reply = site.Get("FenleZaInclude/core/default.aspx", query);
			Assert.Equal(reply, site.Get("FenleZaInclude/core/default.ashx", query));
			return reply;
		}

		string Ask(string command, string args = null, string extra = "") { return Ask(sites.Plain, command, args, extra); }

		[Fact]
		public void CtxSpellAndApiValidateFlagWords()
		{
			// The flags give one letter per word: T for correct and F for wrong. The last field
			// gives each word's error type, so "-SBE" reads as house fine, hosue misspelt, heck
			// banned, and thier an enforced correction.
			Assert.Equal("CTXSPELL\u0005s1\u0005TFFF\u0005-SBE", Ask("CTXSPELL", "house\u0001hosue\u0001heck\u0001thier", "&sender=s1"));
			Assert.Equal("APIVALIDATE\u0005\u0005TFF\u0005\u0001S\u0001B\u0005house\u0001hosue\u0001heck\u0005F", Ask("APIVALIDATE", "house\u0001hosue\u0001heck"));
			// The final field is T only when every word passes, as with "house" and "London".
			Assert.EndsWith("\u0005T", Ask("APIVALIDATE", "house\u0001London"));
		}

		[Fact]
		public void SuggestionCommandsAnswerWithSuggestionsAndDictionaries()
		{
			Assert.Equal("WINSETUP\u0005\u0005TF\u0005-\u0001S\u0005\u0001house\u0002ho sue\u0002has\u0002hes\u0005English (International)", Ask("WINSETUP", "house\u0001hosue"));
			Assert.Equal("WINSUGGEST\u0005\u0005house\u0002ho sue\u0002has\u0002hes\u0001the\u0002tea\u0002ten", Ask("WINSUGGEST", "hosue\u0001teh"));
			// With note=ADDLANGS, the reply also names the dictionary in use.
			Assert.Equal("CTXSUGGEST\u0005\u0005be leave\u0002believe\u0005English (International)", Ask("CTXSUGGEST", "beleave", "&note=ADDLANGS"));
			Assert.Equal("RAWSPELL\u0005\u0005hosue\u0005F\u0005house\u0002ho sue\u0002has\u0002hes\u0005S", Ask("RAWSPELL", "hosue"));
			// For a correct word, RAWSPELL lists the word itself as the only suggestion and leaves
			// the error type empty.
			Assert.Equal("RAWSPELL\u0005\u0005house\u0005T\u0005house\u0005", Ask("RAWSPELL", "house"));
		}

		[Fact]
		public void ApiSpellGivesSuggestionsUnlessNoSuggest()
		{
			Assert.Equal("APISPELL\u0005\u0005TF\u0005\u0001S\u0005\u0001house\u0002ho sue\u0002has\u0002hes\u0005house\u0001hosue", Ask("APISPELL", "house\u0001hosue"));
			// NOSUGGEST empties every suggestion list but keeps its slot.
			Assert.Equal("APISPELLARRAY\u0005\u0005TF\u0005\u0001S\u0005\u0001\u0005house\u0001hosue", Ask("APISPELLARRAY", "house\u0001hosue", "&note=NOSUGGEST"));
		}

		[Fact]
		public void ApiDymRebuildsThePhrase()
		{
			Assert.Equal("APIDYM\u0005\u0005the hosue is big\u0005the house is big\u0005English (International)", Ask("APIDYM", "the hosue is big"));
		}

		[Fact]
		public void ListDictsListsTheDicFiles()
		{
			Assert.Equal("LISTDICTS\u0005\u0005English (International)", Ask("LISTDICTS"));
		}

		[Fact]
		public void SaveWordNeedsTheCentralDictionarySetting()
		{
			// Without the setting, SAVEWORD answers with help text that quotes the required
			// appSettings line, HTML-escaped.
			Assert.Contains("&lt;add key=\"fenleza_usecentraldictionary\" value=\"true\" /&gt;", Ask("SAVEWORD", "quokka"));

			// quokka is unknown before it is saved. Afterwards it is in central.txt and passes on
			// the same running site.
			Assert.Equal("CTXSPELL\u0005\u0005F\u0005S", Ask(sites.Central, "CTXSPELL", "quokka"));
			Assert.Contains("quokka saved to", Ask(sites.Central, "SAVEWORD", "quokka"));
			Assert.EndsWith("quokka", File.ReadAllText(Path.Combine(sites.CentralDir, "FenleZaInclude/dictionaries/central.txt")).Trim());
			Assert.Equal("CTXSPELL\u0005\u0005T\u0005-", Ask(sites.Central, "CTXSPELL", "quokka"));
		}

		[Fact]
		public void ARequestWithoutCommandIsRefused()
		{
			Assert.Equal("No Command", sites.Plain.Get("FenleZaInclude/core/default.aspx", "args=house"));
			Assert.Equal("No Command", sites.Plain.Get("FenleZaInclude/core/default.ashx"));
		}

		[Fact]
		public void ScriptRepliesAreWrappedForTheIframe()
		{
			// script=1 wraps the same reply in a page whose script passes the body text to the
			// parent window.
			Assert.Equal("<html><head></head><body>CTXSPELL\u0005\u0005F\u0005S<script type=\"text/javascript\">window.parent.livespell.ajax.pickupIframe(document.body.innerHTML);</script></body></html>",
				Ask("CTXSPELL", "hosue", "&script=1"));
		}
	}
}
