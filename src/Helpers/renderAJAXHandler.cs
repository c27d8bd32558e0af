/*
 * Answers spell-check requests with a delimited text reply, or, in script mode, with an HTML page.
 * Settings are read from app settings first, each with a fallback. A SpellChecker is then set up
 * with custom words, language rules and the requested dictionaries. The upper-cased command picks
 * at most one branch, and an unknown command writes no reply body. Each branch starts its reply
 * with the command name and the caller's "sender" value, so the client can match replies to
 * requests.
 */
using System;
using System.Web;
using System.Web.Configuration;

namespace FenleZa.Helpers
{
	public class renderAJAXHandler
	{
		/// <summary>
		/// Only angle brackets are escaped, so in script mode words and messages show as text in
		/// the HTML body. Ampersands and quotes are written as they are.
		/// </summary>
		public static void SafeWrite(string x, HttpResponse r, HttpServerUtility c)
		{
			x = x.Replace("<", "&lt;").Replace(">", "&gt;");
			r.Write(x);
		}

		/// <summary>
		/// The query string wins over the form when both carry the name. If neither has it, the
		/// form lookup returns null, which callers test for.
		/// </summary>
		public static string requestVar(string varName, HttpRequest req)
		{
			if (req.QueryString[varName] != null)
				return req.QueryString[varName];
			else
				return req.Form[varName];
		}

