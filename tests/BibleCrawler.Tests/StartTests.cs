/*
 * Checks what the main form sets up on start: the data path, the first Help tab, the layout,
 * database-code and abbreviation tables with the menus built from them, and the two toolbar text
 * boxes. It also checks that the Help and About menu items open their pages in tabs. Private
 * members are read by name through app.Get.
 */
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BibleCrawler.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartLoadsIniLayoutsCodesAndAbbreviations()
        {
            App.Run(app =>
            {
                Assert.Equal(app.Dir, app.Form.MyDataPath);
                Assert.Equal("Help", app.Tabs.TabPages[0].Text);
                DataTable layouts = app.Get<DataTable>("DbLayout");
                Assert.NotNull(layouts.Rows.Find("Default"));
                ToolStripDropDownItem layoutMenu = app.Get<ToolStripDropDownItem>("LayouttoolStripDropDown");
                Assert.Contains("Default", layoutMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                // Default must be listed and Standard must not, so menu entries follow the loaded
                // layouts.
                Assert.DoesNotContain("Standard", layoutMenu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("Bible", (string)app.Get<DataTable>("DbCodes").Rows.Find("KJV")["DatabaseType"]);
                ToolStripDropDownItem bible2 = app.Get<ToolStripDropDownItem>("Bible2ToolStripDropDown");
                Assert.Equal("ASV", bible2.Text);
                // The second-Bible menu holds a --- entry plus ASV and KJV, while its own text
                // shows the current choice. The items are sorted here because the test does not
                // check their menu order.
                Assert.Equal(new[] { "---", "ASV", "KJV" }, bible2.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).OrderBy(t => t));
                Assert.Equal("Genesis", app.Get<DataTable>("AbbrevTable").Rows.Find("gen")["Bookname"]);
                Assert.True(app.Get<ToolStripTextBox>("BibleRefTextBox").Width > 0);
                Assert.True(app.Get<ToolStripTextBox>("PhraseSearchTextBox").Width > 0);
            });
        }

        /// <summary>
        /// A Help tab is already open on start, so clicking Help adds a second one, selects it and
        /// hosts the page in a WebBrowser.
        /// </summary>
        [Fact]
        public void HelpOpensTheHelpPageInATab()
        {
            App.Run(app =>
            {
                app.Click("helpToolStripMenuItem1");
                Assert.Equal(2, app.Tabs.TabPages.Cast<TabPage>().Count(t => t.Text == "Help"));
                Assert.Equal("Help", app.Tabs.SelectedTab.Text);
                Assert.IsType<WebBrowser>(app.Tabs.SelectedTab.Controls["webBrowser1"]);
            });
        }

        /// <summary>
        /// About opens in the selected tab while tabPage1 keeps its Search Table title, and the
        /// page lists each code as a table row.
        /// </summary>
        [Fact]
        public void AboutListsTheDatabaseCodesInItsOwnTab()
        {
            App.Run(app =>
            {
                app.Click("aboutBibleCrawlerToolStripMenuItem");
                Assert.Equal("About", app.Tabs.SelectedTab.Text);
                Assert.Equal("Search Table", app.Get<TabPage>("tabPage1").Text);
                Assert.Contains("<tr><td>KJV</td><td>King James Version", app.Page);
            });
        }
    }
}
