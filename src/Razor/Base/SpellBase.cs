using System;

namespace FenleZa.Razor.Base
{
	public class SpellBase
	{
		#region variables
		public string
			InstallationPath = "FenleZaInclude/";

        //Specifies aspects of the form that will be spellchecked (e.g. ALL, All <INPUT> TYPES, <TEXTAREA> only, etc)
		public string
			FieldsToSpellCheck = "ALL";

        //The language of the dictionary used for the spell-checker (e.g. English (UK), English(USA), Espanol, Deutsch, Francais)
		public string
			DictionaryLanguage = "English (International)";

       //I18N language
		public string
			UserInterfaceLanguage = "en";

        //Specified the CSS colou used on the user interface
		public string
			CSSTheme = "classic";

       //Removed any buttons from the user interface
		public string
			HiddenButtons = "";

        //If true, the user will not be allowed to navigate away from the page (by submitting it to the server) until there are no more misspellings in the control.
		public bool
        StrictSpellCheck;

        //If true it will ignore misspelled whole CAPS words (like acronyms)
		public bool
			IgnoreAllCaps = true;

        //If true it will ignore whole misspelled numbers like "2934891"
		public bool
			IgnoreNumeric = true;

        //If true, the case of words must pass the spellcheck as well (e.g EGG will pass if egg is in the dictionary, if CaseSensitive is false).
		public bool
			CaseSensitive = true;

		public bool
			CheckGrammar = true;

		public bool
			SafeAjaxHandler = true;

		public bool
			DeferScripts = false;

		public bool
			BypassAuthentication = false;


        //Enum to specify how the spellchecker can save words to the central dictionary.
		public AddToDicType
			AddWordsToDictionary;

		#endregion


		#region methods

		public string
            JavaScriptId()
		{
			// Yields "FenleZa__" plus eight uppercase hex digits, e.g. "FenleZa__3F0A9C1B".
			return "FenleZa" + "__" + GetRandomHexNumber(8);
		}
	
		private string GetRandomHexNumber(int digits)
		{
			string rets = "";
			// Random is not thread-safe, and this instance is shared by every SpellBase, so each
			// id is built under the lock.
			lock (random)
				for (int i = 0; i < digits; i++) rets += random.Next(16).ToString("X");
			return rets;
		}

		/// <summary>
		/// A single shared instance keeps ids made in quick succession from repeating through
		/// identical time-based seeds.
		/// </summary>
		static Random random = new Random();

		#endregion
	}
}
