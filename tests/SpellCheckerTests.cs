/*
 * Tests SpellChecker directly against a copy of the dictionaries folder, which the constructor
 * makes before each test. Engine loads the custom words, optionally the language-rule files, and
 * then the English (International) dictionary. The tests cover case handling, banned words,
 * enforced corrections, typo ranking, building and listing .dic files, word lists read from a file
 * and from a URL, phrase correction, phonetic suggestions and Metaphone keys.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace FenleZa.Tests
{
	public class SpellCheckerTests
	{
		readonly string dictionaries;

		public SpellCheckerTests()
		{
			Repo.FakeRequest();
			dictionaries = Path.Combine(Repo.Copy("FenleZaInclude"), "FenleZaInclude", "dictionaries");
		}

		// Loaded the way renderAJAXHandler loads it.
		SpellChecker Engine(bool rules = true)
		{
			SpellChecker c = new SpellChecker();
			c.DictionaryPath = dictionaries;
			c.LoadCustomDictionary("custom.txt");
			if (rules)
			{
				c.LoadCustomBannedWords("language-rules/banned-words.txt");
				c.LoadEnforcedCorrections("language-rules/enforced-corrections.txt");
				c.LoadCommonTypos("language-rules/common-mistakes.txt");
			}
			c.LoadDictionary("English (International)");
			return c;
		}

		[Fact]
		public void ChecksWordsAgainstTheDictionary()
		{
			SpellChecker c = Engine();
			Assert.True(c.SpellCheckWord("house"));
			Assert.True(c.SpellCheckWord("House"));
			Assert.False(c.SpellCheckWord("hosue"));

			c.CaseSensitive = true;
			// With CaseSensitive on, the lower-case "london" fails even though "London" is
			// accepted.
			Assert.False(c.SpellCheckWord("london"));
			c.CaseSensitive = false;
			Assert.True(c.SpellCheckWord("london"));

			// All-caps words pass by default, so the misspelt "HOSUE" is accepted until
			// IgnoreAllCaps is turned off. Numbers pass either way.
			Assert.True(c.SpellCheckWord("HOSUE"));
			c.IgnoreAllCaps = false;
			Assert.False(c.SpellCheckWord("HOSUE"));
			Assert.True(c.SpellCheckWord("HOUSE"));
			Assert.True(c.SpellCheckWord("1234"));
		}

		[Fact]
		public void AppliesTheLanguageRules()
		{
			SpellChecker c = Engine();
			Assert.False(c.SpellCheckWord("heck"));
			Assert.Equal('B', c.ErrorTypeWord("heck"));

			// For an enforced correction, the suggestions are exactly the listed replacements.
			Assert.Equal(new[] { "regardless", "irrespective" }, c.Suggestions("irregardless"));
			Assert.Equal('E', c.ErrorTypeWord("irregardless"));
			Assert.Equal('S', c.ErrorTypeWord("hosue"));

			// Without the common-mistakes rule another word would rank first.
			Assert.Equal("how", Engine(false).Suggestions("hwo")[0]);
			Assert.Equal("who", c.Suggestions("hwo")[0]);
		}

		[Fact]
		public void LoadsBuiltAndCustomDictionaries()
		{
			SpellChecker c = new SpellChecker();
			c.DictionaryPath = dictionaries;
			// Building the .dic text loads none of its words.
			string text = c.BuildDictionary(new[] { "zebra", "quartz", "Zurich", "zeppelin" });
			File.WriteAllText(Path.Combine(dictionaries, "Tiny Test.dic"), text, System.Text.Encoding.GetEncoding("ISO-8859-1"));
			// The names beginning with _ and . check that ListDictionaries hides such files.
			File.WriteAllText(Path.Combine(dictionaries, "_Hidden.dic"), text);
			File.WriteAllText(Path.Combine(dictionaries, ".Dot.dic"), text);
			File.WriteAllText(Path.Combine(dictionaries, "..", "Outside.dic"), text);

			// Outside.dic lies one folder above DictionaryPath. Loading "../Outside" must not read
			// it, so its words stay unknown.
			c.LoadDictionary("../Outside");
			Assert.False(c.SpellCheckWord("zebra"));
			Assert.False(c.SpellCheckWord("quartz"));
			c.LoadDictionary("Tiny Test");
			Assert.True(c.SpellCheckWord("zeppelin"));
			Assert.True(c.SpellCheckWord("Zurich"));
			Assert.Contains("zebra", c.Suggestions("zebar"));
			string[] listed = c.ListDictionaries();
			Assert.Contains("Tiny Test", listed);
			Assert.Contains("English (International)", listed);
			Assert.DoesNotContain("_Hidden", listed);
			Assert.DoesNotContain(".Dot", listed);

			string file = Path.Combine(dictionaries, "extra.txt");
			File.WriteAllLines(file, new[] { "wombat", "numbat" });
			string url = Path.Combine(dictionaries, "remote.txt");
			// The \r\n, the \n and the leading spaces check that each line is trimmed, since
			// "bilby" must pass afterwards.
			File.WriteAllText(url, "quokka\r\n  bilby\n");
			c.LoadCustomDictionary(file);
			// Mono's WebClient reads web.config when a request is current; the hand-made one has none.
			System.Web.HttpContext.Current = null;
			// A file URI lets the word list be read without a server.
			c.LoadCustomDictionaryFromURL(new Uri(url).AbsoluteUri);
			Repo.FakeRequest();
			Assert.True(c.SpellCheckWord("numbat"));
			Assert.True(c.SpellCheckWord("bilby"));
			Assert.False(c.SpellCheckWord("dingo"));
		}

		[Fact]
		public void DidYouMeanReplacesEachMisspeltWord()
		{
			SpellChecker c = Engine();
			// Misspelt words are replaced in place while the commas, spaces and question marks
			// stay where they were. A phrase with nothing wrong gives an empty string.
			Assert.Equal("the house is big, my friend", c.DidYouMean("the hosue is big, my frend"));
			Assert.Equal("", c.DidYouMean("the house is big"));
			Assert.Equal("is it a house?", c.DidYouMean("is it a hosue?"));
		}

		[Fact]
		public void FindsSoundAlikeSuggestions()
		{
			SpellChecker c = Engine();
			// "believe" is two edits from "beleave": only the phonetic keys find it.
			Assert.Contains("believe", c.Suggestions("beleave"));
			// Accented letters count as their plain ones.
			c.AddCustomDictionaryFromArray(new[] { "Ñandú" });
			Assert.Contains("Ñandú", c.Suggestions("nandu"));
		}

		[Fact]
		public void MetaphoneKeysFollowTheRules()
		{
			// Each expected key can be traced through Metaphone. For example, "xylophone" becomes
			// "SYLOPHONE", then S, Y dropped before L, L, PH as F and N, giving "SLFN".
			Assert.Equal("NT", Linguistics.Metaphone("knight"));
			Assert.Equal("RT", Linguistics.Metaphone("wright"));
			Assert.Equal("SLFN", Linguistics.Metaphone("xylophone"));
			Assert.Equal("0M", Linguistics.Metaphone("thumb"));
			Assert.Equal("ST", Linguistics.Metaphone("city"));
			Assert.Equal("SKL", Linguistics.Metaphone("school"));
			Assert.Equal("NXN", Linguistics.Metaphone("nation"));
			Assert.Equal("WL", Linguistics.Metaphone("wheel"));
			Assert.Equal("YL", Linguistics.Metaphone("yellow"));
			// Digits and punctuation are removed before keying, and a word with no letters gives
			// an empty key.
			Assert.Equal("KT", Linguistics.Metaphone("Cat-1"));
			Assert.Equal("", Linguistics.Metaphone("42"));
		}

		[Fact]
		public void TrialNoticesStayWithoutALicenceKey()
		{
			SpellChecker c = Engine();
			// Tries the three-letter words qaa to qzz until one has error type X; the first
			// suggestion for that word must contain "Trial".
			string trialWord = Enumerable.Range('a', 26).SelectMany(x => Enumerable.Range('a', 26).Select(y => "q" + (char)x + (char)y))
				.First(w => c.ErrorTypeWord(w) == 'X');
			Assert.Contains("Trial", c.Suggestions(trialWord)[0]);
		}
	}
}
