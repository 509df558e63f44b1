/*
 * Each test follows the links and word menus of shown pages through App. Navigate hands an address
 * to the browser's Navigating handler, Link picks an address out of the last written passage.htm,
 * and WordMenu finds the context menu that a lookup= link opens. The assertions check which tab,
 * result count or page each kind of link leads to. Several steps therefore depend on the page
 * shown by the step before.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BibleCrawler.Tests
{
    public class LinkTests
    {
        [Fact]
        public void LexiconSearchMenuShowsTheEntriesWithTheirTransforms()
        {
            App.Run(app =>
            {
                // This runs before any search, so it checks the menu as Form1_Load built it: it
                // has no item starting with Search Count.
                Assert.DoesNotContain("Search Count", App.Item(app.Get<ToolStripMenuItem>("wordSearchToolStripMenuItem").DropDownItems, "Search HebLex").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                app.LexiconBox("HebLex", "HebLemma", "ברא");
                // A field box wraps the typed text in LIKE '%…%', and the new tab is titled with
                // that where clause.
                Assert.Equal("HebLemma LIKE '%ברא%'", app.Tabs.SelectedTab.Text);
                string page = app.Page;
                Assert.Contains("lookup=[mtTOT]~HebLemma='ברא'###", page);
                Assert.Contains("lexicon=[Bdb]~BdbID='b.ac.aa'", page);
                Assert.Contains("lexicon=[Strongs]~Estrong='H1254'", page);
                // The closing quote checks that highlight is the last parameter of this link.
                Assert.Contains("search=[mtTOT]~HebLemma='ברא'&highlight=HebLemma='ברא'\"", page);

                app.LexiconBox("BDB", null, "BdbID='b.ac.aa'");
                page = app.Page;
                Assert.Contains("<b>verb</b> <b>create</b>", page);
                // Neighbouring roots come from the middle part of the BdbID. From b.ac.aa, the
                // previous root is b.ab.% and the next is b.ad.%, both matched with like.
                Assert.Contains("lexicon=[bdb]~BdbID like 'b.ab.%'\">Previous BDB Root", page);
                Assert.Contains("lexicon=[bdb]~BdbID like 'b.ad.%'\">Next BDB Root", page);

                app.LexiconBox("GrkLex", null, "Definition='nothing like this'");
                // A where clause that matches nothing leaves the table with its header row only.
                Assert.DoesNotContain("<tr> <td>", app.Page.Substring(app.Page.IndexOf("</tr>")));
            });
        }

        [Fact]
        public void EachLinkKindReachesItsJob()
        {
            App.Run(app =>
            {
                app.ShowOriginal("Gen 1:1");
                app.Navigate(app.Link("passage=Gen 1"));
                Assert.Equal("Gen 1", app.Tabs.SelectedTab.Text);
                Assert.Contains("And God called the light Day", app.Page);

                app.LexiconBox("HebLex", "HebLemma", "ברא");
                // The search link adds a row to the form's table field, here with "[]" as its
                // first column, and opens a result tab titled with the where clause.
                app.Navigate(app.Link("search="));
                DataTable searches = app.Get<DataTable>("table");
                Assert.Contains(searches.Rows.Cast<DataRow>(), r => (string)r[0] == "[]" && (string)r[1] == "HebLemma='ברא'");
                Assert.Equal("HebLemma='ברא'", app.Results.SelectedTab.Text);
                Assert.Equal("Count = 1", app.Results.SelectedTab.Controls["ResultCount"].Text);

                app.LexiconBox("HebLex", "HebLemma", "ברא");
                app.Navigate(app.Link("lexicon=[Bdb]"));
                Assert.Equal("BdbID='b.ac.aa'", app.Tabs.SelectedTab.Text);

                // This opens the index page of Louw-Nida domains; its chapter and section links
                // are then followed from the page itself.
                app.Navigate("https://study-tool.example/app.aspx?LouwNidaIndex=[gntTAG]");
                Assert.Contains("Communication </td>", app.Page);
                app.Navigate(app.Link("LouwNidaChapter=[gntTAG]33"));
                Assert.Equal("Louw Nida Chapter 33", app.Tabs.SelectedTab.Text);
                Assert.Contains("Speak, Talk", app.Page);
                app.Navigate(app.Link("LouwNidaSection=[gntTAG]33A"));
                Assert.Equal("Louw Nida Section 33A", app.Tabs.SelectedTab.Text);
                Assert.Contains("λόγος", app.Page);

                Assert.Contains("Search for HebLemma='ברא'", app.WordMenu("Gen 1:1", "mtTOT", "ברא").Cast<ToolStripItem>().Select(i => i.Text));
            });
        }

        [Fact]
        public void PassageLinkVersificationIncludingTheVulgate()
        {
            App.Run(app =>
            {
                // The versification parameter also switches the dropdown, whose Tag drops the dot,
                // and Joel 3:1 in that scheme is shown as Joel 2:28.
                app.Navigate("https://scripture-lookup.example/lookup.aspx?passage=Joel 3:1&versification=Bible.ORG");
                Assert.Equal("BibleORG", app.Get<ToolStripDropDownItem>("VersificationToolStripDropdown").Tag);
                Assert.Contains(">Joel&nbsp;2:28<", app.Page);
                app.Navigate("https://scripture-lookup.example/lookup.aspx?passage=Joel 2:29&versification=Bible.Vul");
                Assert.Equal("BibleVUL", app.Get<ToolStripDropDownItem>("VersificationToolStripDropdown").Tag);
                Assert.NotNull(app.Get<ToolStripDropDownItem>("VersificationToolStripDropdown").Image);
                Assert.Contains(">Joel&nbsp;2:29<", app.Page);
            });
        }

        [Fact]
        public void HebrewWordMenu()
        {
            App.Run(app =>
            {
                ToolStripItemCollection menu = app.WordMenu("Gen 1:1", "mtTOT", "ראשׁית");
                // Item returns the first item whose text starts with the prefix. The plain lemma
                // item must therefore come before the item below, whose text begins the same way.
                ToolStripMenuItem lemma = App.Item(menu, "Search for HebLemma='ראשׁית'");
                Assert.Equal("logosref:Hebrew.'ראשׁית'", App.Item(lemma.DropDownItems, "Logos").Tag);
                Assert.Equal("https://www.blueletterbible.org/lexicon/h7225/esv/wlc/0-1/", App.Item(menu, "Lookup Strongs H7225").Tag);
                // The first subitem of this item is the word's morphology text, trailing space
                // included.
                ToolStripMenuItem morphology = App.Item(menu, "Search for HebLemma='ראשׁית' and");
                Assert.Equal("noun common fem sing absolute ", morphology.DropDownItems[0].Text);
                App.Item(morphology.DropDownItems, "Morphology Inspector");

                // The lemma item runs a search when clicked, besides holding a submenu.
                lemma.PerformClick();
                Assert.Equal("HebLemma='ראשׁית'", app.Results.SelectedTab.Text);
                Assert.Equal("Count = 1", app.Results.SelectedTab.Controls["ResultCount"].Text);

                App.Item(lemma.DropDownItems, "Show Lexicon").PerformClick();
                Assert.Contains("beginning", app.Page);
                Assert.Equal("HebLemma='ראשׁית'", app.Tabs.SelectedTab.Text);

                App.Item(menu, "Show BDB Lexicon").PerformClick();
                Assert.Equal("BdbID='r.ab.aa'", app.Tabs.SelectedTab.Text);

                App.Item(menu, "Text Note").PerformClick();
                Assert.Equal("Note 1 on Gen 1:1", app.Tabs.SelectedTab.Text);
                Assert.Contains("The first word of the Bible", app.Page);

                // A lookup for a code other than mtTOT still offers an MT search of the same
                // family under the family item.
                app.Navigate("https://lookup.example/lookup.aspx?lookup=[PES]~HebFamily='אלה'###");
                App.Item(App.Item(app.WordMenu().Items, "Search for HebFamily='אלה'").DropDownItems, "Search MT for HebFamily='אלה'");
            });
        }

        [Fact]
        public void GreekWordMenu()
        {
            App.Run(app =>
            {
                ToolStripItemCollection menu = app.WordMenu("John 1:1", "gntTAG", "λόγος");
                ToolStripMenuItem lemma = App.Item(menu, "Search for GrkLemma='λόγος'");
                App.Item(lemma.DropDownItems, "Perseus").PerformClick();
                // This item opens its address in a new tab, and the tab's title shows the lemma
                // written in betacode.
                Assert.Equal("http://www.perseus.tufts.edu/hopper/morph.jsp?la=greek&l=lo/gos", app.Tabs.SelectedTab.Text);
                // Normalize lets the Greek compare equal whatever composition form the Tag uses.
                Assert.Equal("https://logeion.uchicago.edu/'λόγος'", ((string)App.Item(lemma.DropDownItems, "Logeion").Tag).Normalize());

                // This item holds both a section search and an article search, and they open tabs
                // titled differently for 33A and 33A-33.98.
                ToolStripMenuItem louwNida = App.Item(menu, "LouwNida='33A-33.98'");
                Assert.Equal("logosres:louwnida;art=r33.98", App.Item(louwNida.DropDownItems, "Lookup Logos for").Tag);
                App.Item(louwNida.DropDownItems, "Words for Section").PerformClick();
                Assert.Equal("Louw Nida Section 33A", app.Tabs.SelectedTab.Text);
                App.Item(louwNida.DropDownItems, "Words for Article").PerformClick();
                Assert.Equal("Louw Nida Article 33A-33.98", app.Tabs.SelectedTab.Text);
                Assert.Contains("word", app.Page);

                app.ShowOriginal("John 1:3");
                Assert.Contains(">ἐγένετο<", app.Page);
                Assert.Contains("color:red\">⸃</a>", app.Page);

                App.Item(lemma.DropDownItems, "Show Lexicon (GrkLex)").PerformClick();
                Assert.Contains("search=[gntTAG]~GrkLemma='λόγος'&highlight=GrkLemma='λόγος'", app.Page);
            });
        }

        [Fact]
        public void AramaicAndSyriacWordItems()
        {
            App.Run(app =>
            {
                app.Navigate("https://lookup.example/lookup.aspx?lookup=[mtTOT]~CalLemma='mlk@N'~LexemeId='1234'###");
                Assert.Equal("https://dukhrana.com/lexicon/lexeme.php?adr=1:1234", App.Item(app.WordMenu().Items, "Dukhrana LexemeId 1234").Tag);
                ToolStripMenuItem cal = App.Item(app.WordMenu().Items, "CalLemma='mlk@N'");
                // The Aramaic search item carries the Bible code and a number in its Name. The @
                // of the lemma becomes a space in the online address, so mlk@N gives mlk N.
                Assert.Equal("mtTOT 1", App.Item(cal.DropDownItems, "Search Biblical Aramaic").Name);
                Assert.Equal("http://cal.huc.edu/oneentry.php?cits=all&lemma=mlk N", App.Item(cal.DropDownItems, "CAL Online").Tag);
            });
        }

        [Fact]
        public void WordsShownFromBetacodeComeBackToTheirBetacode()
        {
            App.Run(app =>
            {
                App.Item(app.WordMenu("John 1:1", "gntTAG", "θεός"), "Search for GrkLemma='θεός'").PerformClick();
                // Two hits for θεός, found through its menu item, set the count that the
                // precomposed search below must repeat.
                Assert.Equal("Count = 2", app.Results.SelectedTab.Controls["ResultCount"].Text);

                // a precomposed (NFC) λόγος, as typed or copied from another page
                app.Call("ExecuteSearch", "gntTAG", "GrkLemma='λ\u03ccγος'");
                Assert.Equal("Count = 2", app.Results.SelectedTab.Controls["ResultCount"].Text);

                // The Hebrew lemma, with its shin dot, goes through the same round trip back to
                // the stored form.
                App.Item(app.WordMenu("Gen 1:1", "mtTOT", "שׁמים"), "Search for HebLemma='שׁמים'").PerformClick();
                Assert.Equal("Count = 1", app.Results.SelectedTab.Controls["ResultCount"].Text);
            });
        }
    }
}
