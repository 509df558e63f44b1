/*
 * Builds the pages and actions behind word context-menu items. Most handlers read a Tag string of
 * the form "[code]value" from the clicked menu item, look up that code's row in DbCodes for its
 * connectvia and connectstring, run queries through ExecuteQueryAndReturnString or
 * ExecuteQueryAndReturnResults, and assemble HTML that starts from HTMLHead. The semantic-domain
 * pages (index, chapter, section, entry) link to one another through app.aspx parameters that
 * carry "[code]value" strings in the same shape the methods here parse. Each page opens in a new
 * tab from CreateTabPage, hosted in a WinForms WebBrowser or, when UseWebview is "Y", in a
 * WebView2 control. The remaining handlers dispatch tilde-separated search tags, update a record
 * and rerun a lexicon search, show a note, or open web addresses.
 */
namespace BibleCrawler
{
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Resources;
    using System.Text;
    using System.Windows.Forms;

    public partial class BCForm : Form
    {
        /// <summary>
        /// Shows one semantic-domain entry with every Greek lemma tagged with it. For example, Tag
        /// "[gnt]12A-3" gives tCode "gnt" and LNArticle "12A-3". The section becomes "12A" and the
        /// chapter "12", and the entry heading shows "3". The part before "]" minus "[" is the key
        /// into DbCodes.
        /// </summary>
        private async void LouwNidaArticle_Click(object sender, EventArgs Event)
        {
            string ParseString = (String)((ToolStripMenuItem)sender).Tag;
            string LNArticle = ParseString.Substring(ParseString.IndexOf("]") + 1);
            string tCode = ParseString.Substring(0, ParseString.IndexOf("]")).Replace("[", "");
            // Rows.Find needs a primary key on DbCodes. It returns null for an unknown code, and
            // the indexer below then throws.
            DataRow DbCode = DbCodes.Rows.Find(tCode);


            string connectString = (string)DbCode["connectstring"];
            string connectVia = (string)DbCode["connectvia"];


            // The section is everything before the first '-', so an article with no '-' makes
            // Substring throw on the -1 index.
            string LNChapterS = LNArticle.Substring(0, LNArticle.IndexOf("-"));
            string LNChapter = LNChapterS.Replace("ʼ", "");
            // If any uppercase ASCII letter appears, the last character is dropped, so "12A"
            // becomes "12". This assumes the letter is the final character; "12" is left as it is.
            if (LNChapter.IndexOfAny("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray()) != -1)
            {
                LNChapter = LNChapter.Substring(0, LNChapter.Length - 1);
            }

            // Single quotes are doubled so the value stays inside the SQL string literal.
            string search = "SELECT ChapTitle from LNChap where ChapNum = '" + LNChapter.Replace("'", "''") + "';";
            string ChapterTitle = ExecuteQueryAndReturnString(connectVia, connectString, search);

            // The section lookup uses the unstripped section, e.g. "12A", whereas the chapter
            // lookup above uses "12".
            search = "SELECT Desc2 from LNSection where LNSection = '" + LNChapterS.Replace("'", "''") + "';";
            string SectionTitle = ExecuteQueryAndReturnString(connectVia, connectString, search);

            // stackoverflow.com/questions/909926/split-function-in-oracle-to-return-a-table-of-ids
            search = @"
WITH RECURSIVE split(RecordId, GrkLemma, LouwNida, rest) AS (
  SELECT RecordId, GrkLemma, '', LouwNida || '|' FROM gntmorph
   UNION ALL
   SELECT RecordId,
         GrkLemma, 
         substr(rest, 0, instr(rest, '|')),
         substr(rest, instr(rest, '|')+1)
    FROM split
   WHERE rest <> '')
SELECT LouwNida, split.GrkLemma, Count(split.GrkLemma) as Count, Definition
  FROM split 
  LEFT JOIN grklexicon on split.GrkLemma = grklexicon.GrkLemma
  WHERE LouwNida='######' 
  group by LouwNida, split.GrkLemma";

            // The recursive CTE turns each row's pipe-separated LouwNida field into one row per
            // code. It appends '|' and peels off text up to the next '|'. In SQLite, substr with
            // start 0 returns one character fewer than its length argument, which drops the pipe.
            // For example, 'a|b' seeds rest 'a|b|' and then yields 'a' (rest 'b|') and 'b' (rest
            // ''). The seed row carries '' and is excluded by the WHERE clause. The LEFT JOIN
            // keeps lemmas that have no lexicon definition, and Count gives occurrences per lemma.
            // Here the placeholder becomes the exact article, escaped.
            search = search.Replace("######", LNArticle.Replace("'", "''"));
            // The morphology table name takes tCode without "gnt" as a suffix. Tag code "gnt2"
            // reads gntmorph2, and plain "gnt" reads gntmorph.
            search = search.Replace("gntmorph", "gntmorph" + tCode.Replace("gnt", ""));
            DataSet resultsDataSet = ExecuteQueryAndReturnResults(connectVia, connectString, search);

            // Each heading links one level up the hierarchy with a "[code]value" parameter, so a
            // click is routed back through the browser's navigating handler.
            StringBuilder HTMLText = new StringBuilder(HTMLHead);
            HTMLText.Append("<h2><a href=\"https://study-tool.example/app.aspx?LouwNidaIndex=[" + tCode + "]\">Louw Nida Semantic Domains</a></h2>");
            HTMLText.Append("<h3><a href=\"https://study-tool.example/app.aspx?LouwNidaChapter=[" + tCode + "]" + LNChapter + "\">Chapter " + LNChapter + ". " + ChapterTitle + "</a></h2>");
            HTMLText.Append("<h4><a href=\"https://study-tool.example/app.aspx?LouwNidaSection=[" + tCode + "]" + LNChapterS + "\">Section " + LNChapterS + ". " + SectionTitle + "</a></h3>");
            HTMLText.Append("<h5>Entry " + LNArticle.Substring(LNArticle.IndexOf("-") + 1) + "</h4>");
            HTMLText.Append("<table>");
            // A null Definition from the left join prints as an empty cell, because
            // DBNull.ToString returns "".
            foreach (DataRow row in resultsDataSet.Tables[0].Rows)
            {
                string LouwNida = row["LouwNida"].ToString();
                string GrkLemma = row["GrkLemma"].ToString();
                string Count = row["Count"].ToString();
                string Definition = row["Definition"].ToString();
                // The lemma from the table is passed through conv, and the result is used for both
                // the link and the displayed text.
                string GrkUnicode = conv.ConvertBetacodeGreekToUnicode(GrkLemma);

                // The lookup value has '~'-separated parts: the code, a where clause, a second
                // clause and a trailing "###" as given. The clause wraps both LOUWNIDA and the
                // code in pipes, so that "12A-3" matches only as a whole item and not inside
                // "12A-30".
                string GrkLink = "https://study-tool.example/app.aspx?lookup=[" + tCode + "]~GrkLemma='" + GrkUnicode + "' and instr('|'||LOUWNIDA||'|','|'||'" + LouwNida + "'||'|')>0 ~GrkLemma='" + GrkUnicode + "'###";
                string GrkInspect = "GrkLemma=" + GrkUnicode + " and LouwNida=" + LouwNida;
                HTMLText.Append("<tr> ");
                // Only the part after the first '-' is shown, because the chapter and section are
                // already in the headings.
                HTMLText.Append("<td> " + LouwNida.Substring(LouwNida.IndexOf("-") + 1) + " </td>");
                HTMLText.Append("<td CLASS= \"greekfont\"> <p> " + BuildHTMLPopup(GrkLink, GrkInspect, GrkUnicode, "", "EL", "") + " </p></td>");                                
                HTMLText.Append("<td> " + Count + " </td>");
                HTMLText.Append("<td> " + Definition + " </td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");

            // The tab gets 25 pixels of top padding, and the browser control docked with Fill
            // occupies the rest.
            TabPage thisTab = CreateTabPage("Delete");
            thisTab.Padding = new Padding(0, 25, 0, 0);
            // WebView2 is used only when UseWebview is exactly "Y". Any other value, including
            // null, falls back to the WebBrowser control.
            if (UseWebview != "Y")
            {

                System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                // The form's own ConMenuWeb1 replaces the built-in browser menu. Navigating goes
                // to webBrowser1_Navigating, so clicks on the generated links are handled by the
                // form.
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                thisTab.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, HTMLText.ToString());

            }
            else
            { // WEBVIEW
                // A WebView2 environment is created for each tab with MyDataPath as its user data
                // folder. CoreWebView2 stays null until EnsureCoreWebView2Async finishes, so the
                // HTML can only be displayed after both awaits.
                CoreWebView2Environment cwWebEnv = await CoreWebView2Environment.CreateAsync(null, this.MyDataPath, null);

                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(cwWebEnv);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new System.EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                WebViewDisplayHTML(webView1, HTMLText.ToString());
                thisTab.Controls.Add(webView1);
            }
            // The tab is added and selected only after its browser has content. The tab text is
            // set after the tab is shown.
            tabControl1.Controls.Add(thisTab);
            tabControl1.SelectTab(thisTab);
            tabControl1.Show();
            
            thisTab.Text = "Louw Nida Article " + LNArticle;
            System.Windows.Forms.Cursor.Current = Cursors.Default;

        }
        /// <summary>
        /// Delegates to LouwNidaSectionSearch, which needs only the Tag string, so a section page
        /// can also be built from a link value.
        /// </summary>
        private void LouwNidaSectionSearch_Click(object sender, EventArgs Event)
        {
            string ParseString = (String)((ToolStripMenuItem)sender).Tag;
            LouwNidaSectionSearch(ParseString);

        }
        /// <summary>
        /// Lists every lemma tagged with any entry in one section. Itemtag "[gnt]12A" gives section
        /// "12A", chapter "12" and a filter on codes that begin with "12A-".
        /// </summary>
        private async void LouwNidaSectionSearch(string Itemtag)
        {

            string LNSection = Itemtag.Substring(Itemtag.IndexOf("]") + 1);
            string tCode = Itemtag.Substring(0, Itemtag.IndexOf("]")).Replace("[", "");

            // Applies the same trailing-letter rule as the entry page: "12A" becomes "12", and
            // "12" stays "12".
            string LNChapter = LNSection.Replace("ʼ", "");
            if (LNChapter.IndexOfAny("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray()) != -1)
            {
                LNChapter = LNChapter.Substring(0, LNChapter.Length - 1);
            }


            DataRow DbCode = DbCodes.Rows.Find(tCode);
            string connectString = (string)DbCode["connectstring"];
            string connectVia = (string)DbCode["connectvia"];

            string search = "SELECT ChapTitle from LNChap where ChapNum = '" + LNChapter.Replace("'", "''") + "';";
            string ChapterTitle = ExecuteQueryAndReturnString(connectVia, connectString, search);

            search = "SELECT Desc2 from LNSection where LNSection = '" + LNSection.Replace("'", "''") + "';";
            string SectionTitle = ExecuteQueryAndReturnString(connectVia, connectString, search);


            // stackoverflow.com/questions/909926/split-function-in-oracle-to-return-a-table-of-ids
            search = @"
WITH RECURSIVE split(RecordId, GrkLemma, LouwNida, rest) AS (
  SELECT RecordId, GrkLemma, '', LouwNida || '|' FROM gntmorph
   UNION ALL
   SELECT RecordId,
         GrkLemma, 
         substr(rest, 0, instr(rest, '|')),
         substr(rest, instr(rest, '|')+1)
    FROM split
   WHERE rest <> '')
SELECT LouwNida, split.GrkLemma, Count(split.GrkLemma) as Count, Definition
  FROM split 
  LEFT JOIN grklexicon on split.GrkLemma = grklexicon.GrkLemma
  WHERE substr(LouwNida,1,instr(LouwNida,'-'))='######' 
  group by LouwNida, split.GrkLemma";

            // A '-' is appended so the filter compares the code's prefix up to and including its
            // first '-'. Section "12" then matches "12-5" but not "12A-5", whose prefix is "12A-".
            // A code with no '-' gives an empty prefix and never matches, and neither do the empty
            // seed rows.
            search = search.Replace("######", LNSection.Replace("'", "''") + "-");
            search = search.Replace("gntmorph", "gntmorph" + tCode.Replace("gnt", ""));
            DataSet resultsDataSet = ExecuteQueryAndReturnResults(connectVia, connectString, search);

            StringBuilder HTMLText = new StringBuilder(HTMLHead);
            HTMLText.Append("<h2><a href=\"https://study-tool.example/app.aspx?LouwNidaIndex=[" + tCode + "]\">Louw Nida Semantic Domains</a></h2>");
            HTMLText.Append("<h3><a href=\"https://study-tool.example/app.aspx?LouwNidaChapter=[" + tCode + "]" + LNChapter + "\">Chapter " + LNChapter + ". " + ChapterTitle + "</a></h2>");
            // The section heading is not a link because it names the current page.
            HTMLText.Append("<h4>Section " + LNSection + ". " + SectionTitle + "</h3>");
            HTMLText.Append("<table>");
            foreach (DataRow row in resultsDataSet.Tables[0].Rows)
            {
                string LouwNida = row["LouwNida"].ToString();
                string GrkLemma = row["GrkLemma"].ToString();
                string Count = row["Count"].ToString();
                string Definition = row["Definition"].ToString();
                string GrkUnicode = conv.ConvertBetacodeGreekToUnicode(GrkLemma);

                string GrkLink = "https://study-tool.example/app.aspx?lookup=[" + tCode + "]~GrkLemma='" + GrkUnicode + "' and instr('|'||LOUWNIDA||'|','|'||'" + LouwNida + "'||'|')>0 ~GrkLemma='" + GrkUnicode + "'###";
                string GrkInspect = "GrkLemma=" + GrkUnicode + " and LouwNida=" + LouwNida;
                HTMLText.Append("<tr> ");
                // The first cell shows the entry number after the first '-', so rows from
                // different entries in the section are told apart here.
                HTMLText.Append("<td> " + LouwNida.Substring(LouwNida.IndexOf("-") + 1) + " </td>");
                HTMLText.Append("<td CLASS= \"greekfont\"> <p> " + BuildHTMLPopup(GrkLink, GrkInspect, GrkUnicode, "", "EL", "") + " </p></td>");                
                HTMLText.Append("<td> " + Count + " </td>");
                HTMLText.Append("<td> " + Definition + " </td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");

            TabPage thisTab = CreateTabPage("Delete");
            thisTab.Padding = new Padding(0, 25, 0, 0);
            if (UseWebview != "Y")
            {
                System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                thisTab.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, HTMLText.ToString());
            }
            else
            { // WEBVIEW

                CoreWebView2Environment cwWebEnv = await CoreWebView2Environment.CreateAsync(null, this.MyDataPath, null);

                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(cwWebEnv);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new System.EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                WebViewDisplayHTML(webView1, HTMLText.ToString());
                thisTab.Controls.Add(webView1);
            }
            tabControl1.Controls.Add(thisTab);
            tabControl1.SelectTab(thisTab);
            tabControl1.Show();
            thisTab.Text = "Louw Nida Section " + LNSection;

            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Lists the sections of one chapter. Itemtag "[gnt]12" selects LNSection rows whose LNChap
        /// is "12", and each row links to its section page. The chapter is used as given, with no
        /// trailing-letter stripping.
        /// </summary>
        private async void LouwNidaChapterSearch(string Itemtag)
        {
            string LNChapter = Itemtag.Substring(Itemtag.IndexOf("]") + 1);
            string tCode = Itemtag.Substring(0, Itemtag.IndexOf("]")).Replace("[", "");

            DataRow DbCode = DbCodes.Rows.Find(tCode);
            string connectString = (string)DbCode["connectstring"];
            string connectVia = (string)DbCode["connectvia"];

            string search = "SELECT ChapTitle from LNChap where ChapNum = '" + LNChapter.Replace("'", "''") + "';";
            string ChapterTitle = ExecuteQueryAndReturnString(connectVia, connectString, search);

            search = "SELECT * from LNSection where LNChap = '" + LNChapter.Replace("'", "''") + "';";
            DataSet resultsDataSet = ExecuteQueryAndReturnResults(connectVia, connectString, search);

            StringBuilder HTMLText = new StringBuilder(HTMLHead);
            HTMLText.Append("<h2><a href=\"https://study-tool.example/app.aspx?LouwNidaIndex=[" + tCode + "]\">Louw Nida Semantic Domains</a></h2>");
            // The chapter heading is plain text because it is the current page. Only the index
            // above it is linked.
            HTMLText.Append("<h3>Chapter " + LNChapter + ". " + ChapterTitle + "</h2>");
            HTMLText.Append("<table>");
            foreach (DataRow row in resultsDataSet.Tables[0].Rows)
            {
                string LNSection = row["LNSection"].ToString();
                string Desc2 = row["Desc2"].ToString();
                HTMLText.Append("<tr> ");
                // Each section link carries "[code]section", the same form that
                // LouwNidaSectionSearch parses.
                HTMLText.Append("<td> <a href=\"https://study-tool.example/app.aspx?LouwNidaSection=[" + tCode + "]" + LNSection + "\">" + LNSection + "</a></td>");
                HTMLText.Append("<td> " + Desc2 + " </td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");

            TabPage thisTab = CreateTabPage("Delete");
            thisTab.Padding = new Padding(0, 25, 0, 0);
            if (UseWebview != "Y")
            {

                System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                thisTab.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, HTMLText.ToString());
            }
            else
            { // WEBVIEW
                CoreWebView2Environment cwWebEnv = await CoreWebView2Environment.CreateAsync(null, this.MyDataPath, null);

                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(cwWebEnv);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new System.EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                WebViewDisplayHTML(webView1, HTMLText.ToString());
                thisTab.Controls.Add(webView1);
            }
            tabControl1.Controls.Add(thisTab);
            tabControl1.SelectTab(thisTab);
            tabControl1.Show();
            thisTab.Text = "Louw Nida Chapter " + LNChapter;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Builds the top-level list of chapters. Only the code before "]" is read from Itemtag,
        /// and anything after it is ignored. Rows appear in the order the query returns them, since
        /// there is no ORDER BY.
        /// </summary>
        private async void LouwNidaIndex(string Itemtag)
        {
            string tCode = Itemtag.Substring(0, Itemtag.IndexOf("]")).Replace("[", "");
            DataRow DbCode = DbCodes.Rows.Find(tCode);
            string connectString = (string)DbCode["connectstring"];
            string connectVia = (string)DbCode["connectvia"];

            // Search the DB
            string search = "SELECT * from LNChap;";

            DataSet resultsDataSet = ExecuteQueryAndReturnResults(connectVia, connectString, search);

            StringBuilder HTMLText = new StringBuilder(HTMLHead);
            HTMLText.Append("<h2>Louw Nida Semantic Domains</h2>");
            HTMLText.Append("<table>");
            foreach (DataRow row in resultsDataSet.Tables[0].Rows)
            {
                string LNChapter = row["ChapNum"].ToString();
                string ChapTitle = row["ChapTitle"].ToString();
                HTMLText.Append("<tr> ");
                // Each chapter link carries "[code]ChapNum", the shape LouwNidaChapterSearch
                // expects.
                HTMLText.Append("<td> <a href=\"https://study-tool.example/app.aspx?LouwNidaChapter=[" + tCode + "]" + LNChapter + "\">" + LNChapter + "</a></td>");
                  HTMLText.Append("<td> " + ChapTitle + " </td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");

            TabPage thisTab = CreateTabPage("Delete");
            thisTab.Padding = new Padding(0, 25, 0, 0);
            if (UseWebview != "Y")
            {
                System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                thisTab.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, HTMLText.ToString());
            }
            else
            { // WEBVIEW


                CoreWebView2Environment cwWebEnv = await CoreWebView2Environment.CreateAsync(null, this.MyDataPath, null);

                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(cwWebEnv);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new System.EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                WebViewDisplayHTML(webView1, HTMLText.ToString());
                thisTab.Controls.Add(webView1);
            }
            tabControl1.Controls.Add(thisTab);
            tabControl1.SelectTab(thisTab);
            tabControl1.Show();
            thisTab.Text = "Louw Nida Index";
            System.Windows.Forms.Cursor.Current = Cursors.Default;

        }
        /// <summary>
        /// The item's Name holds an optional mode word and an index. "ParallelMT 2" gives modCode
        /// "ParallelMT" and i = 2, and "3" gives an empty modCode and i = 3. The Tag is
        /// '~'-separated: s[0] is the bracketed database code and later parts are where clauses,
        /// one of which is picked by i. A Name that is not a number throws a FormatException in
        /// Convert.ToInt16, and an index beyond the parts throws on s[i].
        /// </summary>
        private void searchToolStripMenuItem_Click(object sender, EventArgs Event)
        {
            string ParseString = (String)((ToolStripMenuItem)sender).Tag;
            string FirstWord = ((ToolStripMenuItem)sender).Name;
            String modCode = "";
            if (FirstWord.Contains(" "))
            {
                modCode = FirstWord.Substring(0, FirstWord.IndexOf(" "));
                FirstWord = FirstWord.Substring(FirstWord.IndexOf(" ") + 1);
            }
            int i = Convert.ToInt16(FirstWord);

            char[] MySplitter = { '~' };
            String[] s = ParseString.Split(MySplitter);
            string dbSource = s[0];
            dbSource = dbSource.Replace("[", "");
            dbSource = dbSource.Replace("]", "");
            string hebrewAramaic = "";
            // When the first clause begins with HebrewOrAramaic, that clause is joined with " and
            // " in front of the chosen clause, so the language condition goes along with every
            // search from this tag.
            if (s[1].StartsWith("HebrewOrAramaic"))
            {
                // hebrew or aramaic where clause with first word in block
                hebrewAramaic = s[1] + " and ";
            }
            String rtnString = hebrewAramaic + s[i];
            // The mode words are checked in turn, and the first match runs its routine and
            // returns.
            if (modCode == "ParallelMT")
            {
                DisplayParallelMTSearch(dbSource, rtnString);
                return;
            }
            if (modCode == "ParallelLXX")
            {
                DisplayParallelLXXSearch(rtnString);
                return;
            }
            if (modCode == "MTCluster")
            {
                ClusterAnalysis(dbSource, "HebLemma", rtnString);
                return;
            }
            if (modCode == "GNTCluster")
            {
                // The GNT and LXX cluster modes ignore the Tag's database code and use DefaultGNT
                // or the literal "LXX" instead.
                ClusterAnalysis(DefaultGNT, "GrkLemma", rtnString);
                return;
            }
            if (modCode == "LXXCluster")
            {
                ClusterAnalysis("LXX", "GrkLemma", rtnString);
                return;
            }
            // Splits the clause into field, value and display field. For example, after either
            // HebrewOrAramaic prefix is removed, "HebLemma='xyz' and HebMorphology='abc'" gives
            // FieldName "HebLemma". Removing "HebLemma=" leaves "'xyz' and ...", and the text
            // between the first two quotes gives "xyz". Removing "xyz' and " leaves
            // "'HebMorphology='abc'", and the text between the leading quote and '=' gives
            // FieldDisplay "HebMorphology". The parse depends on exactly this quote and " and "
            // layout.
            if (modCode == "MorphInspect")
            {
                rtnString = rtnString.Replace("HebrewOrAramaic='%' and ", "");
                rtnString = rtnString.Replace("HebrewOrAramaic='@' and ", "");

                string FieldName = rtnString.Substring(0, rtnString.IndexOf("="));
                rtnString = rtnString.Replace(FieldName + "=", "");
                string FieldSearchValue = rtnString.Substring(1, rtnString.IndexOf("'", 1) - 1);
                rtnString = rtnString.Replace(FieldSearchValue + "' and ", "");
                string FieldDisplay = rtnString.Substring(1, rtnString.IndexOf("=") - 1);
                // The morphology display joins the language column to the morphology column. It
                // uses concat, or the || operator when DbEngine is SQLite.
                if (FieldDisplay == "HebMorphology")
                {
                    FieldDisplay = "concat(HebrewOrAramaic, HebMorphology)";
                    if (DbEngine == "SQLite")
                        FieldDisplay = "(HebrewOrAramaic || HebMorphology)";
                }
                DisplayMorphInspector(dbSource, FieldName, FieldSearchValue, FieldDisplay);
                return;
            }
            // Any other non-empty mode word is passed to ExecuteSearch as the database code in
            // place of the one in the Tag.
            if (modCode != "")
            {
                ExecuteSearch(modCode, rtnString);
                return;
            }
            ExecuteSearch(dbSource, rtnString);
        }
        /// <summary>
        /// Starts the Tag through Process.Start with every single quote removed.
        /// </summary>
        private void searchToolStripLogosSearch_Click(object sender, EventArgs Event)
        {
            Process.Start(((string)((ToolStripMenuItem)sender).Tag).Replace("'", ""));

        }
        /// <summary>
        /// Acts only on Enter. The text box's Tag is a statement that holds "[code]" and "###". The
        /// bracketed code is replaced by that code's tablename from DbCodes, and "###" by the typed
        /// text with quotes doubled. After the statement runs, the selected tab's Tag is read as
        /// "[code]where clause", and that tab is removed. The last remaining tab is then selected,
        /// and the lexicon search is run again for the same code and clause.
        /// </summary>
        private void BdbIDTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                ToolStripTextBox bdbIDTextBox = (ToolStripTextBox)sender;
                ContextMenuStrip conmenu = (ContextMenuStrip)bdbIDTextBox.GetCurrentParent();
                string TheSearch = (String)bdbIDTextBox.Tag;
                String newBdbID = bdbIDTextBox.Text;
                // The code is the text between the first "[" and the first "]".
                int ChkStart = TheSearch.IndexOf("[");
                int ChkStop = TheSearch.IndexOf("]");
                string tCode = TheSearch.Substring(ChkStart + 1, ChkStop - ChkStart - 1);
                DataRow DbCode = DbCodes.Rows.Find(tCode);
                string connectString = (string)DbCode["connectstring"];
                string connectVia = (string)DbCode["connectvia"];
                string tableName = (string)DbCode["tablename"];
                TheSearch = TheSearch.Replace("[" + tCode + "]", tableName);
                TheSearch = TheSearch.Replace("###", newBdbID.Replace("'", "''"));
                ExecuteQuery(connectVia, connectString, TheSearch);
                // The selected tab's Tag must be read before the tab is removed below, because
                // SelectedTab changes after removal.
                string FullCode = tabControl1.SelectedTab.Tag.ToString();
                ChkStart = FullCode.IndexOf("[");
                ChkStop = FullCode.IndexOf("]");
                tCode = FullCode.Substring(ChkStart + 1, ChkStop - ChkStart - 1);
                string lexiconWhereClause = FullCode.Substring(ChkStop + 1);
                tabControl1.TabPages.Remove(tabControl1.SelectedTab);
                // An empty tab control is left with nothing selected, since SelectTab(-1) would
                // throw.
                if (tabControl1.TabCount > 0)
                    tabControl1.SelectTab(tabControl1.TabCount - 1);
                ExecuteLexiconSearch(tCode, lexiconWhereClause);
                // The context menu that holds the text box is closed only after the search has
                // been rerun.
                conmenu.Close();
            }

        }
        /// <summary>
        /// Shows one note from the PBnote database, whose code is fixed and not taken from the Tag.
        /// Tag "40001001-3" splits at its first '-' into verse "40001001" and note "3", so a verse
        /// id must not contain '-'.
        /// </summary>
        private async void searchToolStripPBNote_Click(object sender, EventArgs e)
        {
            string ParseString = (String)((ToolStripMenuItem)sender).Tag;
            string Verseid = ParseString.Substring(0, ParseString.IndexOf("-"));
            string Noteid = ParseString.Substring(ParseString.IndexOf("-") + 1);

            DataRow DbCode = DbCodes.Rows.Find("PBnote");
            string connectVia = (string)DbCode["connectvia"];
            string connectString = (string)DbCode["connectstring"];

            long noteNumber;
            // A note id that is not a whole number ends the handler with no query and no tab.
            if (!long.TryParse(Noteid, out noteNumber))
                return;

            // The note number goes into the SQL as invariant-culture digits, and the verse id is
            // quoted with its quotes doubled.
            string search2 = "SELECT Note from PBnote where VerseId = '" + Verseid.Replace("'", "''") + "' and NoteId=" + noteNumber.ToString(System.Globalization.CultureInfo.InvariantCulture);
            string NoteText = ExecuteQueryAndReturnString(connectVia, connectString, search2);

            TabPage thisTab = CreateTabPage("Delete");
            thisTab.Text = "Note " + Noteid + " on " + Verseid;
            if (UseWebview != "Y")
            {

                System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                thisTab.Controls.Add(webBrowser1);
                // The note page uses a fixed inline template rather than HTMLHead.
                WebBrowserDisplayHTML(webBrowser1, "<!DOCTYPE html><head>" +
                    "<body style=\"font-family:'Cardo'; font-size: 14px; \">" +
                    "<h2>Text Note</h2>" +
                    "<p>" + NoteText + "</body></head>");
            }
            else
            { // WEBVIEW
                CoreWebView2Environment cwWebEnv = await CoreWebView2Environment.CreateAsync(null, this.MyDataPath, null);
                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(cwWebEnv);

                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new System.EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                WebViewDisplayHTML(webView1, "<!DOCTYPE html><head>" +
                    "<body style=\"font-family:'Cardo'; font-size: 14px; \">" +
                    "<h2>Text Note</h2>" +
                    "<p>" + NoteText + "</body></head>");
                thisTab.Controls.Add(webView1);
            }
            // Here the padding is set after the browser is added, and the tab text is set before
            // it; the result matches the other pages.
            thisTab.Padding = new Padding(0, 25, 0, 0);

            tabControl1.Controls.Add(thisTab);
            tabControl1.SelectTab(thisTab);
            tabControl1.Show();
        }
        /// <summary>
        /// Opens a web address in a new tab. The Tag is the address with all single quotes removed,
        /// and it also serves as the tab text. The browser navigates to it directly, with no
        /// generated HTML.
        /// </summary>
        private async void searchToolStripWebSearch_Click(object sender, EventArgs Event)
        {
            string BrowserCommand = (string)((ToolStripMenuItem)sender).Tag;
            BrowserCommand = BrowserCommand.Replace("'", "");
            TabPage thisTab = CreateTabPage("Delete");
            thisTab.Padding = new Padding(0, 25, 0, 0);

            thisTab.Text = BrowserCommand;
            if (UseWebview != "Y")
            {
                System.Windows.Forms.WebBrowser webBrowser1 = new System.Windows.Forms.WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                thisTab.Controls.Add(webBrowser1);
                webBrowser1.Navigate(BrowserCommand);
            }
            else
            { // WEBVIEW
                CoreWebView2Environment cwWebEnv = await CoreWebView2Environment.CreateAsync(null, this.MyDataPath, null);
                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(cwWebEnv);
                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new System.EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                thisTab.Controls.Add(webView1);
                // CoreWebView2 is null until EnsureCoreWebView2Async completes, so Navigate is
                // called only after the await above.
                webView1.CoreWebView2.Navigate(BrowserCommand);
            }
            tabControl1.Controls.Add(thisTab);
            tabControl1.SelectTab(thisTab);
            tabControl1.Show();
        }
        /// <summary>
        /// Unlike searchToolStripLogosSearch_Click, this handler passes the Tag to Process.Start
        /// unchanged, with any quotes kept.
        /// </summary>
        private void searchToolStripWebExternal_Click(object sender, EventArgs Event)
        {
            Process.Start((string)((ToolStripMenuItem)sender).Tag);
        }

    }

}