		public static void process(System.Web.HttpContext context)
		{
			string licenseKey = "TRIAL";
			bool useCentralDictionary = false;
			string centralDictionaryFile = "custom.txt";

			try
			{
				licenseKey = WebConfigurationManager.AppSettings["fenleza_key"];
				if (licenseKey == null) licenseKey = "TRIAL";
			}
			catch (Exception)
			{
				licenseKey = "TRIAL";
			}

			try
			{
				// When the setting is missing, ToLower on null throws and the catch gives false.
				// Any value other than "true" in any case also gives false.
				useCentralDictionary = (WebConfigurationManager.AppSettings["fenleza_usecentraldictionary"].ToLower() == "true");
			}
			catch (Exception)
			{
				useCentralDictionary = false;
			}

			try
			{
				centralDictionaryFile = WebConfigurationManager.AppSettings["fenleza_centraldictionaryfile"];
				if (centralDictionaryFile == null) centralDictionaryFile = "custom.txt";
			}
			catch (Exception)
			{
				centralDictionaryFile = "custom.txt";
			}

			string function = "";

			System.Web.HttpServerUtility s = System.Web.HttpContext.Current.Server;

			System.Web.HttpResponse r = context.Response;
			System.Web.HttpRequest q = context.Request;

			// The command is upper-cased and trimmed, so " winsetup" matches WINSETUP.
			if (requestVar("command", q) != null)
				function = requestVar("command", q).ToUpper().Trim();
			else
			{
				SafeWrite("No Command", r, s);
				// With no command, "No Command" is written and the response is ended before any
				// checker is built.
				r.End();
			}
		
			SpellChecker c = new SpellChecker();

			// The path is resolved against the request's folder, so dictionaries must sit in a
			// "dictionaries" folder beside the handler's parent folder.
			string dictionaryPath = q.MapPath("../dictionaries");

			c.DictionaryPath = dictionaryPath;

			if (licenseKey != "TRAIL") c.LicenceKey = licenseKey;
		
			c.IgnoreAllCaps = false;
			c.IgnoreNumeric = false;
			c.CaseSensitive = true;
			// These load on every request before any command runs, so each branch sees the custom
			// words, banned words, enforced corrections and typo rules.
			c.LoadCustomDictionary(centralDictionaryFile);
			c.LoadCustomBannedWords("language-rules/banned-words.txt");
			c.LoadEnforcedCorrections("language-rules/enforced-corrections.txt");
			c.LoadCommonTypos("language-rules/common-mistakes.txt");
		

			r.BufferOutput = true;
			r.Buffer = true;

			string dicts = "English (International)";
			string optionalArgs = "";
			bool useScript = false;

			string sessionId = "";

			string args = "";

			// Every parameter is optional, and the defaults above stand when one is absent.
			if (requestVar("args", q) != null)
				args = requestVar("args", q);

			if (requestVar("lan", q) != null)
				dicts = requestVar("lan", q);

			if (requestVar("note", q) != null)
				optionalArgs = requestVar("note", q);
			
			if (requestVar("sender", q) != null)
				sessionId = requestVar("sender", q);
			
			// The mere presence of "script" turns script mode on, whatever its value.
			if (requestVar("script", q) != null)
				useScript = true;

			// Script mode wraps the reply in an HTML page that can load in an iframe. The page is
			// closed at the end of the method.
			if (useScript)
			{
				r.Write("<html><head></head><body>");
				r.ContentType = "text/html";
			}
			else
				r.ContentType = "text/plain";

			// "lan" may list several dictionaries. For example, "English (UK), Francais" loads two
			// after trimming.
			string[] dictionaryList = dicts.Split(',');
			
			foreach(string dictionary in dictionaryList)
			{
				string dictNow = dictionary.Trim();
				// Blank names, names holding any character invalid in a file name (such as a
				// slash), and names made only of dots like ".." are skipped. A name therefore
				// can't point outside the dictionaries folder.
				if (dictNow.Length == 0 || dictNow.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0 || dictNow.Trim('.').Length == 0)
					continue;
				c.LoadDictionary(dictNow);
			}

			// W separates per-word entries, X separates the items of one list, and Y separates the
			// fields of a reply.
			char W_DELIM = (char) 0x1;
			char X_DELIM = (char) 0x2;
			char Y_DELIM = (char) 0x5;

			string join_W_DELIM = new string(W_DELIM, 1);
			string join_X_DELIM = new string(X_DELIM, 1);
			string join_Y_DELIM = new string(Y_DELIM, 1);
		

			if (function == "SAVEWORD") 
			{
				SafeWrite("SAVEWORD", r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);


				if (useCentralDictionary)
				{
					// Doubled backslashes are collapsed, for when DictionaryPath already ends in
					// one.
					string fname = c.DictionaryPath + "\\" + centralDictionaryFile;

					try
					{
						fname = fname.Replace("\\\\", "\\");
						// The word is appended only if the file already exists. Otherwise nothing
						// is written after the header.
						if (System.IO.File.Exists(fname))
						{
							System.IO.StreamWriter F = System.IO.File.AppendText(fname);
							F.WriteLine( args );
							F.Close();
							SafeWrite(args + " saved to " + fname, r, s);
						}
					}
					catch (Exception)
					{
						SafeWrite(args + " could not be saved to " + fname + ". Check your permissions and file strcuture.", r, s);

					}
				}
				else
				{
					SafeWrite("!! To allow a centralized custom add-to-dictionary you must add to web.config:<appSettings>...<add key=\"fenleza_usecentraldictionary\" value=\"true\" /> ", r, s);

				}





			}

			if (function == "WINSETUP")
			{
				string[] words = args.Split(W_DELIM);
				
				int maxsugs = 5;
				string [] word_types = new string[words.Length];
				string [] spells = new string[words.Length];
				string [] suggs = new string[words.Length];

				int suggs_added = 0, suggs_count = 0;

				for (int i = 0; i < words.Length; i++)
				{
					word_types[i] = "-";

					// Suggestions are built for at most maxsugs + 1 = 6 misspelled words. Later
					// entries stay null and are written as empty by Join.
					if (suggs_count < maxsugs + 1) suggs[i] = "";

					spells[i] = (c.SpellCheckWord(words[i]) == true ? "T" : "F");

					if (spells[i] == "F")
					{
						word_types[i] = c.ErrorTypeWord(words[i]).ToString();

						if (suggs_count < maxsugs + 1)
						{
							suggs_count++;
							suggs[i] = String.Join(join_X_DELIM, c.Suggestions(words[i]));			

							suggs_added = i + 1;
						}
					}
				}

				// The array is cut after the last word that got suggestions. With ten words
				// misspelled at positions 1 and 4, suggs keeps five entries.
				Array.Resize(ref suggs, suggs_added);
					
				SafeWrite("WINSETUP", r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join("", spells), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, word_types), r, s);		
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, suggs), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				// The loaded dictionary names follow as a final field, X-separated.
				SafeWrite(String.Join(join_X_DELIM, c.ListDictionaries()), r, s);

			}

