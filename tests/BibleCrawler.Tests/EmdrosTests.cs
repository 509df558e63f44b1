/*
 * Runs EmdrosQuery directly, without the form or App.Run. A verse query fills Verselist and
 * Monadlist side by side, a sheaf query returns an HTML word table, and an unparsable query comes
 * back as error text rather than as an exception.
 */
using System.Linq;
using Xunit;

namespace BibleCrawler.Tests
{
    // EmdrosQuery (a library part) on the Emdros stand-in in stubs/, which reads the wihebplus sample in MariaDB.
    public class EmdrosTests
    {
        /// <summary>
        /// Writes each UTF-16 character as a decimal character reference, so "ab" gives
        /// "&amp;#97;&amp;#98;", the form in which the asserted Hebrew appears in the query's HTML.
        /// </summary>
        private static string Entities(string text)
        {
            return string.Concat(text.Select(c => "&#" + (int)c + ";"));
        }

        [Fact]
        public void VerseQueryListsTheVersesAndMonadsOfALexeme()
        {
            EmdrosQuery query = new EmdrosQuery();
            query.QueryString = "SELECT ALL OBJECTS WHERE [verse GET verse_label [word vocalized_lexeme_utf8 = \"אֶרֶץ\"]]";
            query.ExecuteVerseQuery();
            Assert.Equal(new object[] { "GEN 1,1", "GEN 1,2" }, query.Verselist.ToArray());
            // Entry i of Monadlist is the monad range of entry i of Verselist, with its
            // surrounding spaces included.
            Assert.Equal(new object[] { " { 1-7 } ", " { 8-11 } " }, query.Monadlist.ToArray());
        }

        [Fact]
        public void FlatSheafQueryBuildsTheWordTableWithPopupsAndHighlights()
        {
            EmdrosQuery query = new EmdrosQuery();
            query.QueryString = "GET OBJECTS HAVING MONADS IN { 1-7 } [word GET part_of_speech, noun_type, pronoun_type, stem, tense, person, number, gender, state, root, vocalized_lexeme_utf8, domain, suffix, text]";
            query.Mode = "TextOnly";
            query.SearchTermlist.Add("part_of_speech=verb");
            query.SearchHighlightlist.Add("red");
            string html = query.ExecuteQuery();
            Assert.Contains("Masoretic Text", html);
            // Split gives one more piece than there are separators, so this counts seven word
            // links, one for each monad in 1-7.
            Assert.Equal(7, html.Split(new[] { "<a href=\"[word]~" }, System.StringSplitOptions.None).Length - 1);
            Assert.Contains("<span dir=RTL style='color:red'>" + Entities("בָּרָא ") + "</span>", html);
            Assert.Contains("Morphology: verb qal perf p3 sg m", html);
            Assert.Contains("MATCH:part_of_speech=verb", html);
            Assert.DoesNotContain(Entities("וְהָאָרֶץ"), html);
        }

        [Fact]
        public void UnknownQueryIsACompilerError()
        {
            EmdrosQuery query = new EmdrosQuery();
            query.QueryString = "FIND ALL WORDS";
            Assert.StartsWith("Compiler error!", query.ExecuteQuery());
        }
    }
}
