/*
 * Builds the form's About, passage and search tabs. It queries the configured databases and shows
 * the rows as HTML or in a data grid. LoadPassage turns each reference into a zero-padded
 * verse-code range, queries the versification table of the "BibleCrawler" row in DbCodes, merges
 * the rows into one DataSet, and renders them through BuildHTMLfromVerselist. Both LoadAboutWindow
 * and LoadPassage pick a WebBrowser or a WebView2 control from UseWebview, then hand the HTML to
 * the matching display helper, which may also write passage.htm under MyDataPath. ExecuteSearch
 * looks up a database code in DbCodes and either passes the search to the lexicon search or builds
 * a versification-joined query. It logs the cleaned clause in table and opens a results tab with a
 * grid and action buttons.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Data.SqlClient;
using Emdros;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.Web;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using MySql.Data.MySqlClient;

namespace BibleCrawler
{
public partial class BCForm : Form
{

    /// <summary>
    /// Declared async void so it can await WebView2 setup; callers cannot await it or catch its
    /// exceptions. The tab is created, added and selected before the HTML is built, so it appears
    /// even while WebView2 is still starting.
    /// </summary>
    public async void LoadAboutWindow()
    {
        TabPage tabPage2 = CreateTabPage("Delete");
        tabControl1.Controls.Add(tabPage2);
        tabControl1.SelectTab(tabPage2);
        tabControl1.Show();
        tabPage2.Padding = new Padding(0, 25, 0, 0);

        tabPage2.Text = "About";
        string AboutHTML = "</head><title>About Bible Crawler</title></head><style> table, th, td {border: 1px solid black;  border-collapse: collapse;} </style><body>";
        AboutHTML += "<h3><b>About Bible Crawler – Help Index</b></h3><p><p>BibleCrawler was created by Jordan Vale." +
            "</p>The following databases are available:<p>";
        AboutHTML += "<table>";
        // Adds one table row per DbCodes entry: short name, information, and the connect string
        // with its path placeholder expanded.
        foreach (DataRow r in DbCodes.Rows)
        {
            // For example, "Data Source=[UserAppDataPath]a.db;Version=3;" is shown as "Data
            // Source=" + MyDataPath + "\SQLite\a.db". The placeholder becomes the real SQLite
            // folder, and the ";Version=3;" fragment is removed for display only.
            AboutHTML  = AboutHTML + "<tr><td>" + r["shortname"].ToString()+ "</td><td>" + r["information"].ToString() + 
                "</td><td>" + r["connectstring"].ToString().Replace("[UserAppDataPath]", MyDataPath+ "\\SQLite\\").Replace(";Version=3;", "") + "</td></tr>";
        }
        AboutHTML += "</table></body>";

        // Any UseWebview value other than "Y" falls back to the WinForms WebBrowser control.
        if(UseWebview!="Y"){
            WebBrowser webBrowser1 = new WebBrowser();
            webBrowser1.Location = new Point(10, 25);
 
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.Name = "webBrowser1";
            // The built-in browser menu is disabled so the form's own ConMenuWeb1 shows instead.
            // The Navigating handler sees link clicks inside the page.
            webBrowser1.ContextMenuStrip = this.ConMenuWeb1;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
            webBrowser1.TabIndex = 1;
            tabPage2.Controls.Add(webBrowser1);
            WebBrowserDisplayHTML(webBrowser1, AboutHTML);
        } else {
            // The WebView2 environment stores its data under MyDataPath. EnsureCoreWebView2Async
            // must finish before WebViewDisplayHTML touches CoreWebView2, which is null until
            // then.
            var webView2Environment = await CoreWebView2Environment.CreateAsync(userDataFolder: this.MyDataPath);
            var webView1 = new WebView2();
            await webView1.EnsureCoreWebView2Async(webView2Environment);
            webView1.Location = new Point(10, 25);
 
            webView1.Dock = DockStyle.Fill;
            webView1.Name = "webView1";
            webView1.TabIndex = 1;
            webView1.NavigationStarting += webView_Navigating;
            tabPage2.Controls.Add(webView1);
            WebViewDisplayHTML(webView1, AboutHTML);
        }
    }



    /// <summary>
    /// Accepts one or more references separated by ';' or '~'. Shows a wait cursor until the page
    /// is built or the tab is dropped.
    /// </summary>
    private async void LoadPassage(string BibleRefs)
    {
        Cursor.Current = Cursors.WaitCursor;
        TabPage tabPage2 = CreateTabPage("Layout, Delete, Refresh");
        tabPage2.Padding = new Padding(0, 25, 0, 0);

        // The cast relies on CreateTabPage having placed a ComboBoxLayout named "cbLayout" on the
        // page when "Layout" is requested. Its text later selects the HTML layout.
        ComboBoxLayout combo = (ComboBoxLayout)tabPage2.Controls["cbLayout"];
        tabControl1.Controls.Add(tabPage2);
        tabControl1.SelectTab(tabPage2);
        tabControl1.Show();

        // PreFetch is emptied at the start of every passage load, before any new query runs.
        PreFetch.Tables.Clear();
        BibleReferenceReformatter reformat = new BibleReferenceReformatter(AbbrevTable);

        DataSet result = new DataSet();

        // Mapping ';' to '~' lets both separators split the input. For example, "Gen 1:1-3; John
        // 3:16" yields two references, each parsed in turn.
        BibleRefs = BibleRefs.Replace(";", "~");
        foreach (string bref in BibleRefs.Split('~'))
        {
            reformat.Parse(bref);

            // Text that the reformatter cannot resolve to a book is skipped, not reported.
            if (reformat.Book == "") { continue; }
            // Book, chapter and verse are each left-padded to three digits. For example, book
            // "43", chapter "3", verse "16" gives "043003016". Padding makes string comparison
            // follow numeric order, so the >= / <= range selects whole verse spans. PadLeft never
            // shortens longer values.
            string seekstart = reformat.BookID.PadLeft(3, '0') + reformat.StartChapter.PadLeft(3, '0') +
                 reformat.StartVerse.PadLeft(3, '0');
            string seekend = reformat.BookID.PadLeft(3, '0') + reformat.EndChapter.PadLeft(3, '0') +
                reformat.EndVerse.PadLeft(3, '0');
            // Backslashes are removed and single quotes doubled, because the codes are placed
            // inside quoted SQL literals.
            seekstart = seekstart.Replace("\\", "").Replace("'", "''");
            seekend = seekend.Replace("\\", "").Replace("'", "''");

            string SQLstatement = "SELECT VerseID, VerseIDORG, VerseIDLXX, VerseIDVul, Versecode, VersecodeORG, VersecodeLXX, VersecodeVul " +
                "FROM versification WHERE Versecode  >= '" + seekstart +
              "' and Versecode <= '" + seekend + "' ORDER BY Versecode";

            // The dropdown's Tag chooses which verse-code column the range is compared against.
            // Tag values other than these three keep the default Versecode column. Every variant
            // still sorts by Versecode.
            if (((string)this.VersificationToolStripDropdown.Tag) == "BibleORG")
            {
                SQLstatement = "SELECT VerseID, VerseIDORG, VerseIDLXX, VerseIDVul, Versecode, VersecodeORG, VersecodeLXX, VersecodeVul " +
                    "FROM versification WHERE VersecodeORG  >= '" + seekstart +
                "' and VersecodeORG <= '" + seekend + "' ORDER BY Versecode";
            }
            if (((string)this.VersificationToolStripDropdown.Tag) == "BibleLXX")
            {
                SQLstatement = "SELECT VerseID, VerseIDORG, VerseIDLXX, VerseIDVul, Versecode, VersecodeORG, VersecodeLXX, VersecodeVul " +
                    "FROM versification WHERE VersecodeLXX  >= '" + seekstart +
                "' and VersecodeLXX <= '" + seekend + "' ORDER BY Versecode";
            }
            if (((string)this.VersificationToolStripDropdown.Tag) == "BibleVUL")
            {
                SQLstatement = "SELECT VerseID, VerseIDORG, VerseIDLXX, VerseIDVul, Versecode, VersecodeORG, VersecodeLXX, VersecodeVul " +
                    "FROM versification WHERE VersecodeVUL  >= '" + seekstart +
                "' and VersecodeVUL <= '" + seekend + "' ORDER BY Versecode";
            }
            // Passages always come from the "BibleCrawler" entry in DbCodes. Find needs that
            // table's primary key, and a missing row would fail when indexed.
            DataRow r1 = DbCodes.Rows.Find("BibleCrawler");
            string connectvia = (string)r1["connectvia"]; string connectstring = (string)r1["connectstring"];
            // The first query's DataSet becomes the result, and later ones are merged into it.
            // Merge appends rows into tables of the same name, so all references end up in one
            // table.
            if (result.Tables.Count == 0)
            {
                result = ExecuteQueryAndReturnResults(connectvia, connectstring,
                    SQLstatement);
            }
            else
            {
                result.Merge(ExecuteQueryAndReturnResults(connectvia,
                    connectstring, SQLstatement));
            }
        }
        // With no tables at all, the empty tab is removed and the cursor restored before
        // returning.
        if (result.Tables.Count == 0) { tabControl1.Controls.Remove(tabPage2); Cursor.Current = Cursors.Default; return; }
        // The grid stays invisible. It only keeps the merged rows, renamed "RANGE", on the tab for
        // the MouseDown handler and other code working with the page.
        DataGridView dataGridResultsView = new DataGridView();
        dataGridResultsView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        dataGridResultsView.Location = new Point(10, 10);
        dataGridResultsView.Name = "ResultsView";
        dataGridResultsView.Size = new Size(145, 150);
        dataGridResultsView.MouseDown += new MouseEventHandler(dataGridResultsView_MouseDown);
        result.Tables[0].TableName = "RANGE";
        dataGridResultsView.DataSource = result;
        dataGridResultsView.DataMember = result.Tables[0].TableName;
        dataGridResultsView.Visible = false;
        tabPage2.Controls.Add(dataGridResultsView);

        // The tab title is the reference text after the ';' to '~' replacement.
        tabPage2.Text = BibleRefs;
        string HTMLResult = BuildHTMLfromVerselist(result, combo.Text);
        if (UseWebview != "Y")
        {
            WebBrowser webBrowser1 = new WebBrowser();
            webBrowser1.Location = new Point(10, 25);
            webBrowser1.Dock = DockStyle.Fill;
            webBrowser1.Name = "webBrowser1";

            webBrowser1.ContextMenuStrip = this.ConMenuWeb1;
            webBrowser1.IsWebBrowserContextMenuEnabled = false;
            webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
            webBrowser1.TabIndex = 1;
            tabPage2.Controls.Add(webBrowser1);
            WebBrowserDisplayHTML(webBrowser1, HTMLResult);
        } else
        {
            // Same WebView2 setup as the About page, plus a script that suppresses the page's
            // right-click menu.
            var webView2Environment = await CoreWebView2Environment.CreateAsync(userDataFolder: this.MyDataPath);
            var webView1 = new WebView2();
            await webView1.EnsureCoreWebView2Async(webView2Environment);
            //you could prevent a right-click context menu with some JavaScript:
            await webView1.CoreWebView2.ExecuteScriptAsync("window.addEventListener('contextmenu', window => {window.preventDefault();});");
            webView1.Location = new Point(10, 25);

            webView1.Dock = DockStyle.Fill;
            webView1.Name = "webView1";
            webView1.TabIndex = 1;
            webView1.NavigationStarting += webView_Navigating;
            tabPage2.Controls.Add(webView1);
            WebViewDisplayHTML(webView1, HTMLResult);
        }
        
        Cursor.Current = Cursors.Default;
        return;
    }

    /// <summary>
    /// Under Mono the HTML is written to passage.htm and loaded by path. Otherwise it goes straight
    /// into DocumentText, and the file is written only when OutputToFile is "Y". Every write
    /// overwrites the same file.
    /// </summary>
    private void WebBrowserDisplayHTML(WebBrowser webBrowser1, string HTMLText) 
    {
        if (IsRunningOnMono())
        {
            StreamWriter w = new StreamWriter(this.MyDataPath + "\\passage.htm");
            w.WriteLine(HTMLText);
            w.Close();
            webBrowser1.Navigate(this.MyDataPath + "\\passage.htm");
        }
        else
        {
            if (OutputToFile == "Y")
            {
                StreamWriter w2 = new StreamWriter(this.MyDataPath + "\\passage.htm");
                w2.WriteLine(HTMLText);
                w2.Close();
            }
            webBrowser1.DocumentText = HTMLText;
        }
    }
    /// <summary>
    /// NavigateToString is tried first. On any exception the HTML is written to passage.htm and
    /// loaded from disk instead. FileOn stops the OutputToFile branch from writing the same file a
    /// second time.
    /// </summary>
    private void WebViewDisplayHTML(WebView2 webView1, string HTMLText)
    {
        bool FileOn = false;
        try
        {
            webView1.CoreWebView2.NavigateToString(HTMLText);
        }
        catch (Exception)
        {
            StreamWriter w = new StreamWriter(this.MyDataPath + "\\passage.htm");
            w.WriteLine(HTMLText);
            w.Close();
            webView1.CoreWebView2.Navigate(this.MyDataPath + "\\passage.htm");
            FileOn = true;
        }
        if (OutputToFile == "Y" & FileOn == false)
        {
            StreamWriter w2 = new StreamWriter(this.MyDataPath + "\\passage.htm");
            w2.WriteLine(HTMLText);
            w2.Close();
        }
    }


    /// <summary>
    /// An empty DatabaseCode runs nothing. Otherwise the DbCodes row for the code decides between
    /// the lexicon search and a verse search.
    /// </summary>
    private void ExecuteSearch(string DatabaseCode, string WhereClause)
    {
        Cursor.Current = Cursors.WaitCursor;
        if(DatabaseCode != "") {
            DataRow r = DbCodes.Rows.Find(DatabaseCode);
            // A null versification marks a lexicon database. Control passes to
            // ExecuteLexiconSearch and returns before any Bible query is built.
            if (r.IsNull("versification"))
            {
                ExecuteLexiconSearch(DatabaseCode, WhereClause);
                return;
            }
            string connectstring = (string)r["connectstring"];
            string connectvia = (string)r["connectvia"]; string tablename = (string)r["tablename"];
            string displayfield = (string)r["displayfield"]; string versification = (string)r["versification"];
            string databaseType = (string)r["DatabaseType"];

            // Only for Bible.Morph.MT databases: "K" drops rows marked 'Q', "Q" drops rows marked
            // 'K', and "N" keeps only rows with an empty KetivQere. Any other non-empty value adds
            // no filter.
            if (databaseType == "Bible.Morph.MT" && (KetivQere != "")) {
                if(KetivQere == "K")
                    WhereClause = WhereClause + " AND KetivQere != 'Q'";
                if(KetivQere == "Q")
                    WhereClause = WhereClause + " AND KetivQere != 'K'";
                if(KetivQere == "N")
                    WhereClause = WhereClause + " AND KetivQere = ''";
            }

            // By default the searched table's VerseID joins versification.VerseID. Each variant
            // below joins on the column of the database's own versification scheme instead.
            string SQLstatement = "SELECT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul " +
                "  FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseID) where \r\n" + WhereClause;
            if (versification == "Bible.ORG")
            {

                SQLstatement = "SELECT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul " +
                    " FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseIDORG) where \r\n" + WhereClause;
            }
            if (versification == "Bible.LXX")
            {

                // For LXX databases, VerseID and VerseIDLXX also have suffixed book names
                // shortened by nested replace calls, innermost first. For example, 'DanTh' becomes
                // 'Dan' and 'TobS' becomes 'Tob'.
                SQLstatement = "SELECT replace(replace(replace(replace(replace(" +
                    "replace(v.verseID,'SusTh','Sus'),'BelTh','Bel'),'JoshA','Josh'),'JudgA','Judg'),'DanTh','Dan'),'TobS','Tob') as VerseID, " +
                    "v.VerseIDORG, replace(replace(replace(replace(replace(replace(v.VerseIDLXX,'SusTh','Sus')," +
                    "'BelTh','Bel'),'JoshA','Josh'),'JudgA','Judg'),'DanTh','Dan'),'TobS','Tob') as VerseIDLXX, " +
                    "v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul " +
                    " FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseIDLXX) where \r\n" + WhereClause;
            }
            if (versification == "Bible.VUL")
            {
                SQLstatement = "SELECT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul " +
                  " FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseIDVul) where \r\n" + WhereClause;
            }
            // Variant search appends the same WHERE clause run against mtvar. UNION ALL keeps
            // duplicates, so a verse matching in both tables is listed twice.
            if (databaseType == "Bible.Morph.MT" && MTVariantSearch == "Y")
            {
                string v1 = " UNION ALL SELECT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul" +
                    "  FROM mtvar LEFT JOIN versification v ON mtvar.VerseID = v.VerseID where " + WhereClause;
                if (versification == "Bible.ORG")
                {
                    v1 = " UNION ALL SELECT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul" +
                        "  FROM mtvar LEFT JOIN versification v ON mtvar.VerseID = v.VerseIDORG where " + WhereClause;
                }
                if (versification == "Bible.LXX")
                {
                    v1 = " UNION ALL SELECT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul " +
                       " FROM mtvar LEFT JOIN versification v ON mtvar.VerseID = v.VerseIDLXX where " + WhereClause;
                }
                if (versification == "Bible.VUL")
                {

                    v1 = " UNION ALL SELECT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul " +
                        " FROM mtvar LEFT JOIN versification v ON mtvar.VerseID = v.VerseIDVul where " + WhereClause;
                }
                SQLstatement += v1;
            }
            // Placed after the optional UNION, this ORDER BY sorts the combined rows by the
            // standard verse code.
            SQLstatement = SQLstatement + " ORDER BY v.Versecode";

            // Only the executed statement has its Hebrew, then Greek, Unicode converted to
            // betacode. The query box later shows the unconverted SQLstatement.
            string SQLstatement2 = conv.ConvertUnicodeToBetacodeHebrew(SQLstatement);
            SQLstatement2 = conv.ConvertUnicodeToBetacodeGreek(SQLstatement2);
            // The clause is cleaned for the history log and tab title. Line breaks are removed and
            // the text trimmed. The HebrewOrAramaic prefixes are dropped only when followed
            // exactly by " and ".
            WhereClause = WhereClause.Replace("\r\n", "");
            WhereClause = WhereClause.Trim();
            WhereClause = WhereClause.Replace("HebrewOrAramaic='%' and ", "");
            WhereClause = WhereClause.Replace("HebrewOrAramaic='@' and ", "");
            // Each search adds a history row holding the bracketed database code, the cleaned
            // clause and a colour. Family searches are blue, LexDomain searches green, and all
            // others red.
            DataRow dr = table.NewRow();
            dr[0] = "[" + DatabaseCode + "]";  
            dr[1] = WhereClause;
            dr[2] = "red";
            if (WhereClause.StartsWith("HebFamily="))
                dr[2] = "blue";
            if (WhereClause.StartsWith("GrkFamily="))
                dr[2] = "blue";
            if (WhereClause.StartsWith("LexDomain="))
                dr[2] = "green";
            table.Rows.Add(dr);

            DataSet result = ExecuteQueryAndReturnResults(connectvia, connectstring,
                     SQLstatement2);
            DataGridView dataGridResultsView = new DataGridView();
            dataGridResultsView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridResultsView.Location = new Point(10, 10);
            dataGridResultsView.Name = "ResultsView";
            dataGridResultsView.Size = new Size(200, 200);
            dataGridResultsView.MouseDown += new MouseEventHandler(dataGridResultsView_MouseDown);
            // Assumes the query returned at least one table. It is renamed "SearchSet" to serve as
            // the grid's DataMember.
            result.Tables[0].TableName = "SearchSet";
            // The grid Tag keeps the cleaned clause. The menu item's Tag holds the grid name
            // "ResultsView", so DisplayResults_Click can find the grid on the tab.
            dataGridResultsView.Tag = WhereClause;
            dataGridResultsView.DataSource = result;
            dataGridResultsView.DataMember = result.Tables[0].TableName;
            ContextMenuStrip subMenu = new ContextMenuStrip();
            ToolStripMenuItem subMenu1 = new ToolStripMenuItem("Display Results",null, DisplayResults_Click);
            subMenu1.Tag = dataGridResultsView.Name;
            subMenu.Items.Add(subMenu1);
            dataGridResultsView.ContextMenuStrip = subMenu;

            // Each search gets its own tab in tabControlResults, titled with the cleaned clause.
            TabPage tabPage2 = CreateTabPage("Delete");
            tabPage2.Name = "tabPageResults";
            tabPage2.Text = WhereClause;
            tabPage2.Anchor = AnchorStyles.None;
            tabControlResults.Controls.Add(tabPage2);
            tabPage2.Controls.Add(dataGridResultsView);
            // The visible count label and the hidden "lbldatabase" label share a position. The
            // hidden one only carries the database code for the tab's button handlers.
            Label lblResCount = new Label();
            lblResCount.Location = new Point(250, 10);
            lblResCount.Size = new Size(70, 30);
            lblResCount.Text = "Count = " + Convert.ToString(result.Tables[0].Rows.Count);
            lblResCount.Name = "ResultCount";
            tabPage2.Controls.Add(lblResCount);
            Label lblDatabase = new Label();
            lblDatabase.Location = new Point(250, 10);
            lblDatabase.Size = new Size(400, 30);
            lblDatabase.Text = DatabaseCode;
            lblDatabase.Visible = false;
            lblDatabase.Name = "lbldatabase";
            tabPage2.Controls.Add(lblDatabase);
            // The query box shows the SQL before betacode conversion, followed by blank lines. The
            // caret is moved to the end further down so the box scrolls past them.
            TextBox tbQuery = new TextBox();
            tbQuery.Location = new Point(250, 40);
            tbQuery.Size = new Size(650, 100);
            tbQuery.Font = new Font("Ezra SIL", 10f);
            tbQuery.Multiline = true;
            tbQuery.Text = SQLstatement + "\r\n\r\n\r\n";
            tbQuery.Name = "QueryText";
            tabPage2.Controls.Add(tbQuery);
            // The Show, Requery, +Bucket and -Bucket buttons sit in a row at 80-pixel steps. All
            // four share TabIndex 1.
            Button btnShow = new Button();
            btnShow.Location = new Point(320, 1);
            btnShow.Size = new Size(70, 30);
            btnShow.TabIndex = 1;
            btnShow.Text = "Show";
            btnShow.UseVisualStyleBackColor = true;
            btnShow.Click += new EventHandler(ShowButton_Click);
            tabPage2.Controls.Add(btnShow);
            Button btnRequery = new Button();
            btnRequery.Location = new Point(400, 1);
            btnRequery.Size = new Size(70, 30);
            btnRequery.TabIndex = 1;
            btnRequery.Text = "Requery";
            btnRequery.UseVisualStyleBackColor = true;
            btnRequery.Click += new EventHandler(ReQueryButton_Click);
            tabPage2.Controls.Add(btnRequery);
            Button btnBucketOR = new Button();
            btnBucketOR.Location = new Point(480, 1);
            btnBucketOR.Size = new Size(70, 30);
            btnBucketOR.TabIndex = 1;
            btnBucketOR.Text = "+Bucket";
            btnBucketOR.UseVisualStyleBackColor = true;
            btnBucketOR.Click += new EventHandler(BucketCopy_Click);
            tabPage2.Controls.Add(btnBucketOR);
            Button btnBucketNOT = new Button();
            btnBucketNOT.Location = new Point(560, 1);
            btnBucketNOT.Size = new Size(70, 30);
            btnBucketNOT.TabIndex = 1;
            btnBucketNOT.Text = "-Bucket";
            btnBucketNOT.UseVisualStyleBackColor = true;
            btnBucketNOT.Click += new EventHandler(BucketNOT_Click);
            tabPage2.Controls.Add(btnBucketNOT);
            tabControlResults.SelectTab(tabPage2);
            tabControlResults.Show();
            // Column 0 is VerseID, the first field in the SELECT list. It is widened to 200 pixels
            // once the grid has been bound and placed on the shown tab.
            dataGridResultsView.Columns[0].Width = 200;
            tbQuery.SelectionStart = tbQuery.Text.Length;
            tbQuery.ScrollToCaret();
            tbQuery.Refresh();         
            Cursor.Current = Cursors.Default;
        }
    }
}
}
