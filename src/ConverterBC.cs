/*
 * Converts text between ASCII betacode transliterations and Unicode for Hebrew, Greek and Syriac,
 * renders strings as HTML numeric character references, and reads or writes HTML on the Windows
 * clipboard. Each converter walks its input one UTF-16 character at a time through a chain of
 * independent if-checks. When two checks match the same input, the later assignment wins, and
 * unlisted characters are either dropped or copied, depending on the method. The Hebrew and Greek
 * methods come in opposite pairs: the Unicode-to-betacode side folds final letters, hataf vowels
 * and accented letters into base symbols, and the betacode-to-Unicode side rebuilds them from
 * context. No state is kept between calls; only the clipboard methods touch shared process state.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO; // for StreamWriter
namespace BibleCrawler
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of conversions in any order; the only
    /// private helper, TerminalCharactersUnicode, is used by the Hebrew betacode decoder.
    /// </summary>
    class ConverterBC
    {
        /// <summary>
        /// Writes each UTF-16 code unit of source as a decimal numeric character reference, so "AB"
        /// yields "&amp;#65;&amp;#66;". A character outside the Basic Multilingual Plane yields two
        /// references, one per surrogate. An empty source returns "", and a null source throws when
        /// Length is read.
        /// </summary>
        public string ConvertUnicodetoHTML(string source)
        {//converts unicode to html unicode fragment
            StringBuilder newstring = new StringBuilder();
            string unicodestring = "";
            for (int i = 0; i < source.Length; i++)
            {
                // Substring(i, 1)[0] is the same char as source[i]; its int value is written in
                // base 10 with no padding or leading zeros.
                unicodestring = System.Convert.ToString((int)source.Substring(i, 1)[0]);
                newstring.Append("&#" + unicodestring + ';');
            }
            return newstring.ToString();
        }
        /// <summary>
        /// Maps each character of word on its own, with no look-ahead and no state carried between
        /// characters. Uppercase consonant letters and "$", "(", ")" and "+" become characters of
        /// the Syriac block. Several symbols become combining marks, and "&lt;", "&gt;" and "3" are
        /// copied as they are. Any character without a check contributes nothing, so lowercase
        /// letters, spaces and the other digits vanish from the result.
        /// </summary>
        public string ConvertBetacodeSyriacToUnicode(string word)
        {
            string unicode = "";
            string unicodepart = "";
            for (int i = 0; i < word.Length; i++)
            {
                String onechar = word.Substring(i, 1);
                // Reset for every character, so a character that matches no check appends an empty
                // string rather than the previous character's mapping.
                unicodepart = "";
                if (onechar == "°")
                {
                    // The degree sign is the only input that turns into "#"; "#" itself has no
                    // check here and is dropped.
                    unicodepart = "#";
                }
                if (onechar == "$") { unicodepart = "ܫ"; }
                if (onechar == "%") { unicodepart = "܀"; }
                if (onechar == "(") { unicodepart = "ܥ"; }
                if (onechar == ")") { unicodepart = "ܐ"; }
                if (onechar == ",") { unicodepart = "܂"; }
                if (onechar == ".") { unicodepart = "ܿ"; }
                if (onechar == ":") { unicodepart = "̈"; }
                // Angle brackets and the digit 3 pass through unchanged, so any markup tags in
                // word keep their brackets even though the letters inside them are converted or
                // dropped.
                if (onechar == "<") { unicodepart = "<"; }
                if (onechar == ">") { unicodepart = ">"; }
                if (onechar == "3") { unicodepart = "3"; }
                if (onechar == "B") { unicodepart = "ܒ"; }
                if (onechar == "C") { unicodepart = "ܨ"; }
                if (onechar == "D") { unicodepart = "ܕ"; }
                if (onechar == "G") { unicodepart = "ܓ"; }
                if (onechar == "H") { unicodepart = "ܗ"; }
                if (onechar == "K") { unicodepart = "ܟ"; }
                if (onechar == "L") { unicodepart = "ܠ"; }
                if (onechar == "M") { unicodepart = "ܡ"; }
                if (onechar == "N") { unicodepart = "ܢ"; }
                if (onechar == "P") { unicodepart = "ܦ"; }
                if (onechar == "Q") { unicodepart = "ܩ"; }
                if (onechar == "R") { unicodepart = "ܪ"; }
                if (onechar == "S") { unicodepart = "ܣ"; }
                if (onechar == "T") { unicodepart = "ܬ"; }
                // As in the Hebrew table below, "+" stands for a letter here rather than a mark.
                if (onechar == "+") { unicodepart = "ܛ"; }
                if (onechar == "W") { unicodepart = "ܘ"; }
                if (onechar == "X") { unicodepart = "ܚ"; }
                if (onechar == "Y") { unicodepart = "ܝ"; }
                if (onechar == "Z") { unicodepart = "ܙ"; }
                // Unlike ConvertBetacodeHebrewToUnicode, where "_" is copied as it is, here "_"
                // becomes a combining mark placed on the preceding letter.
                if (onechar == "_") { unicodepart = "̣"; }
                if (onechar == "'") { unicodepart = "܊"; }
                if (onechar == "-") { unicodepart = "܆"; }
                unicode += unicodepart;
            }
            if (unicode.ToString() == "_")
            {
                return "";
            }
            else
            {
                return unicode.ToString();
            }
        }
        /// <summary>
        /// Reuses the Hebrew decoder for Syriac-style betacode. Commas and underscores are stripped
        /// first, and only then is "#" turned into "_", so the removal cannot reach the underscores
        /// made from "#" and "#" is never read as shin. A word that is just "#" comes back as ""
        /// through the "_" check at the end of ConvertBetacodeHebrewToUnicode. HorA defaults to "%"
        /// here; for a word with no two-digit accent codes, this switches off the final-letter step
        /// at spaces, "~", "-" and code 00 inside the loop, but not the one at the end of the word.
        /// </summary>
        public string ConvertBetacodeSyriacToHebrewUnicode(string word, string HebrewAccents = "Y", string HorA = "%")
        {
            word = word.Replace(",", "").Replace("_", "").Replace("#", "_");
            var str = ConvertBetacodeHebrewToUnicode(word, HebrewAccents, HorA);
            return str;
        }
        /// <summary>
        /// Decodes in four passes. First it moves a leading accent code 10 to 14 behind the first
        /// letter, then it collapses every listed two-digit accent code into one character. Next it
        /// maps characters one by one while tracking the last consonant cluster so that cluster can
        /// take its final form at word breaks, and last it merges sheva-plus-vowel pairs into hataf
        /// vowels. null and "" are returned as they are; a character with no check, such as "/" or
        /// "V", adds nothing to the output.
        /// </summary>
        public string ConvertBetacodeHebrewToUnicode(string word, string HebrewAccents = "Y", string HorA = "@")
        {
            if (word == null) { return (null); }
            if (word == "") { return (""); }
            string unicode = "", unicodepart, cluster = "";
            // These three sheva-plus-vowel pairs are only searched for after the main loop, where
            // each is swapped for the single hataf character declared beside it.
            string shevasegol = "\u05b0\u05b6", shevapatah = "\u05b0\u05b7", shevaqamats = "\u05b0\u05b8", hatafsegol = "\u05b1", hatafpatah = "\u05b2", hatafqamats = "\u05b3";
            // A word starting with accent code 10 to 14 gets the character after the code moved in
            // front of it, so "10BA" becomes "B10A" and the accent follows the first letter. The
            // Length check keeps Substring(2, 1) in range, and a word of exactly two characters is
            // left alone. Each line tests the word as rewritten by the line before.
            if (word.StartsWith("10") && word.Length > 2) { word = word.Substring(2, 1) + "10" + word.Substring(3); }
            if (word.StartsWith("11") && word.Length > 2) { word = word.Substring(2, 1) + "11" + word.Substring(3); }
            if (word.StartsWith("12") && word.Length > 2) { word = word.Substring(2, 1) + "12" + word.Substring(3); }
            if (word.StartsWith("13") && word.Length > 2) { word = word.Substring(2, 1) + "13" + word.Substring(3); }
            if (word.StartsWith("14") && word.Length > 2) { word = word.Substring(2, 1) + "14" + word.Substring(3); }
            // Holds the word after the reordering but before the digit collapsing, so the
            // comparison below tells whether any listed two-digit code was present.
            string originalWord = word;
            //each two-digit accent code becomes a single character of value 128 + code
            word = word.Replace("00", "\u0080");
            // The replacements run in this order over the whole string, so a run of digits is
            // split by whichever listed pair is tried first: "100" becomes "1" plus the code-00
            // character, because "00" is tried before "10". Codes not listed, such as 12, stay as
            // two digits, and the main loop copies them as the digits "1" and "2".
            word = word.Replace("01", "\u0081");
            word = word.Replace("02", "\u0082");
            word = word.Replace("03", "\u0083");
            word = word.Replace("04", "\u0084");
            word = word.Replace("05", "\u0085");
            word = word.Replace("10", "\u008A");
            word = word.Replace("11", "\u008B");
            word = word.Replace("13", "\u008D");
            word = word.Replace("14", "\u008E");
            word = word.Replace("24", "\u0098");
            word = word.Replace("33", "\u00A1");
            word = word.Replace("35", "\u00A3");
            word = word.Replace("44", "\u00AC");
            word = word.Replace("52", "\u00B4");
            word = word.Replace("53", "\u00B5");
            word = word.Replace("60", "\u00BC");
            word = word.Replace("61", "\u00BD");
            word = word.Replace("62", "\u00BE");
            word = word.Replace("63", "\u00BF");
            word = word.Replace("64", "\u00C0");
            word = word.Replace("65", "\u00C1");
            word = word.Replace("70", "\u00C6");
            word = word.Replace("71", "\u00C7");
            word = word.Replace("72", "\u00C8");
            word = word.Replace("73", "\u00C9");
            word = word.Replace("74", "\u00CA");
            word = word.Replace("75", "\u00CB");
            word = word.Replace("80", "\u00D0");
            word = word.Replace("81", "\u00D1");
            word = word.Replace("82", "\u00D2");
            word = word.Replace("83", "\u00D3");
            word = word.Replace("84", "\u00D4");
            word = word.Replace("85", "\u00D5");
            word = word.Replace("91", "\u00DB");
            word = word.Replace("92", "\u00DC");
            word = word.Replace("93", "\u00DD");
            word = word.Replace("94", "\u00DE");
            word = word.Replace("95", "\u00DF");
            bool putagain = false;
            // putagain is true only when no listed accent code was found and HorA is "%". It then
            // turns off the four final-letter calls inside the loop, while the call after the loop
            // still runs.
            if (word == originalWord && HorA == "%") { putagain = true; }
            for (int i = 0; i < word.Length; i++)
            {
                String onechar = word.Substring(i, 1);
                // Before a space, "~", "-" or the code-00 character is appended, the cluster that
                // ends unicode gets its final letter form, so "M B" turns the mem into final mem
                // before the space. These characters do not empty cluster; it keeps the last
                // consonant and everything after it until the next consonant arrives.
                if (!putagain) { if (onechar == " ") { unicode = TerminalCharactersUnicode(unicode, cluster); } }
                if (!putagain) { if (onechar == "~") { unicode = TerminalCharactersUnicode(unicode, cluster); } }
                if (!putagain) { if (onechar == "-") { unicode = TerminalCharactersUnicode(unicode, cluster); } }
                if (!putagain) { if (onechar == "\u0080") { unicode = TerminalCharactersUnicode(unicode, cluster); } }
                unicodepart = "";
                // Each consonant empties cluster before it is appended below. cluster therefore
                // holds exactly one consonant plus the points and marks after it, which is the
                // unit TerminalCharactersUnicode swaps; for "KF" it ends as kaf followed by
                // qamats.
                if (onechar == ")") { unicodepart = "\u05D0"; cluster = ""; }
                if (onechar == "B") { unicodepart = "\u05D1"; cluster = ""; }
                if (onechar == "G") { unicodepart = "\u05D2"; cluster = ""; }
                if (onechar == "D") { unicodepart = "\u05D3"; cluster = ""; }
                if (onechar == "H") { unicodepart = "\u05D4"; cluster = ""; }
                if (onechar == "W") { unicodepart = "\u05D5"; cluster = ""; }
                if (onechar == "Z") { unicodepart = "\u05D6"; cluster = ""; }
                if (onechar == "X") { unicodepart = "\u05D7"; cluster = ""; }
                if (onechar == "+") { unicodepart = "\u05D8"; cluster = ""; }
                if (onechar == "Y") { unicodepart = "\u05D9"; cluster = ""; }
                if (onechar == "K") { unicodepart = "\u05DB"; cluster = ""; }
                if (onechar == "L") { unicodepart = "\u05DC"; cluster = ""; }
                if (onechar == "M") { unicodepart = "\u05de"; cluster = ""; }
                if (onechar == "N") { unicodepart = "\u05e0"; cluster = ""; }
                if (onechar == "S") { unicodepart = "\u05e1"; cluster = ""; }
                if (onechar == "(") { unicodepart = "\u05e2"; cluster = ""; }
                if (onechar == "P") { unicodepart = "\u05e4"; cluster = ""; }
                if (onechar == "C") { unicodepart = "\u05e6"; cluster = ""; }
                if (onechar == "Q") { unicodepart = "\u05E7"; cluster = ""; }
                if (onechar == "R") { unicodepart = "\u05e8"; cluster = ""; }
                if (onechar == "#") { unicodepart = "\u05e9"; cluster = ""; }
                if (onechar == "&") { unicodepart = "\u05e9\u05c2"; cluster = ""; }//HEBREW LETTER SHIN WITH SIN DOT
                if (onechar == "$") { unicodepart = "\u05e9\u05c1"; cluster = ""; }//HEBREW LETTER SHIN WITH SHIN DOT
                if (onechar == "T") { unicodepart = "\u05ea"; cluster = ""; }
                // Space, "~" and "-" become a space, a no-break space and maqaf, without starting
                // a new cluster.
                if (onechar == " ") { unicodepart = " "; }
                if (onechar == "~") { unicodepart = "\u00A0"; }
                if (onechar == "-") { unicodepart = "\u05be"; }
                // Dagesh and the vowel points are added to the current cluster. A sheva from ":"
                // directly followed by E, A or F is merged into a hataf vowel after the loop.
                if (onechar == ".") { unicodepart = "\u05bc"; }
                if (onechar == "A") { unicodepart = "\u05b7"; }
                if (onechar == "F") { unicodepart = "\u05b8"; }
                if (onechar == "E") { unicodepart = "\u05b6"; }
                if (onechar == "\"") { unicodepart = "\u05b5"; }
                if (onechar == "I") { unicodepart = "\u05b4"; }
                if (onechar == "O") { unicodepart = "\u05b9"; }
                if (onechar == "U") { unicodepart = "\u05bb"; }
                if (onechar == ":") { unicodepart = "\u05b0"; } //shuwa
                // Underscore, digits and lowercase ASCII letters are copied unchanged; a digit
                // only reaches this point when it was not part of a listed two-digit code.
                if (onechar == "_") { unicodepart = "_"; }
                if (onechar == "0") { unicodepart = "0"; }
                if (onechar == "1") { unicodepart = "1"; }
                if (onechar == "2") { unicodepart = "2"; }
                if (onechar == "3") { unicodepart = "3"; }
                if (onechar == "4") { unicodepart = "4"; }
                if (onechar == "5") { unicodepart = "5"; }
                if (onechar == "6") { unicodepart = "6"; }
                if (onechar == "7") { unicodepart = "7"; }
                if (onechar == "8") { unicodepart = "8"; }
                if (onechar == "9") { unicodepart = "9"; }
                if (onechar == "a") { unicodepart = "a"; }
                if (onechar == "b") { unicodepart = "b"; }
                if (onechar == "c") { unicodepart = "c"; }
                if (onechar == "d") { unicodepart = "d"; }
                if (onechar == "e") { unicodepart = "e"; }
                if (onechar == "f") { unicodepart = "f"; }
                if (onechar == "g") { unicodepart = "g"; }
                if (onechar == "h") { unicodepart = "h"; }
                if (onechar == "i") { unicodepart = "i"; }
                if (onechar == "j") { unicodepart = "j"; }
                if (onechar == "k") { unicodepart = "k"; }
                if (onechar == "l") { unicodepart = "l"; }
                if (onechar == "m") { unicodepart = "m"; }
                if (onechar == "n") { unicodepart = "n"; }
                if (onechar == "o") { unicodepart = "o"; }
                if (onechar == "p") { unicodepart = "p"; }
                if (onechar == "q") { unicodepart = "q"; }
                if (onechar == "r") { unicodepart = "r"; }
                if (onechar == "s") { unicodepart = "s"; }
                if (onechar == "t") { unicodepart = "t"; }
                if (onechar == "u") { unicodepart = "u"; }
                if (onechar == "v") { unicodepart = "v"; }
                if (onechar == "w") { unicodepart = "w"; }
                if (onechar == "x") { unicodepart = "x"; }
                if (onechar == "y") { unicodepart = "y"; }
                if (onechar == "z") { unicodepart = "z"; }
                // Every character is also tested by value. The letter checks above only match
                // ASCII, so a character of 128 or more gets its output only from this block. One
                // that is not a collapsed accent finds no match here and is dropped.
                int charcode = System.Convert.ToInt32(System.Convert.ToChar(onechar));
                if (charcode >= 128)
                {
                    int accentcode = charcode - 128;
                    // Code 00 is produced whatever HebrewAccents says, so this mark survives even
                    // when accents are turned off.
                    if (accentcode == 0) { unicodepart = "׃"; }
                    // With any HebrewAccents value other than "Y", every other accent character
                    // leaves unicodepart empty and vanishes from the output.
                    if (HebrewAccents == "Y")
                    {
                        // Some codes share one output mark, such as 4 and 24, 14 and 44, 33 and
                        // 63, or 35, 75 and 95. ConvertUnicodeToBetacodeHebrew therefore maps each
                        // of those marks back to only one of its codes.
                        if (accentcode == 1) { unicodepart = "֒"; }
                        if (accentcode == 2) { unicodepart = "֮"; }
                        if (accentcode == 3) { unicodepart = "֙"; }
                        if (accentcode == 4) { unicodepart = "֩"; }
                        if (accentcode == 5) { unicodepart = "׀"; }
                        if (accentcode == 10) { unicodepart = "֚"; }
                        if (accentcode == 11) { unicodepart = "֝"; }
                        if (accentcode == 13) { unicodepart = "֭"; }
                        if (accentcode == 14) { unicodepart = "֠"; }
                        if (accentcode == 24) { unicodepart = "֩"; }
                        if (accentcode == 33) { unicodepart = "֨"; }
                        if (accentcode == 35) { unicodepart = "ֽ"; }
                        if (accentcode == 44) { unicodepart = "֠"; }
                        if (accentcode == 52) { unicodepart = "ׄ"; }
                        if (accentcode == 53) { unicodepart = "̣"; }
                        if (accentcode == 60) { unicodepart = "֫"; }
                        if (accentcode == 61) { unicodepart = "֜"; }
                        if (accentcode == 62) { unicodepart = "֞"; }
                        if (accentcode == 63) { unicodepart = "֨"; }
                        if (accentcode == 64) { unicodepart = "֬"; }
                        if (accentcode == 65) { unicodepart = "֓"; }
                        if (accentcode == 70) { unicodepart = "֤"; }
                        if (accentcode == 71) { unicodepart = "֥"; }
                        if (accentcode == 72) { unicodepart = "֦"; }
                        if (accentcode == 73) { unicodepart = "֖"; }
                        if (accentcode == 74) { unicodepart = "֣"; }
                        if (accentcode == 75) { unicodepart = "ֽ"; }
                        if (accentcode == 80) { unicodepart = "֔"; }
                        if (accentcode == 81) { unicodepart = "֗"; }
                        if (accentcode == 82) { unicodepart = "֘"; }
                        if (accentcode == 83) { unicodepart = "֡"; }
                        if (accentcode == 84) { unicodepart = "֟"; }
                        if (accentcode == 85) { unicodepart = "֕"; }
                        if (accentcode == 91) { unicodepart = "֛"; }
                        if (accentcode == 92) { unicodepart = "֑"; }
                        if (accentcode == 93) { unicodepart = "֪"; }
                        if (accentcode == 94) { unicodepart = "֧"; }
                        if (accentcode == 95) { unicodepart = "ֽ"; }
                    }
                }
                // Both strings get the same piece, so until a word break rewrites unicode, cluster
                // matches its tail and LastIndexOf can find it.
                unicode += unicodepart;
                cluster += unicodepart;
            }
            // Each loop replaces the first sheva followed by segol, patah or qamats with the
            // matching single hataf vowel, repeating while a pair is found past index 0. So "B:E"
            // decodes to bet plus hataf segol, the reverse of the ":E" that
            // ConvertUnicodeToBetacodeHebrew writes. A pair at index 0 is left as it is and ends
            // that loop.
            while (unicode.IndexOf(shevasegol, StringComparison.Ordinal) > 0) { unicode = unicode.Substring(0, unicode.IndexOf(shevasegol, StringComparison.Ordinal)) + hatafsegol + unicode.Substring(unicode.IndexOf(shevasegol, StringComparison.Ordinal) + 2); }
            while (unicode.IndexOf(shevapatah, StringComparison.Ordinal) > 0) { unicode = unicode.Substring(0, unicode.IndexOf(shevapatah, StringComparison.Ordinal)) + hatafpatah + unicode.Substring(unicode.IndexOf(shevapatah, StringComparison.Ordinal) + 2); }
            while (unicode.IndexOf(shevaqamats, StringComparison.Ordinal) > 0) { unicode = unicode.Substring(0, unicode.IndexOf(shevaqamats, StringComparison.Ordinal)) + hatafqamats + unicode.Substring(unicode.IndexOf(shevaqamats, StringComparison.Ordinal) + 2); }
            // A trailing "/" keeps the last letter in its normal form; otherwise the last cluster
            // gets its final form, so "MLK" ends in final kaf.
            if (!word.EndsWith("/")) { unicode = TerminalCharactersUnicode(unicode, cluster); }
            // A result consisting only of "_", as the Syriac wrapper produces from "#", becomes
            // empty.
            if (unicode == "_") { unicode = ""; }
            return unicode;
        }
        /// <summary>
        /// Builds new_cluster from cluster for the five letters that have final forms; cluster
        /// holds at most one consonant, so at most one check matches. When one does, everything
        /// from the last occurrence of cluster in Unicode onward is replaced by new_cluster. With
        /// no such letter, or an empty cluster, new_cluster stays "" and Unicode is returned
        /// unchanged.
        /// </summary>
        private string TerminalCharactersUnicode(string Unicode, string cluster)
        {//replaces a letter at the end of a word by its final form
            string new_cluster = "";
            if (cluster.Contains("כ")) { new_cluster = cluster.Replace("כ", "ך"); }
            if (cluster.Contains("מ")) { new_cluster = cluster.Replace("מ", "ם"); }
            if (cluster.Contains("נ")) { new_cluster = cluster.Replace("נ", "ן"); }
            if (cluster.Contains("פ")) { new_cluster = cluster.Replace("פ", "ף"); }
            if (cluster.Contains("צ")) { new_cluster = cluster.Replace("צ", "ץ"); }
            if (new_cluster != "" & Unicode.LastIndexOf(cluster) > -1) { Unicode = Unicode.Substring(0, Unicode.LastIndexOf(cluster)) + new_cluster; }
            return Unicode;
        }
        /// <summary>
        /// Runs the Hebrew pass, then the Greek pass on its output. The Hebrew pass writes only
        /// ASCII and leaves every other non-Hebrew character as it is apart from U+00A0, and the
        /// Greek pass leaves ASCII untouched, so mixed Hebrew and Greek text ends fully in
        /// betacode. A null source stays null through both passes.
        /// </summary>
        public string ConvertUnicodeToBetacodeAll(string source)
        {
            source = ConvertUnicodeToBetacodeHebrew(source);
            source = ConvertUnicodeToBetacodeGreek(source);
            return source;
        }
        /// <summary>
        /// Looks up each UTF-16 character by its code value; a character with no entry is copied
        /// unchanged. Final and normal forms of kaf, mem, nun, pe and tsadi share one betacode
        /// letter, because ConvertBetacodeHebrewToUnicode works out final forms again from word
        /// breaks. The checks are not exclusive, so where a value appears twice the later line
        /// decides: 1449 gives "24", 1440 "44", 1448 "63" and 1469 "95".
        /// </summary>
        public string ConvertUnicodeToBetacodeHebrew(string source)
        {
            if (source == null) { return (null); }
            StringBuilder sbustring = new StringBuilder();
            string betachar = "";
            for (int i = 0; i < source.Length; i++)
            {
                betachar = source.Substring(i, 1);
                // Convert.ToChar on the one-character substring gives that char, whose int value
                // is the UTF-16 code unit, for example 1488 for alef.
                int theint = System.Convert.ToInt32(System.Convert.ToChar(betachar));
                // The decimal values are code points: 160 is the no-break space, 1470 maqaf, 1468
                // dagesh, and 1488 to 1514 the letters from alef to tav.
                if (theint == 160) { betachar = "~"; }
                if (theint == 1470) { betachar = "-"; }
                if (theint == 1468) { betachar = "."; }
                if (theint == 1488) { betachar = ")"; }
                if (theint == 1489) { betachar = "B"; }
                if (theint == 1490) { betachar = "G"; }
                if (theint == 1491) { betachar = "D"; }
                if (theint == 1492) { betachar = "H"; }
                if (theint == 1493) { betachar = "W"; }
                if (theint == 1494) { betachar = "Z"; }
                if (theint == 1495) { betachar = "X"; }
                if (theint == 1496) { betachar = "+"; }
                if (theint == 1497) { betachar = "Y"; }
                if (theint == 1498) { betachar = "K"; }
                if (theint == 1499) { betachar = "K"; }
                if (theint == 1500) { betachar = "L"; }
                if (theint == 1501) { betachar = "M"; }
                if (theint == 1502) { betachar = "M"; }
                if (theint == 1503) { betachar = "N"; }
                if (theint == 1504) { betachar = "N"; }
                if (theint == 1505) { betachar = "S"; }
                if (theint == 1506) { betachar = "("; }
                if (theint == 1507) { betachar = "P"; }
                if (theint == 1508) { betachar = "P"; }
                if (theint == 1509) { betachar = "C"; }
                if (theint == 1510) { betachar = "C"; }
                if (theint == 1511) { betachar = "Q"; }
                if (theint == 1512) { betachar = "R"; }
                if (theint == 1513) { betachar = "#"; }
                // The shin and sin dots come after their letter, so a shin already written as "#"
                // is taken off and replaced by "$" for the shin dot (1473) or "&" for the sin dot
                // (1474). Shin plus shin dot gives "$", but shin, dagesh, shin dot gives "#.$",
                // because the buffer then ends in "." rather than "#".
                if (theint == 1473) { if (sbustring.ToString().EndsWith("#")) { sbustring = new StringBuilder(sbustring.ToString().Substring(0, sbustring.Length - 1)); } betachar = "$"; }
                if (theint == 1474) { if (sbustring.ToString().EndsWith("#")) { sbustring = new StringBuilder(sbustring.ToString().Substring(0, sbustring.Length - 1)); } betachar = "&"; }
                if (theint == 1514) { betachar = "T"; }
                if (theint == 1463) { betachar = "A"; }
                if (theint == 1464) { betachar = "F"; }
                if (theint == 1462) { betachar = "E"; }
                if (theint == 1461) { betachar = "\""; }
                if (theint == 1460) { betachar = "I"; }
                if (theint == 1465) { betachar = "O"; }
                if (theint == 1467) { betachar = "U"; }
                // Sheva (1456) is ":", and the hataf vowels 1457 to 1459 become ":" followed by E,
                // A or F; the decoder merges these pairs back into single characters.
                if (theint == 1456) { betachar = ":"; }
                if (theint == 1475) { betachar = "00"; }
                if (theint == 1457) { betachar = ":E"; }
                if (theint == 1458) { betachar = ":A"; }
                if (theint == 1459) { betachar = ":F"; }
                if (theint == 1475) { betachar = "00"; }
                // Accent marks become the two-digit codes that ConvertBetacodeHebrewToUnicode
                // reads, written inline after the letters and points they follow.
                if (theint == 1426) { betachar = "01"; }
                if (theint == 1454) { betachar = "02"; }
                if (theint == 1433) { betachar = "03"; }
                if (theint == 1449) { betachar = "04"; }
                if (theint == 1472) { betachar = "05"; }
                if (theint == 1434) { betachar = "10"; }
                if (theint == 1437) { betachar = "11"; }
                if (theint == 1453) { betachar = "13"; }
                if (theint == 1440) { betachar = "14"; }
                if (theint == 1449) { betachar = "24"; }
                if (theint == 1448) { betachar = "33"; }
                if (theint == 1469) { betachar = "35"; }
                if (theint == 1440) { betachar = "44"; }
                if (theint == 1476) { betachar = "52"; }
                if (theint == 1451) { betachar = "60"; }
                if (theint == 1436) { betachar = "61"; }
                if (theint == 1438) { betachar = "62"; }
                if (theint == 1448) { betachar = "63"; }
                if (theint == 1452) { betachar = "64"; }
                if (theint == 1427) { betachar = "65"; }
                if (theint == 1444) { betachar = "70"; }
                if (theint == 1445) { betachar = "71"; }
                if (theint == 1446) { betachar = "72"; }
                if (theint == 1430) { betachar = "73"; }
                if (theint == 1443) { betachar = "74"; }
                if (theint == 1469) { betachar = "75"; }
                if (theint == 1428) { betachar = "80"; }
                if (theint == 1431) { betachar = "81"; }
                if (theint == 1432) { betachar = "82"; }
                if (theint == 1441) { betachar = "83"; }
                if (theint == 1439) { betachar = "84"; }
                if (theint == 1429) { betachar = "85"; }
                if (theint == 1435) { betachar = "91"; }
                if (theint == 1425) { betachar = "92"; }
                if (theint == 1450) { betachar = "93"; }
                if (theint == 1447) { betachar = "94"; }
                if (theint == 1469) { betachar = "95"; }
                // Appends what the last matching check set; when nothing matched, that is still
                // the original character from the start of the iteration.
                sbustring.Append(betachar);
            }
            return sbustring.ToString();
        }
        /// <summary>
        /// Decodes Greek betacode in which letters are uppercase ASCII and "*" marks a capital.
        /// isGreek stays set from a "*" until a letter is read, so marks written between the star
        /// and the letter, as in "*)A", are emitted first and the capital follows them. Lowercase
        /// ASCII, digits and any other unlisted character produce nothing; a null word returns
        /// null.
        /// </summary>
        public string ConvertBetacodeGreekToUnicode(string word)
        {
            if (word == null) { return (null); }
            StringBuilder sbustring = new StringBuilder();
            String unicodechar = "";
            bool isGreek = false;
            String endArray = " .,:;;_-·»"; //List of special characters that signal the end of a word
            for (int i = 0; i < word.Length; i++)
            {
                String onechar = word.Substring(i, 1);
                bool endofword = false;
                // endofword is true for the last character, or when the next character is in
                // endArray. It only decides between the two lowercase sigmas: in "LOGOS " the S is
                // followed by a space and becomes the final form, while in "S)" it stays medial,
                // because ")" is not in endArray.
                if ((i + 1) == word.Length) { endofword = true; } //End of the Line
                else
                {
                    String nextchar = word.Substring(i + 1, 1);
                    if (endArray.Contains(nextchar)) { endofword = true; }
                }
                // The star only sets the flag and is never written itself.
                if (onechar == "*") { isGreek = true; }
                if (isGreek == true)
                {
                    unicodechar = "";
                    if (onechar == "A") { unicodechar = "Α"; }
                    if (onechar == "B") { unicodechar = "Β"; }
                    if (onechar == "G") { unicodechar = "Γ"; }
                    if (onechar == "D") { unicodechar = "Δ"; }
                    if (onechar == "E") { unicodechar = "Ε"; }
                    if (onechar == "Z") { unicodechar = "Ζ"; }
                    if (onechar == "H") { unicodechar = "Η"; }
                    if (onechar == "Q") { unicodechar = "Θ"; }
                    if (onechar == "I") { unicodechar = "Ι"; }
                    if (onechar == "K") { unicodechar = "Κ"; }
                    if (onechar == "L") { unicodechar = "Λ"; }
                    if (onechar == "M") { unicodechar = "Μ"; }
                    if (onechar == "N") { unicodechar = "Ν"; }
                    if (onechar == "C") { unicodechar = "Ξ"; }
                    if (onechar == "O") { unicodechar = "Ο"; }
                    if (onechar == "P") { unicodechar = "Π"; }
                    if (onechar == "R") { unicodechar = "Ρ"; }
                    if (onechar == "S") { unicodechar = "Σ"; }
                    if (onechar == "T") { unicodechar = "Τ"; }
                    if (onechar == "U") { unicodechar = "Υ"; }
                    if (onechar == "F") { unicodechar = "Φ"; }
                    if (onechar == "X") { unicodechar = "Χ"; }
                    if (onechar == "Y") { unicodechar = "Ψ"; }
                    if (onechar == "W") { unicodechar = "Ω"; }
                    if (onechar == "V") { unicodechar = "Ϝ"; }
                    // The flag is cleared only once a capital letter has been written, so after a
                    // lone star the next letter, however far on, becomes a capital.
                    if (unicodechar != "")
                    {
                        sbustring.Append(unicodechar);
                        isGreek = false;
                    }
                }
                else
                {
                    // Without a pending star, each betacode letter maps to its lowercase Greek
                    // form.
                    if (onechar == "A") { sbustring.Append("α"); }
                    if (onechar == "B") { sbustring.Append("β"); }
                    if (onechar == "G") { sbustring.Append("γ"); }
                    if (onechar == "D") { sbustring.Append("δ"); }
                    if (onechar == "E") { sbustring.Append("ε"); }
                    if (onechar == "Z") { sbustring.Append("ζ"); }
                    if (onechar == "H") { sbustring.Append("η"); }
                    if (onechar == "Q") { sbustring.Append("θ"); }
                    if (onechar == "I") { sbustring.Append("ι"); }
                    if (onechar == "K") { sbustring.Append("κ"); }
                    if (onechar == "L") { sbustring.Append("λ"); }
                    if (onechar == "M") { sbustring.Append("μ"); }
                    if (onechar == "N") { sbustring.Append("ν"); }
                    if (onechar == "C") { sbustring.Append("ξ"); }
                    if (onechar == "O") { sbustring.Append("ο"); }
                    if (onechar == "P") { sbustring.Append("π"); }
                    if (onechar == "R") { sbustring.Append("ρ"); }
                    if (onechar == "S")
                    {
                        if (endofword)
                        { sbustring.Append("ς"); }
                        else
                        {
                            sbustring.Append("σ");
                        }
                    }
                    if (onechar == "T") { sbustring.Append("τ"); }
                    if (onechar == "U") { sbustring.Append("υ"); }
                    if (onechar == "F") { sbustring.Append("φ"); }
                    if (onechar == "X") { sbustring.Append("χ"); }
                    if (onechar == "Y") { sbustring.Append("ψ"); }
                    if (onechar == "W") { sbustring.Append("ω"); }
                    if (onechar == "V") { sbustring.Append("ϝ"); }
                }
                // These checks run whatever the flag is. Diacritic symbols become combining marks
                // placed after the letter already written, and punctuation is copied or mapped;
                // ":" becomes a raised dot.
                if (onechar == ")") { sbustring.Append("̓"); }
                if (onechar == "(") { sbustring.Append("̔"); }
                if (onechar == "\\") { sbustring.Append("̀"); }
                if (onechar == "/") { sbustring.Append("́"); }
                if (onechar == "=") { sbustring.Append("͂"); }
                if (onechar == "|") { sbustring.Append("ͅ"); }
                if (onechar == "+") { sbustring.Append("̈"); }
                if (onechar == "?") { sbustring.Append("̣"); }
                if (onechar == ":") { sbustring.Append("·"); }
                if (onechar == ";") { sbustring.Append(";"); }
                if (onechar == ";") { sbustring.Append(";"); }
                if (onechar == "\"") { sbustring.Append("’"); }
                if (onechar == ".") { sbustring.Append("."); }
                if (onechar == ",") { sbustring.Append(","); }
                if (onechar == " ") { sbustring.Append(" "); }
                if (onechar == "-") { sbustring.Append("-"); }
                if (onechar == "[") { sbustring.Append("["); }
                if (onechar == "]") { sbustring.Append("]"); }
                if (onechar == "@") { sbustring.Append("@"); }
                // A middle dot in the input is dropped, while "_" becomes a space followed by a
                // dash.
                if (onechar == "·") { sbustring.Append(""); }
                if (onechar == "_") { sbustring.Append(" —"); }
                // "¤", "«" and "»" become the characters that ConvertUnicodeToBetacodeGreek maps
                // back to them (11776, 11778 and 11779), and those characters are copied if they
                // are already present.
                if (onechar == "¤") { sbustring.Append("⸀"); }
                if (onechar == "«") { sbustring.Append("⸂"); }
                if (onechar == "»") { sbustring.Append("⸃"); }
                if (onechar == "⸀") { sbustring.Append("⸀"); }
                if (onechar == "⸂") { sbustring.Append("⸂"); }
                if (onechar == "⸃") { sbustring.Append("⸃"); }
            }
            return sbustring.ToString();
        }
        /// <summary>
        /// Decomposes the text first, then writes each character's betacode. A decomposed alpha
        /// followed by the combining acute (945, 769) comes out as "A/". Characters not in the
        /// table, including ASCII and Hebrew betacode from an earlier pass, are copied unchanged.
        /// Capitals get a "*" prefix, and both sigmas (962 and 963) become "S", leaving
        /// ConvertBetacodeGreekToUnicode to choose the final form again.
        /// </summary>
        public string ConvertUnicodeToBetacodeGreek(string source)
        {
            if (source == null) { return (null); }
            StringBuilder sbBetacode = new StringBuilder();
            string betachar = "";
            source = decombinepolytonicgreek(source);
            for (int i = 0; i < source.Length; i++)
            {
                string theunicodechar = source.Substring(i, 1);
                // The code value picks the entry: 787 and 788 are the smooth and rough breathings,
                // 768 and 769 grave and acute, 834 perispomeni, 837 ypogegrammeni, 776 diaeresis,
                // 803 dot below and 903 the ano teleia.
                int tstcharint = System.Convert.ToInt32(System.Convert.ToChar(theunicodechar));
                betachar = theunicodechar;
                if (tstcharint == 913) { betachar = "*A"; }
                if (tstcharint == 914) { betachar = "*B"; }
                if (tstcharint == 915) { betachar = "*G"; }
                if (tstcharint == 916) { betachar = "*D"; }
                if (tstcharint == 917) { betachar = "*E"; }
                if (tstcharint == 918) { betachar = "*Z"; }
                if (tstcharint == 919) { betachar = "*H"; }
                if (tstcharint == 920) { betachar = "*Q"; }
                if (tstcharint == 921) { betachar = "*I"; }
                if (tstcharint == 922) { betachar = "*K"; }
                if (tstcharint == 923) { betachar = "*L"; }
                if (tstcharint == 924) { betachar = "*M"; }
                if (tstcharint == 925) { betachar = "*N"; }
                if (tstcharint == 926) { betachar = "*C"; }
                if (tstcharint == 927) { betachar = "*O"; }
                if (tstcharint == 928) { betachar = "*P"; }
                if (tstcharint == 929) { betachar = "*R"; }
                if (tstcharint == 931) { betachar = "*S"; }
                if (tstcharint == 932) { betachar = "*T"; }
                if (tstcharint == 933) { betachar = "*U"; }
                if (tstcharint == 934) { betachar = "*F"; }
                if (tstcharint == 935) { betachar = "*X"; }
                if (tstcharint == 936) { betachar = "*Y"; }
                if (tstcharint == 937) { betachar = "*W"; }
                if (tstcharint == 988) { betachar = "*V"; }
                if (tstcharint == 945) { betachar = "A"; }
                if (tstcharint == 946) { betachar = "B"; }
                if (tstcharint == 947) { betachar = "G"; }
                if (tstcharint == 948) { betachar = "D"; }
                if (tstcharint == 949) { betachar = "E"; }
                if (tstcharint == 950) { betachar = "Z"; }
                if (tstcharint == 951) { betachar = "H"; }
                if (tstcharint == 952) { betachar = "Q"; }
                if (tstcharint == 953) { betachar = "I"; }
                if (tstcharint == 954) { betachar = "K"; }
                if (tstcharint == 955) { betachar = "L"; }
                if (tstcharint == 956) { betachar = "M"; }
                if (tstcharint == 957) { betachar = "N"; }
                if (tstcharint == 958) { betachar = "C"; }
                if (tstcharint == 959) { betachar = "O"; }
                if (tstcharint == 960) { betachar = "P"; }
                if (tstcharint == 961) { betachar = "R"; }
                if (tstcharint == 962) { betachar = "S"; }
                if (tstcharint == 963) { betachar = "S"; }
                if (tstcharint == 964) { betachar = "T"; }
                if (tstcharint == 965) { betachar = "U"; }
                if (tstcharint == 966) { betachar = "F"; }
                if (tstcharint == 967) { betachar = "X"; }
                if (tstcharint == 968) { betachar = "Y"; }
                if (tstcharint == 969) { betachar = "W"; }
                if (tstcharint == 989) { betachar = "V"; }
                if (tstcharint == 787) { betachar = ")"; }
                if (tstcharint == 788) { betachar = "("; }
                if (tstcharint == 768) { betachar = "\\"; }
                if (tstcharint == 769) { betachar = "/"; }
                if (tstcharint == 834) { betachar = "="; }
                if (tstcharint == 837) { betachar = "|"; }
                if (tstcharint == 776) { betachar = "+"; }
                if (tstcharint == 803) { betachar = "?"; }
                if (tstcharint == 903) { betachar = ":"; }
                if (tstcharint == 59) { betachar = ";"; }
                if (tstcharint == 11776) { betachar = "¤"; }
                if (tstcharint == 11778) { betachar = "«"; }
                if (tstcharint == 11779) { betachar = "»"; }
                sbBetacode.Append(betachar);
            }
            return sbBetacode.ToString();
        }
        /// <summary>
        /// Normalises the input to canonical decomposition (FormD), then applies a fixed chain of
        /// StringBuilder.Replace calls in the order written, each replacing every occurrence of its
        /// first string with its second. A null input throws at Normalize;
        /// ConvertUnicodeToBetacodeGreek returns null before calling this.
        /// </summary>
        public string decombinepolytonicgreek(string sourceinput) {
            StringBuilder returnStringBuilder = new StringBuilder(sourceinput.Normalize(NormalizationForm.FormD));
            // Every Replace works in place on the same builder and returns it, so the chain
            // produces one string only, at the final ToString.
            return returnStringBuilder.Replace("Ί", "Ί").Replace("Ό", "Ό").Replace("Ύ", "Ύ").Replace("Ώ", "Ώ")
              .Replace("Ϊ", "Ϊ").Replace("Ϋ", "Ϋ").Replace("ά", "ά").Replace("έ", "έ")
              .Replace("ή", "ή").Replace("ί", "ί").Replace("ΰ", "ΰ")
              .Replace("ϊ", "ϊ").Replace("ϋ", "ϋ").Replace("ό", "ό").Replace("ύ", "ύ").Replace("ώ", "ώ")
              .Replace("ϓ", "ϓ").Replace("ϔ", "ϔ").Replace("ἀ", "ἀ").Replace("ἁ", "ἁ").Replace("ἂ", "ἂ")
              .Replace("ἃ", "ἃ").Replace("ἄ", "ἄ").Replace("ἅ", "ἅ").Replace("ἆ", "ἆ").Replace("ἇ", "ἇ")
              .Replace("Ἀ", "Ἀ").Replace("Ἁ", "Ἁ").Replace("Ἂ", "Ἂ").Replace("Ἃ", "Ἃ").Replace("Ἄ", "Ἄ")
              .Replace("Ἅ", "Ἅ").Replace("Ἆ", "Ἆ").Replace("Ἇ", "Ἇ").Replace("ἐ", "ἐ").Replace("ἑ", "ἑ")
              .Replace("ἒ", "ἒ").Replace("ἓ", "ἓ").Replace("ἔ", "ἔ").Replace("ἕ", "ἕ").Replace("Ἐ", "Ἐ")
              .Replace("Ἑ", "Ἑ").Replace("Ἒ", "Ἒ").Replace("Ἓ", "Ἓ").Replace("Ἔ", "Ἔ").Replace("Ἕ", "Ἕ")
              .Replace("ἠ", "ἠ").Replace("ἡ", "ἡ").Replace("ἢ", "ἢ").Replace("ἣ", "ἣ").Replace("ἤ", "ἤ")
              .Replace("ἥ", "ἥ").Replace("ἦ", "ἦ").Replace("ἧ", "ἧ").Replace("Ἠ", "Ἠ").Replace("Ἡ", "Ἡ")
              .Replace("Ἢ", "Ἢ").Replace("Ἣ", "Ἣ").Replace("Ἤ", "Ἤ").Replace("Ἥ", "Ἥ").Replace("Ἦ", "Ἦ")
              .Replace("Ἧ", "Ἧ").Replace("ἰ", "ἰ").Replace("ἱ", "ἱ").Replace("ἲ", "ἲ").Replace("ἳ", "ἳ")
              .Replace("ἴ", "ἴ").Replace("ἵ", "ἵ").Replace("ἶ", "ἶ").Replace("ἷ", "ἷ").Replace("Ἰ", "Ἰ")
              .Replace("Ἱ", "Ἱ").Replace("Ἲ", "Ἲ").Replace("Ἳ", "Ἳ").Replace("Ἴ", "Ἴ").Replace("Ἵ", "Ἵ")
              .Replace("Ἶ", "Ἶ").Replace("Ἷ", "Ἷ").Replace("ὀ", "ὀ").Replace("ὁ", "ὁ").Replace("ὂ", "ὂ")
              .Replace("ὃ", "ὃ").Replace("ὄ", "ὄ").Replace("ὅ", "ὅ").Replace("Ὀ", "Ὀ").Replace("Ὁ", "Ὁ")
              .Replace("Ὂ", "Ὂ").Replace("Ὃ", "Ὃ").Replace("Ὄ", "Ὄ").Replace("Ὅ", "Ὅ").Replace("ὐ", "ὐ")
              .Replace("ὑ", "ὑ").Replace("ὒ", "ὒ").Replace("ὓ", "ὓ").Replace("ὔ", "ὔ").Replace("ὕ", "ὕ")
              .Replace("ὖ", "ὖ").Replace("ὗ", "ὗ").Replace("Ὑ", "Ὑ").Replace("Ὓ", "Ὓ").Replace("Ὕ", "Ὕ")
              .Replace("Ὗ", "Ὗ").Replace("ὠ", "ὠ").Replace("ὡ", "ὡ").Replace("ὢ", "ὢ").Replace("ὣ", "ὣ")
              .Replace("ὤ", "ὤ").Replace("ὥ", "ὥ").Replace("ὦ", "ὦ").Replace("ὧ", "ὧ").Replace("Ὠ", "Ὠ")
              .Replace("Ὡ", "Ὡ").Replace("Ὢ", "Ὢ").Replace("Ὣ", "Ὣ").Replace("Ὤ", "Ὤ").Replace("Ὥ", "Ὥ")
              .Replace("Ὦ", "Ὦ").Replace("Ὧ", "Ὧ").Replace("ὰ", "ὰ").Replace("ά", "ά").Replace("ὲ", "ὲ")
              .Replace("έ", "έ").Replace("ὴ", "ὴ").Replace("ή", "ή").Replace("ὶ", "ὶ").Replace("ί", "ί")
              .Replace("ὸ", "ὸ").Replace("ό", "ό").Replace("ὺ", "ὺ").Replace("ύ", "ύ").Replace("ὼ", "ὼ")
              .Replace("ώ", "ώ").Replace("ᾀ", "ᾀ").Replace("ᾁ", "ᾁ").Replace("ᾂ", "ᾂ").Replace("ᾃ", "ᾃ")
              .Replace("ᾄ", "ᾄ").Replace("ᾅ", "ᾅ").Replace("ᾆ", "ᾆ").Replace("ᾇ", "ᾇ").Replace("ᾈ", "ᾈ")
              .Replace("ᾉ", "ᾉ").Replace("ᾊ", "ᾊ").Replace("ᾋ", "ᾋ").Replace("ᾌ", "ᾌ").Replace("ᾍ", "ᾍ")
              .Replace("ᾎ", "ᾎ").Replace("ᾏ", "ᾏ").Replace("ᾐ", "ᾐ").Replace("ᾑ", "ᾑ").Replace("ᾒ", "ᾒ")
              .Replace("ᾓ", "ᾓ").Replace("ᾔ", "ᾔ").Replace("ᾕ", "ᾕ").Replace("ᾖ", "ᾖ").Replace("ᾗ", "ᾗ")
              .Replace("ᾘ", "ᾘ").Replace("ᾙ", "ᾙ").Replace("ᾚ", "ᾚ").Replace("ᾛ", "ᾛ").Replace("ᾜ", "ᾜ")
              .Replace("ᾝ", "ᾝ").Replace("ᾞ", "ᾞ").Replace("ᾟ", "ᾟ").Replace("ᾠ", "ᾠ").Replace("ᾡ", "ᾡ")
              .Replace("ᾢ", "ᾢ").Replace("ᾣ", "ᾣ").Replace("ᾤ", "ᾤ").Replace("ᾥ", "ᾥ").Replace("ᾦ", "ᾦ")
              .Replace("ᾧ", "ᾧ").Replace("ᾨ", "ᾨ").Replace("ᾩ", "ᾩ").Replace("ᾪ", "ᾪ").Replace("ᾫ", "ᾫ")
              .Replace("ᾬ", "ᾬ").Replace("ᾭ", "ᾭ").Replace("ᾮ", "ᾮ").Replace("ᾯ", "ᾯ").Replace("ᾰ", "ᾰ")
              .Replace("ᾱ", "ᾱ").Replace("ᾲ", "ᾲ").Replace("ᾳ", "ᾳ").Replace("ᾴ", "ᾴ").Replace("ᾶ", "ᾶ")
              .Replace("ᾷ", "ᾷ").Replace("Ᾰ", "Ᾰ").Replace("Ᾱ", "Ᾱ").Replace("Ὰ", "Ὰ").Replace("Ά", "Ά")
              .Replace("ᾼ", "ᾼ").Replace("ῂ", "ῂ").Replace("ῃ", "ῃ").Replace("ῄ", "ῄ").Replace("ῆ", "ῆ")
              .Replace("ῇ", "ῇ").Replace("Ὲ", "Ὲ").Replace("Έ", "Έ").Replace("Ὴ", "Ὴ").Replace("Ή", "Ή")
              .Replace("ῌ", "ῌ").Replace("ῐ", "ῐ").Replace("ῑ", "ῑ").Replace("ῒ", "ῒ").Replace("ΐ", "ΐ")
              .Replace("ῖ", "ῖ").Replace("ῗ", "ῗ").Replace("Ῐ", "Ῐ").Replace("Ῑ", "Ῑ").Replace("Ὶ", "Ὶ")
              .Replace("Ί", "Ί").Replace("ῠ", "ῠ").Replace("ῡ", "ῡ").Replace("ῢ", "ῢ").Replace("ΰ", "ΰ")
              .Replace("ῤ", "ῤ").Replace("ῥ", "ῥ").Replace("ῦ", "ῦ").Replace("ῧ", "ῧ").Replace("Ῠ", "Ῠ")
              .Replace("Ῡ", "Ῡ").Replace("Ὺ", "Ὺ").Replace("Ῥ", "Ῥ").Replace("ῲ", "ῲ").Replace("ῳ", "ῳ")
              .Replace("ῴ", "ῴ").Replace("ῶ", "ῶ").Replace("ῷ", "ῷ").Replace("Ὸ", "Ὸ").Replace("Ό", "Ό")
              .Replace("Ὼ", "Ὼ").Replace("Ώ", "Ώ").Replace("ῼ", "ῼ").Replace("Ά", "Ά").Replace("Έ", "Έ")
              .Replace("Ή", "Ή").Replace("ΐ", "ΐ").Replace("䁗5", "Ύ").ToString();
        }
        /// <summary>
        /// Reads the clipboard's HTML-format text and writes it, with a trailing line break, to
        /// test.htm in the temporary folder, overwriting any earlier file of that name.
        /// StreamWriter uses its default UTF-8 encoding. As with every
        /// System.Windows.Forms.Clipboard call, this must run on a single-threaded apartment
        /// thread.
        /// </summary>
        public void GetClipboard()
        {
            string myct = Clipboard.GetText(TextDataFormat.Html);
            using (StreamWriter outfile = new StreamWriter(Path.Combine(Path.GetTempPath(), "test.htm")))
            {
                outfile.WriteLine(myct); // "\r\n" for new line
                outfile.Close();
            }
        }
        /// <summary>
        /// Puts htmlFragment on the clipboard in the HTML clipboard format, in three steps.
        /// Uppercase link elements are first reduced to their inner text, and then the listed
        /// Hebrew and Greek characters are replaced by fixed character sequences. Finally the
        /// fragment is wrapped in a header and a minimal HTML document, and the header's offsets
        /// are filled in. The clipboard is cleared first, so any other formats on it are lost.
        /// </summary>
        public void copyHTMLToClipboard(string htmlFragment)
        {
            string title = "From Clipboard"; // string for HTML title of document
            // Only the uppercase "<A " opening is searched for; lowercase links are left as they
            // are.
            int indx = htmlFragment.IndexOf("<A "); // variable for indexing

            // Each pass handles the first link left in the fragment, then searches again from the
            // start. The pass removes that link's own "<A " tag, so the loop ends once every link
            // is reduced, or when a link has no "</A>" after it.
            while (indx >= 0)
            {
                // IndexOf returns -1 when no "</A>" follows, which becomes 3 after adding 4, so
                // the test below fails only then. Otherwise indxending points just past the
                // closing tag.
                int indxending = htmlFragment.IndexOf("</A>", indx) + 4;
                if (indxending > 4)
                {
                    // For example, <A href="x"><B>Gen</B></A> is cut out whole and ends up as just
                    // Gen.
                    string wholelink = htmlFragment.Substring(indx, indxending - indx);
                    string cleanedLink = wholelink;
                    // Repeatedly takes the text from the first "<" to the first ">" and removes
                    // every copy of it from the link, so identical tags vanish together.
                    int indx2 = cleanedLink.IndexOf("<");
                    while (indx2 > -1)
                    {
                        int indxending2 = cleanedLink.IndexOf(">");
                        if (indxending2 > -1)
                        {
                            string tagToRemove = cleanedLink.Substring(indx2, indxending2 - indx2 + 1);
                            cleanedLink = cleanedLink.Replace(tagToRemove, "");
                            indx2 = cleanedLink.IndexOf("<");
                        }
                        else
                        {
                            // A "<" with no ">" anywhere after it stops the stripping, and the
                            // rest of the link is kept.
                            indx2 = -1;
                        }
                    }
                    // Every occurrence of the same link text in the fragment is replaced in one
                    // call.
                    htmlFragment = htmlFragment.Replace(wholelink, cleanedLink);
                    indx = htmlFragment.IndexOf("<A ");
                }
                else
                {
                    break;
                }
            }
            // Each listed Hebrew letter, point and punctuation character is replaced by a fixed
            // short sequence of characters, one Replace per character over the whole fragment.
            htmlFragment = htmlFragment.Replace("א", "×\u0090");
            htmlFragment = htmlFragment.Replace("ב", "×‘");
            htmlFragment = htmlFragment.Replace("ג", "×’");
            htmlFragment = htmlFragment.Replace("ד", "×“");
            htmlFragment = htmlFragment.Replace("ה", "×”");
            htmlFragment = htmlFragment.Replace("ו", "×•");
            htmlFragment = htmlFragment.Replace("ז", "×–");
            htmlFragment = htmlFragment.Replace("ח", "×—");
            htmlFragment = htmlFragment.Replace("ת", "×ª");
            htmlFragment = htmlFragment.Replace("י", "×™");
            htmlFragment = htmlFragment.Replace("כ", "×›");
            htmlFragment = htmlFragment.Replace("ל", "×œ");
            htmlFragment = htmlFragment.Replace("מ", "×ž");
            htmlFragment = htmlFragment.Replace("נ", "×\u00A0");
            htmlFragment = htmlFragment.Replace("ס", "×¡");
            htmlFragment = htmlFragment.Replace("ע", "×¢");
            htmlFragment = htmlFragment.Replace("פ", "×¤");
            htmlFragment = htmlFragment.Replace("צ", "×¦");
            htmlFragment = htmlFragment.Replace("ק", "×§");
            htmlFragment = htmlFragment.Replace("ר", "×¨");
            // The shin-with-dot pairs are replaced before the bare shin. In the other order, the
            // shin inside each pair would already be rewritten and the pair would no longer match.
            htmlFragment = htmlFragment.Replace("שׂ", "×©×‚");
            htmlFragment = htmlFragment.Replace("שׁ", "×©×\u0081");
            htmlFragment = htmlFragment.Replace("ש", "×©");
            htmlFragment = htmlFragment.Replace("ט", "×˜");
            htmlFragment = htmlFragment.Replace("ך", "×š");
            htmlFragment = htmlFragment.Replace("ם", "×\u009D");
            htmlFragment = htmlFragment.Replace("ן", "×Ÿ");
            htmlFragment = htmlFragment.Replace("ף", "×£");
            htmlFragment = htmlFragment.Replace("ץ", "×¥");
            htmlFragment = htmlFragment.Replace("ַ", "Ö·");
            htmlFragment = htmlFragment.Replace("ָ", "Ö¸");
            htmlFragment = htmlFragment.Replace("ֶ", "Ö¶");
            htmlFragment = htmlFragment.Replace("ֵ", "Öµ");
            htmlFragment = htmlFragment.Replace("ִ", "Ö´");
            htmlFragment = htmlFragment.Replace("ֹ", "Ö¹");
            htmlFragment = htmlFragment.Replace("ֻ", "Ö»");
            htmlFragment = htmlFragment.Replace("ְ", "Ö°");
            htmlFragment = htmlFragment.Replace("ֱ", "Ö±");
            htmlFragment = htmlFragment.Replace("ֲ", "Ö²");
            htmlFragment = htmlFragment.Replace("ֳ", "Ö³");
            htmlFragment = htmlFragment.Replace("ּ", "Ö¼");
            htmlFragment = htmlFragment.Replace("׃", "×ƒ");
            htmlFragment = htmlFragment.Replace("־", "Ö¾");
            //Greek below
            htmlFragment = htmlFragment.Replace("Α", "Î‘");
            // Capital Greek letters come next, each handled on its own with a single Replace over
            // the whole fragment.
            htmlFragment = htmlFragment.Replace("Β", "Î’");
            htmlFragment = htmlFragment.Replace("Γ", "Î“");
            htmlFragment = htmlFragment.Replace("Δ", "Î”");
            htmlFragment = htmlFragment.Replace("Ε", "Î•");
            htmlFragment = htmlFragment.Replace("Ζ", "Î–");
            htmlFragment = htmlFragment.Replace("Η", "Î—");
            htmlFragment = htmlFragment.Replace("Θ", "Î˜");
            htmlFragment = htmlFragment.Replace("Ι", "Î™");
            htmlFragment = htmlFragment.Replace("Κ", "Îš");
            htmlFragment = htmlFragment.Replace("Λ", "Î›");
            htmlFragment = htmlFragment.Replace("Μ", "Îœ");
            htmlFragment = htmlFragment.Replace("Ν", "Î\u009D");
            htmlFragment = htmlFragment.Replace("Ξ", "Îž");
            htmlFragment = htmlFragment.Replace("Ο", "ÎŸ");
            htmlFragment = htmlFragment.Replace("Π", "Î\u00A0");
            htmlFragment = htmlFragment.Replace("Ρ", "Î¡");
            htmlFragment = htmlFragment.Replace("Σ", "Î£");
            htmlFragment = htmlFragment.Replace("Τ", "Î¤");
            htmlFragment = htmlFragment.Replace("Υ", "Î¥");
            htmlFragment = htmlFragment.Replace("Φ", "Î¦");
            htmlFragment = htmlFragment.Replace("Χ", "Î§");
            htmlFragment = htmlFragment.Replace("Ψ", "Î¨");
            htmlFragment = htmlFragment.Replace("Ω", "Î©");
            //lowercase below
            htmlFragment = htmlFragment.Replace("α", "Î±");
            htmlFragment = htmlFragment.Replace("β", "Î²");
            htmlFragment = htmlFragment.Replace("γ", "Î³");
            htmlFragment = htmlFragment.Replace("δ", "Î´");
            htmlFragment = htmlFragment.Replace("ε", "Îµ");
            htmlFragment = htmlFragment.Replace("ζ", "Î¶");
            htmlFragment = htmlFragment.Replace("η", "Î·");
            htmlFragment = htmlFragment.Replace("θ", "Î¸");
            htmlFragment = htmlFragment.Replace("ι", "Î¹");
            htmlFragment = htmlFragment.Replace("κ", "Îº");
            htmlFragment = htmlFragment.Replace("λ", "Î»");
            htmlFragment = htmlFragment.Replace("μ", "Î¼");
            htmlFragment = htmlFragment.Replace("ν", "Î½");
            htmlFragment = htmlFragment.Replace("ξ", "Î¾");
            htmlFragment = htmlFragment.Replace("ο", "Î¿");
            htmlFragment = htmlFragment.Replace("π", "Ï€");
            htmlFragment = htmlFragment.Replace("ρ", "Ï\u0081");
            htmlFragment = htmlFragment.Replace("ς", "Ï‚");
            htmlFragment = htmlFragment.Replace("σ", "Ïƒ");
            htmlFragment = htmlFragment.Replace("τ", "Ï„");
            htmlFragment = htmlFragment.Replace("υ", "Ï…");
            htmlFragment = htmlFragment.Replace("φ", "Ï†");
            htmlFragment = htmlFragment.Replace("χ", "Ï‡");
            htmlFragment = htmlFragment.Replace("ψ", "Ïˆ");
            htmlFragment = htmlFragment.Replace("ω", "Ï‰");

            // Combining diacritics are handled last and replaced wherever they appear, not only
            // after a Greek letter.
            htmlFragment = htmlFragment.Replace("̀", "Ì€");
            htmlFragment = htmlFragment.Replace("́", "Ì\u0081");
            htmlFragment = htmlFragment.Replace("̄", "Ì„");
            htmlFragment = htmlFragment.Replace("̆", "Ì†");
            htmlFragment = htmlFragment.Replace("̈", "Ìˆ");
            htmlFragment = htmlFragment.Replace("̓", "Ì“"); htmlFragment = htmlFragment.Replace("̔", "Ì”");
            htmlFragment = htmlFragment.Replace("͂", "Í‚");
            htmlFragment = htmlFragment.Replace("̓", "Íƒ");
            htmlFragment = htmlFragment.Replace("̈́", "Í„");
            htmlFragment = htmlFragment.Replace("ͅ", "Í…");

            // The result is the header from startStr, then the HTML document, with the fragment
            // placed between the StartFragment and EndFragment comments.
            StringBuilder sb = new StringBuilder();
            // StartSelection and EndSelection reuse placeholder 3, so both receive the
            // startFragment offset. The header is 165 characters long with its placeholders, so
            // startHTML is always 165 and is written as "00000165".
            string startStr = "Format:HTML Format\r\nVersion:1.0\r\nStartHTML:<<<<<<<1\r\nEndHTML:<<<<<<<2\r\nStartFragment:<<<<<<<3\r\nEndFragment:<<<<<<<4\r\nStartSelection:<<<<<<<3\r\nEndSelection:<<<<<<<3\r\n";
            string HTMLstart = "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n<HTML><HEAD><TITLE>" + title + "</TITLE></HEAD><BODY><!--StartFragment-->";
            string HTMLend = "<!--EndFragment--></BODY></HTML>";

            sb.Append(startStr);
            // Each offset is read from sb.Length as its part is appended, counting UTF-16
            // characters from the start of the header.
            int startHTML = sb.Length;
            sb.Append(HTMLstart);
            int startFragment = sb.Length;//
            sb.Append(htmlFragment);
            int endFragment = sb.Length;//
            sb.Append(HTMLend);
            int endHTML = sb.Length;

            //placeholders are eight characters long, the same as the offsets that replace them
            sb.Replace("<<<<<<<1", To8DigitString(startHTML));
            sb.Replace("<<<<<<<2", To8DigitString(endHTML));
            sb.Replace("<<<<<<<3", To8DigitString(startFragment));
            sb.Replace("<<<<<<<4", To8DigitString(endFragment));
            // Clear removes every format first; SetText then stores only the HTML format.
            Clipboard.Clear();
            Clipboard.SetText(sb.ToString(), TextDataFormat.Html);
        }
        #region ClipFormatter
        /// <summary>
        /// Left-pads the decimal offset with the zeros it lacks up to eight characters: 165 gives
        /// "00000000".Substring(3), which is "00000", followed by "165". A value with more than
        /// eight digits makes Substring throw ArgumentOutOfRangeException, and a negative value
        /// keeps its minus sign after the zeros, as in "000000-5".
        /// </summary>
        public string To8DigitString(int offset)
        {
            string intOffset = offset.ToString();
            return "00000000".Substring(intOffset.Length) + intOffset;
        }
        #endregion
    }
}
