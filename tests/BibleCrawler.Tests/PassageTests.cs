/*
 * Covers looking up passages: references typed with Enter, reference forms parsed by
 * BibleReferenceReformatter alone, versification schemes, the layout and Bible column menus, and
 * each tab's layout combo and icon buttons. It also covers the Hebrew betacode converter, which is
 * reached by reflection. Page checks read passage.htm, so every page assertion refers to the last
 * page written.
 */
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace BibleCrawler.Tests
{
    public class PassageTests
    {
        [Fact]
        public void ReferencePlusEnterShowsTheVersesOfBothBibles()
        {
            App.Run(app =>
            {
                app.Type("BibleRefTextBox", "Gen 1:1-3");
                Assert.Equal("Gen 1:1-3", app.Tabs.SelectedTab.Text);
                string page = app.Page;
                // Rows counts the verse-reference links, one per verse, so verse 4 must be left
                // out.
                Assert.Equal(3, app.Rows());
                Assert.Contains("God created the heaven and the earth.", page);
                Assert.Contains("God created the heavens and the earth.", page);
                Assert.Contains("Let there be light", page);
                Assert.DoesNotContain("God saw the light", page);

                app.Type("BibleRefTextBox", "Gen 1:1;John 1:1");
                // A semicolon list becomes one tab whose title joins the references with a tilde.
                Assert.Equal("Gen 1:1~John 1:1", app.Tabs.SelectedTab.Text);
                Assert.Equal(2, app.Rows());
                Assert.Contains("the Word was God", app.Page);
            });
        }

        [Fact]
        public void UnknownBookShowsNoVersesAndDoesNotCrash()
        {
            App.Run(app =>
            {
                app.Type("BibleRefTextBox", "Gen 1:1");
                int tabs = app.Tabs.TabCount;
                app.Type("BibleRefTextBox", "Nobook 1:1");
                Assert.Equal(tabs, app.Tabs.TabCount);
            });
        }

        [Fact]
        public void ReferenceForms()
        {
            // FindBook reads only the Abbrev and Bookname columns, so this table is enough for the
            // parser without the form.
            DataTable abbrev = new DataTable();
            abbrev.Columns.Add("Abbrev");
            abbrev.Columns.Add("Bookname");
            abbrev.Rows.Add("Gen", "Genesis");
            abbrev.Rows.Add("Gn", "Genesis");
            BibleReferenceReformatter reformat = new BibleReferenceReformatter(abbrev);
            string Parts(string reference)
            {
                reformat.Parse(reference);
                return string.Join("|", reformat.Book, reformat.BookID, reformat.StartChapter, reformat.StartVerse, reformat.EndChapter, reformat.EndVerse);
            }
            Assert.Equal("Gen|101|1|1|1|3", Parts("Gen 1:1-3"));
            // "genesis" is not a canonical abbreviation, but it matches a row's Bookname
            // case-insensitively. FindBook then takes the first row of that book whose Abbrev is
            // canonical: Gen, at index 0, giving BookID 101.
            Assert.Equal("Gen|101|1|31|2|2", Parts("genesis 1:31-2:2"));
            // "Gn" takes the same route through Abbrev. With no verse given, the range runs from
            // verse 1 to 999 of chapter 1.
            Assert.Equal("Gen|101|1|1|1|999", Parts("Gn 1"));
            // John is at index 42, so 101 + 42 = 143; the pattern allows the leading space.
            Assert.Equal("John|143|3|16|3|16", Parts(" John 3:16"));
            Assert.Equal("1Cor|146|13|4|13|4", Parts("1Cor 13:4"));
            Assert.Equal("Rev|166|22|1|22|999", Parts("Rev 22"));
            Assert.Equal("Mal|139|4|5|4|5", Parts("Mal 4:5"));
            Assert.Equal("|0|0|0|0|0", Parts("Nobook 1:1"));
            // The pattern requires a chapter number, so a bare book name fails to match and keeps
            // the defaults.
            Assert.Equal("|0|0|0|0|0", Parts("Gen"));
        }

        [Fact]
        public void VersificationChangesWhichVerseAReferenceFinds()
        {
            App.Run(app =>
            {
                app.Click("bibleORGToolStripMenuItem");
                app.Type("BibleRefTextBox", "Joel 3:1");
                Assert.Contains(">Joel&nbsp;2:28<", app.Page);
                Assert.Contains("I will pour out my spirit upon all flesh", app.Page);

                app.Click("bibleToolStripMenuItem");
                app.Type("BibleRefTextBox", "Joel 3:1");
                // Under the Bible scheme, the same reference finds no verse at all.
                Assert.Equal(0, app.Rows());

                app.Click("bibleVULToolStripMenuItem");
                app.Type("BibleRefTextBox", "Joel 2:29");
                Assert.Contains(">Joel&nbsp;2:29<", app.Page);
            });
        }

        [Fact]
        public void HatafVowelsFromBetacode()
        {
            object conv = System.Activator.CreateInstance(typeof(BCForm).Assembly.GetType("BibleCrawler.ConverterBC"));
            string Hebrew(string betacode) => (string)conv.GetType().GetMethod("ConvertBetacodeHebrewToUnicode").Invoke(conv, new object[] { betacode, "Y", "@" });
            // The :E after the alef comes out as the single sign U+05B1.
            Assert.Equal("\u05D0\u05B1\u05DC\u05B9\u05D4\u05B4\u05D9\u05DD", Hebrew("):ELOHIYM"));
            // Likewise, :A after the ayin gives U+05B2.
            Assert.Contains("\u05E2\u05B2", Hebrew("H(:ABFDIYM"));
            // Digits only have to pass without throwing.
            Hebrew("12");
        }

        [Fact]
        public void KetivAndQereWordsShowInTheirColours()
        {
            App.Run(app =>
            {
                app.ShowOriginal("Joel 2:28");
                // Ketiv and qere forms of the same word get different colours in the Original
                // layout.
                Assert.Matches("style='color:LightSteelBlue'[^<]*>על<", app.Page);
                Assert.Matches("style='color:darkgray'[^<]*>עַל־<", app.Page);
            });
        }

        private static void Choose(App app, string menu, string bible)
        {
            app.Get<ToolStripDropDownItem>(menu).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == bible).PerformClick();
        }

        [Fact]
        public void BibleMenusChangeTheColumnsAndTheIni()
        {
            App.Run(app =>
            {
                Choose(app, "BibleToolStripDropDown", "ASV");
                Choose(app, "Bible2ToolStripDropDown", "---");
                Choose(app, "Bible3ToolStripDropDown", "KJV");
                // The replaces turn LF or CRLF endings into CRLF: a lone LF gains a CR, and a
                // former CRLF, doubled to CR CR LF, collapses back. The three keys must then be
                // adjacent and in this order.
                Assert.Contains("DefaultBible=ASV\r\nDefaultBible2=---\r\nDefaultBible3=KJV", app.Ini.Replace("\n", "\r\n").Replace("\r\r", "\r"));
                app.Type("BibleRefTextBox", "Gen 1:1");
                string page = app.Page;
                // The ASV wording now comes before the KJV wording, and the empty second column
                // leaves an empty cell between them.
                Assert.True(page.IndexOf("the heavens and the earth") < page.IndexOf("the heaven and the earth"));
                Assert.Contains("</td><td></td><td>", page);
            });
        }

        [Fact]
        public void LayoutsAndTabButtons()
        {
            App.Run(app =>
            {
                app.Get<ToolStripDropDownItem>("LayouttoolStripDropDown").DropDownItems["Single"].PerformClick();
                app.Type("BibleRefTextBox", "Gen 1:1");
                TabPage tab = app.Tabs.SelectedTab;
                ComboBox combo = (ComboBox)tab.Controls["cbLayout"];
                Assert.Equal("Single", combo.Text);
                Assert.DoesNotContain("the heavens and the earth", app.Page);

                // Choosing a layout in the tab's combo rewrites the page at once.
                combo.SelectedItem = "Default";
                Assert.Contains("the heavens and the earth", app.Page);

                // The file is deleted so the check below proves that Refresh wrote it anew.
                System.IO.File.Delete(System.IO.Path.Combine(app.Dir, "passage.htm"));
                Button(tab, "Refresh").PerformClick();
                Assert.Contains("the heavens and the earth", app.Page);

                // Move takes the tab to the results control, and a second click brings it back.
                Button(tab, "Move").PerformClick();
                Assert.Same(app.Results, tab.Parent);
                Button(tab, "Move").PerformClick();
                Assert.Same(app.Tabs, tab.Parent);

                int tabs = app.Tabs.TabCount;
                Button(tab, "Delete").PerformClick();
                Assert.Equal(tabs - 1, app.Tabs.TabCount);
                Assert.Null(tab.Parent);
            });
        }

        /// <summary>
        /// Matches on Tag only, unlike App.Button, because these icon buttons are found by their
        /// tag.
        /// </summary>
        private static Button Button(TabPage tab, string tag)
        {
            return tab.Controls.OfType<Button>().First(b => (string)b.Tag == tag);
        }
    }
}
