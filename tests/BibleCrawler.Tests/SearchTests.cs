/*
 * Drives the application through App.Run to check phrase searches, MT searches under ketiv/qere
 * and variant preferences, the verse bucket, dropping onto the bucket and the colouring of
 * search-table patterns. Each test types into or clicks named controls, then reads back the
 * selected results tab, the main tab strip, the rendered page or private members fetched by name
 * through app.Get and app.Call. Order matters in several steps: a results tab must exist before
 * its Show, +Bucket or Requery buttons are pressed, and bucket counts build up across presses
 * until the bucket is emptied. Expected counts and verse IDs are those of the data the tests run
 * against.
 */
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace BibleCrawler.Tests
{
    public class SearchTests
    {
        /// <summary>
        /// Checks one phrase search from start to finish: a results tab titled with its LIKE clause
        /// that lists five verses, Show for all rows and for a selection, and Requery after the SQL
        /// text is edited by hand.
        /// </summary>
        [Fact]
        public void PhraseSearchShowAndRequery()
        {
            App.Run(app =>
            {
                app.Type("PhraseSearchTextBox", "light");
                TabPage tab = app.Results.SelectedTab;
                Assert.Equal("Versetext LIKE '%light%'", tab.Text);
                Assert.Equal("Count = 5", tab.Controls["ResultCount"].Text);
                Assert.Contains("FROM kjv LEFT JOIN versification v", tab.Controls["QueryText"].Text);
                DataGridView grid = (DataGridView)tab.Controls["ResultsView"];
                DataTable found = ((DataSet)grid.DataSource).Tables[0];
                // Rows are compared in this exact order, so index 3 below is the John 1:4 row.
                Assert.Equal(new[] { "Gen 1:3", "Gen 1:4", "Gen 1:5", "John 1:4", "John 1:5" }, found.Rows.Cast<DataRow>().Select(r => (string)r["VerseID"]));
                // VersecodeORG is not a column of the text table itself; it reaches the result
                // through the versification join checked above.
                Assert.Equal("143001004", found.Rows[3]["VersecodeORG"]);

                // With no rows selected, Show sends the whole result set of 5 rows to a tab named
                // SearchSet.
                app.Button(tab, "Show").PerformClick();
                Assert.Equal("SearchSet", app.Tabs.SelectedTab.Text);
                Assert.Equal(5, app.Rows());

                // Selecting only row 3 narrows Show to that single verse, whose text must then
                // appear on the page.
                grid.ClearSelection();
                grid.Rows[3].Selected = true;
                app.Button(tab, "Show").PerformClick();
                Assert.Equal(1, app.Rows());
                Assert.Contains("the life was the light of men", app.Page);

                // Requery runs whatever SQL sits in QueryText, so replacing the pattern in place
                // reruns the search for a new phrase in the same tab.
                tab.Controls["QueryText"].Text = tab.Controls["QueryText"].Text.Replace("%light%", "%darkness%");
                app.Button(tab, "Requery").PerformClick();
                Assert.Equal("Count = 4", tab.Controls["ResultCount"].Text);
                // After a requery the tab title ends with a trailing space, unlike the title set
                // by the first search.
                Assert.Equal("Versetext LIKE '%darkness%' ", tab.Text);
            });
        }

        /// <summary>
        /// Runs one MT lemma lookup under each ketiv/qere choice and with the variant switch off
        /// and on. For the first lemma, both forms give 2 hits, ketiv or qere alone give 1 each,
        /// and none gives 0. For the second lemma, turning variants on raises the count from 3 to
        /// 4.
        /// </summary>
        [Fact]
        public void KetivQereChoiceAndMTVariantsChangeAnMTSearch()
        {
            App.Run(app =>
            {
                // Saves the preferences before navigating, so the lookup triggered by the address
                // runs under the new settings. It returns the count label of the resulting tab.
                string Count(string ketivQere, bool variants, string lemma)
                {
                    app.Click("preferencesToolStripMenuItem");
                    TabPage prefs = app.Tabs.SelectedTab;
                    ((RadioButton)prefs.Controls["KQgroupBox"].Controls[ketivQere]).Checked = true;
                    ((CheckBox)prefs.Controls["MTVariantSearch"]).Checked = variants;
                    app.Button(prefs, "Save and Close Window").PerformClick();
                    app.Navigate("https://scripture-lookup.example/lookup.aspx?search=[mtTOT]~HebLemma='" + lemma + "'");
                    return app.Results.SelectedTab.Controls["ResultCount"].Text;
                }
                Assert.Equal("Count = 2", Count("rbBoth", false, "על"));
                Assert.Equal("Count = 1", Count("rbKetiv", false, "על"));
                Assert.Equal("Count = 1", Count("rbQere", false, "על"));
                Assert.Equal("Count = 0", Count("rbNone", false, "על"));
                Assert.Equal("Count = 3", Count("rbBoth", false, "היה"));
                Assert.Equal("Count = 4", Count("rbBoth", true, "היה"));
            });
        }

        /// <summary>
        /// Checks that an apostrophe inside the phrase still gives one hit, and that a search with
        /// zero hits still lets Show open the SearchSet tab.
        /// </summary>
        [Fact]
        public void ApostropheAndNoMatch()
        {
            App.Run(app =>
            {
                app.Type("PhraseSearchTextBox", "shoe's latchet");
                Assert.Equal("Count = 1", app.Results.SelectedTab.Controls["ResultCount"].Text);
                app.Type("PhraseSearchTextBox", "no such words");
                Assert.Equal("Count = 0", app.Results.SelectedTab.Controls["ResultCount"].Text);
                app.Button(app.Results.SelectedTab, "Show").PerformClick();
                Assert.Equal("SearchSet", app.Tabs.SelectedTab.Text);
            });
        }

        /// <summary>
        /// Nothing about the result is asserted; the test passes if clicking PhraseSearch after a
        /// reference lookup, wrapped in app.Dismissing, completes without throwing.
        /// </summary>
        [Fact]
        public void PhraseSearchFromThePageMenuOfTheClassicBrowser()
        {
            App.Run(app =>
            {
                app.Type("BibleRefTextBox", "Gen 1:1");
                app.Dismissing(() => app.Click("PhraseSearch"));
            });
        }

        /// <summary>
        /// Walks the bucket through a repeated add, an add from a second search, all-instances
        /// mode, show, removal and emptying, reading the private Btable and lblCount directly.
        /// </summary>
        [Fact]
        public void BucketAddsRemovesShowsAndEmpties()
        {
            App.Run(app =>
            {
                DataTable bucket = app.Get<DataTable>("Btable");
                Label count = app.Get<Label>("lblCount");
                app.Type("PhraseSearchTextBox", "light");
                TabPage light = app.Results.SelectedTab;
                // Adding the same five verses twice leaves the total at 5 and Gen 1:4 at Count 1,
                // so by default a repeated add of one result set is not counted again.
                app.Button(light, "+Bucket").PerformClick();
                app.Button(light, "+Bucket").PerformClick();
                Assert.Equal("Count = 5", count.Text);
                Assert.Equal(1, (short)bucket.Rows.Find("Gen 1:4")["Count"]);

                app.Type("PhraseSearchTextBox", "darkness");
                TabPage darkness = app.Results.SelectedTab;
                // The darkness results share four verses with light, so only one new verse lifts
                // the total to 6. Gen 1:4 now counts 2, and its Found text joins both tab titles
                // with a space.
                app.Button(darkness, "+Bucket").PerformClick();
                Assert.Equal("Count = 6", count.Text);
                Assert.Equal(2, (short)bucket.Rows.Find("Gen 1:4")["Count"]);
                Assert.Equal("Versetext LIKE '%light%' Versetext LIKE '%darkness%'", bucket.Rows.Find("Gen 1:4")["Found"]);

                // With rbAllInstances checked, re-adding the same darkness results does raise
                // Count, from 2 to 3.
                app.Get<RadioButton>("rbAllInstances").Checked = true;
                app.Button(darkness, "+Bucket").PerformClick();
                Assert.Equal(3, (short)bucket.Rows.Find("Gen 1:4")["Count"]);

                app.Call("BucketShow_Click", null, null);
                Assert.Equal(6, app.Rows());

                // Removing the darkness results deletes every verse they matched, including Gen
                // 1:4 with Count 3. Only the two light verses they did not share remain.
                app.Button(darkness, "-Bucket").PerformClick();
                Assert.Equal("Count = 2", count.Text);
                Assert.Equal(new[] { "Gen 1:3", "John 1:4" }, bucket.Rows.Cast<DataRow>().Select(r => (string)r["VerseID"]));

                app.Call("BucketEmpty_Click", null, null);
                Assert.Equal("Count = 0", count.Text);
                Assert.Equal(0, bucket.Rows.Count);
            });
        }

        /// <summary>
        /// Checks that chapter mode merges neighbouring hits into ranges and keeps other numberings
        /// for each range, and that switching to chapter mode is refused while the bucket holds
        /// verse-mode rows.
        /// </summary>
        [Fact]
        public void ChapterModeGroupsVersesAndIsRefusedWithAFullBucket()
        {
            App.Run(app =>
            {
                DataTable bucket = app.Get<DataTable>("Btable");
                app.Get<RadioButton>("rbChapter").Checked = true;
                app.Type("PhraseSearchTextBox", "light");
                app.Button(app.Results.SelectedTab, "+Bucket").PerformClick();
                // Gen 1:3, 1:4 and 1:5 collapse to Gen 1:3-5, and John 1:4 and 1:5 collapse to
                // John 1:4-5.
                Assert.Equal(new[] { "Gen 1:3-5", "John 1:4-5" }, bucket.Rows.Cast<DataRow>().Select(r => (string)r["VerseID"]));
                app.Call("BucketShow_Click", null, null);
                Assert.Contains("God divided the light from the darkness", app.Page);

                app.Call("BucketEmpty_Click", null, null);
                app.Type("PhraseSearchTextBox", "pour out my");
                app.Button(app.Results.SelectedTab, "+Bucket").PerformClick();
                // A chapter range carries its own reference in the VerseIDORG and VerseIDLXX
                // columns, which here differs from VerseID.
                Assert.Equal("Joel 2:28-29", bucket.Rows[0]["VerseID"]);
                Assert.Equal("Joel 3:1-2", bucket.Rows[0]["VerseIDORG"]);
                Assert.Equal("Joel 3:1-2", bucket.Rows[0]["VerseIDLXX"]);

                app.Call("BucketEmpty_Click", null, null);
                app.Get<RadioButton>("rbVerse").Checked = true;
                app.Type("PhraseSearchTextBox", "light");
                app.Button(app.Results.SelectedTab, "+Bucket").PerformClick();
                // With verse rows in the bucket, checking rbChapter must produce at least one
                // dismissed prompt and leave rbVerse checked.
                Assert.True(app.Dismissing(() => app.Get<RadioButton>("rbChapter").Checked = true) > 0);
                Assert.True(app.Get<RadioButton>("rbVerse").Checked);
            });
        }

        /// <summary>
        /// Control.OnDragEnter and OnDragDrop are protected, so reflection raises them on the
        /// bucket grid. The same DragEventArgs goes to both calls, which lets the test read the
        /// Effect set on enter.
        /// </summary>
        [Fact]
        public void DroppingAResultsGridOnTheBucketCopiesIt()
        {
            App.Run(app =>
            {
                app.Type("PhraseSearchTextBox", "light");
                DataGridView results = (DataGridView)app.Results.SelectedTab.Controls["ResultsView"];
                DataGridView bucket = app.Get<DataGridView>("dataGridBucketView");
                DragEventArgs drag = new DragEventArgs(new DataObject(results), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                typeof(Control).GetMethod("OnDragEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bucket, new object[] { drag });
                Assert.Equal(DragDropEffects.Copy, drag.Effect);
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(bucket, new object[] { drag });
                Assert.Equal("Count = 5", app.Get<Label>("lblCount").Text);
            });
        }

        /// <summary>
        /// ExecuteSearch records each pattern in the search table in call order, with a colour,
        /// blue then red. Showing the original text colours matching words until SearchClear
        /// empties the table.
        /// </summary>
        [Fact]
        public void SearchTablePatternsHighlightShownWordsUntilCleared()
        {
            App.Run(app =>
            {
                app.Call("ExecuteSearch", "gntTAG", "GrkFamily='θεο'");
                app.Call("ExecuteSearch", "gntTAG", "GrkLemma='λόγος'");
                DataTable searches = app.Get<DataTable>("table");
                Assert.Equal(new[] { "[gntTAG] GrkFamily='θεο' blue", "[gntTAG] GrkLemma='λόγος' red" },
                    searches.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1] + " " + r[2]));
                app.ShowOriginal("John 1:1");
                // The lemma pattern colours both occurrences in John 1:1, and the family pattern
                // colours an inflected form whose text differs from the pattern's value.
                Assert.Equal(2, Regex.Matches(app.Page, "style='color:red'>λόγος<").Count);
                Assert.Equal(1, Regex.Matches(app.Page, "style='color:blue'>θεόν<").Count);

                app.Call("SearchClear_Click", null, null);
                Assert.Equal(0, searches.Rows.Count);
                app.Type("BibleRefTextBox", "John 1:1");
                // Only the part from the first <table> onward is checked, so styles elsewhere on
                // the page do not affect the result.
                Assert.DoesNotContain("color:", app.Page.Substring(app.Page.IndexOf("<table>")));
            });
        }
    }
}
