/*
 * Builds a phonetic key for a word in two passes. The first pass upper-cases the word, keeps only
 * the letters A to Z, collapses each run of a repeated letter (except C) and rewrites a few
 * leading pairs. The second pass walks the remaining letters and picks each output code from the
 * letter and up to one neighbour before it and two after it. The method keeps no state between
 * calls.
 */
using System;
using System.Text;

namespace FenleZa
{
    /// <summary>
    /// Sound-alike keys for words, used by SpellChecker to find suggestions that are spelt
    /// differently but pronounced alike.
    /// </summary>
    public class Linguistics
    {
        /// <summary>
        /// The original Metaphone key of a word, in upper case, with "0" standing for "TH".
        /// Characters that are not letters are skipped; a word with no letters gives "".
        /// </summary>
        public static String Metaphone(String word)
        {
            // Anything outside A to Z after upper-casing is dropped here, including digits,
            // punctuation and accented letters, so "Cat-1" is reduced to "CAT" and keys as "KT".
            StringBuilder letters = new StringBuilder();
            foreach (char c in word.ToUpperInvariant())
            {
                // Doubled letters sound once, except C as in "accept".
                if (c < 'A' || c > 'Z') continue;
                // The check compares with the last letter kept, so "YELLOW" becomes "YELOW". Its
                // key is then "YL": Y comes before a vowel, and the final W does not.
                if (letters.Length > 0 && letters[letters.Length - 1] == c && c != 'C') continue;
                letters.Append(c);
            }
            String w = letters.ToString();
            // A word with no letters returns here, so the second pass never reads w[0] of an empty
            // string.
            if (w.Length == 0) return "";
            // Only the first letter of these pairs is dropped, so "KNIGHT" becomes "NIGHT" and
            // "WRIGHT" becomes "RIGHT". A leading X sounds as S, as in "XYLOPHONE", and a leading
            // WH loses its H.
            if (w.StartsWith("KN") || w.StartsWith("GN") || w.StartsWith("PN") || w.StartsWith("AE") || w.StartsWith("WR")) w = w.Substring(1);
            else if (w[0] == 'X') w = "S" + w.Substring(1);
            else if (w.StartsWith("WH")) w = "W" + w.Substring(2);

            StringBuilder key = new StringBuilder();
            for (int i = 0; i < w.Length; i++)
            {
                char c = w[i];
                // A neighbour past either end is a space, which matches none of the letter tests
                // below, so the first and last letters need no bounds checks.
                char prev = i > 0 ? w[i - 1] : ' ';
                char next = i + 1 < w.Length ? w[i + 1] : ' ';
                char next2 = i + 2 < w.Length ? w[i + 2] : ' ';
                switch (c)
                {
                    case 'A': case 'E': case 'I': case 'O': case 'U':
                        if (i == 0) key.Append(c);
                        break;
                    case 'B':
                        // B is silent only at the end of the word after M. For "THUMB", TH gives
                        // 0, H after T is silent, U and the final B drop, and the key is "0M".
                        if (!(prev == 'M' && i == w.Length - 1)) key.Append('B');
                        break;
                    case 'C':
                        // CIA gives X, and CH gives X except after S, where it gives K: "SCHOOL"
                        // collapses OO and keys as "SKL". C before I, E or Y gives S unless S came
                        // just before it.
                        if (next == 'I' && next2 == 'A') key.Append('X');
                        else if (next == 'H') key.Append(prev == 'S' ? 'K' : 'X');
                        else if (next == 'I' || next == 'E' || next == 'Y') { if (prev != 'S') key.Append('S'); }
                        else key.Append('K');
                        break;
                    case 'D':
                        // D gives J only before GE, GI or GY; every other D gives T.
                        if (next == 'G' && (next2 == 'E' || next2 == 'I' || next2 == 'Y')) key.Append('J'); else key.Append('T');
                        break;
                    case 'G':
                        // Silent in "GH" before a consonant, and in a final "GN" or "GNED".
                        if (next == 'H' && next2 != ' ' && "AEIOU".IndexOf(next2) < 0) break;
                        // i + 2 == w.Length means the G is second to last, so the word ends in GN.
                        if (next == 'N' && (i + 2 == w.Length || w.Substring(i + 1) == "NED")) break;
                        // G before I, E or Y gives J; every other sounded G gives K.
                        if ((next == 'I' || next == 'E' || next == 'Y') && prev != 'G') key.Append('J'); else key.Append('K');
                        break;
                    case 'H':
                        // CH, GH, PH, SH and TH were spoken by the letter before.
                        if ("CGPST".IndexOf(prev) > -1) break;
                        // H after a vowel is silent unless a vowel follows it, so "OH" keys as
                        // "O".
                        if ("AEIOU".IndexOf(prev) > -1 && "AEIOU".IndexOf(next) < 0) break;
                        key.Append('H');
                        break;
                    case 'K':
                        // The C of a CK has already produced K, so this K adds nothing.
                        if (prev != 'C') key.Append('K');
                        break;
                    case 'P':
                        // PH gives F, and the H that follows is then silent under the H rules.
                        key.Append(next == 'H' ? 'F' : 'P');
                        break;
                    case 'Q':
                        key.Append('K');
                        break;
                    case 'S':
                        // SH, SIO and SIA all give X.
                        if (next == 'H' || (next == 'I' && (next2 == 'O' || next2 == 'A'))) key.Append('X'); else key.Append('S');
                        break;
                    case 'T':
                        // TIO and TIA give X, so "NATION" keys as "NXN". TH gives 0, and the T of
                        // TCH is dropped so that the CH alone gives X.
                        if (next == 'I' && (next2 == 'O' || next2 == 'A')) key.Append('X');
                        else if (next == 'H') key.Append('0');
                        else if (!(next == 'C' && next2 == 'H')) key.Append('T');
                        break;
                    case 'V':
                        key.Append('F');
                        break;
                    case 'W': case 'Y':
                        // W and Y are kept only before a vowel. "WHEEL" reaches this loop as "WEL"
                        // and keys as "WL".
                        if ("AEIOU".IndexOf(next) > -1) key.Append(c);
                        break;
                    case 'X':
                        // A non-leading X gives two codes; a leading X was already rewritten to S.
                        key.Append("KS");
                        break;
                    case 'Z':
                        key.Append('S');
                        break;
                    default:
                        // The remaining letters F, J, L, M, N and R have no rule and are copied as
                        // they are.
                        key.Append(c);
                        break;
                }
            }
            return key.ToString();
        }
    }
}