			if (function == "LISTDICTS")
			{
				SafeWrite("LISTDICTS", r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_X_DELIM, c.ListDictionaries()), r, s);
			}

			if (function == "WINSUGGEST")
			{
				string[] words = args.Split(W_DELIM);

				string [] suggs = new string[words.Length];

				// One suggestion list is built per word, whether or not the word is spelled right.
				for (int i = 0; i < words.Length; i++)
					suggs[i] = String.Join(join_X_DELIM, c.Suggestions(words[i]));			

				SafeWrite("WINSUGGEST", r, s);			
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, suggs), r, s);
			}

			if (function == "CTXSPELL") 
			{
				
				string [] words = args.Split(W_DELIM);

				string [] word_types = new string[words.Length];
				string [] spells = new string[words.Length];

				for (int i = 0; i < words.Length; i++)
				{
					spells[i] = (c.SpellCheckWord(words[i]) == true ? "T" : "F");
					word_types[i] = "-";

					if (spells[i] == "F")
					{
						word_types[i] = c.ErrorTypeWord(words[i]).ToString();
					}
				}

				SafeWrite("CTXSPELL", r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join("", spells), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				// Joined with no separator: each error type is one character, and "-" marks a
				// correct word, so character i belongs to word i.
				SafeWrite(String.Join("", word_types), r, s);
			}

			if (function == "CTXSUGGEST")
			{
				System.Web.HttpContext.Current.Application["hello"] = "Hello";

				SafeWrite("CTXSUGGEST", r, s);			
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				// Here args is one word, not a W-separated list.
				SafeWrite(String.Join(join_X_DELIM, c.Suggestions(args)), r, s);

				// The upper-casing makes "addlangs" work too; it appends the dictionary list.
				if (optionalArgs .ToUpper() == "ADDLANGS")
				{
					SafeWrite(join_Y_DELIM, r, s);
					SafeWrite(String.Join(join_X_DELIM, c.ListDictionaries()), r, s);
				}
			}
		
			if (function == "RAWSPELL")
			{
				string theWord = args;
				bool spelled = c.SpellCheckWord(theWord);
				SafeWrite("RAWSPELL", r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(theWord, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite((spelled == true ? "T" : "F"), r, s);
				SafeWrite(join_Y_DELIM, r, s);

				// A correct word is echoed again as the last field. Otherwise the suggestions and
				// the one-character error type follow.
				if (spelled == true)
				{
					SafeWrite(theWord, r, s);
					SafeWrite(join_Y_DELIM, r, s);
				}
				else
				{
					SafeWrite(String.Join(join_X_DELIM, c.Suggestions(theWord)), r, s);
					SafeWrite(join_Y_DELIM, r, s);
		
					SafeWrite(new string(c.ErrorTypeWord(theWord), 1), r, s);
				}
			}

			if(function == "APIVALIDATE")
			{
				string validWords = "T";
									
				string [] words = args.Split(W_DELIM);

				// This overrides the earlier CaseSensitive = true. Matching is case-sensitive only
				// when "note" equals the exact string shown.
				c.CaseSensitive = (optionalArgs == "CASESENSITVE");

				string [] word_types = new string[words.Length];
				string [] spells = new string[words.Length];

				for (int i = 0; i < words.Length; i++)
				{
					spells[i] = (c.SpellCheckWord(words[i]) == true ? "T" : "F");
					if (spells[i] == "F")
					{
						// Correct words leave a null type, which appears as an empty entry between
						// W delimiters.
						word_types[i] = c.ErrorTypeWord(words[i]).ToString();
						validWords = "F";
					}
				}

				SafeWrite(function, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join("", spells), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, word_types), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, words), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				// The last field is "T" only if every word passed.
				SafeWrite(validWords, r, s);
			}

			if (function == "APISPELL" || function == "APISPELLARRAY")
			{

				string [] words = args.Split(W_DELIM);
		
				// Suggestions are skipped unless "note" is exactly "NOSUGGEST", and correct words
				// get null entries.
				bool suggsRequired = (optionalArgs != "NOSUGGEST");

				string [] word_types = new string[words.Length];
				string [] suggs = new string[words.Length];
				string [] spells = new string[words.Length];

				for (int i = 0; i < words.Length; i++)
				{
					spells[i] = (c.SpellCheckWord(words[i]) == true ? "T" : "F");
					if (spells[i] == "F")
					{
						word_types[i] = c.ErrorTypeWord(words[i]).ToString();
						if (suggsRequired)
						{
							suggs[i] = String.Join(join_X_DELIM, c.Suggestions(words[i]));
						}
						else
						{
							suggs[i] = "";				
						}
					}
				}

				// The received command name is echoed, so one branch serves both names.
				SafeWrite(function, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join("", spells), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, word_types), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, suggs), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(String.Join(join_W_DELIM, words), r, s);
			}
			if (function == "APIDYM")
			{
				SafeWrite("APIDYM", r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(sessionId, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(args, r, s);
				SafeWrite(join_Y_DELIM, r, s);
				// The "did you mean" result is sent between the echoed text and the requested
				// dictionary list.
				SafeWrite(c.DidYouMean(args), r, s);
				SafeWrite(join_Y_DELIM, r, s);
				SafeWrite(dicts, r, s);
			}


			// Closes the page. The script hands the body's HTML to the parent window's
			// pickupIframe handler.
			if (useScript)
			{
				r.Write("<script type=\"text/javascript\">window.parent.livespell.ajax.pickupIframe(document.body.innerHTML);</script>");
				r.Write("</body></html>");
			}
		}
	}
}
