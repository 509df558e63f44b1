/*
 * Handles the main form's toolbar and menu events and the result tabs they open: lexicon lookups
 * from a remote page, phrase and word searches, passage loading, and showing, refreshing, moving
 * and deleting result tabs. Searches end in ExecuteSearch or ExecuteLexiconSearch. Displaying
 * results goes through BuildHTMLfromVerselist and then WebBrowserDisplayHTML or
 * WebViewDisplayHTML, chosen by whether UseWebview is "Y". A result tab keeps its data in a hidden
 * DataGridView named ResultsView and its browser under the name webBrowser1 or webView1, and later
 * handlers look them up by those names, so creation and lookup must agree. Toolbar pickers store
 * the chosen Bible, layout, versification and database engine in dropdown Text or Tag, and the
 * Bible and engine pickers also save the choice with SaveBibleCrawlerIniFile.
 */
using HtmlAgilityPack;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace BibleCrawler
{
    public partial class BCForm : Form
    {
        /// <summary>
        /// Fetches a lexicon entry page whose URL is in the clicked menu item's Tag, keeps only its
        /// title and entry text, rewrites its passage links, and shows the result in a new tab that
        /// has a Delete button.
        /// </summary>
        private async void searchToolStripStrongsBLB_Click(System.Object sender, System.EventArgs e)
        {
            string url = (string)((ToolStripMenuItem)sender).Tag;

            // Use a WebBrowser to fetch the URL and get the DOM content
            WebBrowser webBrowser = new WebBrowser();
            // Stops script error dialogs from the fetched page from appearing while it loads
            // off-screen.
            webBrowser.ScriptErrorsSuppressed = true;
            webBrowser.Navigate(url);

            // Wait for the document to be loaded completely
            while (webBrowser.ReadyState != WebBrowserReadyState.Complete)
            {
                // Pumps the message loop so the WebBrowser can keep loading; the handler stays
                // here until ReadyState reaches Complete, and other UI events can run meanwhile.
                Application.DoEvents();
            }

            // Acquire the HTML contents
            string originalHtml = webBrowser.DocumentText;
            webBrowser.Dispose();
            // The extracted HTML is later shown without its original address, so root-relative
            // image paths are made absolute here or the images would not resolve.
            originalHtml = originalHtml.Replace("<img src=\"/assets/images", "<img src=\"https://www.blueletterbible.org/assets/images");

            // Load the HTML contents into HtmlAgilityPack
            HtmlAgilityPack.HtmlDocument doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(originalHtml);

            // Select all anchor tags with href attribute
            HtmlNodeCollection anchorTags = doc.DocumentNode.SelectNodes("//a[@href]");

            // Modifying the Hrefs (crawler links)
            if (anchorTags != null)
            foreach (HtmlNode anchorTag in anchorTags)
            {
                // Each node came from an //a[@href] selection, so the href attribute is present.
                HtmlAttribute hrefAttribute = anchorTag.Attributes["href"];

                if (hrefAttribute.Value.StartsWith("/kjv"))
                {
                    // A link such as /kjv/gen/1/1 splits into "", "kjv", "gen", "1", "1"; the book
                    // is capitalized to Gen and the link becomes the passage lookup with
                    // passage=Gen 1:1, so a click goes through the app's navigation handlers.
                    string[] hrefValues = hrefAttribute.Value.Split('/');
                    string Book = hrefValues[2].Substring(0,1).ToUpper() + hrefValues[2].Substring(1);
                    string ch = hrefValues[3];
                    string vs = hrefValues[4];
                    hrefAttribute.Value = "https://biblecrawler.net/biblecrawler.aspx?passage=" + Book + " " + ch + ":" + vs;
                }
            }

            // A missing title or entry node gives an empty string instead of failing, so the tab
            // still opens with an empty entry.
            var headerNode = doc.DocumentNode.SelectSingleNode("//h6[@class='lexTitleHb']");
            var headerStr = headerNode == null ? "" : headerNode.InnerHtml;

            var resultNode = doc.DocumentNode.SelectSingleNode("//div[@id='lexyText']");
            var resultStr = resultNode == null ? "" : resultNode.InnerHtml;
            // Removes the abbreviations link from the entry text; the markup must match exactly
            // for the removal to happen.
            resultStr = resultStr.Replace("<a class=\"bdb-abbreviations-link\" href=\"/study/misc/bdb.cfm#group3\">Abbreviations</a>", "");

            // Builds a minimal page that links the lexicon site's stylesheets and wraps the title
            // and entry in the same element ids and classes, so the remote styling applies to the
            // extracted fragments.
            String newhtml = "<!DOCTYPE html><head>";
            newhtml += "<link type=\"text/css\" rel=\"stylesheet\" href=\"https://www.blueletterbible.org/assets/css/layout-bible.css?tv=1649754496\" />";
            newhtml += "<link rel=\"stylesheet\" href=\"https://www.blueletterbible.org/assets/css/lexicon.css?tv=1649754503\" type=\"text/css\" />";
            newhtml += "<script src=\"https://use.fontawesome.com/FONTAWESOME_KIT_ID.js\"></script>";
            newhtml += "<link href=\"https://fonts.googleapis.com/css?family=Montserrat:400,600,700&display=swap\" rel=\"stylesheet\">";
            // The inline style hides scripture index blocks and h3 headings and blocks clicks on
            // any abbreviations link left in the text.
            newhtml += "<style>.scriptureIndex { display: none; }h3 { display: none; }.bdb-abbreviations-link { pointer-events: none; } </style> <div class=\"bubBody\" id=\"bubBody\"> <div id=\"lexicon\"> <div id=\"lexTitle\"> <h6 class=\"lexTitleHb\">" + headerStr + "</h6> </div> <div class=\"lexiconTable\"> <div class=\"row bdb-thayer-lex\"> <div class=\"columns small-12 table-styles\" id=\"lexThayers\"> <div class=\"lexicon-label expandable expandable-closed\"> Brown-Driver-Briggs Lexicon </div><div id=\"lexyText\">";
            newhtml = newhtml + resultStr + "</body></head>";

            // The argument names the buttons CreateTabPage puts on the page; here it is only
            // Delete, with no layout box.
            TabPage tpbrown = CreateTabPage("Delete");

            // Any UseWebview value other than Y selects the classic WebBrowser control.
            if (UseWebview != "Y")
            {
                WebBrowser webBrowser1 = new WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                // The built-in browser context menu is turned off so ConMenuWeb1 shows instead,
                // and Navigating sends link clicks through webBrowser1_Navigating.
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                tpbrown.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, newhtml);
            }
            else
            {
                // The WebView2 environment uses MyDataPath as its user data folder.
                // EnsureCoreWebView2Async must finish before WebViewDisplayHTML, because
                // CoreWebView2 is not available until then.
                var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, MyDataPath);
                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(env);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = System.Windows.Forms.DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                // Link clicks in this view go through webView_Navigating.
                webView1.NavigationStarting += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(webView_Navigating);

                WebViewDisplayHTML(webView1, newhtml);
                tpbrown.Controls.Add(webView1);
            }
            // Keeps the top 25 pixels of the page clear of the docked browser.
            tpbrown.Padding = new Padding(0, 25, 0, 0);
            tpbrown.Text = "BDB (Blue Letter Bible)";
            tabControl1.Controls.Add(tpbrown);
            tabControl1.SelectTab(tpbrown);
            tabControl1.Show();
        }

        /// <summary>
        /// Removes every apostrophe from the URL in the clicked menu item's Tag, then opens that
        /// URL with Help.ShowHelp.
        /// </summary>
        private void searchToolStripWeb2Search_Click(System.Object sender, System.EventArgs e)
        {
            string url = (string)((ToolStripMenuItem)sender).Tag;
            url = url.Replace("'", "");
            Help.ShowHelp(this, url);
        }

        /// <summary>
        /// Searches from the current tab. If the page contains lookup links, it collects one lemma
        /// per link and searches that language's verse table; otherwise it searches the page's
        /// Bible for the text selected in the page.
        /// </summary>
        private async void PhraseSearch_Click_1(System.Object sender, System.EventArgs e)
        {
            string searchtext;
            string searchbible;
            string searchsql;
            
            string outerHtml;
            string innerHtml;
            string selectedText;
            // Script that returns the page's current text selection, falling back to
            // document.selection where window.getSelection is missing.
            string selectScript = "window.getSelection ? window.getSelection().toString() : document.selection.createRange().text";
            if (UseWebview != "Y")
            {
                // get html text from the classic browser control
                WebBrowser web0 = (WebBrowser)tabControl1.SelectedTab.Controls["webBrowser1"];
                // In the classic control the same document text serves as both the outer and the
                // inner HTML.
                outerHtml = web0.DocumentText;
                innerHtml = outerHtml;
                // A tab with no loaded document gives an empty selection instead of making a
                // script call.
                selectedText = web0.Document == null ? "" : Convert.ToString(web0.Document.InvokeScript("eval", new object[] { selectScript }));
            }
            else
            {
                // get html text from web2 control
                Microsoft.Web.WebView2.WinForms.WebView2 web1 = (Microsoft.Web.WebView2.WinForms.WebView2)tabControl1.SelectedTab.Controls["WebView1"];

                // Extract the html text 
                outerHtml = await web1.CoreWebView2.ExecuteScriptAsync("document.documentElement.outerHTML");
                // ExecuteScriptAsync returns its result as a JSON string, so escapes such as \"
                // and \n are turned back into characters here.
                outerHtml = System.Text.RegularExpressions.Regex.Unescape(outerHtml);

                innerHtml = await web1.CoreWebView2.ExecuteScriptAsync("document.documentElement.innerHTML");
                innerHtml = System.Text.RegularExpressions.Regex.Unescape(innerHtml);

                // After unescaping, the surrounding JSON quotes are trimmed, leaving the bare
                // selected text.
                selectedText = System.Text.RegularExpressions.Regex.Unescape(await web1.CoreWebView2.ExecuteScriptAsync(selectScript)).Trim('"');
            }

            MessageBox.Show(outerHtml);
            MessageBox.Show(innerHtml);

            searchtext = outerHtml;
            searchbible = "";
            if (searchtext == "") { return; }
            if (searchtext == null) { return; }

            if (!outerHtml.Contains("https://biblecrawler.net/biblecrawler.aspx?lookup="))
            {
                // General Search: the text selected in the page.
                searchtext = selectedText;
                string html = innerHtml;

                // The Bible to search comes from the first source attribute in the page. For
                // source="ABC" the 8-character prefix is skipped and the text up to the next quote
                // gives ABC; without such an attribute searchbible stays empty.
                int i = html.IndexOf("source=\"");
                if (i > 0)
                {
                    string s = html.Substring(i + 8);
                    s = s.Substring(0, s.IndexOf("\""));
                    searchbible = s;
                }
            }
            else
            {
                // Original Language Word Search 
                int p = 0;
                string html = outerHtml;
                searchtext = "";
                // Walks every href in the page. o marks the start of the current href and n its
                // closing quote, so each pass looks at one link's text.
                int o = html.IndexOf("href=", p);
                while (o > 0)
                {
                    int n = html.IndexOf("\"", o + 6);         // find closing href quote
                    // rref runs from href= up to, but not including, the closing quote.
                    string rref = html.Substring(o, n - o);    // get href section of html
                    o = html.IndexOf("href=", n);             // set next search starting position

                    // The code between [ and ] names the source text; links without a [ are
                    // skipped.
                    int m = rref.IndexOf("[") + 1;              // find book
                    if (m > 0)
                    {
                        // This is reassigned for every matching link, so after the loop
                        // searchbible holds the code of the last one.
                        searchbible = rref.Substring(m, rref.IndexOf("]") - m);
                        // m moves to the first value after =' in the link; each quoted value ends
                        // at the next apostrophe.
                        m = rref.IndexOf("='") + 2;
                        if (m > 0)
                        {
                            // Links whose code contains MT carry three quoted values and the
                            // second is the lemma; other codes carry two and the first is used.
                            // For a link with [MT] and values 'a', 'b', 'c', the lemma is b and
                            // the highlight row is [MT], HebLemma='b', red.
                            if (searchbible.Contains("MT"))
                            {
                                string x = rref.Substring(m, rref.IndexOf("'", m) - m);
                                m = rref.IndexOf("='", m) + 2;
                                string lemma = rref.Substring(m, rref.IndexOf("'", m) - m);
                                m = rref.IndexOf("='", m) + 2;
                                string g = rref.Substring(m, rref.IndexOf("'", m) - m);
                                      
                                // Search Text
                                if (searchtext != "") { searchtext = searchtext + " "; }
                                // Lemmas from successive links are joined with single spaces, so
                                // the LIKE condition matches them only as that exact sequence.
                                searchtext = searchtext + lemma;

                                // Adds a row to the shared table that SearchClear_Click empties;
                                // the row pairs the source code with a lemma condition and the
                                // colour red.
                                table.Rows.Add(new object[] { "[MT]", "HebLemma='" + lemma + "'", "red" });
                            }
                            else
                            {
                                string x = rref.Substring(m, rref.IndexOf("'", m) - m);
                                m = rref.IndexOf("='", m) + 2;
                                string g = rref.Substring(m, rref.IndexOf("'", m) - m);

                                // Search Text
                                if (searchtext != "") { searchtext = searchtext + " "; }
                                searchtext = searchtext + x;

                                // Only GNT, LXX and VUL add a row. Any other code still adds its
                                // word to the search text, but no row. GNT and LXX use GrkLemma,
                                // and VUL uses LatinLemma.
                                if (searchbible == "GNT") { table.Rows.Add(new object[] { "[GNT]", "GrkLemma='" + x + "'", "red" }); }
                                if (searchbible == "LXX") { table.Rows.Add(new object[] { "[LXX]", "GrkLemma='" + x + "'", "red" }); }
                                if (searchbible == "VUL") { table.Rows.Add(new object[] { "[VUL]", "LatinLemma='" + x + "'", "red" }); }
                            }
                        }
                    }
                }
                // The verse suffix turns the code into the search target, so [GNT] links search
                // GNTverse; if no link had a code, the target is just verse.
                searchbible += "verse";
            }
            // Apostrophes in the search text are doubled so they stay inside the SQL string
            // literal; for example don't becomes Versetext LIKE '%don''t%'.
            searchsql = "Versetext LIKE '%" + searchtext.Replace("'", "''") + "%'";
            ExecuteSearch(searchbible, searchsql);
        }

        /// <summary>
        /// Pressing Enter in the reference box loads the typed passage; an empty box is ignored.
        /// </summary>
        private void BibleRefTextBox_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' & BibleRefTextBox.Text != "")
            {
                LoadPassage(BibleRefTextBox.Text);
            }
        }

        /// <summary>
        /// Pressing Enter in the phrase box searches Versetext in DefaultBible. Typed apostrophes
        /// become typographic quotes, but a doubled apostrophe is kept as two plain ones by holding
        /// it as ## during the swap.
        /// </summary>
        private void PhraseSearchTextBox_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' & PhraseSearchTextBox.Text != "")
            {
                string s = PhraseSearchTextBox.Text;
                s = s.Replace("''", "##");
                // A leading apostrophe becomes an opening quote and every other single one a
                // closing quote, so 'tis don't becomes ‘tis don’t.
                if (s.Substring(0, 1) == "'")
                    s = "‘" + s.Substring(1);
                s = s.Replace("'", "’");
                s = s.Replace("##", "''");
                ExecuteSearch(DefaultBible, "Versetext LIKE '%" + s + "%'");
            }
        }

        /// <summary>
        /// Pressing Enter in a word-search box runs a column search. With Tag AB|Word LIKE and text
        /// lo, the call is ExecuteSearch with AB and Word LIKE '%lo%'.
        /// </summary>
        private void wordSearchTextBox_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' )
            {
                string DatVal = (string)((ToolStripTextBox)sender).Tag;
                string SearchStr = ((ToolStripTextBox)sender).Text;

                // The Tag must contain a |; everything before the first one is the book code and
                // everything after it is the condition prefix.
                string Bookcode = DatVal.Substring(0, DatVal.IndexOf("|"));
                string Wordcode = DatVal.Substring(DatVal.IndexOf("|")+1);

                if (SearchStr != "") { 
                    ExecuteSearch(Bookcode, Wordcode + " '%" + SearchStr.Replace("'", "''") + "%'");
                }
                // The drop-down closes on Enter whether or not a search ran.
                wordSearchToolStripMenuItem.HideDropDown();
            }
        }

        /// <summary>
        /// Custom variant: the typed text goes to ExecuteSearch unchanged as the whole condition,
        /// with the Tag as the target, so it must be valid condition syntax on its own.
        /// </summary>
        private void wordSearchTextBoxCustom_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' )
            {
                string DatVal = (string)((ToolStripTextBox)sender).Tag;
                string SearchStr = ((ToolStripTextBox)sender).Text;
                if (SearchStr != "")
                {
                    ExecuteSearch(DatVal, SearchStr);
                }
                wordSearchToolStripMenuItem.HideDropDown();
            }
        }

        /// <summary>
        /// Opens the database code editor as a modeless window, passing it this form.
        /// </summary>
        private void databasesToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DatabaseCodeEditor dceditor = new DatabaseCodeEditor(this);
            dceditor.Show();
        }

        /// <summary>
        /// Opens the layout editor as a modeless window, passing it this form.
        /// </summary>
        private void layoutsToolStripMenuItem_Click_1(object sender, System.EventArgs e)
        {
            LayoutEditor layouteditor = new LayoutEditor(this);
            layouteditor.Show();
        }

        /// <summary>
        /// When a result tab's layout box changes, rebuilds the tab's HTML from the DataSet bound
        /// to its hidden ResultsView grid and reloads it into whichever browser control the page
        /// holds.
        /// </summary>
        public void cbLayout_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The combo box must sit directly on the result TabPage, because its Parent is cast to
            // TabPage.
            ComboBoxLayout box = (ComboBoxLayout)sender;
            TabPage TPage = (TabPage)box.Parent;
            System.Data.DataSet TdataSet = (System.Data.DataSet)((DataGridView)TPage.Controls["ResultsView"]).DataSource;

            string Layout = box.Text;
            string AllHTML = BuildHTMLfromVerselist(TdataSet, Layout);

            if (UseWebview != "Y")
            {
                WebBrowser web1 = (WebBrowser)TPage.Controls["webBrowser1"];
                WebBrowserDisplayHTML(web1, AllHTML);
            }
            else
            {
                // Lookups by key ignore case, so webView1 here and WebView1 in
                // PhraseSearch_Click_1 find the same control.
                Microsoft.Web.WebView2.WinForms.WebView2 web1 = (Microsoft.Web.WebView2.WinForms.WebView2)TPage.Controls["webView1"];
                WebViewDisplayHTML(web1, AllHTML);
            }
        }

        /// <summary>
        /// Refreshes the tab that holds the button. A page with a cbLayout box is redrawn from its
        /// stored results; a page without one is treated as a lexicon page, removed, and its search
        /// run again from the page's Tag.
        /// </summary>
        private void RefreshButton_Click(System.Object sender, System.EventArgs e)
        {
            TabPage TPage = (TabPage)((System.Windows.Forms.Button)sender).Parent;
            TabControl tabcontrol = (TabControl)TPage.Parent;
            // Find also searches nested controls, so a layout box inside a container on the page
            // still counts.
            System.Windows.Forms.Control[] controls = TPage.Controls.Find("cbLayout", true);
            if (controls.Length>0)
            {
                ComboBoxLayout LayoutBox = (ComboBoxLayout)controls[0];
                System.Data.DataSet TdataSet = (System.Data.DataSet)((DataGridView)TPage.Controls["ResultsView"]).DataSource;
                string Layout = LayoutBox.Text;
                string AllHTML = BuildHTMLfromVerselist(TdataSet, Layout);

                if (UseWebview != "Y")
                {
                    WebBrowser web1 = (WebBrowser)TPage.Controls["webBrowser1"];
                    WebBrowserDisplayHTML(web1, AllHTML);
                }
                else
                {
                    Microsoft.Web.WebView2.WinForms.WebView2 web1 = (Microsoft.Web.WebView2.WinForms.WebView2)TPage.Controls["webView1"];
                    WebViewDisplayHTML(web1, AllHTML);
                }
            }
            else
            {
                // modified to handle the updating for lexicons (as they have no where to invoke new layout to)
                string Tag = TPage.Tag.ToString();
                // The Tag holds a bracketed value followed by the query: for [abc]rest, MyValue is
                // abc and MyQuery is rest. A Tag without both brackets makes the Substring calls
                // throw.
                int SQLstart = Tag.IndexOf("[");
                int SQLEnd = Tag.IndexOf("]");
                string MyValue = Tag.Substring(SQLstart + 1, SQLEnd - SQLstart - 1);
                string MyQuery = Tag.Substring(SQLEnd + 1);
                // remove tab page 
                tabcontrol.TabPages.Remove(tabcontrol.SelectedTab);
                if (tabcontrol.TabCount > 0)
                {
                    tabcontrol.SelectTab(tabcontrol.TabCount - 1);
                }
                ExecuteLexiconSearch(MyValue, MyQuery);
            }
        }

        /// <summary>
        /// Removes the selected tab of the control that holds the button's page, then selects the
        /// last remaining tab, if there is one.
        /// </summary>
        private void DeleteButton_Click(System.Object sender, System.EventArgs e)
        {
            TabControl tabcontrol = (TabControl)((TabPage)((System.Windows.Forms.Button)sender).Parent).Parent;
            tabcontrol.TabPages.Remove(tabcontrol.SelectedTab);
            if (tabcontrol.TabCount > 0)
            {
                tabcontrol.SelectTab(tabcontrol.TabCount - 1);
            }
        }

        /// <summary>
        /// Moves the button's page between the Bible tab control and the results tab control. It
        /// selects the last remaining page in the control it left and the moved page in the control
        /// it joined.
        /// </summary>
        private void MoveButton_Click(System.Object sender, System.EventArgs e)
        {
            TabPage TPage = (TabPage)((System.Windows.Forms.Button)sender).Parent;
            // Any parent other than tabControl1 is taken to be tabControlResults.
            if ((TabControl)TPage.Parent == tabControl1)
            {
                // Move from bible control to results Control
                tabControlResults.Controls.Add(TPage);
                tabControl1.TabPages.Remove(TPage);
                if (tabControl1.TabCount > 0)
                {
                    tabControl1.SelectTab(tabControl1.TabCount - 1);
                }
                tabControlResults.SelectTab(TPage);
                tabControlResults.Show();
            }
            else
            {
                // Move from results Control to bible control
                tabControl1.Controls.Add(TPage);
                tabControlResults.TabPages.Remove(TPage);
                if (tabControlResults.TabCount > 0)
                {
                    tabControlResults.SelectTab(tabControlResults.TabCount - 1);
                }
                tabControl1.SelectTab(TPage);
                tabControl1.Show();
            }
        }

        /// <summary>
        /// Context-menu entry that shows results for the grid the menu was opened on; a click from
        /// an item outside a ContextMenuStrip does nothing.
        /// </summary>
        private void DisplayResults_Click(System.Object sender, System.EventArgs e)
        {
            ToolStripItem item = sender as ToolStripItem;
            if (item != null)
            {
                ContextMenuStrip owner = item.Owner as ContextMenuStrip;
                if (owner != null)
                {
                    DataGridView DataGridResultsView = (DataGridView)owner.SourceControl;
                    // Call routine
                    ShowResults(DataGridResultsView);
                }
            }
        }

        /// <summary>
        /// Shows results for the hidden ResultsView grid on the button's page.
        /// </summary>
        private void ShowButton_Click(System.Object sender, System.EventArgs e)
        {
            // Find ResultsView Control
            TabPage TPage = (TabPage)((System.Windows.Forms.Button)sender).Parent;
            DataGridView DataGridResultsView = (DataGridView)TPage.Controls["ResultsView"];
            // Call Display
            ShowResults(DataGridResultsView);
        }

        /// <summary>
        /// Opens a new results tab from a grid's DataSet: all rows when none is selected, otherwise
        /// a copy of the selected rows. It renders them with the new tab's layout and keeps them in
        /// a hidden ResultsView grid for later refreshes and layout changes.
        /// </summary>
        private async void ShowResults(DataGridView DataGridResultsView)
        {
            // The wait cursor stays on while the HTML is built and is reset to Default at the end
            // of the method.
            Cursor.Current = Cursors.WaitCursor;

            // PreFetch is emptied before BuildHTMLfromVerselist runs for this tab.
            PreFetch.Tables.Clear();
            TabPage tpresults = CreateTabPage("Layout, Delete");

            ComboBoxLayout LayoutComboBox = (ComboBoxLayout)tpresults.Controls["cbLayout"];

            // Building All Verses
            string AllHTML = "";
            DataSet TdataSet;

            // Get DataSet
            DataSet ds = (DataSet)DataGridResultsView.DataSource;

            // Selected Rows or All Rows
            if (DataGridResultsView.SelectedRows.Count == 0)
            {
                // All Rows
                TdataSet = (DataSet)DataGridResultsView.DataSource;
            }
            else
            {
                // Selected Rows
                DataSet selectedRowsDataSet = new DataSet();
                // The copy has five string columns, but only the four verse ids are filled here,
                // so SearchText stays null in every row.
                DataTable newTable = new DataTable("ResultTable");

                // VerseID
                DataColumn nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseID";
                newTable.Columns.Add(nc);
                // VerseIDORG
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseIDORG";
                newTable.Columns.Add(nc);
                // VerseIDLXX
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseIDLXX";
                newTable.Columns.Add(nc);
                // VerseIDVul
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseIDVul";
                newTable.Columns.Add(nc);
                // SearchText
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "SearchText";
                newTable.Columns.Add(nc);

                selectedRowsDataSet.Tables.Add(newTable);
                DataRow newRow;
                // Rows are read from the last SelectedRows entry to the first, so the copy holds
                // them in reverse collection order; Convert.ToString turns null cells into empty
                // strings.
                for (int i = DataGridResultsView.SelectedRows.Count; i >= 1; i -= 1)
                {
                    DataGridViewRow row = DataGridResultsView.SelectedRows[i - 1];
                    newRow = newTable.NewRow();
                    newRow["VerseID"] = System.Convert.ToString(row.Cells[0].Value);
                    newRow["VerseIDORG"] = System.Convert.ToString(row.Cells[1].Value);
                    newRow["VerseIDLXX"] = System.Convert.ToString(row.Cells[2].Value);
                    newRow["VerseIDVul"] = System.Convert.ToString(row.Cells[3].Value);
                    newTable.Rows.Add(newRow);
                }
                TdataSet = selectedRowsDataSet;
            }

            // The layout is whatever the new page's cbLayout shows at this point.
            AllHTML = BuildHTMLfromVerselist(TdataSet, LayoutComboBox.Text);

            // Putting Results in Datagrid 
            DataTable myTbl = TdataSet.Tables[0];
            DataGridView MyResultsView = new DataGridView();
            // The hidden grid keeps the DataSet with the page, so cbLayout_SelectedIndexChanged
            // and RefreshButton_Click can rebuild the HTML from it.
            MyResultsView.DataSource = TdataSet;
            MyResultsView.DataMember = myTbl.TableName;
            MyResultsView.Name = "ResultsView";
            MyResultsView.Visible = false;
            tpresults.Controls.Add(MyResultsView);
            tpresults.Padding = new Padding(0, 25, 0, 0);

            // Display Result In a Browser

            if (UseWebview != "Y")
            {
                WebBrowser webBrowser1 = new WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                tpresults.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, AllHTML);
            }
            else
            {
                var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, MyDataPath);
                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(env);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = System.Windows.Forms.DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(webView_Navigating);

                WebViewDisplayHTML(webView1, AllHTML);
                tpresults.Controls.Add(webView1);
            }

            // Setup Tab
            tabControl1.Controls.Add(tpresults);
            tabControl1.SelectTab(tpresults);
            tabControl1.Show();
            // The tab is titled with the source grid's table name, even when only the selected
            // rows were copied.
            tpresults.Text = ds.Tables[0].TableName;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs the query in the page's QueryText box again, against the database named on its
        /// lbldatabase label. It then binds ResultsView to the new results and updates the tab
        /// title and the count label.
        /// </summary>
        private void ReQueryButton_Click(System.Object sender, System.EventArgs e)
        {
            TabPage TPage = (TabPage)((System.Windows.Forms.Button)sender).Parent;
            System.Windows.Forms.TextBox TBox = (System.Windows.Forms.TextBox)TPage.Controls["QueryText"];
            string querytxt = TBox.Text;

            System.Windows.Forms.Label TLDbName = (System.Windows.Forms.Label)TPage.Controls["lbldatabase"];
            string sDatabase = TLDbName.Text;
            // Rows.Find looks up the name by the DbCodes primary key; the found row supplies the
            // connection string and the connection method.
            System.Data.DataRow dt = DbCodes.Rows.Find(sDatabase);
            string connectstring = (string)dt["connectstring"];
            string connectvia = (string)dt["connectvia"];

            string querytxt2 = querytxt;
            // Only the copy that is executed is converted to Betacode, Hebrew first and then
            // Greek; the tab title is built from the unconverted text.
            querytxt2 = conv.ConvertUnicodeToBetacodeHebrew(querytxt2);
            querytxt2 = conv.ConvertUnicodeToBetacodeGreek(querytxt2);

            // Keeps the text after the first where, matched without regard to case; IndexOf plus 5
            // leaves the following space, which Trim removes. If where is absent, IndexOf gives -1
            // and the text from index 4 on is kept.
            string sqltext = querytxt.Substring(querytxt.IndexOf("where ", StringComparison.OrdinalIgnoreCase) + 5);
            sqltext = sqltext.Replace("\r\n", "");
            sqltext = sqltext.Trim();

            System.Data.DataSet dataSet = ExecuteQueryAndReturnResults(connectvia, connectstring, querytxt2);

            DataGridView TDataGridResultsView = (DataGridView)TPage.Controls["ResultsView"];
            // The result table is renamed SearchSet before binding, and DataMember uses that name.
            dataSet.Tables[0].TableName = "SearchSet";
            TDataGridResultsView.DataSource = dataSet;
            TDataGridResultsView.DataMember = dataSet.Tables[0].TableName;

            // Filter clauses on HebrewOrAramaic with % or @ are removed from the title only.
            sqltext = sqltext.Replace("HebrewOrAramaic='%' and ", "");
            sqltext = sqltext.Replace("HebrewOrAramaic='@' and ", "");

            // ORDER BY is matched case-sensitively. For where A='x' ORDER BY B, the title becomes
            // A='x' followed by a space, because Trim ran before the cut.
            int orderByPos = sqltext.IndexOf("ORDER BY");
            if (orderByPos >= 0)
                sqltext = sqltext.Substring(0, orderByPos);
            TPage.Text = sqltext;
            Label TLCount = (Label)TPage.Controls["ResultCount"];
            TLCount.Text = "Count = " + System.Convert.ToString(dataSet.Tables[0].Rows.Count);
        }

        /// <summary>
        /// The menu item and the bucket button both run the same bucket display.
        /// </summary>
        private void toolStripMenuDisplayResultsBucket_Click(object sender, System.EventArgs e)
        {
            BucketShowRoutine();
        }

        private void BucketShow_Click(System.Object sender, System.EventArgs e)
        {
            BucketShowRoutine();
        }

        /// <summary>
        /// Works like ShowResults but for the bucket grid: all bucket rows, or a copy of the
        /// selected ones, become a new results tab rendered with its current layout.
        /// </summary>
        private async void BucketShowRoutine()
        {
            TabPage tpresults = CreateTabPage("Layout, Delete");
            tpresults.Padding = new Padding(0, 25, 0, 0);

            ComboBoxLayout LayoutComboBox = (ComboBoxLayout)tpresults.Controls["cbLayout"];

            // Building All Verses
            string AllHTML = "";
            DataSet TdataSet;

            // Selected Rows or All Rows
            if (dataGridBucketView.SelectedRows.Count == 0)
            {
                // All Rows
                TdataSet = (DataSet)dataGridBucketView.DataSource;
            }
            else
            {
                // Selected Rows
                DataSet selectedRowsDataSet = new DataSet();
                DataTable newTable = new DataTable("ResultTable");

                // VerseID
                DataColumn nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseID";
                newTable.Columns.Add(nc);
                // VerseIDORG
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseIDORG";
                newTable.Columns.Add(nc);
                // VerseIDLXX
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseIDLXX";
                newTable.Columns.Add(nc);
                // VerseIDVul
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "VerseIDVul";
                newTable.Columns.Add(nc);
                // SearchText
                nc = new DataColumn();
                nc.DataType = System.Type.GetType("System.String");
                nc.ColumnName = "SearchText";
                newTable.Columns.Add(nc);

                selectedRowsDataSet.Tables.Add(newTable);

                DataRow newRow;
                // Selected rows are copied last to first. Bucket cell 0 goes to VerseID, cell 2 to
                // SearchText, and cells 3 to 5 to the three alternate ids; the direct casts need
                // each cell to hold a string or null.
                for (int i = dataGridBucketView.SelectedRows.Count; i >= 1; i -= 1)
                {
                    DataGridViewRow row = dataGridBucketView.SelectedRows[i - 1];
                    newRow = newTable.NewRow();
                    newRow["VerseID"] = (string)row.Cells[0].Value;
                    newRow["SearchText"] = (string)row.Cells[2].Value;
                    newRow["VerseIDORG"] = (string)row.Cells[3].Value;
                    newRow["VerseIDLXX"] = (string)row.Cells[4].Value;
                    newRow["VerseIDVul"] = (string)row.Cells[5].Value;
                    newTable.Rows.Add(newRow);
                }
                TdataSet = selectedRowsDataSet;
            }

            AllHTML = BuildHTMLfromVerselist(TdataSet, LayoutComboBox.Text);

            // Putting Results in Datagrid 
            DataTable myTbl = TdataSet.Tables[0];
            DataGridView MyResultsView = new DataGridView();
            MyResultsView.DataSource = TdataSet;
            MyResultsView.DataMember = myTbl.TableName;
            MyResultsView.Name = "ResultsView";
            MyResultsView.Visible = false;
            // As in ShowResults, the hidden grid keeps the data for later layout changes and
            // refreshes; this tab is given no title here.
            tpresults.Controls.Add(MyResultsView);

            // Display Result In a Browser

            if (UseWebview != "Y")
            {
                WebBrowser webBrowser1 = new WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                tpresults.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, AllHTML);
            }
            else
            {
                var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, MyDataPath);
                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(env);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = System.Windows.Forms.DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(webView_Navigating);

                WebViewDisplayHTML(webView1, AllHTML);
                tpresults.Controls.Add(webView1);
            }

            // Setup Tab
            tabControl1.Controls.Add(tpresults);
            tabControl1.SelectTab(tpresults);
            tabControl1.Show();
        }

        /// <summary>
        /// Empties the bucket table and resets its count label, which then reads Count = 0.
        /// </summary>
        private void BucketEmpty_Click(System.Object sender, System.EventArgs e)
        {
            Btable.Rows.Clear();
            lblCount.Text = "Count = " + System.Convert.ToString(Btable.Rows.Count);
        }

        /// <summary>
        /// Clears the highlight table that original-language searches add rows to.
        /// </summary>
        private void SearchClear_Click(System.Object sender, System.EventArgs e)
        {
            table.Rows.Clear();
        }

        /// <summary>
        /// Each versification picker copies its own menu image from resources onto the dropdown and
        /// sets its Tag to a versification key: Bible, BibleORG, BibleLXX or BibleVUL.
        /// </summary>
        private void bibleToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            VersificationToolStripDropdown.Image = (Image)resources.GetObject("bibleToolStripMenuItem.Image");
            VersificationToolStripDropdown.Tag = "Bible";
        }

        private void bibleORGToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            VersificationToolStripDropdown.Image = (Image)resources.GetObject("bibleORGToolStripMenuItem.Image");
            VersificationToolStripDropdown.Tag = "BibleORG";
        }

        private void bibleLXXToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            VersificationToolStripDropdown.Image = (Image)resources.GetObject("bibleLXXToolStripMenuItem.Image");
            VersificationToolStripDropdown.Tag = "BibleLXX";
        }

        private void bibleVULToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            VersificationToolStripDropdown.Image = (Image)resources.GetObject("bibleVULToolStripMenuItem.Image");
            VersificationToolStripDropdown.Tag = "BibleVUL";
        }

        /// <summary>
        /// Copies the clicked layout item's colour, Tag and text onto the layout dropdown, so the
        /// dropdown's Tag carries the chosen layout and its tooltip names it.
        /// </summary>
        private void LayoutToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            ToolStripMenuItem TM = (ToolStripMenuItem)sender;
            LayouttoolStripDropDown.BackColor = TM.BackColor;
            LayouttoolStripDropDown.Tag = TM.Tag;
            LayouttoolStripDropDown.ToolTipText = TM.Text;
        }

        /// <summary>
        /// Each Bible picker puts the item's Tag into its dropdown text, stores it as the matching
        /// default and saves the settings file at once.
        /// </summary>
        private void BibleToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            BibleToolStripDropDown.Text = (string)((ToolStripMenuItem)sender).Tag;
            DefaultBible = BibleToolStripDropDown.Text;
            SaveBibleCrawlerIniFile();
        }

        private void Bible2ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            Bible2ToolStripDropDown.Text = (string)((ToolStripMenuItem)sender).Tag;
            DefaultBible2 = Bible2ToolStripDropDown.Text;
            SaveBibleCrawlerIniFile();
        }

        private void Bible3ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            Bible3ToolStripDropDown.Text = (string)((ToolStripMenuItem)sender).Tag;
            DefaultBible3 = Bible3ToolStripDropDown.Text;
            SaveBibleCrawlerIniFile();
        }

        /// <summary>
        /// Selects the JET engine. The three engine items act as one choice, the setting is saved,
        /// and LoadDBCodes runs only after DbEngine has been set.
        /// </summary>
        private void JETToolStripMenuItem_Click_1(System.Object sender, System.EventArgs e)
        {
            JETToolStripMenuItem.Checked = true;
            mySQLToolStripMenuItem.Checked = false;
            SQLiteToolStripMenuItem.Checked = false;
            DbEngine = "JET";
            SaveBibleCrawlerIniFile();
            LoadDBCodes();
        }
    }
}
