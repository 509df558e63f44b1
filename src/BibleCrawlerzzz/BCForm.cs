/*
 * Converts text between an ASCII betacode transliteration and Hebrew, Greek and Syriac script,
 * producing either literal Unicode characters or HTML numeric character references, and wraps HTML
 * fragments in a Windows "HTML Format" clipboard payload. Each converter walks its input one
 * character at a time through a chain of independent if-tests and appends the mapped text. The
 * betacode readers drop characters they do not list, while the Unicode-to-betacode writers copy
 * unlisted characters through unchanged. The Hebrew readers also track the cluster that starts at
 * the latest consonant so they can swap in final letter forms at word breaks. The Greek readers
 * look one character ahead to choose final sigma. The methods work only from their arguments and
 * locals, and ConvertUnicodeToBetacodeAll chains the two Unicode-to-betacode passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;
using System.Text;
using System.Web.Configuration;
using System.Windows.Forms;
using HtmlAgilityPack;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using System.Web;
namespace BibleCrawlerzzz {
    /// <summary>
    /// Windows Forms form whose shown members are private text converters plus clipboard helpers.
    /// Each converter is a pure string-to-string function apart from the two clipboard methods.
    /// </summary>
    public class BCForm : Form {
        /// <summary>
        /// Turns every UTF-16 code unit of the source into a decimal HTML reference with no table
        /// lookup, so ASCII is encoded too: "a" becomes "&amp;#97;" and "א" becomes "&amp;#1488;".
        /// A character outside the Basic Multilingual Plane yields two references, one per
        /// surrogate. An empty source gives an empty string, and a null source throws when
        /// GetEnumerator is called.
        /// </summary>
        private string ConvertUnicodetoHTML(string source) {
      StringBuilder sb = new StringBuilder();
      string strTest = "";
      IEnumerator enumerator = source.GetEnumerator();
      while (enumerator.MoveNext()) {
        // The char is cast to int so Convert.ToString prints its numeric code rather than the
        // character itself.
        strTest = System.Convert.ToString((int)(char)enumerator.Current);
        sb.Append("&#" + strTest + ";");
      }
      return sb.ToString();
    }

    /// <summary>
    /// Maps betacode characters to literal Syriac Unicode characters despite the HTML in the name;
    /// no references are emitted. Unicode starts empty for each character and only a matching test
    /// sets it. Any character not listed, including every digit except '3' and all lowercase
    /// letters, therefore contributes nothing to the output.
    /// </summary>
    private string ConvertBetacodeSyriacToHTML(string word) {
      StringBuilder sbHTML = new StringBuilder();
      string Unicode = "";
      CharEnumerator enumerator = word.GetEnumerator();
      while (enumerator.MoveNext()) {
        Unicode = "";
        // Code 176 becomes a plain "#", the same rule the Hebrew converter applies below.
        if (enumerator.Current == 176) {
          Unicode = "#";
        }

        if (enumerator.Current == '$') {
          Unicode = "ܫ";
        }

        if (enumerator.Current == '%') {
          Unicode = "܀";
        }

        if (enumerator.Current == '(') {
          Unicode = "ܥ";
        }

        if (enumerator.Current == ')') {
          Unicode = "ܐ";
        }

        if (enumerator.Current == ',') {
          Unicode = "܂";
        }

        if (enumerator.Current == '.') {
          Unicode = "ܿ";
        }

        if (enumerator.Current == ':') {
          Unicode = "̈";
        }

        if (enumerator.Current == '<') {
          Unicode = "<";
        }

        if (enumerator.Current == '>') {
          Unicode = ">";
        }

        if (enumerator.Current == '3') {
          Unicode = "3";
        }

        if (enumerator.Current == 'B') {
          Unicode = "ܒ";
        }

        if (enumerator.Current == 'C') {
          Unicode = "ܨ";
        }

        if (enumerator.Current == 'D') {
          Unicode = "ܕ";
        }

        if (enumerator.Current == 'G') {
          Unicode = "ܓ";
        }

        if (enumerator.Current == 'H') {
          Unicode = "ܗ";
        }

        if (enumerator.Current == 'K') {
          Unicode = "ܟ";
        }

        if (enumerator.Current == 'L') {
          Unicode = "ܠ";
        }

        if (enumerator.Current == 'M') {
          Unicode = "ܡ";
        }

        if (enumerator.Current == 'N') {
          Unicode = "ܢ";
        }

        if (enumerator.Current == 'P') {
          Unicode = "ܦ";
        }

        if (enumerator.Current == 'Q') {
          Unicode = "ܩ";
        }

        if (enumerator.Current == 'R') {
          Unicode = "ܪ";
        }

        if (enumerator.Current == 'S') {
          Unicode = "ܣ";
        }

        if (enumerator.Current == 'T') {
          Unicode = "ܬ";
        }

        if (enumerator.Current == '+') {
          Unicode = "ܛ";
        }

        if (enumerator.Current == 'W') {
          Unicode = "ܘ";
        }

        if (enumerator.Current == 'X') {
          Unicode = "ܚ";
        }

        if (enumerator.Current == 'Y') {
          Unicode = "ܝ";
        }

        if (enumerator.Current == 'Z') {
          Unicode = "ܙ";
        }

        if (enumerator.Current == '_') {
          Unicode = "̣";
        }

        if (enumerator.Current == '\'') {
          Unicode = "܊";
        }

        if (enumerator.Current == '-') {
          Unicode = "܆";
        }

        // Appended even when no test matched; in that case the string is empty, so unknown
        // characters silently vanish rather than being copied.
        sbHTML.Append(Unicode);
      }

      // A result that is exactly one underscore is treated as an empty word and returned as "".
      if (sbHTML.ToString() == "_") {
        return "";
      }

      return sbHTML.ToString();
    }

    /// <summary>
    /// Renders Syriac betacode with the Hebrew HTML converter. HorA defaults to "%", which lets
    /// ConvertBetacodeHebrewToHTML recognise Syriac input and skip final-letter handling when no
    /// digit codes are present.
    /// </summary>
    private string ConvertBetacodeSyriacToHebrewHTML(string word,
      string HebrewAccents = "Y", string HorA = "%") {
      // Commas and underscores are removed first, and only then is '#' turned into '_'. Doing it
      // the other way round would delete the underscores that stand for '#'. In the Hebrew pass
      // '_' is emitted literally instead of becoming the letter that '#' maps to.
      return ConvertBetacodeHebrewToHTML(word.Replace(",", "").Replace("_", "").Replace("#",
        "_"), HebrewAccents, HorA);
    }

    /// <summary>
    /// Converts Hebrew betacode to HTML numeric references. It runs in three stages: two-digit
    /// accent codes are rewritten as single high characters, each character is mapped while the
    /// current consonant cluster is tracked, and hataf vowels are merged and the last word gets its
    /// final letter form. HebrewAccents "Y" enables the cantillation table, and HorA "%" marks
    /// possible Syriac input.
    /// </summary>
    private string ConvertBetacodeHebrewToHTML(string word,
      string HebrewAccents = "Y", string HorA = "@") {
      // Null and empty input return at once, so the replacement chain and the enumerator never see
      // them.
      if (word == null)
        return null;
      if (word == "")
        return "";

      StringBuilder sbHTML = new StringBuilder();
      string Unicode = "";

      // Collects the HTML emitted since the latest consonant, for example "&#1502;&#1464;" for a
      // mem with qamats. TerminalCharactersHTML uses it at a word break to find and rewrite that
      // consonant in its final form.
      StringBuilder HebrewCluster = new StringBuilder();
      //this is to catch final characters
      string nikkud_e = "&#1456;&#1462;";
      // Sheva immediately followed by segol, patah or qamats is later collapsed into the single
      // hataf vowel held in e, eh or o. In betacode ":E" yields "&#1456;&#1462;", which becomes
      // "&#1457;".
      string nikkud_a = "&#1456;&#1463;";
      string nikkud_o = "&#1456;&#1464;";
      string e = "&#1457;";
      string eh = "&#1458;";
      string o = "&#1459;";
      // Kept so the method can tell afterwards whether any two-digit code was replaced.
      string origWord = word;
      bool SyriacEstrangelo = false;
      // convert from ISO8859-7-T chars to ISO8859-8-T chars
      word = word.Replace("00", Convert.ToString('\u0080')); // para
      // Each pair "NN" becomes the character with code 128 + NN, which the iTest >= 128 block
      // later reads back as NN. For example, "33" becomes U+00A1 (161), and 161 - 128 = 33. The
      // replacements run over the whole string in the listed order, so in overlapping runs an
      // earlier pair wins: "100" becomes "1" followed by U+0080, not U+008A followed by "0".
      word = word.Replace("01", Convert.ToString('\u0081')); // Cantillation
      word = word.Replace("02", Convert.ToString('\u0082')); // Cantillation
      word = word.Replace("03", Convert.ToString('\u0083')); // Cantillation
      word = word.Replace("04", Convert.ToString('\u0084')); // Cantillation
      word = word.Replace("05", Convert.ToString('\u0085')); // Makkaf
      word = word.Replace("10", Convert.ToString('\u008A')); // Cantillation
      word = word.Replace("11", Convert.ToString('\u008B')); // Cantillation
      word = word.Replace("13", Convert.ToString('\u008D')); // Cantillation
      word = word.Replace("14", Convert.ToString('\u008E')); // Cantillation
      word = word.Replace("24", Convert.ToString('\u0098')); // Cantillation
      word = word.Replace("33", Convert.ToString('¡')); // Sof Pasuk
      word = word.Replace("35", Convert.ToString('£')); // Meteg
      word = word.Replace("44", Convert.ToString('¬')); // Cantillation
      word = word.Replace("52", Convert.ToString('´')); // Punctoration Maqaf
      word = word.Replace("53", Convert.ToString('µ')); // Punctoration
      word = word.Replace("60", Convert.ToString('¼')); // Cantillation
      word = word.Replace("61", Convert.ToString('½')); // Cantillation
      word = word.Replace("62", Convert.ToString('¾')); // Cantillation
      word = word.Replace("63", Convert.ToString('¿')); // Cantillation
      word = word.Replace("64", Convert.ToString('À')); // Cantillation
      word = word.Replace("65", Convert.ToString('Á')); // Cantillation
      word = word.Replace("70", Convert.ToString('Æ')); // Cantillation
      word = word.Replace("71", Convert.ToString('Ç')); // Cantillation
      word = word.Replace("72", Convert.ToString('È')); // Cantillation
      word = word.Replace("73", Convert.ToString('É')); // Cantillation
      word = word.Replace("74", Convert.ToString('Ê')); // Cantillation
      word = word.Replace("75", Convert.ToString('Ë')); // Meteg
      word = word.Replace("80", Convert.ToString('Ð')); // Cantillation
      word = word.Replace("81", Convert.ToString('Ñ')); // Cantillation
      word = word.Replace("82", Convert.ToString('Ò')); // Cantillation
      word = word.Replace("83", Convert.ToString('Ó')); // Cantillation
      word = word.Replace("84", Convert.ToString('Ô')); // Cantillation
      word = word.Replace("85", Convert.ToString('Õ')); // Cantillation
      word = word.Replace("91", Convert.ToString('Û')); // Cantillation
      word = word.Replace("92", Convert.ToString('Ü')); // Cantillation
      word = word.Replace("93", Convert.ToString('Ý')); // Cantillation
      word = word.Replace("94", Convert.ToString('Þ')); // Cantillation
      word = word.Replace("95", Convert.ToString('ß')); // Meteg
      // No digit pair was replaced and the caller passed "%", so the word is taken as
      // Syriac-sourced. It then gets no final letter forms, either at separators or at the end.
      if (word == origWord && HorA == "%")
        SyriacEstrangelo = true;

      CharEnumerator enumerator = word.GetEnumerator();
      while (enumerator.MoveNext()) {
        // Space, '~' and '-' end a word. Final forms are applied before the separator is appended,
        // while the cluster still ends at the last letter of the finished word.
        if (!SyriacEstrangelo) {
          if (enumerator.Current == ' ')
            sbHTML = TerminalCharactersHTML(sbHTML, HebrewCluster);

          if (enumerator.Current == '~')
            sbHTML = TerminalCharactersHTML(sbHTML, HebrewCluster);

          if (enumerator.Current == '-')
            sbHTML = TerminalCharactersHTML(sbHTML, HebrewCluster);
        }

        // This first group of tests covers only consonants, so a non-empty Unicode right after it
        // means a new consonant has started. '&' and '$' add a sin or shin dot reference after the
        // shin.
        Unicode = "";
        if (enumerator.Current == ')')
          Unicode = "&#1488;";

        if (enumerator.Current == 'B')
          Unicode = "&#1489;";

        if (enumerator.Current == 'G')
          Unicode = "&#1490;";

        if (enumerator.Current == 'D')
          Unicode = "&#1491;";

        if (enumerator.Current == 'H')
          Unicode = "&#1492;";

        if (enumerator.Current == 'W')
          Unicode = "&#1493;";

        if (enumerator.Current == 'Z')
          Unicode = "&#1494;";

        if (enumerator.Current == 'X')
          Unicode = "&#1495;";

        if (enumerator.Current == '+')
          Unicode = "&#1496;";

        if (enumerator.Current == 'Y')
          Unicode = "&#1497;";

        if (enumerator.Current == 'K')
          Unicode = "&#1499;";

        if (enumerator.Current == 'L')
          Unicode = "&#1500;";

        if (enumerator.Current == 'M')
          Unicode = "&#1502;";

        if (enumerator.Current == 'N')
          Unicode = "&#1504;";

        if (enumerator.Current == 'S')
          Unicode = "&#1505;";

        if (enumerator.Current == '(')
          Unicode = "&#1506;";

        if (enumerator.Current == 'P')
          Unicode = "&#1508;";

        if (enumerator.Current == 'C')
          Unicode = "&#1510;";

        if (enumerator.Current == 'Q')
          Unicode = "&#1511;";

        if (enumerator.Current == 'R')
          Unicode = "&#1512;";

        if (enumerator.Current == '#')
          Unicode = "&#1513;";

        if (enumerator.Current == '&')
          Unicode = "&#1513;&#1474;";

        if (enumerator.Current == '$')
          Unicode = "&#1513;&#1473;";

        if (enumerator.Current == 'T')
          Unicode = "&#1514;";

        // Starting a fresh cluster at each consonant means the cluster always begins with the
        // latest consonant. The final-form check only has to inspect its start.
        if (Unicode != "")
          HebrewCluster = new StringBuilder();


        // These later tests cover separators, vowel points, digits and lowercase letters. They
        // never reset the cluster, so such characters attach to the preceding consonant's cluster.
        if (enumerator.Current == ' ')
          Unicode = " ";

        if (enumerator.Current == '~')
          Unicode = "&nbsp;";

        if (enumerator.Current == '-')
          Unicode = "&#1470;";

        if (enumerator.Current == '.')
          Unicode = "&#1468;";

        if (enumerator.Current == ',')
          Unicode = "&#1471;";

        if (enumerator.Current == 'A')
          Unicode = "&#1463;";

        if (enumerator.Current == 'F')
          Unicode = "&#1464;";

        if (enumerator.Current == 'E')
          Unicode = "&#1462;";

        if (enumerator.Current == '"')
          Unicode = "&#1461;";

        if (enumerator.Current == 'I')
          Unicode = "&#1460;";

        if (enumerator.Current == 'O')
          Unicode = "&#1465;";

        if (enumerator.Current == 'U')
          Unicode = "&#1467;";

        if (enumerator.Current == ':')
          Unicode = "&#1456;";

        // A slash maps to nothing and is dropped; it is listed only to make that explicit.
        if (enumerator.Current == '/')
          Unicode = "";

        if (enumerator.Current == '_')
          Unicode = "_";

        if (enumerator.Current == '0')
          Unicode = "0";

        if (enumerator.Current == '1')
          Unicode = "1";

        if (enumerator.Current == '2')
          Unicode = "2";

        if (enumerator.Current == '3')
          Unicode = "3";

        if (enumerator.Current == '4')
          Unicode = "4";

        if (enumerator.Current == '5')
          Unicode = "5";

        if (enumerator.Current == '6')
          Unicode = "6";

        if (enumerator.Current == '7')
          Unicode = "7";

        if (enumerator.Current == '8')
          Unicode = "8";

        if (enumerator.Current == '9')
          Unicode = "9";

        if (enumerator.Current == 'a')
          Unicode = "a";

        if (enumerator.Current == 'b')
          Unicode = "b";

        if (enumerator.Current == 'c')
          Unicode = "c";

        if (enumerator.Current == 'd')
          Unicode = "d";

        if (enumerator.Current == 'e')
          Unicode = "e";

        if (enumerator.Current == 'f')
          Unicode = "f";

        if (enumerator.Current == 'g')
          Unicode = "g";

        if (enumerator.Current == 'h')
          Unicode = "h";

        if (enumerator.Current == 'i')
          Unicode = "i";

        if (enumerator.Current == 'j')
          Unicode = "j";

        if (enumerator.Current == 'k')
          Unicode = "k";

        if (enumerator.Current == 'l')
          Unicode = "l";

        if (enumerator.Current == 'm')
          Unicode = "m";

        if (enumerator.Current == 'n')
          Unicode = "n";

        if (enumerator.Current == 'o')
          Unicode = "o";

        if (enumerator.Current == 'p')
          Unicode = "p";

        if (enumerator.Current == 'q')
          Unicode = "q";

        if (enumerator.Current == 'r')
          Unicode = "r";

        if (enumerator.Current == 's')
          Unicode = "s";

        if (enumerator.Current == 't')
          Unicode = "t";

        if (enumerator.Current == 'u')
          Unicode = "u";

        if (enumerator.Current == 'v')
          Unicode = "v";

        if (enumerator.Current == 'w')
          Unicode = "w";

        if (enumerator.Current == 'x')
          Unicode = "x";

        if (enumerator.Current == 'y')
          Unicode = "y";

        if (enumerator.Current == 'z')
          Unicode = "z";

        if (enumerator.Current == '<')
          Unicode = "<";

        if (enumerator.Current == '>')
          Unicode = ">";

        // Code 176 is emitted as a literal "#". Because 176 - 128 = 48 has no entry in the accent
        // table below, the block that follows leaves it alone.
        if (enumerator.Current == 176)
          Unicode = "#";

        if (enumerator.Current == '%')
          Unicode = "&#1475;";

        if (enumerator.Current == '\\')
          Unicode = "\\";

        // These two characters pass through as themselves. Their codes also exceed 128, but their
        // offsets match no accent entry, so they survive the next block.
        if (enumerator.Current == 1524)
          Unicode = "״";

        if (enumerator.Current == 698)
          Unicode = "ʺ";

        // Handles the high characters produced by the digit-pair replacement, using iTest - 128 to
        // recover the original pair number. Any other character of code 128 or more whose offset
        // happens to match an entry is also mapped.
        int iTest = Convert.ToInt32(enumerator.Current);
        if (iTest >= 128) {
          // Offset 0 (pair "00") is emitted whatever HebrewAccents says; every other offset is
          // mapped only when accents are on.
          if (iTest - 128 == 0)
            Unicode =
              "&#1475;";

          // With any value other than "Y", cantillation codes produce empty text and are dropped
          // from the output.
          if (HebrewAccents == "Y") {
            if (iTest - 128 == 1)
              Unicode = "&#1426;";

            if (iTest - 128 == 2)
              Unicode = "&#1454;";

            if (iTest - 128 == 3)
              Unicode = "&#1433;";

            if (iTest - 128 == 4)
              Unicode = "&#1449;";

            if (iTest - 128 == 5)
              Unicode = "&#1472;";

            if (iTest - 128 == 10)
              Unicode = "&#1434;";

            if (iTest - 128 == 11)
              Unicode = "&#1437;";

            if (iTest - 128 == 13)
              Unicode = "&#1453;";

            if (iTest - 128 == 14)
              Unicode = "&#1440;";

            if (iTest - 128 == 24)
              Unicode = "&#1449;";

            if (iTest - 128 == 33)
              Unicode = "&#1448;";

            if (iTest - 128 == 35)
              Unicode = "&#1469;";

            if (iTest - 128 == 44)
              Unicode = "&#1440;";

            if (iTest - 128 == 52)
              Unicode = "&#1476;";

            if (iTest - 128 == 60)
              Unicode = "&#1451;";

            if (iTest - 128 == 61)
              Unicode = "&#1436;";

            if (iTest - 128 == 62)
              Unicode = "&#1438;";

            if (iTest - 128 == 63)
              Unicode = "&#1448;";

            if (iTest - 128 == 64)
              Unicode = "&#1452;";

            if (iTest - 128 == 65)
              Unicode = "&#1427;";

            if (iTest - 128 == 70)
              Unicode = "&#1444;";

            if (iTest - 128 == 71)
              Unicode = "&#1445;";

            if (iTest - 128 == 72)
              Unicode = "&#1446;";

            if (iTest - 128 == 73)
              Unicode = "&#1430;";

            if (iTest - 128 == 74)
              Unicode = "&#1443;";

            if (iTest - 128 == 75)
              Unicode = "&#1469;";

            if (iTest - 128 == 80)
              Unicode = "&#1428;";

            if (iTest - 128 == 81)
              Unicode = "&#1431;";

            if (iTest - 128 == 82)
              Unicode = "&#1432;";

            if (iTest - 128 == 83)
              Unicode = "&#1441;";

            if (iTest - 128 == 84)
              Unicode = "&#1439;";

            if (iTest - 128 == 85)
              Unicode = "&#1429;";

            if (iTest - 128 == 91)
              Unicode = "&#1435;";

            if (iTest - 128 == 92)
              Unicode = "&#1425;";

            if (iTest - 128 == 93)
              Unicode = "&#1450;";

            if (iTest - 128 == 94)
              Unicode = "&#1447;";

            if (iTest - 128 == 95)
              Unicode = "&#1469;";
          }
        }

        // The same text goes to both buffers, which keeps the cluster a suffix of the output until
        // TerminalCharactersHTML rewrites that suffix.
        sbHTML.Append(Unicode);
        HebrewCluster.Append(Unicode);
      }

      // StringBuilder.Replace changes every occurrence. The merges run before the final call to
      // TerminalCharactersHTML, so the last word is searched in its merged form.
      sbHTML.Replace(nikkud_e, e);
      sbHTML.Replace(nikkud_a, eh);
      sbHTML.Replace(nikkud_o, o);

      // The last word has no trailing separator, so its final form is applied here.
      if (!SyriacEstrangelo)
        sbHTML = TerminalCharactersHTML(sbHTML, HebrewCluster);

      // A word that renders as a lone underscore counts as empty.
      if (sbHTML.ToString() == "_")
        return "";

      return sbHTML.ToString();
    }

    /// <summary>
    /// Replaces the consonant at the start of the cluster with its final form when it is kaf, mem,
    /// nun, pe or tsadi, and applies the change to the last occurrence of the cluster in the
    /// output. The result may be a new StringBuilder, so callers must use the returned instance
    /// rather than the one they passed in.
    /// </summary>
    private StringBuilder TerminalCharactersHTML(StringBuilder HTML,
      StringBuilder cluster) {
      // When StringBuilder.Equals reports the output equal to the cluster, the output is returned
      // unchanged.
      if (HTML.Equals(cluster))
        return HTML;
      string terminalUniHTML = "";
      // Each test replaces the medial reference with its final one inside the cluster. Because the
      // cluster begins at its only consonant, this rewrites just that letter. Example:
      // "&#1502;&#1464;" becomes "&#1501;&#1464;". Any other starting letter leaves
      // terminalUniHTML empty and nothing changes.
      if (cluster.ToString().StartsWith("&#1499;")) {
        terminalUniHTML = cluster.ToString().Replace("&#1499;", "&#1498;");
      }

      if (cluster.ToString().StartsWith("&#1502;")) {
        terminalUniHTML = cluster.ToString().Replace("&#1502;", "&#1501;");
      }

      if (cluster.ToString().StartsWith("&#1504;")) {
        terminalUniHTML = cluster.ToString().Replace("&#1504;", "&#1503;");
      }

      if (cluster.ToString().StartsWith("&#1508;")) {
        terminalUniHTML = cluster.ToString().Replace("&#1508;", "&#1507;");
      }

      if (cluster.ToString().StartsWith("&#1510;")) {
        terminalUniHTML = cluster.ToString().Replace("&#1510;", "&#1509;");
      }

      // The non-short-circuit '&' evaluates both sides. The output is cut at the last place the
      // cluster occurs and the rewritten cluster is appended, so anything after that occurrence is
      // dropped. At a word break the cluster is the tail of the output.
      if (terminalUniHTML != "" &
          HTML.ToString().LastIndexOf(cluster.ToString()) > -1) {
        HTML = new StringBuilder(HTML.ToString()
                              .Substring(0, HTML.ToString()
                                              .LastIndexOf(cluster.ToString())) +
                            terminalUniHTML);
      }

      return HTML;
    }

    /// <summary>
    /// The Unicode-string twin of ConvertBetacodeHebrewToHTML. It uses the same digit-pair rewrite,
    /// cluster tracking and hataf merge, but emits literal characters and has no Syriac switch, so
    /// final forms are always applied. Unlike the HTML version, it also maps offset 53 and code
    /// 166.
    /// </summary>
    private string ConvertBetacodeHebrewToUnicode(string word,
      string HebrewAccents = "Y") {
      if (word == null)
        return null;
      if (word == "")
        return "";

      string UnicodeWord = "";
      string Unicode = "";

      // The string counterpart of the HTML cluster: the characters emitted since the latest
      // consonant, used for final-form substitution at separators and at the end.
      string HebrewCluster = "";
      //this is to catch final characters
      string nikkud_e = "ְֶ";
      string nikkud_a = "ְַ";
      string nikkud_o = "ְָ";
      string e = "ֱ";
      string eh = "ֲ";
      string o = "ֳ";
      // convert from ISO8859-7-T chars to ISO8859-8-T chars
      word = word.Replace("00", Convert.ToString('\u0080')); // para
      word = word.Replace("01", Convert.ToString('\u0081')); // Cantillation
      word = word.Replace("02", Convert.ToString('\u0082')); // Cantillation
      word = word.Replace("03", Convert.ToString('\u0083')); // Cantillation
      word = word.Replace("04", Convert.ToString('\u0084')); // Cantillation
      word = word.Replace("05", Convert.ToString('\u0085')); // Makkaf
      word = word.Replace("10", Convert.ToString('\u008A')); // Cantillation
      word = word.Replace("11", Convert.ToString('\u008B')); // Cantillation
      word = word.Replace("13", Convert.ToString('\u008D')); // Cantillation
      word = word.Replace("14", Convert.ToString('\u008E')); // Cantillation
      word = word.Replace("24", Convert.ToString('\u0098')); // Cantillation
      word = word.Replace("33", Convert.ToString('¡')); // Sof Pasuk
      word = word.Replace("35", Convert.ToString('£')); // Meteg
      word = word.Replace("44", Convert.ToString('¬')); // Cantillation
      word = word.Replace("52", Convert.ToString('´')); // Punctoration Maqaf
      word = word.Replace("53", Convert.ToString('µ')); // Punctoration
      word = word.Replace("60", Convert.ToString('¼')); // Cantillation
      word = word.Replace("61", Convert.ToString('½')); // Cantillation
      word = word.Replace("62", Convert.ToString('¾')); // Cantillation
      word = word.Replace("63", Convert.ToString('¿')); // Cantillation
      word = word.Replace("64", Convert.ToString('À')); // Cantillation
      word = word.Replace("65", Convert.ToString('Á')); // Cantillation
      word = word.Replace("70", Convert.ToString('Æ')); // Cantillation
      word = word.Replace("71", Convert.ToString('Ç')); // Cantillation
      word = word.Replace("72", Convert.ToString('È')); // Cantillation
      word = word.Replace("73", Convert.ToString('É')); // Cantillation
      word = word.Replace("74", Convert.ToString('Ê')); // Cantillation
      word = word.Replace("75", Convert.ToString('Ë')); // Meteg
      word = word.Replace("80", Convert.ToString('Ð')); // Cantillation
      word = word.Replace("81", Convert.ToString('Ñ')); // Cantillation
      word = word.Replace("82", Convert.ToString('Ò')); // Cantillation
      word = word.Replace("83", Convert.ToString('Ó')); // Cantillation
      word = word.Replace("84", Convert.ToString('Ô')); // Cantillation
      word = word.Replace("85", Convert.ToString('Õ')); // Cantillation
      word = word.Replace("91", Convert.ToString('Û')); // Cantillation
      word = word.Replace("92", Convert.ToString('Ü')); // Cantillation
      word = word.Replace("93", Convert.ToString('Ý')); // Cantillation
      word = word.Replace("94", Convert.ToString('Þ')); // Cantillation
      word = word.Replace("95", Convert.ToString('ß')); // Meteg

      CharEnumerator enumerator = word.GetEnumerator();
      while (enumerator.MoveNext()) {
        if (enumerator.Current == ' ')
          UnicodeWord = TerminalCharactersUnicode(UnicodeWord, HebrewCluster);

        if (enumerator.Current == '~')
          UnicodeWord = TerminalCharactersUnicode(UnicodeWord, HebrewCluster);

        if (enumerator.Current == '-')
          UnicodeWord = TerminalCharactersUnicode(UnicodeWord, HebrewCluster);

        Unicode = "";
        if (enumerator.Current == ')')
          Unicode = "א";

        if (enumerator.Current == 'B')
          Unicode = "ב";

        if (enumerator.Current == 'G')
          Unicode = "ג";

        if (enumerator.Current == 'D')
          Unicode = "ד";

        if (enumerator.Current == 'H')
          Unicode = "ה";

        if (enumerator.Current == 'W')
          Unicode = "ו";

        if (enumerator.Current == 'Z')
          Unicode = "ז";

        if (enumerator.Current == 'X')
          Unicode = "ח";

        if (enumerator.Current == '+')
          Unicode = "ט";

        if (enumerator.Current == 'Y')
          Unicode = "י";

        if (enumerator.Current == 'K')
          Unicode = "כ";

        if (enumerator.Current == 'L')
          Unicode = "ל";

        if (enumerator.Current == 'M')
          Unicode = "מ";

        if (enumerator.Current == 'N')
          Unicode = "נ";

        if (enumerator.Current == 'S')
          Unicode = "ס";

        if (enumerator.Current == '(')
          Unicode = "ע";

        if (enumerator.Current == 'P')
          Unicode = "פ";

        if (enumerator.Current == 'C')
          Unicode = "צ";

        if (enumerator.Current == 'Q')
          Unicode = "ק";

        if (enumerator.Current == 'R')
          Unicode = "ר";

        if (enumerator.Current == '#')
          Unicode = "ש";

        if (enumerator.Current == '&')
          Unicode = "שׂ";

        if (enumerator.Current == '$')
          Unicode = "שׁ";

        if (enumerator.Current == 'T')
          Unicode = "ת";

        // Only the consonant tests above can have set Unicode by this point, so a new cluster
        // starts exactly at each consonant.
        if (Unicode != "")
          HebrewCluster = "";


        if (enumerator.Current == ' ')
          Unicode = " ";

        if (enumerator.Current == '~')
          Unicode = "\u00A0";

        if (enumerator.Current == '-')
          Unicode = "־";

        if (enumerator.Current == '.')
          Unicode = "ּ";

        // Code 166 becomes a geresh. 166 - 128 = 38 has no accent entry, so the high-character
        // block below keeps it.
        if (enumerator.Current == 166)
          Unicode = "׳";

        if (enumerator.Current == ',')
          Unicode = "ֿ";

        if (enumerator.Current == 'A')
          Unicode = "ַ";

        if (enumerator.Current == 'F')
          Unicode = "ָ";

        if (enumerator.Current == 'E')
          Unicode = "ֶ";

        if (enumerator.Current == '"')
          Unicode = "ֵ";

        if (enumerator.Current == 'I')
          Unicode = "ִ";

        if (enumerator.Current == 'O')
          Unicode = "ֹ";

        if (enumerator.Current == 'U')
          Unicode = "ֻ";

        if (enumerator.Current == ':')
          Unicode = "ְ";

        if (enumerator.Current == '_')
          Unicode = "_";

        if (enumerator.Current == '0')
          Unicode = "0";

        if (enumerator.Current == '1')
          Unicode = "1";

        if (enumerator.Current == '2')
          Unicode = "2";

        if (enumerator.Current == '3')
          Unicode = "3";

        if (enumerator.Current == '4')
          Unicode = "4";

        if (enumerator.Current == '5')
          Unicode = "5";

        if (enumerator.Current == '6')
          Unicode = "6";

        if (enumerator.Current == '7')
          Unicode = "7";

        if (enumerator.Current == '8')
          Unicode = "8";

        if (enumerator.Current == '9')
          Unicode = "9";

        if (enumerator.Current == 'a')
          Unicode = "a";

        if (enumerator.Current == 'b')
          Unicode = "b";

        if (enumerator.Current == 'c')
          Unicode = "c";

        if (enumerator.Current == 'd')
          Unicode = "d";

        if (enumerator.Current == 'e')
          Unicode = "e";

        if (enumerator.Current == 'f')
          Unicode = "f";

        if (enumerator.Current == 'g')
          Unicode = "g";

        if (enumerator.Current == 'h')
          Unicode = "h";

        if (enumerator.Current == 'i')
          Unicode = "i";

        if (enumerator.Current == 'j')
          Unicode = "j";

        if (enumerator.Current == 'k')
          Unicode = "k";

        if (enumerator.Current == 'l')
          Unicode = "l";

        if (enumerator.Current == 'm')
          Unicode = "m";

        if (enumerator.Current == 'n')
          Unicode = "n";

        if (enumerator.Current == 'o')
          Unicode = "o";

        if (enumerator.Current == 'p')
          Unicode = "p";

        if (enumerator.Current == 'q')
          Unicode = "q";

        if (enumerator.Current == 'r')
          Unicode = "r";

        if (enumerator.Current == 's')
          Unicode = "s";

        if (enumerator.Current == 't')
          Unicode = "t";

        if (enumerator.Current == 'u')
          Unicode = "u";

        if (enumerator.Current == 'v')
          Unicode = "v";

        if (enumerator.Current == 'w')
          Unicode = "w";

        if (enumerator.Current == 'x')
          Unicode = "x";

        if (enumerator.Current == 'y')
          Unicode = "y";

        if (enumerator.Current == 'z')
          Unicode = "z";

        // Same offset scheme as the HTML converter. Example: pair "01" became U+0081 (129), 129 -
        // 128 = 1, which gives the first cantillation mark when HebrewAccents is "Y".
        int iTest = Convert.ToInt32(enumerator.Current);
        if (iTest >= 128) {
          if (iTest - 128 == 0)
            Unicode = "\u05C3";

          if (HebrewAccents == "Y") {
            if (iTest - 128 == 1)
              Unicode = "֒";

            if (iTest - 128 == 2)
              Unicode = "֭";

            if (iTest - 128 == 3)
              Unicode = "֙";

            if (iTest - 128 == 4)
              Unicode = "֩";

            if (iTest - 128 == 5)
              Unicode = "׀";

            if (iTest - 128 == 10)
              Unicode = "֚";

            if (iTest - 128 == 11)
              Unicode = "֝";

            if (iTest - 128 == 13)
              Unicode = "֭";

            if (iTest - 128 == 14)
              Unicode = "֠";

            if (iTest - 128 == 24)
              Unicode = "֩";

            if (iTest - 128 == 33)
              Unicode = "֨";

            if (iTest - 128 == 35)
              Unicode = "ֽ";

            if (iTest - 128 == 44)
              Unicode = "֠";

            if (iTest - 128 == 52)
              Unicode = "\u05CF";

            if (iTest - 128 == 53)
              Unicode = "̣";

            if (iTest - 128 == 60)
              Unicode = "֫";

            if (iTest - 128 == 61)
              Unicode = "֜";

            if (iTest - 128 == 62)
              Unicode = "֞";

            if (iTest - 128 == 63)
              Unicode = "֨";

            if (iTest - 128 == 64)
              Unicode = "֬";

            if (iTest - 128 == 65)
              Unicode = "֓";

            if (iTest - 128 == 70)
              Unicode = "֤";

            if (iTest - 128 == 71)
              Unicode = "֥";

            if (iTest - 128 == 72)
              Unicode = "֦";

            if (iTest - 128 == 73)
              Unicode = "֖";

            if (iTest - 128 == 74)
              Unicode = "֣";

            if (iTest - 128 == 75)
              Unicode = "ֽ";

            if (iTest - 128 == 80)
              Unicode = "֔";

            if (iTest - 128 == 81)
              Unicode = "֗";

            if (iTest - 128 == 82)
              Unicode = "֘";

            if (iTest - 128 == 83)
              Unicode = "֡";

            if (iTest - 128 == 84)
              Unicode = "֟";

            if (iTest - 128 == 85)
              Unicode = "֕";

            if (iTest - 128 == 91)
              Unicode = "֛";

            if (iTest - 128 == 92)
              Unicode = "֑";

            if (iTest - 128 == 93)
              Unicode = "֪";

            if (iTest - 128 == 94)
              Unicode = "֧";

            if (iTest - 128 == 95)
              Unicode = "ֽ";
          }
        }

        // Plain string concatenation builds both the word and its cluster.
        UnicodeWord += Unicode;
        HebrewCluster += Unicode;
      }

      // Each loop replaces the first two-character pair with its single hataf vowel until none
      // remain. The "+ 2" skips both characters of the pair. Example: sheva followed by qamats
      // becomes the single hataf qamats.
      while (UnicodeWord.IndexOf(nikkud_e, StringComparison.Ordinal) >= 0) {
        UnicodeWord = UnicodeWord.Substring(0, UnicodeWord.IndexOf(nikkud_e, StringComparison.Ordinal)) + e +
                  UnicodeWord.Substring(UnicodeWord.IndexOf(nikkud_e, StringComparison.Ordinal) + 2);
      }

      while (UnicodeWord.IndexOf(nikkud_a, StringComparison.Ordinal) >= 0) {
        UnicodeWord = UnicodeWord.Substring(0, UnicodeWord.IndexOf(nikkud_a, StringComparison.Ordinal)) + eh +
                  UnicodeWord.Substring(UnicodeWord.IndexOf(nikkud_a, StringComparison.Ordinal) + 2);
      }

      while (UnicodeWord.IndexOf(nikkud_o, StringComparison.Ordinal) >= 0) {
        UnicodeWord = UnicodeWord.Substring(0, UnicodeWord.IndexOf(nikkud_o, StringComparison.Ordinal)) + o +
                  UnicodeWord.Substring(UnicodeWord.IndexOf(nikkud_o, StringComparison.Ordinal) + 2);
      }

      // Applies the final form to the last word after merging. Then, as in the HTML version, a
      // lone underscore becomes empty.
      UnicodeWord = TerminalCharactersUnicode(UnicodeWord, HebrewCluster);
      if (UnicodeWord == "_")
        UnicodeWord = "";

      return UnicodeWord;
    }

    /// <summary>
    /// Returns Unicode with its last occurrence of cluster rewritten so that a leading kaf, mem,
    /// nun, pe or tsadi takes its final form. Example: Unicode "שלום" with cluster "ום"? No rewrite
    /// happens there because the cluster starts with vav; with cluster "מ" the result ends in "ם".
    /// </summary>
    private string TerminalCharactersUnicode(string Unicode, string cluster) {
      // A word that is nothing but its cluster, such as a lone "מ", keeps its medial form.
      if (Unicode == cluster)
        return Unicode;
      string terminalUni = "";
      // Substring(0, 1) needs a non-empty cluster. The callers meet this because the cluster and
      // the word stay equal until the first consonant starts a cluster.
      if (cluster.Substring(0,
            1) == "כ") // a sof letter occurs wherever the pointer reaches the end of a word
        terminalUni = cluster.Replace("כ", "ך");

      if (cluster.Substring(0, 1) == "מ")
        terminalUni = cluster.Replace("מ", "ם");

      if (cluster.Substring(0, 1) == "נ")
        terminalUni = cluster.Replace("נ", "ן");

      if (cluster.Substring(0, 1) == "פ")
        terminalUni = cluster.Replace("פ", "ף");

      if (cluster.Substring(0, 1) == "צ")
        terminalUni = cluster.Replace("צ", "ץ");

      // The non-short-circuit '&' evaluates both sides. Everything from the last occurrence of
      // cluster onward is replaced by the rewritten cluster.
      if (terminalUni != "" & Unicode.LastIndexOf(cluster) > -1) {
        Unicode = Unicode.Substring(0, Unicode.LastIndexOf(cluster)) + terminalUni;
      }

      return Unicode;
    }

    /// <summary>
    /// The Hebrew pass runs first and its output is ASCII betacode, which the Greek pass then
    /// copies through unchanged. Text that mixes both scripts ends up fully converted.
    /// </summary>
    private string ConvertUnicodeToBetacodeAll(string source) {
      source = ConvertUnicodeToBetacodeHebrew(source);
      source = ConvertUnicodeToBetacode(source);
      return source;
    }

    /// <summary>
    /// Reverses the Hebrew mapping from Unicode code points back to betacode. A character not
    /// listed is copied through as itself. The tests are independent ifs, so a code point listed
    /// twice takes its last mapping; 1469, for example, ends as "95".
    /// </summary>
    private string ConvertUnicodeToBetacodeHebrew(string source) {
      if (source == null)
        return null;

      StringBuilder sbConvertUnicode2Hebrew = new StringBuilder();
      string strTest = "";
      CharEnumerator enumerator = source.GetEnumerator();
      while (enumerator.MoveNext()) {
        // strTest defaults to the character itself, which is what lets unlisted characters, ASCII
        // and Greek included, pass through untouched.
        int iTest = Convert.ToInt32(enumerator.Current);
        strTest = System.Convert.ToString(enumerator.Current);

        if (iTest == 160)
          strTest = "~";

        if (iTest == 1470)
          strTest = "-";

        if (iTest == 1468)
          strTest = ".";

        if (iTest == 1488)
          strTest = ")";

        if (iTest == 1489)
          strTest = "B";

        if (iTest == 1490)
          strTest = "G";

        if (iTest == 1491)
          strTest = "D";

        if (iTest == 1492)
          strTest = "H";

        if (iTest == 1493)
          strTest = "W";

        if (iTest == 1494)
          strTest = "Z";

        if (iTest == 1495)
          strTest = "X";

        if (iTest == 1496)
          strTest = "+";

        if (iTest == 1497)
          strTest = "Y";

        // Final and medial forms map to the same betacode letter, so the distinction is lost. The
        // forward converters restore it only at word ends.
        if (iTest == 1498)
          strTest = "K";

        if (iTest == 1499)
          strTest = "K";

        if (iTest == 1500)
          strTest = "L";

        if (iTest == 1501)
          strTest = "M";

        if (iTest == 1502)
          strTest = "M";

        if (iTest == 1503)
          strTest = "N";

        if (iTest == 1504)
          strTest = "N";

        if (iTest == 1505)
          strTest = "S";

        if (iTest == 1506)
          strTest = "(";

        if (iTest == 1507)
          strTest = "P";

        if (iTest == 1508)
          strTest = "P";

        if (iTest == 1509)
          strTest = "C";

        if (iTest == 1510)
          strTest = "C";

        if (iTest == 1511)
          strTest = "Q";

        if (iTest == 1512)
          strTest = "R";

        if (iTest == 1513)
          strTest = "#";

        // A shin dot or sin dot that follows a bare shin already written as "#" removes that "#"
        // and writes "$" or "&", matching the single-letter codes the forward converters accept.
        // Example: "שׁ" becomes "$", not "#$".
        if (iTest == 1473) {
          if (sbConvertUnicode2Hebrew.ToString().EndsWith("#"))
            sbConvertUnicode2Hebrew = new StringBuilder(sbConvertUnicode2Hebrew.ToString()
                                                         .Substring(0,
                                                            sbConvertUnicode2Hebrew
                                                              .Length - 1));

          strTest = "$";
        }

        if (iTest == 1474) {
          if (sbConvertUnicode2Hebrew.ToString().EndsWith("#"))
            sbConvertUnicode2Hebrew = new StringBuilder(sbConvertUnicode2Hebrew.ToString()
                                                         .Substring(0,
                                                            sbConvertUnicode2Hebrew
                                                              .Length - 1));

          strTest = "&";
        }

        if (iTest == 1514)
          strTest = "T";

        if (iTest == 1463)
          strTest = "A";

        if (iTest == 1464)
          strTest = "F";

        if (iTest == 1462)
          strTest = "E";

        if (iTest == 1461)
          strTest = "\"";

        if (iTest == 1460)
          strTest = "I";

        if (iTest == 1465)
          strTest = "O";

        if (iTest == 1467)
          strTest = "U";

        if (iTest == 1456)
          strTest = ":";

        // Sof pasuq becomes "00", the pair the forward converters turn into U+0080 and back into
        // this code point.
        if (iTest == 1475)
          strTest = "00";

        // The three hataf vowels expand to sheva plus a vowel letter, the reverse of the merge
        // step in the forward converters.
        if (iTest == 1457)
          strTest = ":E";

        if (iTest == 1458)
          strTest = ":A";

        if (iTest == 1459)
          strTest = ":F";

        if (iTest == 1475)
          strTest = "00";

        // Cantillation marks become the two-digit codes that the forward converters read as 128 +
        // NN characters.
        if (iTest == 1426)
          strTest = "01";

        if (iTest == 1454)
          strTest = "02";

        if (iTest == 1433)
          strTest = "03";

        if (iTest == 1449)
          strTest = "04";

        if (iTest == 1472)
          strTest = "05";

        if (iTest == 1434)
          strTest = "10";

        if (iTest == 1437)
          strTest = "11";

        if (iTest == 1453)
          strTest = "13";

        if (iTest == 1440)
          strTest = "14";

        if (iTest == 1449)
          strTest = "24";

        if (iTest == 1448)
          strTest = "33";

        if (iTest == 1469)
          strTest = "35";

        if (iTest == 1440)
          strTest = "44";

        if (iTest == 1476)
          strTest = "52";

        if (iTest == 1451)
          strTest = "60";

        if (iTest == 1436)
          strTest = "61";

        if (iTest == 1438)
          strTest = "62";

        if (iTest == 1448)
          strTest = "63";

        if (iTest == 1452)
          strTest = "64";

        if (iTest == 1427)
          strTest = "65";

        if (iTest == 1444)
          strTest = "70";

        if (iTest == 1445)
          strTest = "71";

        if (iTest == 1446)
          strTest = "72";

        if (iTest == 1430)
          strTest = "73";

        if (iTest == 1443)
          strTest = "74";

        if (iTest == 1469)
          strTest = "75";

        if (iTest == 1428)
          strTest = "80";

        if (iTest == 1431)
          strTest = "81";

        if (iTest == 1432)
          strTest = "82";

        if (iTest == 1441)
          strTest = "83";

        if (iTest == 1439)
          strTest = "84";

        if (iTest == 1429)
          strTest = "85";

        if (iTest == 1435)
          strTest = "91";

        if (iTest == 1425)
          strTest = "92";

        if (iTest == 1450)
          strTest = "93";

        if (iTest == 1447)
          strTest = "94";

        if (iTest == 1469)
          strTest = "95";

        sbConvertUnicode2Hebrew.Append(strTest);
      }

      return sbConvertUnicode2Hebrew.ToString();
    }

    /// <summary>
    /// Converts Greek betacode to HTML numeric references. A '*' makes the next letter a capital;
    /// lowercase sigma becomes final when it ends the word or precedes a character in punctuation.
    /// Breathings, accents and punctuation are emitted after whatever letter precedes them, and
    /// characters not listed, lowercase ASCII letters included, produce nothing.
    /// </summary>
    private string ConvertBetacodeToHTML(string word) {
      if (word == null)
        return null;
      StringBuilder sbHTML = new StringBuilder();
      string Unicode = "";
      bool uppercase = false;
      int count = 0;
      // Characters after which a sigma counts as word-final; only a single character of lookahead
      // is checked.
      string punctuation = " .,:;_-·»";
      CharEnumerator enumerator = word.GetEnumerator();

      while (enumerator.MoveNext()) {
        // count is the 1-based position of the current character, so word.Substring(count, 1) is
        // the next character. Example: in "LOGOS" the S is at count 5, which equals the length, so
        // it is final.
        count++;
        bool IsFinalSigma = false;
        if (count == word.Length) {
          IsFinalSigma = true;
        } else {
          string nextChar = word.Substring(count, 1);
          if (punctuation.Contains(nextChar)) {
            IsFinalSigma = true;
          }
        }

        // The flag stays set until a listed capital letter is written, so marks between '*' and
        // the letter, as in "*)A", do not cancel it.
        if (enumerator.Current == '*')
          uppercase = true;

        if (uppercase) {
          Unicode = "";
          if (enumerator.Current == 'A')
            Unicode = "&#913;";

          if (enumerator.Current == 'B')
            Unicode = "&#914;";

          if (enumerator.Current == 'G')
            Unicode = "&#915;";

          if (enumerator.Current == 'D')
            Unicode = "&#916;";

          if (enumerator.Current == 'E')
            Unicode = "&#917;";

          if (enumerator.Current == 'Z')
            Unicode = "&#918;";

          if (enumerator.Current == 'H')
            Unicode = "&#919;";

          if (enumerator.Current == 'Q')
            Unicode = "&#920;";

          if (enumerator.Current == 'I')
            Unicode = "&#921;";

          if (enumerator.Current == 'K')
            Unicode = "&#922;";

          if (enumerator.Current == 'L')
            Unicode = "&#923;";

          if (enumerator.Current == 'M')
            Unicode = "&#924;";

          if (enumerator.Current == 'N')
            Unicode = "&#925;";

          if (enumerator.Current == 'C')
            Unicode = "&#926;";

          if (enumerator.Current == 'O')
            Unicode = "&#927;";

          if (enumerator.Current == 'P')
            Unicode = "&#928;";

          if (enumerator.Current == 'R')
            Unicode = "&#929;";

          if (enumerator.Current == 'S')
            Unicode = "&#931;";

          if (enumerator.Current == 'T')
            Unicode = "&#932;";

          if (enumerator.Current == 'U')
            Unicode = "&#933;";

          if (enumerator.Current == 'F')
            Unicode = "&#934;";

          if (enumerator.Current == 'X')
            Unicode = "&#935;";

          if (enumerator.Current == 'Y')
            Unicode = "&#936;";

          if (enumerator.Current == 'W')
            Unicode = "&#937;";

          if (enumerator.Current == 'V')
            Unicode = "&#988;";

          // Only a matched letter clears the flag. A breathing inside the capital sequence emits
          // its mark below and keeps the capital pending. "*)A" thus yields the smooth breathing
          // followed by capital alpha.
          if (Unicode != "") // just in case character is a space or something
          {
            sbHTML.Append(Unicode);
            uppercase = false;
          }
        } else {
          // Lowercase mapping applies only when no capital is pending; input is expected in
          // upper-case ASCII, and a lower-case letter matches nothing.
          if (enumerator.Current == 'A')
            sbHTML.Append("&#945;");

          if (enumerator.Current == 'B')
            sbHTML.Append("&#946;");

          if (enumerator.Current == 'G')
            sbHTML.Append("&#947;");

          if (enumerator.Current == 'D')
            sbHTML.Append("&#948;");

          if (enumerator.Current == 'E')
            sbHTML.Append("&#949;");

          if (enumerator.Current == 'Z')
            sbHTML.Append("&#950;");

          if (enumerator.Current == 'H')
            sbHTML.Append("&#951;");

          if (enumerator.Current == 'Q')
            sbHTML.Append("&#952;");

          if (enumerator.Current == 'I')
            sbHTML.Append("&#953;");

          if (enumerator.Current == 'K')
            sbHTML.Append("&#954;");

          if (enumerator.Current == 'L')
            sbHTML.Append("&#955;");

          if (enumerator.Current == 'M')
            sbHTML.Append("&#956;");

          if (enumerator.Current == 'N')
            sbHTML.Append("&#957;");

          if (enumerator.Current == 'C')
            sbHTML.Append("&#958;");

          if (enumerator.Current == 'O')
            sbHTML.Append("&#959;");

          if (enumerator.Current == 'P')
            sbHTML.Append("&#960;");

          if (enumerator.Current == 'R')
            sbHTML.Append("&#961;");

          // Example: "LOGOS." ends the S before '.', giving final sigma, while in "SOFIA" the S is
          // followed by 'O' and stays medial.
          if (enumerator.Current == 'S') {
            if (IsFinalSigma)
              sbHTML.Append("&#962;");
            else
              sbHTML.Append("&#963;"); // not a final sigma
          }

          if (enumerator.Current == 'T')
            sbHTML.Append("&#964;");

          if (enumerator.Current == 'U')
            sbHTML.Append("&#965;");

          if (enumerator.Current == 'F')
            sbHTML.Append("&#966;");

          if (enumerator.Current == 'X')
            sbHTML.Append("&#967;");

          if (enumerator.Current == 'Y')
            sbHTML.Append("&#968;");

          if (enumerator.Current == 'W')
            sbHTML.Append("&#969;");

          if (enumerator.Current == 'V')
            sbHTML.Append("&#989;");
        }

        // These tests run for every character regardless of case mode, so combining marks always
        // follow the letter written before them.
        if (enumerator.Current == ')') // smooth breathing
          sbHTML.Append("&#787;");

        if (enumerator.Current == '(') // rough breathing
          sbHTML.Append("&#788;");

        if (enumerator.Current == '\\') // grave
          sbHTML.Append("&#768;");

        if (enumerator.Current == '/') // acute
          sbHTML.Append("&#769;");

        if (enumerator.Current == '=') // perispomene
          sbHTML.Append("&#834;");

        if (enumerator.Current == '|') // iota adscript
          sbHTML.Append("&#837;");

        if (enumerator.Current == '+') // dialytika
          sbHTML.Append("&#776;");

        if (enumerator.Current == '?') // dot below
          sbHTML.Append("&#803;");

        if (enumerator.Current == ':') // ano teleia
          sbHTML.Append("&#903;");

        if (enumerator.Current == ';') // erotimatiko (greek question mark)
          sbHTML.Append("&#59;");

        if (enumerator.Current == '\'') // apostrophe
          sbHTML.Append("&#8217;");

        if (enumerator.Current == '.') // period
          sbHTML.Append(".");

        if (enumerator.Current == ',') // comma
          sbHTML.Append(",");

        if (enumerator.Current == ' ') // space
          sbHTML.Append(" ");

        if (enumerator.Current == '-') // hyphen
          sbHTML.Append("-");

        if (enumerator.Current == '[') // left square bracket
          sbHTML.Append("[");

        if (enumerator.Current == ']') // right square bracket
          sbHTML.Append("]");

        if (enumerator.Current == '@') // middle of line square bracket
          sbHTML.Append("@");

        if (enumerator.Current == 183) // if written in true betacode
          sbHTML.Append("·");

        // An underscore becomes a space followed by an em dash.
        if (enumerator.Current == '_') {
          sbHTML.Append(" —");
        }

        // Codes 164, 171 and 187 produce the three text-critical marks. ConvertUnicodeToBetacode
        // maps those marks back to the same codes.
        if (enumerator.Current == 164) // deutero dot above right
          sbHTML.Append("⸀");

        if (enumerator.Current == 171) // deutero low superscript falling line
          sbHTML.Append("⸂");

        if (enumerator.Current == 187) // deutero low superscript rising line
          sbHTML.Append("⸃");
      }

      return sbHTML.ToString();
    }

    /// <summary>
    /// The same algorithm as ConvertBetacodeToHTML, but it appends literal Unicode characters, so
    /// its output can be compared or stored as text. It additionally passes the three text-critical
    /// marks through when they already appear in Unicode form.
    /// </summary>
    private string ConvertBetacodeToUnicode(string word) {
      if (word == null)
        return null;
      StringBuilder sbUnicode = new StringBuilder();
      string Unicode = "";
      bool uppercase = false;
      int count = 0;
      string punctuation = " .,:;_-·»";
      CharEnumerator enumerator = word.GetEnumerator();
      while (enumerator.MoveNext()) {
        count++;
        bool IsFinalSigma = false;
        if (count == word.Length) {
          IsFinalSigma = true;
        } else {
          string nextChar = word.Substring(count, 1);
          if (punctuation.Contains(nextChar)) {
            IsFinalSigma = true;
          }
        }

        if (enumerator.Current == '*')
          uppercase = true;

        if (uppercase) {
          Unicode = "";
          if (enumerator.Current == 'A')
            Unicode = "Α";

          if (enumerator.Current == 'B')
            Unicode = "Β";

          if (enumerator.Current == 'G')
            Unicode = "Γ";

          if (enumerator.Current == 'D')
            Unicode = "Δ";

          if (enumerator.Current == 'E')
            Unicode = "Ε";

          if (enumerator.Current == 'Z')
            Unicode = "Ζ";

          if (enumerator.Current == 'H')
            Unicode = "Η";

          if (enumerator.Current == 'Q')
            Unicode = "Θ";

          if (enumerator.Current == 'I')
            Unicode = "Ι";

          if (enumerator.Current == 'K')
            Unicode = "Κ";

          if (enumerator.Current == 'L')
            Unicode = "Λ";

          if (enumerator.Current == 'M')
            Unicode = "Μ";

          if (enumerator.Current == 'N')
            Unicode = "Ν";

          if (enumerator.Current == 'C')
            Unicode = "Ξ";

          if (enumerator.Current == 'O')
            Unicode = "Ο";

          if (enumerator.Current == 'P')
            Unicode = "Π";

          if (enumerator.Current == 'R')
            Unicode = "Ρ";

          if (enumerator.Current == 'S')
            Unicode = "Σ";

          if (enumerator.Current == 'T')
            Unicode = "Τ";

          if (enumerator.Current == 'U')
            Unicode = "Υ";

          if (enumerator.Current == 'F')
            Unicode = "Φ";

          if (enumerator.Current == 'X')
            Unicode = "Χ";

          if (enumerator.Current == 'Y')
            Unicode = "Ψ";

          if (enumerator.Current == 'W')
            Unicode = "Ω";

          if (enumerator.Current == 'V')
            Unicode = "Ϝ";

          if (Unicode != "") // just in case character is a space or something
          {
            sbUnicode.Append(Unicode);
            uppercase = false;
          }
        } else {
          if (enumerator.Current == 'A')
            sbUnicode.Append("α");

          if (enumerator.Current == 'B')
            sbUnicode.Append("β");

          if (enumerator.Current == 'G')
            sbUnicode.Append("γ");

          if (enumerator.Current == 'D')
            sbUnicode.Append("δ");

          if (enumerator.Current == 'E')
            sbUnicode.Append("ε");

          if (enumerator.Current == 'Z')
            sbUnicode.Append("ζ");

          if (enumerator.Current == 'H')
            sbUnicode.Append("η");

          if (enumerator.Current == 'Q')
            sbUnicode.Append("θ");

          if (enumerator.Current == 'I')
            sbUnicode.Append("ι");

          if (enumerator.Current == 'K')
            sbUnicode.Append("κ");

          if (enumerator.Current == 'L')
            sbUnicode.Append("λ");

          if (enumerator.Current == 'M')
            sbUnicode.Append("μ");

          if (enumerator.Current == 'N')
            sbUnicode.Append("ν");

          if (enumerator.Current == 'C')
            sbUnicode.Append("ξ");

          if (enumerator.Current == 'O')
            sbUnicode.Append("ο");

          if (enumerator.Current == 'P')
            sbUnicode.Append("π");

          if (enumerator.Current == 'R')
            sbUnicode.Append("ρ");

          if (enumerator.Current == 'S') {
            if (IsFinalSigma)
              sbUnicode.Append("ς");
            else
              sbUnicode.Append("σ");
          }

          if (enumerator.Current == 'T')
            sbUnicode.Append("τ");

          if (enumerator.Current == 'U')
            sbUnicode.Append("υ");

          if (enumerator.Current == 'F')
            sbUnicode.Append("φ");

          if (enumerator.Current == 'X')
            sbUnicode.Append("χ");

          if (enumerator.Current == 'Y')
            sbUnicode.Append("ψ");

          if (enumerator.Current == 'W')
            sbUnicode.Append("ω");

          if (enumerator.Current == 'V')
            sbUnicode.Append("ϝ");
        }

        // Combining marks are appended after the letter, giving decomposed text such as alpha
        // followed by U+0313. This is the form ConvertUnicodeToBetacode expects after
        // decomposition.
        if (enumerator.Current == ')')
          sbUnicode.Append("̓"); // smooth breathing

        if (enumerator.Current == '(')
          sbUnicode.Append("̔"); // rough breathing

        if (enumerator.Current == '\\')
          sbUnicode.Append("̀"); // grave

        if (enumerator.Current == '/')
          sbUnicode.Append("́"); // acute

        if (enumerator.Current == '=')
          sbUnicode.Append("͂"); // perispomene

        if (enumerator.Current == '|')
          sbUnicode.Append("ͅ"); // iota adscript

        if (enumerator.Current == '+')
          sbUnicode.Append("̈"); // dialytika

        if (enumerator.Current == '?')
          sbUnicode.Append("̣"); // dot below

        if (enumerator.Current == ':')
          sbUnicode.Append("·"); // ano teleia

        if (enumerator.Current == ';')
          sbUnicode.Append(";"); // erotimatiko

        if (enumerator.Current == '\'')
          sbUnicode.Append("’"); // apostrophe

        if (enumerator.Current == '.')
          sbUnicode.Append(".");

        if (enumerator.Current == ',')
          sbUnicode.Append(",");

        if (enumerator.Current == ' ')
          sbUnicode.Append(" ");

        if (enumerator.Current == '-')
          sbUnicode.Append("-");

        if (enumerator.Current == '[')
          sbUnicode.Append("[");

        if (enumerator.Current == ']')
          sbUnicode.Append("]");

        if (enumerator.Current == '@')
          sbUnicode.Append("@");

        if (enumerator.Current == 183) // if written in true betacode
          sbUnicode.Append("·");

        if (enumerator.Current == '_') {
          sbUnicode.Append(" —");
        }


        if (enumerator.Current == 164)
          sbUnicode.Append("⸀"); // deutero dot above right

        if (enumerator.Current == 171)
          sbUnicode.Append("⸂"); // deutero low superscript falling line

        if (enumerator.Current == 187)
          sbUnicode.Append("⸃"); // deutero low superscript rising line

        // added the following so that a Unicode string can also be processed in this manner
        if (enumerator.Current == 11776)
          sbUnicode.Append("⸀"); // deutero dot above right

        if (enumerator.Current == 11778)
          sbUnicode.Append("⸂"); // deutero low superscript falling line

        if (enumerator.Current == 11779)
          sbUnicode.Append("⸃"); // deutero low superscript rising line
      }

      return sbUnicode.ToString();
    }

    /// <summary>
    /// Reverses the Greek mapping: capitals become "*" plus a letter, lowercase letters become
    /// single letters, and combining marks become betacode diacritics. Anything else, ASCII
    /// included, is copied as is. Decomposition runs first so that precomposed polytonic letters
    /// are handled too.
    /// </summary>
    private string ConvertUnicodeToBetacode(string source) {
      if (source == null)
        return null;

      StringBuilder sbConvertUnicode2Betacode = new StringBuilder();
      string strTest = "";
      // Without this step a precomposed letter such as U+1F04 would match no test and pass through
      // unconverted. After decomposition it is alpha, U+0313 and U+0301, which gives "A)/".
      source = decombinepolytonicgreek(source);
      CharEnumerator enumerator = source.GetEnumerator();
      while (enumerator.MoveNext()) {
        int iTest = Convert.ToInt32(enumerator.Current);
        // The default is the character itself, so betacode produced by the Hebrew pass survives
        // this pass unchanged.
        strTest = System.Convert.ToString(enumerator.Current);

        if (iTest == 913)
          strTest = "*A";

        if (iTest == 914)
          strTest = "*B";

        if (iTest == 915)
          strTest = "*G";

        if (iTest == 916)
          strTest = "*D";

        if (iTest == 917)
          strTest = "*E";

        if (iTest == 918)
          strTest = "*Z";

        if (iTest == 919)
          strTest = "*H";

        if (iTest == 920)
          strTest = "*Q";

        if (iTest == 921)
          strTest = "*I";

        if (iTest == 922)
          strTest = "*K";

        if (iTest == 923)
          strTest = "*L";

        if (iTest == 924)
          strTest = "*M";

        if (iTest == 925)
          strTest = "*N";

        if (iTest == 926)
          strTest = "*C";

        if (iTest == 927)
          strTest = "*O";

        if (iTest == 928)
          strTest = "*P";

        if (iTest == 929)
          strTest = "*R";

        if (iTest == 931)
          strTest = "*S";

        if (iTest == 932)
          strTest = "*T";

        if (iTest == 933)
          strTest = "*U";

        if (iTest == 934)
          strTest = "*F";

        if (iTest == 935)
          strTest = "*X";

        if (iTest == 936)
          strTest = "*Y";

        if (iTest == 937)
          strTest = "*W";

        if (iTest == 988)
          strTest = "*V";

        if (iTest == 945)
          strTest = "A";

        if (iTest == 946)
          strTest = "B";

        if (iTest == 947)
          strTest = "G";

        if (iTest == 948)
          strTest = "D";

        if (iTest == 949)
          strTest = "E";

        if (iTest == 950)
          strTest = "Z";

        if (iTest == 951)
          strTest = "H";

        if (iTest == 952)
          strTest = "Q";

        if (iTest == 953)
          strTest = "I";

        if (iTest == 954)
          strTest = "K";

        if (iTest == 955)
          strTest = "L";

        if (iTest == 956)
          strTest = "M";

        if (iTest == 957)
          strTest = "N";

        if (iTest == 958)
          strTest = "C";

        if (iTest == 959)
          strTest = "O";

        if (iTest == 960)
          strTest = "P";

        if (iTest == 961)
          strTest = "R";

        // Both final and medial sigma become "S". The forward converters choose the form again
        // from the following character.
        if (iTest == 962)
          strTest = "S";

        if (iTest == 963)
          strTest = "S";

        if (iTest == 964)
          strTest = "T";

        if (iTest == 965)
          strTest = "U";

        if (iTest == 966)
          strTest = "F";

        if (iTest == 967)
          strTest = "X";

        if (iTest == 968)
          strTest = "Y";

        if (iTest == 969)
          strTest = "W";

        if (iTest == 989)
          strTest = "V";

        if (iTest == 787)
          strTest = ")";

        if (iTest == 788)
          strTest = "(";

        if (iTest == 768)
          strTest = "\\";

        if (iTest == 769)
          strTest = "/";

        if (iTest == 834)
          strTest = "=";

        if (iTest == 837)
          strTest = "|";

        if (iTest == 776)
          strTest = "+";

        if (iTest == 803)
          strTest = "?";

        if (iTest == 903)
          strTest = ":";

        if (iTest == 59)
          strTest = ";";

        // The text-critical marks become the single characters 164, 171 and 187, so the forward
        // Greek converters reproduce them.
        if (iTest == 11776)
          strTest = "¤";

        if (iTest == 11778)
          strTest = "«";

        if (iTest == 11779)
          strTest = "»";

        sbConvertUnicode2Betacode.Append(strTest);
      }

      return sbConvertUnicode2Betacode.ToString();
    }

    /// <summary>
    /// Expands precomposed Greek letters into a base letter followed by combining marks, so that
    /// each mark maps to its own betacode symbol. Characters not listed are returned unchanged.
    /// </summary>
    private string decombinepolytonicgreek(string sourceinput) {
      StringBuilder tempsb =
        new StringBuilder(sourceinput); //use a StringBuilder for speed of conversion
      // Every replacement result contains only base letters and combining marks, none of which is
      // itself a search key, so the order of this chain does not affect the output.
      return tempsb.Replace("\u038A", "\u0399\u0301")
                .Replace("\u038C", "\u039F\u0301") //uppercase composite characters
                .Replace("\u038E", "\u03A5\u0301")
                .Replace("\u038F", "\u03A9\u0301")
                .Replace("\u03AA", "\u0399\u0308")
                .Replace("\u03AB", "\u03A5\u0308")
                .Replace("\u03AC", "\u03B1\u0301")
                .Replace("\u03AD", "\u03B5\u0301") //lower-case composite
                .Replace("\u03AE",
                  "\u03B7\u0301") //characters for tonos are combined into one character
                .Replace("\u03AF", "\u03B9\u0301")
                .Replace("\u03B0", "\u03C5\u0308\u0301")
                .Replace("\u03CA", "\u03B9\u0308")
                .Replace("\u03CB", "\u03C5\u0308")
                .Replace("\u03CC", "\u03BF\u0301")
                .Replace("\u03CD", "\u03C5\u0301")
                .Replace("\u03CE", "\u03C9\u0301")
                .Replace("\u03D3", "\u03D2\u0301")
                .Replace("\u03D4", "\u03D2\u0308")
                .Replace("\u1F00", "\u03B1\u0313")
                .Replace("\u1F01", "\u03B1\u0314")
                .Replace("\u1F02", "\u03B1\u0313\u0300")
                .Replace("\u1F03", "\u03B1\u0314\u0300")
                .Replace("\u1F04", "\u03B1\u0313\u0301")
                .Replace("\u1F05", "\u03B1\u0314\u0301")
                .Replace("\u1F06", "\u03B1\u0313\u0342")
                .Replace("\u1F07", "\u03B1\u0314\u0342")
                .Replace("\u1F08", "\u0391\u0313")
                .Replace("\u1F09", "\u0391\u0314")
                .Replace("\u1F0A",
                  "\u0391\u0313\u0300") //on rough breathing combinations, the official unicode listing
                .Replace("\u1F0B",
                  "\u0391\u0314\u0300") //shows combinations of single characters (dasia and oxia) rather than iotacoronis
                .Replace("\u1F0C", "\u0391\u0313\u0301") //thus demonstrating a bias from its origins in ISO Greek
                .Replace("\u1F0D", "\u0391\u0314\u0301")
                .Replace("\u1F0E", "\u0391\u0313\u0342")
                .Replace("\u1F0F", "\u0391\u0314\u0342")
                .Replace("\u1F10", "\u03B5\u0313")
                .Replace("\u1F11", "\u03B5\u0314")
                .Replace("\u1F12", "\u03B5\u0313\u0300")
                .Replace("\u1F13", "\u03B5\u0314\u0300")
                .Replace("\u1F14", "\u03B5\u0313\u0301")
                .Replace("\u1F15", "\u03B5\u0314\u0301")
                .Replace("\u1F18", "\u0395\u0313")
                .Replace("\u1F19", "\u0395\u0314")
                .Replace("\u1F1A", "\u0395\u0313\u0300")
                .Replace("\u1F1B", "\u0395\u0314\u0300")
                .Replace("\u1F1C", "\u0395\u0313\u0301")
                .Replace("\u1F1D", "\u0395\u0314\u0301")
                .Replace("\u1F20", "\u03B7\u0313")
                .Replace("\u1F21", "\u03B7\u0314")
                .Replace("\u1F22", "\u03B7\u0313\u0300")
                .Replace("\u1F23", "\u03B7\u0314\u0300")
                .Replace("\u1F24", "\u03B7\u0313\u0301")
                .Replace("\u1F25", "\u03B7\u0314\u0301")
                .Replace("\u1F26", "\u03B7\u0313\u0342")
                .Replace("\u1F27", "\u03B7\u0314\u0342")
                .Replace("\u1F28", "\u0397\u0313")
                .Replace("\u1F29", "\u0397\u0314")
                .Replace("\u1F2A", "\u0397\u0313\u0300")
                .Replace("\u1F2B", "\u0397\u0314\u0300")
                .Replace("\u1F2C", "\u0397\u0313\u0301")
                .Replace("\u1F2D", "\u0397\u0314\u0301")
                .Replace("\u1F2E", "\u0397\u0313\u0342")
                .Replace("\u1F2F", "\u0397\u0314\u0342")
                .Replace("\u1F30", "\u03B9\u0313")
                .Replace("\u1F31", "\u03B9\u0314")
                .Replace("\u1F32", "\u03B9\u0313\u0300")
                .Replace("\u1F33", "\u03B9\u0314\u0300")
                .Replace("\u1F34", "\u03B9\u0313\u0301")
                .Replace("\u1F35", "\u03B9\u0314\u0301")
                .Replace("\u1F36", "\u03B9\u0313\u0342")
                .Replace("\u1F37", "\u03B9\u0314\u0342")
                .Replace("\u1F38", "\u0399\u0313")
                .Replace("\u1F39", "\u0399\u0314")
                .Replace("\u1F3A", "\u0399\u0313\u0300")
                .Replace("\u1F3B", "\u0399\u0314\u0300")
                .Replace("\u1F3C", "\u0399\u0313\u0301")
                .Replace("\u1F3D", "\u0399\u0314\u0301")
                .Replace("\u1F3E", "\u0399\u0313\u0342")
                .Replace("\u1F3F", "\u0399\u0314\u0342")
                .Replace("\u1F40", "\u03BF\u0313")
                .Replace("\u1F41", "\u03BF\u0314")
                .Replace("\u1F42", "\u03BF\u0313\u0300")
                .Replace("\u1F43", "\u03BF\u0314\u0300")
                .Replace("\u1F44", "\u03BF\u0313\u0301")
                .Replace("\u1F45", "\u03BF\u0314\u0301")
                .Replace("\u1F48", "\u039F\u0313")
                .Replace("\u1F49", "\u039F\u0314")
                .Replace("\u1F4A", "\u039F\u0313\u0300")
                .Replace("\u1F4B", "\u039F\u0314\u0300")
                .Replace("\u1F4C", "\u039F\u0313\u0301")
                .Replace("\u1F4D", "\u039F\u0314\u0301")
                .Replace("\u1F50", "\u03C5\u0313")
                .Replace("\u1F51", "\u03C5\u0314")
                .Replace("\u1F52", "\u03C5\u0313\u0300")
                .Replace("\u1F53", "\u03C5\u0314\u0300")
                .Replace("\u1F54", "\u03C5\u0313\u0301")
                .Replace("\u1F55", "\u03C5\u0314\u0301")
                .Replace("\u1F56", "\u03C5\u0313\u0342")
                .Replace("\u1F57", "\u03C5\u0314\u0342")
                .Replace("\u1F59", "\u03A5\u0314")
                .Replace("\u1F5B", "\u03A5\u0314\u0300")
                .Replace("\u1F5D", "\u03A5\u0314\u0301")
                .Replace("\u1F5F", "\u03A5\u0314\u0342")
                .Replace("\u1F60", "\u03C9\u0313")
                .Replace("\u1F61", "\u03C9\u0314")
                .Replace("\u1F62", "\u03C9\u0313\u0300")
                .Replace("\u1F63", "\u03C9\u0314\u0300")
                .Replace("\u1F64", "\u03C9\u0313\u0301")
                .Replace("\u1F65", "\u03C9\u0314\u0301")
                .Replace("\u1F66", "\u03C9\u0313\u0342")
                .Replace("\u1F67", "\u03C9\u0314\u0342")
                .Replace("\u1F68", "\u03A9\u0313")
                .Replace("\u1F69", "\u03A9\u0314")
                .Replace("\u1F6A", "\u03A9\u0313\u0300")
                .Replace("\u1F6B", "\u03A9\u0314\u0300")
                .Replace("\u1F6C", "\u03A9\u0313\u0301")
                .Replace("\u1F6D", "\u03A9\u0314\u0301")
                .Replace("\u1F6E", "\u03A9\u0313\u0342")
                .Replace("\u1F6F", "\u03A9\u0314\u0342")
                .Replace("\u1F70",
                  "\u03B1\u0300") //break down tonos into either oxia or varia
                .Replace("\u1F71", "\u03B1\u0301")
                .Replace("\u1F72", "\u03B5\u0300")
                .Replace("\u1F73", "\u03B5\u0301")
                .Replace("\u1F74", "\u03B7\u0300")
                .Replace("\u1F75", "\u03B7\u0301")
                .Replace("\u1F76", "\u03B9\u0300")
                .Replace("\u1F77", "\u03B9\u0301")
                .Replace("\u1F78", "\u03BF\u0300")
                .Replace("\u1F79", "\u03BF\u0301")
                .Replace("\u1F7A", "\u03C5\u0300")
                .Replace("\u1F7B", "\u03C5\u0301")
                .Replace("\u1F7C", "\u03C9\u0300")
                .Replace("\u1F7D", "\u03C9\u0301")
                .Replace("\u1F80",
                  "\u03B1\u0313\u0345") //iota-subscript combinations with rough and smooth breathing
                .Replace("\u1F81", "\u03B1\u0314\u0345")
                .Replace("\u1F82", "\u03B1\u0313\u0300\u0345")
                .Replace("\u1F83", "\u03B1\u0314\u0300\u0345")
                .Replace("\u1F84", "\u03B1\u0313\u0301\u0345")
                .Replace("\u1F85", "\u03B1\u0314\u0301\u0345")
                .Replace("\u1F86", "\u03B1\u0313\u0342\u0345")
                .Replace("\u1F87", "\u03B1\u0314\u0342\u0345")
                .Replace("\u1F88", "\u0391\u0313\u0345")
                .Replace("\u1F89", "\u0391\u0314\u0345")
                .Replace("\u1F8A", "\u0391\u0313\u0300\u0345")
                .Replace("\u1F8B", "\u0391\u0314\u0300\u0345")
                .Replace("\u1F8C", "\u0391\u0313\u0301\u0345")
                .Replace("\u1F8D", "\u0391\u0314\u0301\u0345")
                .Replace("\u1F8E", "\u0391\u0313\u0342\u0345")
                .Replace("\u1F8F", "\u0391\u0314\u0342\u0345")
                .Replace("\u1F90", "\u03B7\u0313\u0345")
                .Replace("\u1F91", "\u03B7\u0314\u0345")
                .Replace("\u1F92", "\u03B7\u0313\u0300\u0345")
                .Replace("\u1F93", "\u03B7\u0314\u0300\u0345")
                .Replace("\u1F94", "\u03B7\u0313\u0301\u0345")
                .Replace("\u1F95", "\u03B7\u0314\u0301\u0345")
                .Replace("\u1F96", "\u03B7\u0313\u0342\u0345")
                .Replace("\u1F97", "\u03B7\u0314\u0342\u0345")
                .Replace("\u1F98", "\u0397\u0313\u0345")
                .Replace("\u1F99", "\u0397\u0314\u0345")
                .Replace("\u1F9A", "\u0397\u0313\u0300\u0345")
                .Replace("\u1F9B", "\u0397\u0314\u0300\u0345")
                .Replace("\u1F9C", "\u0397\u0313\u0301\u0345")
                .Replace("\u1F9D", "\u0397\u0314\u0301\u0345")
                .Replace("\u1F9E", "\u0397\u0313\u0342\u0345")
                .Replace("\u1F9F", "\u0397\u0314\u0342\u0345")
                .Replace("\u1FA0", "\u03C9\u0313\u0345")
                .Replace("\u1FA1", "\u03C9\u0314\u0345")
                .Replace("\u1FA2", "\u03C9\u0313\u0300\u0345")
                .Replace("\u1FA3", "\u03C9\u0314\u0300\u0345")
                .Replace("\u1FA4", "\u03C9\u0313\u0301\u0345")
                .Replace("\u1FA5", "\u03C9\u0314\u0301\u0345")
                .Replace("\u1FA6", "\u03C9\u0313\u0342\u0345")
                .Replace("\u1FA7", "\u03C9\u0314\u0342\u0345")
                .Replace("\u1FA8", "\u03A9\u0313\u0345")
                .Replace("\u1FA9", "\u03A9\u0314\u0345")
                .Replace("\u1FAA", "\u03A9\u0313\u0300\u0345")
                .Replace("\u1FAB", "\u03A9\u0314\u0300\u0345")
                .Replace("\u1FAC", "\u03A9\u0313\u0301\u0345")
                .Replace("\u1FAD", "\u03A9\u0314\u0301\u0345")
                .Replace("\u1FAE", "\u03A9\u0313\u0342\u0345")
                .Replace("\u1FAF", "\u03A9\u0314\u0342\u0345")
                .Replace("\u1FB0",
                  "\u03B1\u0306") //breve combinations for alpha, short iota, upsilon
                .Replace("\u1FB1", "\u03B1\u0304")
                .Replace("\u1FB2", "\u03B1\u0300\u0345")
                .Replace("\u1FB3", "\u03B1\u0345")
                .Replace("\u1FB4", "\u03B1\u0301\u0345")
                .Replace("\u1FB6", "\u03B1\u0342")
                .Replace("\u1FB7", "\u03B1\u0342\u0345")
                .Replace("\u1FB8", "\u0391\u0306")
                .Replace("\u1FB9", "\u0391\u0304")
                .Replace("\u1FBA", "\u0391\u0300")
                .Replace("\u1FBB", "\u0391\u0301")
                .Replace("\u1FBC", "\u0391\u0345")
                .Replace("\u1FC2", "\u03B7\u0300\u0345")
                .Replace("\u1FC3", "\u03B7\u0345")
                .Replace("\u1FC4", "\u03B7\u0301\u0345")
                .Replace("\u1FC6", "\u03B7\u0342")
                .Replace("\u1FC7", "\u03B7\u0342\u0345")
                .Replace("\u1FC8", "\u0395\u0300")
                .Replace("\u1FC9", "\u0395\u0301")
                .Replace("\u1FCA", "\u0397\u0300")
                .Replace("\u1FCB", "\u0397\u0301")
                .Replace("\u1FCC", "\u0397\u0345")
                .Replace("\u1FD0", "\u03B9\u0306")
                .Replace("\u1FD1", "\u03B9\u0304")
                .Replace("\u1FD2", "\u03B9\u0308\u0300")
                .Replace("\u1FD6", "\u03B9\u0342")
                .Replace("\u1FD3", "\u03B9\u0308\u0301")
                .Replace("\u1FD7", "\u03B9\u0308\u0342")
                .Replace("\u1FD8", "\u0399\u0306")
                .Replace("\u1FD9", "\u0399\u0304")
                .Replace("\u1FDA", "\u0399\u0300")
                .Replace("\u1FDB", "\u0399\u0301")
                .Replace("\u1FE0", "\u03C5\u0306")
                .Replace("\u1FE1", "\u03C5\u0304")
                .Replace("\u1FE2", "\u03C5\u0308\u0300")
                .Replace("\u1FE3", "\u03C5\u0308\u0301")
                .Replace("\u1FE4", "\u03C1\u0313")
                .Replace("\u1FE5", "\u03C1\u0314")
                .Replace("\u1FE6", "\u03C5\u0342")
                .Replace("\u1FE7", "\u03C5\u0308\u0342")
                .Replace("\u1FE8", "\u03A5\u0306")
                .Replace("\u1FE9", "\u03A5\u0304")
                .Replace("\u1FEA", "\u03A5\u0300")
                .Replace("\u1FEC", "\u03A1\u0314")
                .Replace("\u1FF2", "\u03C9\u0300\u0345")
                .Replace("\u1FF3", "\u03C9\u0345")
                .Replace("\u1FF4", "\u03C9\u0301\u0345")
                .Replace("\u1FF6", "\u03C9\u0342")
                .Replace("\u1FF7", "\u03C9\u0342\u0345")
                .Replace("\u1FF8", "\u039F\u0300")
                .Replace("\u1FF9", "\u039F\u0301")
                .Replace("\u1FFA", "\u03A9\u0300")
                .Replace("\u1FFB", "\u03A9\u0301")
                .Replace("\u1FFC", "\u03A9\u0345")
                .Replace("\u0386", "\u0391\u0301")
                .Replace("\u0388", "\u0395\u0301")
                .Replace("\u0389", "\u0397\u0301")
                .Replace("\u0390", "\u03B9\u0308\u0301")
                .Replace("\u038E", "\u03A5\u0301").ToString();
    }
    /// <summary>
    /// Writes whatever HTML-format text the clipboard holds to test.htm in the user's temp folder,
    /// replacing any earlier file. The WinForms Clipboard class has to be called from an STA
    /// thread.
    /// </summary>
    private void GetClipboard() {
      string str = Clipboard.GetText(TextDataFormat.Html);
      using (StreamWriter writer = new StreamWriter(Path.Combine(Path.GetTempPath(), "test.htm"))) {
        writer.WriteLine(str);
        writer.Close();
      }
    }

    /// <summary>
    /// Strips markup inside upper-case anchors down to their text, rewrites the Hebrew and Greek
    /// characters and Greek combining marks as listed below, then wraps the fragment in a CF_HTML
    /// header with computed offsets and puts it on the clipboard. Title is fixed and appears only
    /// in the HTML head.
    /// </summary>
    private void copyHTMLToClipboard(string htmlFragment) {
      string Title = "From Clipboard";
      int i = 0;
      // Matching is case-sensitive, so only "<A " and "</A>" are treated as links; lower-case
      // anchors are left intact.
      i = htmlFragment.IndexOf("<A ");
      while (i >= 0) {
        // When no closing tag follows, IndexOf returns -1 and j becomes 3. The j > 4 test then
        // stops the loop.
        int j = htmlFragment.IndexOf("</A>", i) + 4;
        if (j > 4) {
          string linktext = htmlFragment.Substring(i, j - i);
          string linktext_alt = linktext;
          int ct1 = linktext_alt.IndexOf("<");
          // Repeatedly removes the span from the first '<' to the first '>', so "<A
          // href=x>text</A>" reduces to "text".
          while (ct1 > -1) {
            int ct2 = linktext_alt.IndexOf(">");
            if (ct2 > -1) {
              string ttt = linktext_alt.Substring(ct1, ct2 - ct1 + 1);
              linktext_alt = linktext_alt.Replace(ttt, "");
              ct1 = linktext_alt.IndexOf("<");
            } else
              ct1 = -1;
          }

          // Replacing the link text removes its "<A ", so searching again from the start finds the
          // next remaining link and the loop makes progress.
          htmlFragment = htmlFragment.Replace(linktext, linktext_alt);
          i = htmlFragment.IndexOf("<A ");
        } else
          i = -1;
      }

      //extended characters are written as their UTF-8 bytes read as single-byte characters
      htmlFragment = htmlFragment.Replace("א", "×\u0090"); //alep
      htmlFragment = htmlFragment.Replace("ב", "×‘"); //bet
      htmlFragment = htmlFragment.Replace("ג", "×’"); //gimel
      htmlFragment = htmlFragment.Replace("ד", "×“"); //dalet
      htmlFragment = htmlFragment.Replace("ה", "×”"); //he
      htmlFragment = htmlFragment.Replace("ו", "×•"); //vav
      htmlFragment = htmlFragment.Replace("ז", "×–"); //zayin
      htmlFragment = htmlFragment.Replace("ח", "×—"); //het
      htmlFragment = htmlFragment.Replace("ת", "×ª"); //tav
      htmlFragment = htmlFragment.Replace("י", "×™"); //yod
      htmlFragment = htmlFragment.Replace("כ", "×›"); //kaf
      htmlFragment = htmlFragment.Replace("ל", "×œ"); //lamed
      htmlFragment = htmlFragment.Replace("מ", "×ž"); //mem
      htmlFragment = htmlFragment.Replace("נ", "×\u00A0"); //nun
      htmlFragment = htmlFragment.Replace("ס", "×¡"); //samekh
      htmlFragment = htmlFragment.Replace("ע", "×¢"); //ayin
      htmlFragment = htmlFragment.Replace("פ", "×¤"); //pe
      htmlFragment = htmlFragment.Replace("צ", "×¦"); //tsadi
      htmlFragment = htmlFragment.Replace("ק", "×§"); //qof
      htmlFragment = htmlFragment.Replace("ר", "×¨"); //resh
      // Dotted shin and sin are rewritten before bare shin. Otherwise the bare-shin replacement
      // would consume the letter first, and the dotted pairs would no longer match as units.
      htmlFragment = htmlFragment.Replace("שׂ", "×©×‚");
      htmlFragment = htmlFragment.Replace("שׁ", "×©×\u0081");
      htmlFragment = htmlFragment.Replace("ש", "×©");
      htmlFragment = htmlFragment.Replace("ט", "×˜"); //tet
      htmlFragment = htmlFragment.Replace("ך", "×š"); //final kaf
      htmlFragment = htmlFragment.Replace("ם", "×\u009D"); //final mem
      htmlFragment = htmlFragment.Replace("ן", "×Ÿ"); //final nun
      htmlFragment = htmlFragment.Replace("ף", "×£"); //final fe
      htmlFragment = htmlFragment.Replace("ץ", "×¥"); //final tsadi
      htmlFragment = htmlFragment.Replace("ַ", "Ö·");
      htmlFragment = htmlFragment.Replace("ָ",
        "Ö¸");
      htmlFragment = htmlFragment.Replace("ֶ", "Ö¶");
      htmlFragment = htmlFragment.Replace("ֵ", "Öµ");
      htmlFragment = htmlFragment.Replace("ִ", "Ö´"); //hiriq
      htmlFragment = htmlFragment.Replace("ֹ", "Ö¹");
      htmlFragment = htmlFragment.Replace("ֻ", "Ö»");
      htmlFragment = htmlFragment.Replace("ְ", "Ö°"); //sheva
      htmlFragment =
        htmlFragment.Replace("ֱ", "Ö±"); //:E
      htmlFragment =
        htmlFragment.Replace("ֲ", "Ö²"); //:A
      htmlFragment =
        htmlFragment.Replace("ֳ", "Ö³"); //:F
      htmlFragment = htmlFragment.Replace("ּ", "Ö¼");
      htmlFragment = htmlFragment.Replace("׃", "×ƒ");
      htmlFragment = htmlFragment.Replace("־", "Ö¾");
      htmlFragment = htmlFragment.Replace("Α", "Î‘");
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
      htmlFragment = htmlFragment.Replace("\u0300", "Ì€"); //grave
      htmlFragment = htmlFragment.Replace("\u0301", "Ì\u0081"); //acute
      htmlFragment = htmlFragment.Replace("\u0304", "Ì„"); //macron
      htmlFragment = htmlFragment.Replace("\u0306", "Ì†"); //brev
      htmlFragment = htmlFragment.Replace("\u0308", "Ìˆ"); //dialytika
      htmlFragment = htmlFragment.Replace("\u0313", "Ì“"); //smooth breathing
      htmlFragment = htmlFragment.Replace("\u0314", "Ì”"); //rough breathing
      htmlFragment = htmlFragment.Replace("\u0342", "Í‚"); //circumflex
      htmlFragment = htmlFragment.Replace("\u0343", "Íƒ"); //koronis
      htmlFragment = htmlFragment.Replace("\u0344", "Í„"); //dialytika tonos
      htmlFragment = htmlFragment.Replace("\u0345", "Í…"); //iota subscript

      //now build the header
      StringBuilder TempsBuild = new StringBuilder();
      // The offset fields hold eight-character placeholders. Replacing them with eight-digit
      // numbers later leaves the header length, and so every computed offset, unchanged.
      // StartSelection and EndSelection reuse placeholders 3 and 4, so they get the fragment's
      // offsets.
      string Version = "Version:1.0\r\n";
      string StartHTML = "StartHTML:<<<<<<<1\r\n";
      string EndHTML = "EndHTML:<<<<<<<2\r\n";
      string StartFragment = "StartFragment:<<<<<<<3\r\n";
      string EndFragment = "EndFragment:<<<<<<<4\r\n";
      string StartSelection = "StartSelection:<<<<<<<3\r\n";
      string EndSelection = "EndSelection:<<<<<<<4\r\n";
      string HTML1 = "Format:HTML Format\r\n" + Version + StartHTML + EndHTML +
                     StartFragment + EndFragment + StartSelection + EndSelection;
      string PreFragment =
        "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//EN\">\r\n" +
        "<HTML><HEAD><TITLE>" + Title +
        "</TITLE></HEAD><BODY><!--StartFragment-->";
      string PostFragment = "<!--EndFragment--></BODY></HTML>";
      TempsBuild.Append(HTML1);
      // Offsets are character positions in the assembled string. The header is 165 characters
      // long, so StartHTML comes out as 165.
      int startHTMLIndex = TempsBuild.Length;
      TempsBuild.Append(PreFragment);

      int startFragmentIndex = TempsBuild.Length;
      TempsBuild.Append(htmlFragment);

      int endFragmentIndex = TempsBuild.Length;
      TempsBuild.Append(PostFragment);

      int endHTMLIndex = TempsBuild.Length;

      // Example: startHTMLIndex 165 replaces "<<<<<<<1" with "00000165". Each placeholder is
      // unique in the header and does not appear in the fragment unless the fragment itself
      // contains that exact text.
      TempsBuild.Replace("<<<<<<<1", To8DigitString(startHTMLIndex));
      TempsBuild.Replace("<<<<<<<2", To8DigitString(endHTMLIndex));
      TempsBuild.Replace("<<<<<<<3", To8DigitString(startFragmentIndex));
      TempsBuild.Replace("<<<<<<<4", To8DigitString(endFragmentIndex));
      string temps = TempsBuild.ToString();
      // The clipboard is cleared first so that other formats from an earlier copy do not remain
      // beside the new HTML.
      Clipboard.Clear();
      Clipboard.SetText(temps, TextDataFormat.Html);
    }

    /// <summary>
    /// Left-pads a non-negative offset with zeros to exactly eight characters, which keeps the
    /// header a fixed width. Values must stay between 0 and 99,999,999; a longer number makes
    /// Substring throw.
    /// </summary>
    private string To8DigitString(int offset) {
      string num = offset.ToString();
      string res = "00000000";
      // Example: "165" has length 3, so the result is "00000" followed by "165".
      return res.Substring(num.Length) + num;
    }
  }
}
