/*
 * Checks spelling against word lists held in memory and ranks replacement suggestions for misspelt
 * words. Each list is stored twice: as ordinally sorted buckets of words keyed by the character
 * code of the first letter, and as a phonetic index that maps Metaphone codes to "letter plus
 * index" positions in those buckets. Lists come from .dic files (parsed by DecypherStrDict and
 * shared through ASP.NET application state) or from raw word arrays (indexed by BuildDictionary).
 * Suggestions merges one-edit variants that pass SimpleSpell with phonetic matches, then DistSort
 * scores and trims them. The banned, enforced and common-typo tables override the ordinary lookup.
 */
using System;
using System.Collections.Generic;
using System.Text;
// ReSharper disable All

namespace FenleZa
{
    public class SpellChecker
    {
        /// <summary>
        /// Maps dictionary id to a table from first-character code to that bucket's words, sorted
        /// ordinally. Both SimpleSpell's binary search and the positions in G_METArray depend on
        /// this order.
        /// </summary>
        private Dictionary<String, Dictionary<int, String[]>> G_DictArray = new Dictionary<string, Dictionary<int, string[]>>();
        

        /// <summary>
        /// Maps dictionary id, then first-character code of a phonetic code, then the phonetic code
        /// itself to a "|"-joined list of positions such as "c1", meaning word index 1 in the 'c'
        /// bucket of G_DictArray.
        /// </summary>
        private Dictionary<String, Dictionary<int, Dictionary<String, String>>> G_METArray = new Dictionary<String, Dictionary<int, Dictionary<String, String>>>();
        /// <summary>
        /// Maps dictionary id to the third section of its .dic file with "$" put in front, which
        /// DistSort searches for "$WORD$" to give a ranking bonus.
        /// </summary>
        private Dictionary<String, String> G_PosArray = new Dictionary<String, String>();
        private String[] G_ContextArray;
        public bool CaseSensitive; 
        public bool IgnoreAllCaps = true;
        public bool IgnoreNumeric = true;
        /// <summary>
        /// Added to both cut-offs in DistSort, so a larger value lets through more suggestions and
        /// suggestions that score worse.
        /// </summary>
        public int SuggestionTollerance = 1;
        public String LicenceKey = "";
        /// <summary>
        /// The UNCASED cache is keyed by the lower-cased word and the CASED cache by the exact
        /// word. SimpleSpell only writes to them on a successful lookup, and every dictionary load
        /// clears them.
        /// </summary>
        private Dictionary<String, bool> SimpleSpellCache_UNCASED = new Dictionary<String, bool>();
        private Dictionary<String, bool> SimpleSpellCache_CASED = new Dictionary<String, bool>();
        private Dictionary<String, String[]> Suggestions_CACHE = new Dictionary<String, String[]>();
        /// <summary>
        /// Lower-cased typo mapped to its intended word. DistSort subtracts 4 from the weight of a
        /// suggestion that matches the mapped word.
        /// </summary>
        private Dictionary<String, String> GCommonTypos = new Dictionary<String, String>();
        /// <summary>
        /// Only whether a key is present matters; the stored bool is never read. A present key
        /// makes a word fail every check and drops it from suggestions.
        /// </summary>
        private Dictionary<String, bool> GBanned = new Dictionary<String, bool>();
        /// <summary>
        /// Lower-cased word mapped to the corrections that Suggestions returns for it before any
        /// other lookup.
        /// </summary>
        private Dictionary<String, String[]> GEnforced = new Dictionary<String, String[]>();

