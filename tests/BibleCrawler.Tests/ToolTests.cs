/*
 * Exercises the tools reached from a word's context menu: the morphology inspector, ParallelMT and
 * ParallelLXX searches, and cluster analysis in its scan and stats steps. It also covers the
 * Parallel layout and passage comparison for Hebrew and Greek. Menus come from app.WordMenu for a
 * reference, a text and a word, and nested items are found by their text through App.Item. The
 * private helpers Scan, Stats, Counted, Compare and Listed wrap the clicks and reads the cluster
 * and compare tests share. Tests call Scan before Stats, then read scores, lexicon counts and
 * glosses from the grid Scan returned.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BibleCrawler.Tests
{
    public class ToolTests
    {
        /// <summary>
        /// The inspector sits under the "and" submenu. For each word it lists the morph code with
        /// its expansion, the pointed form and a count.
        /// </summary>
        [Fact]
        public void MorphologyInspectorForHebrewAndGreek()
        {
            App.Run(app =>
            {
                ToolStripItemCollection menu = app.WordMenu("Gen 1:1", "mtTOT", "אלהים");
                App.Item(App.Item(menu, "Search for HebLemma='אלהים' and").DropDownItems, "Morphology Inspector").PerformClick();
                Assert.Contains("<td> ncmpa </td><td> noun common masc plural absolute  </td>", app.Page);
                Assert.Contains("<td CLASS=\"hebrewfont\">\u05D0\u05B1\u05DC\u05B9\u05D4\u05B4\u05D9\u05DD </td>", app.Page);
                Assert.Contains("<td> 3 </td>", app.Page);

                menu = app.WordMenu("John 1:1", "gntTAG", "λόγος");
                App.Item(App.Item(menu, "Search for GrkLemma='λόγος' and").DropDownItems, "Morphology Inspector").PerformClick();
                Assert.Contains("<td> N-NSM </td><td> Noun Nominative Singular Masculine </td>", app.Page);
                Assert.Contains("<td> 2 </td>", app.Page);
            });
        }

        /// <summary>
        /// ParallelMT shows how a Hebrew lemma is rendered in the LXX, with counts, glosses and
        /// passage links; ParallelLXX goes the other way from a Greek word.
        /// </summary>
        [Fact]
        public void ParallelMTAndParallelLXXSearches()
        {
            App.Run(app =>
            {
                ToolStripItemCollection menu = app.WordMenu("Gen 1:1", "mtTOT", "אלהים");
                App.Item(App.Item(menu, "Search for HebLemma='אלהים'").DropDownItems, "Search ParallelMT").PerformClick();
                string page = app.Page;
                Assert.Contains("is translated in the LXX", page);
                Assert.Contains(">θεός</span></a> </p></td><td> 2 </td><td> God </td>", page);
                Assert.Contains("passage=Gen 1:3&versification=Bible.ORG", page);
                Assert.Contains("ὁ θεὸς", page);

                menu = app.WordMenu("Gen 1:1", "LXX", "θεός");
                App.Item(App.Item(menu, "Search for GrkLemma='θεός'").DropDownItems, "Search ParallelLXX").PerformClick();
                page = app.Page;
                Assert.Contains("translates the MT", page);
                Assert.Contains("אלהים", page);
                Assert.Contains("<td> 2 </td>", page);
                Assert.Contains("God", page);
            });
        }

        /// <summary>
        /// Puts the number of surrounding verses into versescan, runs Step 1 and returns the
        /// countview control. Controls indexing yields null when the tab has no countview, which
        /// one test expects.
        /// </summary>
        private static DataGridView Scan(App app, string versesAround)
        {
            TabPage tab = app.Tabs.SelectedTab;
            Assert.Equal("Cluster Analysis", tab.Text);
            tab.Controls["versescan"].Text = versesAround;
            app.Button(tab, "Step 1: Start Scan").PerformClick();
            return (DataGridView)tab.Controls["countview"];
        }

        private static void Stats(App app)
        {
            app.Button(app.Tabs.SelectedTab, "Step 2: Calc Stats").PerformClick();
        }

        /// <summary>
        /// Both sides are normalized so a lemma stored in another Unicode form still matches the
        /// literal. Single throws if the lemma is found in zero rows or in more than one.
        /// </summary>
        private static DataRow Counted(DataGridView countview, string lemma)
        {
            return ((DataTable)countview.DataSource).Rows.Cast<DataRow>().Single(r => ((string)r["Lemma"]).Normalize() == lemma);
        }

        [Fact]
        public void ClusterAnalysisScanAndStatsForMTGNTAndLXX()
        {
            App.Run(app =>
            {
                ToolStripItemCollection menu = app.WordMenu("Gen 1:1", "mtTOT", "אלהים");
                App.Item(App.Item(menu, "Search for HebLemma='אלהים'").DropDownItems, "Cluster Analysis").PerformClick();
                DataTable verses = ((DataSet)((DataGridView)app.Tabs.SelectedTab.Controls["ResultsView"]).DataSource).Tables[0];
                Assert.Equal(new[] { "Gen 1:1", "Gen 1:2", "Gen 1:3" }, verses.Rows.Cast<DataRow>().Select(r => (string)r["VerseID"]));
                // With 0 surrounding verses only the three hit verses are counted, so the searched
                // lemma counts 3, once per verse.
                DataGridView counts = Scan(app, "0");
                Assert.Equal(3, Counted(counts, "אלהים")["Count"]);
                Assert.Equal(2, Counted(counts, "ארץ")["Count"]);
                Stats(app);
                // OfType drops cells without a decimal score, and the remaining scores must
                // already be in descending order.
                decimal[] scores = counts.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Score"].Value).OfType<decimal>().ToArray();
                Assert.Equal(scores.OrderByDescending(x => x), scores);
                DataRow god = Counted(counts, "אלהים");
                Assert.Equal(3, god["LexCount"]);
                Assert.Equal("God", god["Gloss"]);
                Assert.NotEqual(System.DBNull.Value, god["Score"]);

                menu = app.WordMenu("John 1:1", "gntTAG", "λόγος");
                App.Item(App.Item(menu, "Search for GrkLemma='λόγος'").DropDownItems, "Cluster Analysis (GNT)").PerformClick();
                // The GNT scan takes one verse on each side of every hit.
                counts = Scan(app, "1");
                Assert.Equal(2, Counted(counts, "λόγος")["Count"]);
                Assert.Equal(3, Counted(counts, "εἰμί")["Count"]);
                Stats(app);
                Assert.Equal("word", Counted(counts, "λόγος")["Gloss"]);

                menu = app.WordMenu("Gen 1:1", "LXX", "θεός");
                App.Item(App.Item(menu, "Search for GrkLemma='θεός'").DropDownItems, "Cluster Analysis (LXX)").PerformClick();
                counts = Scan(app, "0");
                Assert.Equal(2, Counted(counts, "θεός")["Count"]);
                Stats(app);
                Assert.Equal(2, Counted(counts, "θεός")["LexCount"]);
            });
        }

        /// <summary>
        /// Covers three cases where a step lacks its data. A lexicon-based cluster tab keeps Step 2
        /// disabled after a scan. An empty surround value yields no countview, and Stats still
        /// runs. Switching DefaultGNT to KJV before Stats leaves the gloss null.
        /// </summary>
        [Fact]
        public void ClusterScanAndStatsWithoutTheirDataLeaveTheTabAsItIs()
        {
            App.Run(app =>
            {
                app.Call("ClusterAnalysis", "BDB", "HebLemma", "BdbID='r.ab.aa'");
                TabPage lexicon = app.Tabs.TabPages.Cast<TabPage>().Last(t => t.Text == "Cluster Analysis");
                app.Tabs.SelectTab(lexicon);
                app.Button(lexicon, "Step 1: Start Scan").PerformClick();
                Assert.False(app.Button(lexicon, "Step 2: Calc Stats").Enabled);

                ToolStripItemCollection menu = app.WordMenu("Gen 1:1", "mtTOT", "אלהים");
                App.Item(App.Item(menu, "Search for HebLemma='אלהים'").DropDownItems, "Cluster Analysis").PerformClick();
                Assert.Null(Scan(app, ""));
                Stats(app);

                menu = app.WordMenu("John 1:1", "gntTAG", "λόγος");
                App.Item(App.Item(menu, "Search for GrkLemma='λόγος'").DropDownItems, "Cluster Analysis (GNT)").PerformClick();
                DataGridView counts = Scan(app, "1");
                // app.Set changes the private DefaultGNT after the scan, so Stats looks up glosses
                // in KJV and finds none for the Greek lemma.
                app.Set("DefaultGNT", "KJV");
                Stats(app);
                Assert.Equal(System.DBNull.Value, Counted(counts, "λόγος")["Gloss"]);
            });
        }

        /// <summary>
        /// Only row 2, Gen 1:3, is selected, so only that verse is counted: two lemmas once each,
        /// and a lemma from Gen 1:1 not at all.
        /// </summary>
        [Fact]
        public void ClusterScanOfSelectedRowsUsesTheirOwnVersecodes()
        {
            App.Run(app =>
            {
                ToolStripItemCollection menu = app.WordMenu("Gen 1:1", "mtTOT", "אלהים");
                App.Item(App.Item(menu, "Search for HebLemma='אלהים'").DropDownItems, "Cluster Analysis").PerformClick();
                DataGridView grid = (DataGridView)app.Tabs.SelectedTab.Controls["ResultsView"];
                grid.ClearSelection();
                grid.Rows[2].Selected = true;
                DataGridView counts = Scan(app, "0");
                Assert.Equal(1, Counted(counts, "אמר")["Count"]);
                Assert.Equal(1, Counted(counts, "אלהים")["Count"]);
                Assert.DoesNotContain(((DataTable)counts.DataSource).Rows.Cast<DataRow>(), r => ((string)r["Lemma"]).Normalize() == "ברא");
            });
        }

        [Fact]
        public void ParallelLayoutShowsTheParallelTable()
        {
            App.Run(app =>
            {
                // The Parallel layout renders three forms of Gen 1:1 side by side in one table.
                app.Get<ToolStripDropDownItem>("LayouttoolStripDropDown").DropDownItems["Parallel"].PerformClick();
                app.Type("BibleRefTextBox", "Gen 1:1");
                Assert.Contains("<td> <p> E)N A)RXH=| </p></td>", app.Page);
                Assert.Contains("ἐν ἀρχῇ", app.Page);
                Assert.Contains("God created the heaven", app.Page);
            });
        }

        /// <summary>
        /// Opens a compare tab from the named menu item, fills both passage boxes, presses Compare
        /// Passages and returns that tab for later reads.
        /// </summary>
        private static TabPage Compare(App app, string menuItem, string passage1, string passage2)
        {
            app.Click(menuItem);
            TabPage tab = app.Tabs.SelectedTab;
            tab.Controls["txtPassage1"].Text = passage1;
            tab.Controls["txtPassage2"].Text = passage2;
            app.Button(tab, "Compare Passages").PerformClick();
            return tab;
        }

        /// <summary>
        /// Each row becomes its first and second cell joined by a bar and normalized, so the test's
        /// literals match however accents are stored.
        /// </summary>
        private static string[] Listed(TabPage tab)
        {
            return ((DataGridView)tab.Controls["Compare"]).Rows.Cast<DataGridViewRow>().Select(r => (r.Cells[0].Value + "|" + r.Cells[1].Value).Normalize()).ToArray();
        }

        [Fact]
        public void ComparePassagesHebrew()
        {
            App.Run(app =>
            {
                // Lemmas found in both passages are listed. They are sorted here because the test
                // does not check row order.
                TabPage tab = Compare(app, "comparePassagesHebMenuItem", "Gen 1:1", "Gen 1:2-3");
                Assert.Equal(new[] { "אלהים|אל", "ארץ|ארץ" }, Listed(tab).OrderBy(s => s));
                // Show Passages puts the second passage in the results tab and the first in the
                // main tab, and adds a pattern to the search table. The check accepts that pattern
                // in either decomposed or composed form.
                app.Button(tab, "Show Passages").PerformClick();
                Assert.Equal("Gen 1:2-3", app.Results.SelectedTab.Text);
                Assert.Equal("Gen 1:1", app.Tabs.SelectedTab.Text);
                Assert.Contains(app.Get<DataTable>("table").Rows.Cast<DataRow>(), r => (string)r[1] == "HebLemma='אלהים'".Normalize(System.Text.NormalizationForm.FormD) || ((string)r[1]).Normalize() == "HebLemma='אלהים'");

                // An unknown book in either box gives an empty list rather than an error.
                tab = Compare(app, "comparePassagesHebMenuItem", "Nobook 1:1", "Gen 1:1");
                Assert.Empty(Listed(tab));
            });
        }

        [Fact]
        public void ComparePassagesGreekForTheNTAndTheLXX()
        {
            App.Run(app =>
            {
                TabPage tab = Compare(app, "ComparePassagesGrkMenuItem", "John 1:1", "John 1:2");
                Assert.Contains("θεός|θεο", Listed(tab));
                Assert.Contains("ἀρχή|ἀρχ", Listed(tab));
                Assert.DoesNotContain(Listed(tab), s => s.StartsWith("λόγος"));
                app.Button(tab, "Show Passages").PerformClick();
                // For Greek, Show Passages switches to the layout tagged LXX GNT and colours
                // shared words red.
                Assert.Equal("LXX GNT", app.Get<ToolStripDropDownItem>("LayouttoolStripDropDown").Tag);
                Assert.Contains("style='color:red'>θεόν<", app.Page);

                // Genesis references are compared in the LXX, giving three shared lemmas with
                // their stems.
                tab = Compare(app, "ComparePassagesGrkMenuItem", "Gen 1:1", "Gen 1:3");
                Assert.Equal(new[] { "καί|και", "θεός|θεο", "ὁ|ὁ" }.OrderBy(s => s), Listed(tab).OrderBy(s => s));

                tab = Compare(app, "ComparePassagesGrkMenuItem", "John 1:1", "Nobook 1:1");
                Assert.Empty(Listed(tab));
            });
        }
    }
}
