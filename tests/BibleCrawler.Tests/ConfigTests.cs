/*
 * Each test starts the program through App.Run on a fresh copy of data/ and changes configuration
 * as a user would. It then checks both the rewritten BibleCrawler.ini and the effect on the next
 * page or on the reloaded DbCodes table. The two code-file editors are driven through Edit. That
 * needs the editor form to stay open without blocking, so its controls can be reached through
 * Application.OpenForms.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BibleCrawler.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void DataSourceSwitchesBetweenMariaDBAndSQLite()
        {
            App.Run(app =>
            {
                // Rows.Find needs DbCodes to have a primary key on its code column. The connectvia
                // and connectstring checks show that the switch reloads the codes rather than only
                // rewriting the ini line.
                app.Click("mySQLToolStripMenuItem");
                Assert.Contains("DbEngine=MySQL", app.Ini);
                Assert.Equal("MySQL", app.Get<DataTable>("DbCodes").Rows.Find("KJV")["connectvia"]);
                Assert.StartsWith("Server=localhost;", (string)app.Get<DataTable>("DbCodes").Rows.Find("KJV")["connectstring"]);
                app.Type("BibleRefTextBox", "Gen 1:1-3");
                Assert.Contains("God created the heavens and the earth.", app.Page);
                Assert.Contains("Let there be light", app.Page);
                app.Type("PhraseSearchTextBox", "light");
                Assert.Equal("Count = 5", app.Results.SelectedTab.Controls["ResultCount"].Text);
                // With a null field, LexiconBox types the whole where clause into the lexicon's
                // own box, so the page must carry it unchanged inside a search link for gntTAG.
                app.LexiconBox("GrkLex", null, "GrkLemma='λόγος'");
                Assert.Contains("search=[gntTAG]~GrkLemma='λόγος'", app.Page);

                // Switching back in the same session checks that the reload works in both
                // directions and that a search still runs afterwards.
                app.Click("SQLiteToolStripMenuItem");
                Assert.Contains("DbEngine=SQLite", app.Ini);
                Assert.Equal("SQLite", app.Get<DataTable>("DbCodes").Rows.Find("KJV")["connectvia"]);
                app.Type("PhraseSearchTextBox", "darkness");
                Assert.Equal("Count = 4", app.Results.SelectedTab.Controls["ResultCount"].Text);
            });
        }

        [Fact]
        public void MTVariantsDisplayOnMariaDB()
        {
            App.Run(app =>
            {
                app.Click("mySQLToolStripMenuItem");
                app.Click("preferencesToolStripMenuItem");
                TabPage prefs = app.Tabs.SelectedTab;
                ((CheckBox)prefs.Controls["MTVariantDisplay"]).Checked = true;
                app.Button(prefs, "Save and Close Window").PerformClick();
                // Zero means no message box opened while the variants were shown; a box would have
                // been closed and counted by Dismissing instead of hanging the test.
                Assert.Equal(0, app.Dismissing(() => app.ShowOriginal("Gen 1:3")));
                Assert.Matches("style='color:Silver'[^<]*>וַיְהִי־<", app.Page);
            });
        }

        [Fact]
        public void PreferencesSaveRewritesTheIniAndTakeEffect()
        {
            App.Run(app =>
            {
                app.Click("preferencesToolStripMenuItem");
                TabPage prefs = app.Tabs.SelectedTab;
                Assert.Equal("User Preferences", prefs.Text);
                Assert.Equal("gntTAG", ((ComboBox)prefs.Controls["GNTListBox"]).SelectedItem);
                CheckBox accents = (CheckBox)prefs.Controls["HebrewAccents"];
                Assert.True(accents.Checked);
                accents.Checked = false;
                ((RadioButton)prefs.Controls["KQgroupBox"].Controls["rbKetiv"]).Checked = true;
                app.Button(prefs, "Save and Close Window").PerformClick();
                Assert.Null(prefs.Parent);
                string ini = app.Ini;
                // An empty value means unchecked. The two replaces fold CRLF and LF endings alike
                // into a single CR: a CRLF ending first becomes two CRs and then one.
                Assert.Contains("HebrewAccents=\r", ini.Replace("\n", "\r").Replace("\r\r", "\r"));
                Assert.Contains("KetivQere=K", ini);
                Assert.Contains("DefaultGNT=gntTAG", ini);
                // Exactly 17 key lines are expected, so adding or dropping a preference in the
                // save changes this number.
                Assert.Equal(17, ini.Split('\n').Count(l => l.Contains("=")));
                Assert.NotNull(app.Get<DataTable>("DbCodes").Rows.Find("gntTAG"));

                app.ShowOriginal("Gen 1:1");
                Assert.DoesNotContain("\u0596", app.Page);
            });
        }

        /// <summary>
        /// Single throws unless the editor has exactly one list box, one text box and one button
        /// labelled Save. The change is applied to whatever text the box holds after the file is
        /// selected.
        /// </summary>
        private static void Edit(Form editor, string file, System.Func<string, string> change)
        {
            ListBox files = editor.Controls.OfType<ListBox>().Single();
            TextBox text = editor.Controls.OfType<TextBox>().Single();
            files.SelectedItem = file;
            text.Text = change(text.Text);
            editor.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
        }

        [Fact]
        public void LayoutEditorChangesTheNextPage()
        {
            App.Run(app =>
            {
                app.Click("layoutsToolStripMenuItem");
                // Click has already returned here, so the editor must have been shown modelessly;
                // a modal dialog would have blocked this thread inside PerformClick.
                Form editor = Application.OpenForms.OfType<LayoutEditor>().Single();
                Assert.Contains("Default.bcl", editor.Controls.OfType<ListBox>().Single().Items.Cast<string>());
                Edit(editor, "Default.bcl", t => t.Replace("<td>@@BIBLE##</td>", "<td class='edited'>@@BIBLE##</td>"));
                editor.Close();
                Assert.Contains("class='edited'", File.ReadAllText(Path.Combine(app.Dir, "Layouts", "Default.bcl")));
                app.Type("BibleRefTextBox", "Gen 1:1");
                Assert.Contains("<td class='edited'> In the beginning God created the heaven", app.Page);
            });
        }

        [Fact]
        public void DatabaseCodeEditorChangesTheLoadedCode()
        {
            App.Run(app =>
            {
                app.Click("databasesToolStripMenuItem");
                Form editor = Application.OpenForms.OfType<DatabaseCodeEditor>().Single();
                // The edited file is the KJV code in the folder named by the DbEngine line of the
                // copied ini.
                Edit(editor, "KJV.bcd", t => t.Replace("Information~King James Version (1769), public domain", "Information~Authorized Version"));
                editor.Close();
                Assert.Equal("Authorized Version", app.Get<DataTable>("DbCodes").Rows.Find("KJV")["information"]);
            });
        }
    }
}