        public String DictionaryPath
        {
            get { return m_DictionaryPath; }
            set
            {
                m_DictionaryPath = value;
                // Adds a trailing separator that matches the style already in use: "a/b" becomes
                // "a/b/", "dicts" becomes "dicts\", and an empty path stays empty so that it means
                // the current directory.
                if (m_DictionaryPath != "" && !m_DictionaryPath.EndsWith("/") && !m_DictionaryPath.EndsWith("\\")) {
                    if (m_DictionaryPath.Contains("/")) m_DictionaryPath += "/"; else m_DictionaryPath += "\\";
                }
            }
        }
        private string m_DictionaryPath = "dictionaries/";

        
        /// <summary>
        /// Returns "" when every word token passes. Otherwise it returns the phrase rebuilt with
        /// each failing word replaced by its top suggestion, or removed when there is none.
        /// </summary>
        public String DidYouMean(String phrase)
        {
            String[] Tokens = TokenizeString(phrase);
            bool WordFail = false;
            for (int i = 0; i < Tokens.Length; i++)
            {
                String token = Tokens[i];
                // Tokens that do not match the word pattern, such as separators, e-mail addresses,
                // tags and URLs, are copied through unchanged.
                if (isWord(token)&& !SpellCheckWord(token) )
                {
                    String[] suggs = Suggestions(token);
                    if (suggs.Length > 0)
                    {
                        Tokens[i] = suggs[0];
                        WordFail = true;
                    }
                    else
                    {
                        WordFail = true;
                        Tokens[i] = "";
                    }
                }

            }
            if (!WordFail) return "";

            // The separators kept by TokenizeString are still in the array, so joining with no
            // delimiter restores the original spacing and punctuation.
            return String.Join("", Tokens);
        }
        public void AddCustomDictionaryFromArray(String[] ArrWholeDict)
        {
            BuildDictionary(ArrWholeDict, "SPELL.INPUT.ARRAY");
        }
        /// <summary>
        /// Looks in both the upper-case and lower-case first-letter buckets of each dictionary, in
        /// turn, for the word compared without case. The first hit is returned with its stored
        /// casing, for example "london" could become "London". A banned word gives "".
        /// </summary>
        public String CorrectCase(String word, bool capitalized)
        {
            int lower = DicIndex(word.ToLower()[0]);
            int upper = DicIndex(word.ToUpper()[0]);
            int[] ints = { upper , lower };
            string correctCase = "";
            if (GBanned.ContainsKey(word.ToLower())) return "";
            foreach(KeyValuePair<String, Dictionary<int, String[]>> kvp in G_DictArray)
            {
                if (correctCase.Length > 0) break;
                foreach (int Index in ints)
                {
                    if (!kvp.Value.ContainsKey(Index)) continue;
                    int found = Array.BinarySearch(kvp.Value[Index], word, new System.Collections.CaseInsensitiveComparer());
                    if(found > -1)
                    {
                        correctCase = kvp.Value[Index][found];
                        break;
                    }
                }
            }
            // Capitalised only changes the first character, so a stored "iPhone" is returned as
            // "IPhone" when capitalized is true.
            if (correctCase.Length > 0) if (capitalized) correctCase = Capitalise(correctCase);
            return correctCase;
        }
        /// <summary>
        /// Scores how far a suggestion is from the typed word, where lower means closer. For
        /// example, "teh" against "the" starts from a Levenshtein distance of 2, loses 2 because
        /// the vowel skeletons match, loses 0.9 twice because the sorted and the deduplicated
        /// letters match, and gains 0.8 on the last skeleton line, which gives -1.0.
        /// </summary>
        double psuedolevenshtein(String word, String tryword)
        {
            // The early returns give fixed scores that rank above the edit-based path: an exact
            // match scores -10, a case-only difference 0.5, a punctuation-only difference 0.4 (1.4
            // if only one of them has an apostrophe), and an accent-only difference 1.
            if (word == tryword) return -10;
            // True when exactly one of the two words starts with a character that is its own
            // upper-case form; this adds a penalty that grows with length.
            bool oneIsCapital = !((word.ToUpper()[0] == word[0]) == (tryword.ToUpper()[0] == tryword[0]));
            String w1 = word.ToLower();
            String w2 = tryword.ToLower();
            if (w1 == w2) return 0.5;
            w1 = cleanPunctuation(w1);
            w2 = cleanPunctuation(w2);
            if (w1 == w2)
            {
                if (word.Contains("'") != tryword.Contains("'")) return 1.4;
                return 0.4;
            }
            w1 = cleanForeign(w1);
            w2 = cleanForeign(w2);
            
            if (w1 == w2) return 1;
            String no_WVow1 = stripVowels(w1);
            String no_WVow2 = stripVowels(w2);
            // From here the score begins as the plain edit distance of the lower-cased,
            // punctuation-free and accent-free forms, and the lines below move it up or down.
            double Levs = LevenstienDistance(w1, w2);
            if (word.Contains("'") != tryword.Contains("'")) Levs++;
            if (no_WVow1 == no_WVow2) Levs -= 2;
            char last1 = w1[w1.Length - 1];
            char last2 = w2[w2.Length - 1];
            if (w1[0] != w2[0]) Levs += 0.5;
            if (last1 == last2) Levs -= 0.3;

            if (w1.Length > 2)
                if (last1 == 's' && last2 == 's')
                    Levs -= 0.4;

            int len = w2.Length;
            if (oneIsCapital)
            {
                Levs += 1;
                if (len > 3) Levs += 0.15;
                if (len > 4) Levs += 0.25;
                if (len > 5) Levs += 0.25;
                if (len > 6) Levs += 0.1;
            }
            // A suggestion made of several words is penalised by one for each extra piece, plus
            // more for each piece that is short or has no vowels, so that splits into fragments
            // rank low.
            if (w2.Contains(" "))
            {
                String[] spaceBits = w2.Split(' ');
                Levs += spaceBits.Length - 1;
                foreach (String piece in spaceBits)
                {
                    if (stripVowels(piece) == piece)
                    {
                        Levs += 1.5;
                        if (piece.Length == 1) Levs += 1;
                    }
                    if (piece.Length == 1) Levs += 1.5;
                    if (piece.Length < 2) Levs += 1.0;
                    if (piece.Length < 3) Levs += 0.6;
                    if (piece.Length < 4) Levs += 0.4;
                }
            }

            w1 = w1.Replace(" ", "");
            w2 = w2.Replace(" ", "");

            // Sorted letters that match mean the two words are anagrams, for example a
            // transposition, and such pairs get a bonus.
            char[] w1array = w1.ToCharArray();
            char[] w2array = w2.ToCharArray();
            Array.Sort(w1array);
            Array.Sort(w2array);
            if (new String(w1array) == new String(w2array)) Levs += -0.9;
            w1array = RemoveDuplicates(w1array);
            w2array = RemoveDuplicates(w2array);
            if (new String(w1array) == new String(w2array)) Levs += -0.9;
            // These replacements merge common spelling variants (ie/y, z/s, ph/f), so words that
            // differ only in these ways score one point closer.
            w1 = w1.Replace("ie", "y");
            w2 = w2.Replace("ie", "y");
            w1 = w1.Replace("z", "s");
            w2 = w2.Replace("z", "s");
            w1 = w1.Replace("ph", "f");
            w2 = w2.Replace("ph", "f");
            if (w1 == w2) Levs -= 1;

            if (w2 == no_WVow2) Levs += 0.4;
            if (no_WVow1 == no_WVow2) Levs -= -0.8;
            
            
            return Levs;
        }
        /// <summary>
        /// Character set used by hashstr and randstr to map numbers to characters.
        /// </summary>
        string validReg = "1234567890QWERTYUPLKJHGFDAZXCVNM";
       private String randstr(int len)
        {
            String str = "";
            int pos = 0;
            Random rnd = new Random();
            while (len-- > 0)
            {
                pos = rnd.Next(0, validReg.Length - 1);
                str += validReg[pos];
            }
            return str;
        }
        
       
        /// <summary>
        /// Folds the characters of the input, with a position term, into a value from 1 to 78. It
        /// is used by the trial check and by LoadPro.
        /// </summary>
        private int strInteger(string input)
        {
            int num = 0;
            int k = 0;
            foreach (Char c in input)
            {
                num += k+(k%5) + c;
                ++k;
            }
            return 1 + num % 78;

        }
        public String[] TokenizeString(String phrase)
        {


            // Earlier alternatives win, so entities, e-mail addresses, HTML tags, URLs and www
            // addresses are each kept whole before the word pattern can match parts of them.
            // Because every alternative is a capturing group, Split keeps the matched text in the
            // result between the separator pieces.
            System.Text.RegularExpressions.Regex regExp = new System.Text.RegularExpressions.Regex("(\\&amp\\;[a-zA-Z0-9]{1,6}\\;)|(\\&[a-zA-Z0-9]{1,6}\\;)|([a-zA-Z0-9._-]+@[a-zA-Z0-9.-]+\\.[a-zA-Z]{2,4})|(<\\/?\\w+[^>]*>)|([a-zA-Z]{2,5}:\\/\\/[^\\s]*)|(www\\.[^\\s]+[\\.][a-zA-Z-]{2,4})|([\\w'`¥íë\\x81-\\xFF]+)|([^\\s]+[\\.][a-zA-Z-]{2,4})|([\\w]+)", System.Text.RegularExpressions.RegexOptions.Compiled | System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            return regExp.Split(phrase);
        }
        private bool isWord(String str)
        {
            // Accepts only runs of word characters, apostrophes, backticks and high Latin-1
            // characters, so tokens containing spaces, "@", "<" or "." are not words.
            return System.Text.RegularExpressions.Regex.IsMatch(str, "^([\\w'`¥íë\\x81-\\xFF]+)$$");
        }
        private bool is_s_case(String w)
        {

            if (w[0] == w.ToUpper()[0]) return true;
            else return false;
        }
        public void SetContext(String[] tokens)
        {
            G_ContextArray = tokens;
        }
        private void clear_CACHE()
        {
            SimpleSpellCache_UNCASED.Clear();
            SimpleSpellCache_CASED.Clear();
            Suggestions_CACHE.Clear();
        }
        /// <summary>
        /// .dic files are read as ISO-8859-1, so bytes above 0x7F become Latin-1 characters. These
        /// are what isWord and cleanForeign expect.
        /// </summary>
        private static String file_get_contents(String filename)
        {
            return System.IO.File.ReadAllText(filename, Encoding.GetEncoding("ISO-8859-1"));
        }



        private static bool file_exists(String filename)
        {
            return System.IO.File.Exists(filename);
        }

        /// <summary>
        /// Only the text before a '¬' is used, and anything after the first ")" is dropped. For
        /// example "English (UK) extra" loads "English (UK).dic" from DictionaryPath. A missing
        /// file, or one outside the path, is ignored without error.
        /// </summary>
        public void LoadDictionary(String dictionaryName)
        {
            String dic_file;
            try {
                dictionaryName = dictionaryName.Trim().Split(new Char[] { '¬' })[0];
                if (dictionaryName.IndexOf(")") > -1) dictionaryName = dictionaryName.Substring(0, dictionaryName.IndexOf(")") + 1);
            }
            catch (Exception )
            {

            }
            dic_file = DictionaryPath + dictionaryName + ".dic";
            // Rejects names that resolve outside DictionaryPath, such as "../other".
            if (!IsInsideDictionaryPath(dic_file)) return;
            if (!file_exists(dic_file)) return;
            String dictionary = file_get_contents(dic_file);
            DecypherStrDict(dictionaryName, dictionary);
        }


        /// <summary>
        /// A bucket key is simply the UTF-16 code of the character, so 'a' and 'A' lead to
        /// different buckets.
        /// </summary>
        private int DicIndex(char c)
        {
            return (int)c;
        }

        private bool IsInsideDictionaryPath(String filename)
        {
            try
            {
                String basePath = System.IO.Path.GetFullPath(DictionaryPath.Length > 0 ? DictionaryPath : ".");
                String separator = System.IO.Path.DirectorySeparatorChar.ToString();
                if (!basePath.EndsWith(separator)) basePath += separator;
                // Both sides are made absolute and compared without case. The trailing separator
                // stops a sibling folder whose name starts with the base name from passing. Any
                // path error returns false.
                return System.IO.Path.GetFullPath(filename).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Keeps the first occurrence of each string in input order and drops empty strings.
        /// BuildDictionary relies on the second rule so that word[0] is always valid.
        /// </summary>
        private static String[] RemoveDuplicates(String[] s)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            foreach (String item in s)
                if (!list.Contains(item) && item.Length > 0)
                    list.Add(item);

            return (String[]) list.ToArray(typeof(String));
        }
        /// <summary>
        /// Keeps the first occurrence of each character in order, for example "aabca" becomes
        /// "abc".
        /// </summary>
        private static char[] RemoveDuplicates(char[] s)
        {
            string input = "";
            string output = "";
            foreach (char item in s)
            {
                if (input.IndexOf(item) == -1)
                {
                    input += item;
                    output += item;
                }
            }
            return output.ToCharArray();
        }
        /// <summary>
        /// Order: trial check, enforced corrections, cache, exact case correction, and then the
        /// full search. Enforced results and case corrections are returned without being cached;
        /// only the ranked search results are cached, under the exact word as typed.
        /// </summary>
        public String[] Suggestions(String word)
        {
            // The licence key is checked again on each call until it passes, and a valid key keeps
            // unlocked true for the life of this instance.
            if (!unlocked) unlocked = LoadPro(LicenceKey);
            if (!unlocked)
                if ((117 + strInteger(word)) % Locael() == 1)
                {
                    String[] o2 = new String[] { "*FenleZa Unregistered Trial*", "Please register online", "www.spell-checker.example" };
                    return o2;
                }
            
            if (GEnforced.ContainsKey(word.ToLower()))
            {
                return GEnforced[word.ToLower()];
            }
            if  (Suggestions_CACHE.ContainsKey(word))
                return Suggestions_CACHE[word];
            // A word that exists with different casing gets that casing as its only suggestion,
            // and the search below is skipped.
            String suggest = CorrectCase(word, false);
            if (suggest != "" && suggest != null)
            {          
                return new String[] { suggest };
            }

            // Near misses are copied in first, so when duplicates are removed a word found both
            // ways keeps its near-miss position before DistSort orders the results.
            String[] MetaPhons = arrMetaPhones(word);
            String[] NearMisses = arrNearMiss(word).ToArray();
            
            String[] mixArray = new String[MetaPhons.Length + NearMisses.Length ];
            NearMisses.CopyTo(mixArray, 0);
            MetaPhons.CopyTo(mixArray, NearMisses.Length);
            mixArray = RemoveDuplicates(mixArray);
            String[] final = DistSort(word, mixArray);
            Suggestions_CACHE[word] = final;
            return final;
        }

        /// <summary>
        /// When cacheId is empty, returns the words in .dic text form: word buckets separated by
        /// "+++++++++", a "====" line, "CODE#pos|pos" phonetic lines, and a closing "====" line.
        /// Otherwise it stores the buckets and phonetic index under cacheId in memory and returns
        /// cacheId + " Encoded".
        /// </summary>
        public String BuildDictionary(String[] wordList, String cacheId = "")
        {
            if (cacheId.Length > 0) clear_CACHE();
            // The sort must be ordinal: SimpleSpell's binary search and the positions recorded
            // below both assume this exact order.
            Array.Sort(wordList, new RawAsciiComparer());
            wordList = RemoveDuplicates(wordList);
            
            String sep1 = "==========================================\r\n";
            String sep2 = "+++++++++\r\n";
            StringBuilder outWholeDict = new StringBuilder();
            StringBuilder outPhonesDict = new StringBuilder();
            Dictionary<int, SortedDictionary<String, String>> PhoneArray = new Dictionary<int, SortedDictionary<string, string>>();
            String bucketChar = "#";
            int howmany = 0;
            int loop = 0;
            foreach (string word in wordList)
            {
                // When the first letter changes, the previous run of howmany words is closed. For
                // example, sorted {"apple","cab","cat"} produces bucket 'a' = [apple] and, later,
                // bucket 'c' = [cab, cat].
                if (bucketChar != "#")
                {
                    if (bucketChar != word[0].ToString())
                    {
                        if (cacheId == "") outWholeDict.Append(sep2);
                        else
                        {
                            String[] bucket = new String[howmany];
                            if (!G_DictArray.ContainsKey(cacheId)) G_DictArray.Add(cacheId, new Dictionary<int, String[]>());
                            // loop - howmany is the index in wordList where the bucket that is
                            // closing began, because loop counts every word seen so far.
                            Array.Copy(wordList, loop - howmany, bucket, 0, howmany);
                            if (G_DictArray[cacheId].ContainsKey(DicIndex(bucketChar[0]))) G_DictArray[cacheId].Remove(DicIndex(bucketChar[0]));
                            G_DictArray[cacheId].Add(DicIndex(bucketChar[0]), bucket);
                        }
                        howmany = 0;
                    }
                }
                if (cacheId == "") outWholeDict.Append(word + "\r\n");
                String phoneticCode = PhoneticCode(word);

                int pcn = DicIndex(phoneticCode[0]);
                // The position is the first letter followed by the word's index in its bucket, so
                // "cat" above becomes "c1". arrMetaPhones decodes it in the same way.
                String pos = String.Concat(word[0].ToString(), howmany.ToString());
                if (!PhoneArray.ContainsKey(pcn)) PhoneArray.Add(pcn, new SortedDictionary<String, String>());
                if (!PhoneArray[pcn].ContainsKey(phoneticCode)) PhoneArray[pcn].Add(phoneticCode,pos);
                else
                PhoneArray[pcn][phoneticCode] += "|" + pos;
                bucketChar = word[0].ToString();
                howmany++;
                loop++;
            }
            // The last bucket is never followed by a change of letter, so it is stored here. With
            // an empty wordList this stores an empty bucket under the code of '#'.
            if (cacheId != "")
            {
                String[] bucket = new String[howmany];
                if (!G_DictArray.ContainsKey(cacheId)) G_DictArray.Add(cacheId, new Dictionary<int, String[]>());
                Array.Copy(wordList, loop - howmany, bucket, 0, howmany);
                if (G_DictArray[cacheId].ContainsKey(DicIndex(bucketChar[0]))) G_DictArray[cacheId].Remove(DicIndex(bucketChar[0]));
                G_DictArray[cacheId].Add(DicIndex(bucketChar[0]), bucket);
            }
            foreach (KeyValuePair<int, SortedDictionary<string,String>> kvp in PhoneArray )
            {

                if (outPhonesDict.Length > 0 && cacheId == "") outPhonesDict.Append(sep2);
                foreach (KeyValuePair<string, String> entry in kvp.Value)
                {
                    // For each phonetic first character, the whole sorted table of that group is
                    // copied once under that character's code.
                    if (cacheId != "")
                    {
                        if (!G_METArray.ContainsKey(cacheId)) G_METArray.Add(cacheId, new Dictionary<int, Dictionary<string, string>>());
                        char idx = entry.Key[0];
                        if (!G_METArray[cacheId].ContainsKey(DicIndex(idx)))
                        {
                            Dictionary<String, String> d = new Dictionary<string, string>(kvp.Value);
                            G_METArray[cacheId].Add(idx, d);
                        }
                    }
                    else
                    {
                        outPhonesDict.Append(entry.Key + "#" + entry.Value + "\r\n");
                    }
                }

            }

            if (cacheId != "") return cacheId + " Encoded";
            outWholeDict.Append(sep1);
            outWholeDict.Append(outPhonesDict);
            outWholeDict.Append(sep1);
            return outWholeDict.ToString();

        }
        /// <summary>
        /// Loads a parsed dictionary under id unless it is already loaded. The parsed tables are
        /// cached in ASP.NET application state under LIVESPELL_CACHE_* keys, so HttpContext.Current
        /// must exist. Later instances take the shared tables from that cache instead of parsing
        /// the text again.
        /// </summary>
        private void DecypherStrDict(String id, String strWholeDict)
        {
            clear_CACHE();
            if (G_DictArray.ContainsKey(id)) return;
            // The tables taken from application state are the same objects for every instance that
            // loads this id, so changing them in one place affects all of them.
            Object cachedWords = System.Web.HttpContext.Current.Application.Contents.Get("LIVESPELL_CACHE_DICT_" + id);
            if (cachedWords != null)
            {
                G_DictArray.Add(id, (Dictionary<int, String[]>)cachedWords);
                Dictionary<int, Dictionary<String, String>> cachedPhones = (Dictionary<int, Dictionary<String, String>>)
               System.Web.HttpContext.Current.Application.Contents.Get("LIVESPELL_CACHE_PHONES_" + id);
                G_METArray.Add(id, cachedPhones);
                String pos = (String)System.Web.HttpContext.Current.Application.Contents.Get("LIVESPELL_CACHE_POS_" + id);
                G_PosArray.Add(id, "$" + pos);
            }
            else
            {
                String sep1 = "\r\n==========================================\r\n";
                // The plus signs are escaped because Regex.Split treats this separator as a
                // pattern.
                String sep2 = "\r\n\\+\\+\\+\\+\\+\\+\\+\\+\\+\r\n";
                String[] sections = System.Text.RegularExpressions.Regex.Split(strWholeDict, sep1);
                String dictionary = sections[0];
                String metaphones = "";
                String possibilities = "";
                if (sections.Length > 1) metaphones = sections[1];
                if (sections.Length > 2) possibilities = sections[2];
                String[] wordBuckets = System.Text.RegularExpressions.Regex.Split(dictionary, sep2);
                G_DictArray.Add(id, new System.Collections.Generic.Dictionary<int, string[]>());
                foreach (String bucket in wordBuckets)
                {
                    if (bucket.Length > 0)
                    {
                        char idx = bucket[0];
                        int idxn = DicIndex(idx);
                        // Each bucket is keyed by its first character. Splitting on CRLF keeps
                        // every line, in file order, as the bucket's sorted word array.
                        if (!G_DictArray[id].ContainsKey(idxn)) G_DictArray[id].Add(idxn, System.Text.RegularExpressions.Regex.Split(bucket, "\r\n"));
                        else G_DictArray[id][idxn] = System.Text.RegularExpressions.Regex.Split(bucket, "\r\n");
                    }
                }
                String[] phoneticBuckets = System.Text.RegularExpressions.Regex.Split(metaphones, sep2);
                // One table is shared by all phonetic buckets, so every bucket key points to the
                // same table holding every code line. A code that appears twice makes Add throw.
                Dictionary<String, String> txdict = new Dictionary<String, String>();
                G_METArray.Add(id, new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<String, String>>());
                foreach (String bucket in phoneticBuckets)
                {
                    String[] lines = System.Text.RegularExpressions.Regex.Split(bucket, "\r\n");
                    

                    foreach (String line in lines) {
                        String[] splits = line.Split(new Char[] { '#' });
                        if (splits.Length == 2) txdict.Add(splits[0], splits[1]);
                    }
                    if (bucket.Length > 0)
                    {
                        char idx = bucket[0];
                        int idxd = DicIndex(idx);
                        G_METArray[id].Add(idxd, txdict);
                    }
                }
                // Possibilities are stored with a leading "$" so that DistSort can find entries as
                // "$WORD$".
                if (possibilities.Trim().Length > 0) G_PosArray.Add(id,  "$" + possibilities.Trim());
                System.Web.HttpContext.Current.Application.Contents.Set("LIVESPELL_CACHE_POS_" + id, possibilities.Trim());
                System.Web.HttpContext.Current.Application.Contents.Set("LIVESPELL_CACHE_DICT_" + id, G_DictArray[id]);
                System.Web.HttpContext.Current.Application.Contents.Set("LIVESPELL_CACHE_PHONES_" + id, G_METArray[id]);
             
            }

        }
        /// <summary>
        /// Replaces accented Latin-1 letters with plain ASCII letters, for example "é" becomes "e"
        /// and "ß" becomes "ss". The two arrays pair up by index, so they must keep the same length
        /// and order.
        /// </summary>
        private String cleanForeign(String word)
        {
            StringBuilder newstring = new StringBuilder(word);
            String[] tofind = {"Ÿ", "Ý", "ý", "ÿ", "À", "Á", "Â", "Ã", "Ä", "Å", "à", "á", "â", "ã", "ä", "å", "È", "É", "Ê", "Ë", "è",
            "é", "ê", "ë", "Ì", "Í", "Î", "Ï", "ì", "í", "î", "ï", "Ò", "Ó", "Ô", "Õ", "Ö", "ó", "ô", "õ", "ö", "ø", "Ù", "Ú", "Û", "Ü",
            "ù", "ú", "û", "ü", "Œ", "œ", "Æ", "æ", "ß", "Š", "š","Ž", "Ñ", "ñ", "ð", "Ð", "Þ", "þ"};
            String[] replace = {"Y", "Y","y","y","A","A","A","A","A","A","a","a","a","a","a","a","E","E","E","E","e","e","e","e","I","I","I","I","i","i","i","i","O","O","O",
            "O","O","o","o","o","o","o","U","U","U","U","u","u","u","u","OE","oe","AE","ae","ss","SH","sh","S","N","n","th","th","TH","TH"};
            for (int i = 0; i < tofind.Length; i++)
            {
                newstring.Replace(tofind[i], replace[i]);
            }
            return newstring.ToString();
        }

        /// <summary>
        /// Unlike cleanPunctuation, this keeps the word's shape: backticks and double quotes become
        /// apostrophes, and "~" and "-" become spaces.
        /// </summary>
        private String safeCleanPunctuation(String word)
        {
            word = word.Replace('`', '\'');
            word = word.Replace('"', '\'');
            word = word.Replace('~', ' ');
            word = word.Replace('-', ' ');
            return word;
        }
        private String cleanPunctuation(String word)
        {
            StringBuilder newstring = new StringBuilder(word);
            String[] tofind = { "`", "~", "'", "-", "\"" };
            for (int i = 0; i < tofind.Length; i++)
            {
                newstring.Replace(tofind[i], "");
            }
            return newstring.ToString();
        }
        private String stripVowels(String word)
        {
            StringBuilder newstring = new StringBuilder(word);
            String[] tofind = { "a", "e", "i", "o", "u", "A", "E", "I", "O", "U" };
            for (int i = 0; i < tofind.Length; i++)
            {
                newstring.Replace(tofind[i], "");
            }
            return newstring.ToString();
        }
        /// <summary>
        /// Words that start with E, I, O or U get a code starting with 'A', so all codes that start
        /// with a vowel share one phonetic bucket. An empty Metaphone result becomes "0", which
        /// keeps code[0] valid for callers.
        /// </summary>
        private String PhoneticCode(String word)
        {
            word = cleanForeign(word);
            String metaphoneKey = Linguistics.Metaphone(word);
            if (metaphoneKey.Length < 1) return "0";
            char[] chars = metaphoneKey.ToCharArray();
            if (chars[0] == 'E' || chars[0] == 'I' || chars[0] == 'O' || chars[0] == 'U')
            {
                chars[0] = 'A';
                metaphoneKey = new String(chars);
            }
            return metaphoneKey;
        }

        public String[] ListDictionaries()
        {

            System.IO.DirectoryInfo dir = new System.IO.DirectoryInfo(DictionaryPath);
            List<String> dicts = new List<string>();
            System.IO.FileInfo[] fileArray = dir.GetFiles("*.dic");
            foreach (System.IO.FileInfo fileItem in fileArray)
            {
                // Files whose names start with '.' or '_' are not listed; the names are returned
                // without the ".dic" extension.
                if (fileItem.Name[0] != '.' && fileItem.Name[0] != '_') dicts.Add(fileItem.Name.Substring(0, fileItem.Name.LastIndexOf(".dic")));
            }
            return dicts.ToArray();
        }
        public List<String> ListLiveDictionaries()
        {

            List<String> outputs = new List<string>(G_DictArray.Keys);
            outputs.Sort();
            return outputs;
        }

        public void LoadUserDictionary(String[] wordList)
        {
            BuildDictionary(wordList, "SPELL.DICT.USER");
        }
        /// <summary>
        /// Derives a short id from the string's hash code. '-' becomes 'X' so that the id has no
        /// minus sign.
        /// </summary>
        private String HashString(String Value)
        {
            return Value.GetHashCode().ToString().Replace('-', 'X');
        }
        /// <summary>
        /// The path is tried as given first and then relative to DictionaryPath. The dictionary id
        /// comes from the first five characters of the path's hash.
        /// </summary>
        public void LoadCustomDictionary(String filePath)
        {
            if (!file_exists(filePath)) filePath = DictionaryPath + filePath;
            if (!file_exists(filePath)) return;
            String id = "APP_CUSTOM_" + HashString(filePath).Substring(0,5);
            BuildDictionary(System.IO.File.ReadAllLines(filePath), id);
        }
        public void LoadCustomBannedWords(String filePath)
        {
            if (!file_exists(filePath)) filePath = DictionaryPath + filePath;
            if (!file_exists(filePath)) return;
            AddBannedWords(System.IO.File.ReadAllLines(filePath));
        }
        public void LoadEnforcedCorrections(String filePath)
        {
            if (!file_exists(filePath)) filePath = DictionaryPath + filePath;
            if (!file_exists(filePath)) return;
            BuildEnforcedCorrections(System.IO.File.ReadAllLines(filePath));
        }
        public void LoadCommonTypos(String filePath)
        {
            if (!file_exists(filePath)) filePath = DictionaryPath + filePath;
            if (!file_exists(filePath)) return;
            BuildCommonTypos(System.IO.File.ReadAllLines(filePath));
        }

        /// <summary>
        /// Each line has the form "typo --&gt; intended". The key is trimmed and lower-cased, a
        /// later line for the same key replaces an earlier one, and lines without exactly one
        /// "--&gt;" are skipped.
        /// </summary>
        public void BuildCommonTypos(String[] CTEentries)
        {
            foreach (String entry in CTEentries) {
                String[] parts = System.Text.RegularExpressions.Regex.Split(entry, "-->");
                if (parts.Length == 2) {
                        String key =  parts[0].ToLower().Trim();
                        if (!GCommonTypos.ContainsKey(key))
                            GCommonTypos.Add(key, parts[1].Trim());
                        else
                            GCommonTypos[key]= parts[1].Trim();
                }
            }
        }
        /// <summary>
        /// Each line has the form "word --&gt; a || b". A repeated key keeps its first list of
        /// corrections. Every key is also banned, so the word always fails checks and never appears
        /// as a suggestion.
        /// </summary>
        public void BuildEnforcedCorrections(String[] ECEentries)
        {
            foreach (String entry in ECEentries)
            {
                String[] parts = System.Text.RegularExpressions.Regex.Split(entry, "-->");
                if (parts.Length == 2)
                {
                    String[] corrections = System.Text.RegularExpressions.Regex.Split(parts[1],"\\|\\|");
                    for (int i = 0; i < corrections.Length; i++) corrections[i] = corrections[i].Trim();
                    String key = parts[0].ToLower().Trim();
                    if (!GEnforced.ContainsKey(key))
                        GEnforced.Add(key, corrections);
                    if (!GBanned.ContainsKey(key))
                        GBanned.Add(key, false);
                    else
                        GBanned[key] = false;
                        
                }
            }
        }
        /// <summary>
        /// Maps each input character, through a running sum started at seed, to one validReg
        /// character, so the output has the same length as the input.
        /// </summary>
        private String hashstr(String input, int seed)
        {
            String dd = "";
            int num = seed;
            for (int k = 0; k < input.Length;k++)
            {
                num += k + (k % 3) + input[k];
                dd += validReg.Substring(num % validReg.Length, 1);
            }
            return dd;
        }
        public void AddBannedWords(String[] wordList)
        {
            foreach (String word in wordList)
            {
                String key = word.Trim().ToLower();
                if (!GBanned.ContainsKey(key)) GBanned.Add(key, false); else GBanned[key] = false;
            }
        }
        /// <summary>
        /// Standard Levenshtein distance kept in two rolling rows of length n + 1. It returns 0
        /// when either string is null or empty.
        /// </summary>
        private static int LevenstienDistance(String s, String t)
        {
            if (string.IsNullOrEmpty(s) || string.IsNullOrEmpty(t))
            {
                return 0;
            }

            int n = s.Length;
            int m = t.Length;
            int[] d = new int[n + 1];
            int[] p = new int[n + 1];

            // indexes into strings s and t
            int i; // iterates through s
            int j; // iterates through t

            char t_j; // jth character of t

            for (i = 0; i <= n; i++)
            {
                p[i] = i;
            }

            for (j = 1; j <= m; j++)
            {
                t_j = t[j - 1];
                d[0] = j;

                for (i = 1; i <= n; i++)
                {
                    int cost = s[i - 1] == t_j ? 0 : 1;
                    // minimum of cell to the left+1, to the top+1, diagonally left and up +cost
                    d[i] = Math.Min(Math.Min(d[i - 1] + 1, p[i] + 1), p[i - 1] + cost);
                }

                // copy current distance counts to 'previous row' distance counts
                int[] _d = p;
                p = d;
                d = _d;
            }

            // our last action in the above loop was to switch d and p, so p now 
            // actually has the most recent cost counts
            return p[n];
        }
        /// <summary>
        /// Gives each suggestion a weight (lower is better), sorts them, and keeps a short prefix
        /// of the list. Banned suggestions get 1000 and so are always cut off.
        /// </summary>
        private String[] DistSort(String word, String[] suggestions)
        {

            double[] Weights = new double[suggestions.Length];
          
            double mindist = 100000;
            int n = -1;
            foreach (String suggestion in suggestions)
            {
                n++;
                double dist = 1000;
                if (!GBanned.ContainsKey(suggestion.ToLower()))
                {
                    int length = 0;
                    dist = LevenstienDistance(word, suggestion);
                    
                    // Suggestions with a plain edit distance of 5 or more keep that distance as
                    // their weight, are not rescored, and do not affect mindist.
                    if (dist < 5)
                    {
                        dist = psuedolevenshtein(word, suggestion);
                        if (dist < 3.5)
                        {
                            foreach (KeyValuePair<String, String> POSs in G_PosArray)
                            {
                                int mt = POSs.Value.IndexOf("$" + suggestion.ToUpper() + "$");
                                if (mt > 0)
                                {

                                    // A possibilities section that starts with "+=" gives a flat
                                    // bonus of 0.5. Otherwise the bonus grows the earlier the word
                                    // appears: at offset 10 in a 100-character section, it is 0.6
                                    // × 0.9² ≈ 0.49.
                                    if (POSs.Value.IndexOf("$+=") == 0)
                                    {
                                        dist -= 0.5;
                                    }
                                    else
                                    {
                                        length = POSs.Value.Length;
                                        double bonus = 0.6 * Math.Pow((double)(length - mt) / length, 2.0);
                                        dist -= bonus;
                                    }
                                }
                            }

                        }
                        mindist = Math.Min(mindist, dist);
                        // The typo bonus is applied after mindist is updated, so it moves a
                        // suggestion up without widening the cut-off.
                        if (GCommonTypos.ContainsKey(word.ToLower()) && GCommonTypos[word.ToLower()].ToLower() == suggestion.ToLower()) {
                            dist -= 4;
                        }
                    }
                }
                Weights[n] = dist;
            }
            
            // A floor of 0.4 keeps the cut-off from collapsing when the best weight is very low or
            // negative.
            if (mindist < 0.4) mindist = 0.4;
            
            // Two limits, for example with "helo" and a tolerance of 1: the index cap is √3 + 1 ≈
            // 2.73, so at most three suggestions are kept. With mindist at 0.4 the weight cap is
            // √0.4 + 1.5 ≈ 2.13.
            double maxOfMinDist = Math.Sqrt(mindist) + SuggestionTollerance + 0.5 ;
            double maxTextDist = Math.Sqrt(word.Length - 1) + SuggestionTollerance;
            
            // Sorts the suggestions in the same order as their weights, so both arrays stay
            // paired.
            Array.Sort(Weights, suggestions);
            int w = 0;
            List<String> kept = new List<String>();
            for (w = 0; w < Weights.Length; w++)
            {
                if (w > maxTextDist) break;
                if (Weights[w] > maxOfMinDist) break;
                if(!kept.Contains(suggestions[w]))
                kept.Add(suggestions[w]);

            }
            return kept.ToArray();
        }

        /// <summary>
        /// Any download error, including a bad URL or network failure, gives "", which the caller
        /// treats as nothing to load.
        /// </summary>
        private String file_from_url(String url)
        {

            try
            {
                System.Net.WebClient WC = new System.Net.WebClient();
                return WC.DownloadString(url);
            }
            catch (Exception)
            {
                return "";
            }

        }
        public void LoadCustomDictionaryFromURL(String url)
        {
            String strDict = file_from_url(url);
            if (strDict.Length < 1) return;
            String id = "APP_CUSTOM_" + HashString(url).Substring(0, 5);
            // Every run of whitespace becomes one newline, so each token separated by whitespace
            // is indexed as one word.
            strDict = System.Text.RegularExpressions.Regex.Replace(strDict, "[\\s]+", "\n");

            BuildDictionary(strDict.Split(new Char[] { '\n' }), id);
        }
        /// <summary>
        /// Returns true for an empty word and false for a banned word. A case-sensitive lookup
        /// searches only the bucket of the word's own first character. With IgnoreCase, both the
        /// upper-case and lower-case buckets are also scanned. Only successes are cached.
        /// </summary>
        public bool SimpleSpell(String word, bool IgnoreCase)
        {
            if (word.Length < 1) return true;
            if (GBanned.ContainsKey(word.ToLower())) return false;
            if (IgnoreCase)
            {
                if (SimpleSpellCache_CASED.ContainsKey(word) || SimpleSpellCache_UNCASED.ContainsKey(word.ToLower()))
                    return SimpleSpellCache_UNCASED[word.ToLower()];
            }
            else if (SimpleSpellCache_CASED.ContainsKey(word))
                return SimpleSpellCache_CASED[word];
                
                
           foreach(KeyValuePair<String, Dictionary<int, String[]>> kvp in G_DictArray)
            {
               
                
                    int key = DicIndex(word[0]);
                    if (kvp.Value.ContainsKey(key))
                    {
                        String[] Words = kvp.Value[key];
                        
                        // An exact ordinal match, which works because BuildDictionary and the .dic
                        // file store buckets in ordinal order.
                        int x = Array.BinarySearch(Words, word, new RawAsciiComparer());
                        
                        if (x > -1)
                        {

                            SimpleSpellCache_UNCASED[word.ToLower()] = true;
                            SimpleSpellCache_CASED[word] = true;
                            return true;
                        }
                    }

                    if (IgnoreCase)
                    {
                        int[] ints = { DicIndex(word.ToUpper()[0]),  DicIndex(word.ToLower()[0]) };
                        RawAsciiComparerNoCase noCase = new RawAsciiComparerNoCase();
                        foreach (int int_index in ints)
                        {
                            if (kvp.Value.ContainsKey(int_index))
                            {
                                String[] Words = kvp.Value[int_index];

                                // The bucket is sorted ordinally, not in this comparer's order, so it is scanned.
                                int x = Array.FindIndex(Words, w => noCase.Compare(w, word) == 0);
                                if (x > -1)
                                {
                                    SimpleSpellCache_UNCASED[word.ToLower()] = true;
                                    return true;
                                }
                            }
                        }
                    }
                
            }

            return false;
        
        }
        /// <summary>
        /// Checks one token after normalising it: all-caps tokens pass when IgnoreAllCaps is set,
        /// and so does anything with no case, such as digits. Otherwise the word and then its
        /// decapitalised form are looked up, and CaseSensitive chooses whether the lookup ignores
        /// case.
        /// </summary>
        public bool SpellCheckWord(String word)
        {
            if (IgnoreAllCaps && word.ToUpper() == word) return true;
            if (word.ToUpper() == word.ToLower()) return true;
            word = safeCleanPunctuation(word);
            String decapital = DeCapitalise(word);
            String capital = word.ToUpper();
            // An all-caps word is also tried in lower case without case, so "PARIS" passes if
            // "Paris" is listed.
            if (capital == word)
            {
                if (SimpleSpell(word.ToLower(), true)) return true;
            }
            return SimpleSpell(word, !CaseSensitive) || SimpleSpell(decapital, !CaseSensitive);
        }
        private String DeCapitalise(String word)
        {


            return char.ToLower(word[0]) + word.Substring(1);

        }
        private String Capitalise(String word)
        {
            return char.ToUpper(word[0]) + word.Substring(1);
        }
        class RawAsciiComparer : IComparer<String>
        {
            public int Compare(String first, String second)
            {
                return String.CompareOrdinal(first, second);
            }

        }
        class RawAsciiComparerNoCase : IComparer<String>
        {
            public int Compare(String first, String second)
            {
                return String.CompareOrdinal(first.ToLower(), second.ToLower());
            }

        }


        /// <summary>
        /// Returns the modulus used by the trial check, which depends on the URL of the current
        /// request, so HttpContext.Current must exist.
        /// </summary>
        int Locael()
        {
            if (System.Web.HttpContext.Current.Request.Url.AbsoluteUri.ToLower().StartsWith("http://localhost")) return 75;
            return 7;
        }
        /// <summary>
        /// Expects six dash-separated parts. Parts 3, 1 and 5 must each equal a hashstr value
        /// derived from other parts, and part 0 must equal one of the two product names stored
        /// below. Any mismatch returns false.
        /// </summary>
        private bool LoadPro(String bin_Binary_Loader)
        {

            String[] parts = bin_Binary_Loader.Split(new Char[] { '-' });
            if (parts.Length != 6) return false;
            String secnum = parts[2];
            int num = strInteger(secnum);
            String secvalidation = parts[3];
            String ddd = hashstr(secnum, num);
            if (secvalidation != ddd) return false;
   
            String secnum2 = parts[4];
            int num2 = strInteger(secvalidation + secnum2);
            String ims = parts[1];
            if( ims != hashstr(secnum2 + "O1",num2)) return false;
            bin_Binary_Loader = parts[0];
            String validation = parts[5];
            if (validation != hashstr(bin_Binary_Loader.Substring(0, 5), num2 % num)) return false;

            return (bin_Binary_Loader == _dotnetName) || (bin_Binary_Loader == _unName);
        }
        bool unlocked = false;
        String _unName = "LIVESPELL";
        String _dotnetName = "FENLEZA";

        /// <summary>
        /// Classifies a word as 'E' (enforced correction), 'B' (banned), 'X' (trial marker), 'C'
        /// (correct ignoring case) or 'S' (misspelt). Enforced keys are also in the banned table,
        /// so 'E' has to be checked first.
        /// </summary>
        public char ErrorTypeWord(String word)
        {
            if (!unlocked) unlocked = LoadPro(LicenceKey);
            if (GEnforced.ContainsKey(word.ToLower())) return 'E';
            if (GBanned.ContainsKey(word.ToLower())) return 'B';
            if (!unlocked)
                if ((strInteger(word) + 117) % Locael() == 1) return 'X';

            if (SimpleSpell(word, true)) return 'C';
            return 'S';

        }
        /// <summary>
        /// A phrase with spaces passes only if it is not banned as a whole and every
        /// space-separated part is unbanned and spelled correctly, so "to day" passes if both "to"
        /// and "day" are listed.
        /// </summary>
        public bool SpellCheckAndSpaces(String input, bool ignoreCase)
        {
            if (!unlocked) unlocked = LoadPro(LicenceKey);
            if (GBanned.ContainsKey(input.ToLower()) || GBanned.ContainsKey(input)) return false;
            if (input.IndexOf(' ') < 0) return SimpleSpell(input, ignoreCase);
            String[] splitIt = input.Split(new Char[] {' '});
            foreach (String word in splitIt)
            {
                if (GBanned.ContainsKey(word.ToLower())) return false;
                if (!SimpleSpell(word, ignoreCase)) return false;
            }
            
            return true;
        }
        
        /// <summary>
        /// Builds all candidates one edit away: deleting, replacing or inserting a character,
        /// swapping two neighbouring characters, and inserting one or two spaces. It does this for
        /// the word as typed and for its decapitalised form, and keeps only candidates that pass
        /// SpellCheckAndSpaces with case. For example, inserting 'l' at index 3 of "helo" gives
        /// "hello".
        /// </summary>
        private List<String> arrNearMiss(String w)
        {

            
            String candidate = "";
            List<String> inputs = new List<String>();

            // The first 28 entries are the lower-case letters, space and apostrophe. Upper-case
            // letters are tried only at index 0, so only the first letter can become a capital.
            char[] ABC = "abcdefghijklmnopqrstuvwxyz 'ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
            List<String> caseOptions = new List<String>();
            caseOptions.Add(w);
            if (w != DeCapitalise(w)) caseOptions.Add(DeCapitalise(w));
            foreach (String option in caseOptions.ToArray())
            {
                for (int k = 0; k < option.Length; k++)
                {
                    if (k > 0)
                    {
                        // Removes the character before index k, so with k from 1 upward every
                        // character except the last is deleted once.
                        candidate = option.Substring(0, k - 1) + option.Substring( k );
                        inputs.Add(candidate.Trim());
                    }
                    for (int q = 0; q < ABC.Length; q++)
                    {
                        char letter = ABC[q];
                        if (k == 0 || q < 28)
                        {
                            candidate = option.Substring(0,k)+letter + option.Substring( k+1 );
                             inputs.Add(candidate.Trim());
                            candidate = option.Substring(0, k) + letter + option.Substring(k);
                            inputs.Add(candidate.Trim());
                            // After a space is inserted at k, also adds versions with a second
                            // space further right, which split the word into three parts.
                            if (letter == ' ' && k > 0)
                            {
                                for(int i = k + 2; i < option.Length - 1; i++)
                                    inputs.Add( (candidate.Substring(0, i) + " " + candidate.Substring( i)).Trim() );
                            }
                        }
                        if (k == 0 && letter != ' ' && letter != '\'')
                        {
                            candidate = letter.ToString() + option;
                            inputs.Add(candidate.Trim());
                        }
                        
                    }

                    
                    if (k > 0)
                    {

                        // Swaps the characters at k - 1 and k.
                        char[] swapped = option.ToCharArray();
                        swapped[k] = option[k - 1];
                        swapped[k - 1] = option[k];
                        inputs.Add(new String(swapped).Trim());
                        
                    }
                    // Removes the character at k from the trimmed option. If trimming has
                    // shortened the string, Remove throws and the candidate is skipped.
                    try
                    {
                        inputs.Add(option.Trim().Remove(k, 1));
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            String[] candidates = RemoveDuplicates(inputs.ToArray());
            inputs.Clear();
            for (int i = 0; i < candidates.Length; i++) if (SpellCheckAndSpaces(candidates[i], false)) inputs.Add(candidates[i]);
            return inputs;
        }
        /// <summary>
        /// Looks up the word's phonetic code in every loaded dictionary and turns each stored
        /// position such as "c1" back into the word at that index of that bucket. Banned words are
        /// skipped, and a position that cannot be parsed or found is ignored.
        /// </summary>
        private String[] arrMetaPhones(String word)
        {
            String phoneticCode = PhoneticCode(word);
            int idx = DicIndex(phoneticCode[0]);
            List<String> found = new List<string>();
            foreach (KeyValuePair<String, Dictionary<int, Dictionary<String, String>>> phones in G_METArray)
            {
                if (phones.Value.ContainsKey(idx) && phones.Value[idx].ContainsKey(phoneticCode))
                {

                    String[] positions = phones.Value[idx][phoneticCode].Split(new Char[] { '|' });
                    foreach (String position in positions)
                    {
                        try
                        {
                            int bucketKey = DicIndex(position[0]);
                            int pos = Convert.ToInt32(position.Substring(1));
                            try
                            {
                                String soundAlike = G_DictArray[phones.Key][bucketKey][pos];
                                if (!GBanned.ContainsKey(soundAlike.ToLower())) found.Add(soundAlike);
                            }
                            catch (Exception) { }
                        }
                        catch (Exception) { }
                     }
                }
            }
            return RemoveDuplicates(found.ToArray());
        }
    }
}
