/*
 * Builds the form's parallel Hebrew–Greek views and a small regular-expression search builder.
 * DisplayParallelLXXSearch and BuildParallelTable read a connection and query pieces from rows of
 * the DbCodes table, run them through ExecuteQueryAndReturnResults, and turn the rows into HTML,
 * using the convert helpers to change betacode into Unicode. CreateParallelTable fills the
 * MTPhraseFull and LXXPhraseFull columns of the local parallel table, the same names
 * BuildParallelTable reads from its result rows. RegExpBuilder creates a tab whose controls the
 * click handlers find again by name: list boxes pick a database and a field, Add puts pattern
 * pieces into a grid, Build joins them into a REGEXP condition, and Execute passes the text to a
 * search routine chosen by database type.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BibleCrawler;
using Emdros;
using Microsoft.Web.WebView2.Core;
using System.Diagnostics;
using HtmlAgilityPack;
using MySql.Data.MySqlClient;
using System.Data;
using System.Web;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Security.Policy;
using System.Security.Cryptography;



namespace BibleCrawler
{
    public partial class BCForm : Form
    {
        /// <summary>
        /// Shows in a new tab how one Greek lemma renders Hebrew lemmas in the parallel data: first
        /// a summary of Hebrew lemmas with counts and glosses, then a detail table of every
        /// matching aligned phrase pair. WhereClause is expected in the form GrkLemma='...',
        /// because the heading and the tab title remove exactly that prefix and the quotes to get
        /// the lemma back. The method is async void so the WebView2 setup can be awaited.
        /// </summary>
        private async void DisplayParallelLXXSearch(string WhereClause)
        {
            Cursor.Current = Cursors.WaitCursor;

            //ConvertGreekLemmaInWhereClauseToBetacode?
            WhereClause = convert.ConvertUnicodeToBetacodeGreek(WhereClause);

            // Settings come from the "PARS" row of DbCodes, and each "[MT]" placeholder in them is
            // replaced by DefaultMT, the same prefix used for the parallel and lexicon table names
            // in the summary query.
            DataRow DbCode = DbCodes.Rows.Find("PARS");
            string ConnectionType = (string)DbCode["connectvia"];
            string ConnectStr = (string)DbCode["connectstring"];
            ConnectStr = ConnectStr.Replace("[MT]", DefaultMT);
            string Tables = (string)DbCode["tablename"];
            Tables.Replace("[MT]", DefaultMT);
            string SelectClause = (string)DbCode["SELECTclause"];
            SelectClause = SelectClause.Replace("[MT]", DefaultMT);
            string FromClause = (string)DbCode["FROMclause"];
            FromClause = FromClause.Replace("[MT]", DefaultMT);
            // Create and execute the query based on the connection type
            StringBuilder HTMLText = new StringBuilder(HTMLHead);
            // The summary query groups the matching parallel rows by Hebrew lemma and counts them,
            // most frequent first, skipping rows with a non-empty DisplacedLink. The left join
            // keeps lemmas that have no lexicon entry, whose gloss is then empty, and joins only
            // lexicon rows whose HebrewOrAramaic is '@'.
            string strSQL = "SELECT " + DefaultMT + "parallel.HebLemma, count(" + DefaultMT + "parallel.hebLemma) AS lemmacount, " + DefaultMT + "lexicon.Gloss as Gloss " +
                "FROM " + DefaultMT + "parallel LEFT JOIN " + DefaultMT + "lexicon ON " + DefaultMT
                + "parallel.Heblemma = " + DefaultMT + "lexicon.Heblemma and " + DefaultMT + "lexicon.HebrewOrAramaic = '@' where " + WhereClause + " and (DisplacedLink " +
                "is null or DisplacedLink = '') group by " + DefaultMT + "parallel.HebLemma order by lemmacount DESC";

            // The lemma shown in the heading is the where clause with "GrkLemma='" and every quote
            // removed, converted back to Unicode.
            HTMLText.Append("<table border=1 cellspacing=1 cellpadding=1><td colspan = '3'> How <span class='greekfont'>" + convert.ConvertBetacodeGreekToUnicode(WhereClause.Replace("GrkLemma='", "")
                .Replace("'", "")) + "</span> translates the MT (Summary)</td>");
           
            DataSet Data = ExecuteQueryAndReturnResults(ConnectionType, ConnectStr, strSQL);

            // Each row holds one Hebrew lemma. Data.Tables[0] is the single result set of the
            // query.
            foreach (DataRow dataRow in Data.Tables[0].Rows)
            {
                // Process the row data here
                string HebLemma = dataRow["HebLemma"].ToString();
                string Count = dataRow["Lemmacount"].ToString();
                string Gloss = dataRow["Gloss"].ToString();
                        

                HTMLText.Append("<tr> ");
                string generatedUnicodeHebLemma = convert.ConvertBetacodeHebrewToUnicode(HebLemma, "Y", "@");
                // When the conversion yields an empty string, the cell shows "[Not Translated]",
                // and that label also becomes the lookup value in the link and tooltip.
                if (generatedUnicodeHebLemma == "")
                {
                    generatedUnicodeHebLemma = "[Not Translated]";
                }
                // The link asks for a lookup of this Hebrew lemma in the DefaultMT database, and
                // the tooltip repeats the condition. BuildHTMLPopup combines link, tooltip and
                // visible text into the cell, with "HE" passed here and "EL" for the Greek cells.
                string unicodelink = "https://passages.example/biblecrawler.aspx?lookup=[" + DefaultMT + "]~HebLemma='" + generatedUnicodeHebLemma + "'###";
                string unicodetooltip = "HebLemma=" + generatedUnicodeHebLemma + "\r\n";
                HTMLText.Append("<td CLASS= \"hebrewfont\"> <p> " + BuildHTMLPopup(unicodelink, unicodetooltip, generatedUnicodeHebLemma, "", "HE", "") + " </p></td>");
                HTMLText.Append("<td> " + Count + " </td>");
                HTMLText.Append("<td> " + Gloss + " </td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");

            // The detail query uses the configured SELECT and FROM clauses with the same condition
            // and DisplacedLink filter, and is ordered by Hebrew lemma so that the rows for one
            // lemma sit together.
            strSQL = "SELECT " + SelectClause + " FROM " + FromClause + " where \r\n" + WhereClause + " and (DisplacedLink is null or DisplacedLink = '') " + 
                "order by HebLemma";

            HTMLText.Append("<p><table border=1 cellspacing=1 cellpadding=1>");
            DataSet Data2 = ExecuteQueryAndReturnResults(ConnectionType, ConnectStr, strSQL);
            foreach (DataRow dataRow in Data2.Tables[0].Rows)
            {
                // Process the row data here
                string HebLemma = dataRow["HebLemma"].ToString();
                string MTVerseId = dataRow["MTVerseID"].ToString();
                string MTPhrase = dataRow["MTPhrase"].ToString();
                string GrkLemma = dataRow["GrkLemma"].ToString();
                string LXXVerseId = dataRow["LXXVerseID"].ToString();
                string LXXPhrase = dataRow["LXXPhrase"].ToString();
                string generatedUnicodeHebPhrase = "";
                string generatedUnicodeGrkPhrase = "";

                // Underscores are removed from the MT phrase before conversion.
                // CreateParallelTable strips them the same way when it stores full MT phrases.
                MTPhrase = MTPhrase.Replace("_", "");
                generatedUnicodeHebPhrase = convert.ConvertBetacodeHebrewToUnicode(MTPhrase, "Y", "@");


                generatedUnicodeGrkPhrase = convert.ConvertBetacodeGreekToUnicode(LXXPhrase);
                string generatedUnicodeGrkLemma = convert.ConvertBetacodeGreekToUnicode(GrkLemma);

                // The Greek lemma link targets the LXX lookup, mirroring the Hebrew lemma link
                // built further down for each row.
                string unicodelinkOCG = "https://passages.example/biblecrawler.aspx?lookup=[LXX]~GrkLemma='" + generatedUnicodeGrkLemma + "'###";
                string unicodetooltipOCG = "GrkLemma=" + generatedUnicodeGrkLemma + "\r\n";

                // Cells in each row, in order: Greek lemma, Greek phrase, LXX verse, MT verse,
                // Hebrew phrase, Hebrew lemma. The Hebrew cells are right-aligned.
                HTMLText.Append("<tr> ");
                HTMLText.Append("<td CLASS= \"greekfont\"> <p> " + BuildHTMLPopup(unicodelinkOCG, unicodetooltipOCG, generatedUnicodeGrkLemma, "", "EL", "") + " </p></td>");
                HTMLText.Append("<td CLASS= \"greekfont\"> <p> " + generatedUnicodeGrkPhrase + " </p></td>");

                // Verse cells link to a passage view. The LXX verse uses the Bible.LXX
                // versification and the MT verse uses Bible.ORG, so each id is read in its own
                // numbering.
                HTMLText.Append("<td> <p> " + BuildHTMLPopup("https://passages.example/biblecrawler.aspx?passage=" + LXXVerseId + "&versification=Bible.LXX",LXXVerseId,LXXVerseId,"","","") + " </p></td>");
                HTMLText.Append("<td> <p> " + BuildHTMLPopup("https://passages.example/biblecrawler.aspx?passage=" + MTVerseId + "&versification=Bible.ORG", MTVerseId, MTVerseId, "", "", "") + " </p></td>");

                HTMLText.Append("<td CLASS= \"hebrewfont\"> <p align=right> " + generatedUnicodeHebPhrase + " </p> </td>");

                // Unlike the summary, the detail table does not replace an empty lemma, so the
                // cell and the link carry whatever the conversion returns.
                string generatedUnicodeHebLemma = convert.ConvertBetacodeHebrewToUnicode(HebLemma, "Y", "@");
                string unicodelinkHCG = "https://passages.example/biblecrawler.aspx?lookup=[" + DefaultMT + "]~HebLemma='" + generatedUnicodeHebLemma + "'###";
                string unicodetooltipHCG = "HebLemma=" + generatedUnicodeHebLemma + "\r\n";

                HTMLText.Append("<td CLASS= \"hebrewfont\"> <p align=right> " +
                    BuildHTMLPopup(unicodelinkHCG, unicodetooltipHCG, generatedUnicodeHebLemma, "", "HE", "")
                    + " </p> </td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");

            // The page is added to tabControl1 only after its browser has been given the HTML. It
            // is then selected and its title is set to the Unicode Greek lemma.
            TabPage tp2 = CreateTabPage("Delete");
            // Any UseWebview value other than "Y" selects the WinForms WebBrowser. Its own context
            // menu is switched off in favour of ConMenuWeb1, and link clicks go to
            // webBrowser1_Navigating.
            if (UseWebview != "Y")
            {
                WebBrowser webBrowser1 = new WebBrowser();
                webBrowser1.Location = new Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";
                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                webBrowser1.IsWebBrowserContextMenuEnabled = false;
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                webBrowser1.TabIndex = 1;
                tp2.Controls.Add(webBrowser1);
                WebBrowserDisplayHTML(webBrowser1, HTMLText.ToString());
            }
            else
            {
                // The WebView2 environment uses MyDataPath as its user data folder. The core is
                // initialised before the HTML is handed to WebViewDisplayHTML, which is why both
                // awaits come first.
                var env = await CoreWebView2Environment.CreateAsync(null, MyDataPath);
                var webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                await webView1.EnsureCoreWebView2Async(env);
                webView1.Location = new Point(10, 25);
                webView1.Dock = DockStyle.Fill;
                webView1.Name = "webView1";
                webView1.TabIndex = 1;
                webView1.NavigationStarting += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                WebViewDisplayHTML(webView1, HTMLText.ToString());
                tp2.Controls.Add(webView1);
            }
            tabControl1.Controls.Add(tp2);

            tabControl1.SelectTab(tp2);
            tabControl1.Show();
            tp2.Text = convert.ConvertBetacodeGreekToUnicode(WhereClause.Replace("GrkLemma='", "").Replace("'", ""));

            // Restores the cursor set at the start of the method.
            Cursor.Current = Cursors.Default;

        } // DisplayParallelLXXSearch()

        /// <summary>
        /// Returns an HTML table of the aligned phrases of one verse from the database named by
        /// DatabaseCode; the caller decides where to show it. Each row has four cells: the full
        /// Hebrew phrase converted to Unicode, MTPhrase and LXXPhrase as returned by the query, and
        /// the full Greek phrase converted to Unicode.
        /// </summary>
        private string BuildParallelTable(string VerseID, string DatabaseCode, string OriginalVerseId)
        {
            DataRow DbCode = DbCodes.Rows.Find(DatabaseCode);
            string ConnectionType = (string)DbCode["connectvia"];
            string ConnectStr = (string)DbCode["connectstring"];
            // Both the [MT] and the [GNT] placeholders in the connection string are filled here,
            // whereas the PARS path fills only [MT].
            ConnectStr = ConnectStr.Replace("[MT]", DefaultMT);
            ConnectStr = ConnectStr.Replace("[GNT]", DefaultGNT);
            string Tables = (string)DbCode["tablename"];
            string SelectClause1 = (string)DbCode["SELECTclause"];
            string FromClause1 = (string)DbCode["FROMclause"];
            string versification = (string)DbCode["versification"];
            // A PreFetch value that starts with "PreFetch" replaces connectvia as the connection
            // type passed to ExecuteQueryAndReturnResults. Any other value keeps connectvia.
            string PrefetchSwitch = (string)DbCode["PreFetch"];
            if (PrefetchSwitch.StartsWith("PreFetch"))
            {
                ConnectionType = PrefetchSwitch;

            }
            // Create and execute the query based on the connection type
            string strSQL = "SELECT " + SelectClause1 + " FROM " + FromClause1 +
                " where VerseID = '" + (VerseID ?? "").Replace("'", "''") + "'";

            // In the query, VerseID has its single quotes doubled and null becomes empty. For
            // example, O'X becomes 'O''X'.
            DataSet Data2 = ExecuteQueryAndReturnResults(ConnectionType, ConnectStr, strSQL);
            StringBuilder HTMLText = new StringBuilder();
            HTMLText.Append(HTMLHead);

            HTMLText.Append("<table border=1 cellspacing=1 cellpadding=1> ");
            //Iterate through each row and concatenate to HTMLText

            foreach (DataRow dataRow in Data2.Tables[0].Rows)
            {
                // Process the row data here
                string MTStartSequence = dataRow["MTStartSequence"].ToString();
                string MTEndSequence = dataRow["MTEndSequence"].ToString();
                string MTPhrase = dataRow["MTPhrase"].ToString();
                string LXXPhrase = dataRow["LXXPhrase"].ToString();
                string LXXVerseID = dataRow["LXXVerseID"].ToString();
                string LXXStartSequence = dataRow["LXXStartSequence"].ToString();
                string LXXEndSequence = dataRow["LXXEndSequence"].ToString();
                string MTPhraseFull = dataRow["MTPhraseFull"].ToString();
                string LXXPhraseFull = dataRow["LXXPhraseFull"].ToString();


                // Only the two Full columns are converted from betacode. The MTPhrase and
                // LXXPhrase cells are appended exactly as the query returns them.
                HTMLText.Append("<tr> <td CLASS= \"hebrewfont\"> <p align=right> ").Append(convert.ConvertBetacodeHebrewToUnicode(
                    MTPhraseFull, "Y", "@")).Append(" </p> </td>");
                HTMLText.Append("<td> <p> ").Append(MTPhrase).Append(" </p></td>");
                HTMLText.Append("<td> <p> ").Append(LXXPhrase).Append(" </p></td>");

                HTMLText.Append("<td CLASS= \"greekfont\"> <p> ").Append(convert.ConvertBetacodeGreekToUnicode(LXXPhraseFull)).Append(" </p></td></tr>");

            }
            HTMLText.Append("</table>");
            return HTMLText.ToString();
        }

        /// <summary>
        /// Fills in the full phrase text for every aligned row. It reads all rows from the source
        /// configured as "PAR", fetches the betacode for each row's MT and LXX sequence ranges, and
        /// writes the results back into the local MySQL parallel table, one UPDATE per row, keyed
        /// by SequenceNumber.
        /// </summary>
        private void CreateParallelTable()
        {
            DataRow DbCode = DbCodes.Rows.Find("PAR");
            string ConnectStr = (string)DbCode["connectstring"];
            string ConnectionType = (string)DbCode["connectvia"];
            string Tables = (string)DbCode["tablename"];
            string SelectClause1 = (string)DbCode["SELECTclause"];
            string FromClause1 = (string)DbCode["FROMclause"];
            string versification = (string)DbCode["versification"];

            // Create and execute the query based on the connection type
            string strSQL = "SELECT " + SelectClause1 + " FROM " + FromClause1;

            DataSet Data2 = ExecuteQueryAndReturnResults(ConnectionType, ConnectStr, strSQL);

            // Connect to MySQL and execute the update query for each row in Data2
            ConnectStr = MySQLLocal;

            // Rows are read through PAR's connection, but updates always go to MySQLLocal. A
            // single MySqlConnection object is opened and closed around each UPDATE.
            MySqlConnection conn = new MySqlConnection(ConnectStr);
            foreach (DataRow dataRow in Data2.Tables[0].Rows)
            {
                // Process the row data here
                string VerseID = dataRow["VerseID"].ToString();
                string SequenceNumber = dataRow["SequenceNumber"].ToString();
                string MTStartSequence = dataRow["MTStartSequence"].ToString();
                string MTEndSequence = dataRow["MTEndSequence"].ToString();
                string MTPhrase = dataRow["MTPhrase"].ToString();
                string LXXPhrase = dataRow["LXXPhrase"].ToString();
                string LXXVerseID = dataRow["LXXVerseID"].ToString();
                string LXXStartSequence = dataRow["LXXStartSequence"].ToString();
                string LXXEndSequence = dataRow["LXXEndSequence"].ToString();
                string rawMTPhraseFull = "";
                string rawLXXPhraseFull = "";

                // When a row has no MT start sequence, no lookup is made and an empty string is
                // stored. For example, MTStartSequence "" with LXXStartSequence "3" stores LXX
                // text only.
                if (MTStartSequence != "")
                {
                    // GetVerseBetacode receives the verse id twice, the text family ("MT" or
                    // "LXX"), and the start and end sequence of the span.
                    rawMTPhraseFull = GetVerseBetacode(VerseID, "MT", VerseID, MTStartSequence, MTEndSequence);

                }
                if (LXXStartSequence != "")
                {
                    rawLXXPhraseFull = GetVerseBetacode(LXXVerseID, "LXX", LXXVerseID, LXXStartSequence, LXXEndSequence);
                }
                // Underscores are removed only from the MT text, matching the removal applied to
                // MTPhrase when it is displayed.
                rawMTPhraseFull = rawMTPhraseFull.Replace("_", "");
                // The phrase text is passed as parameters rather than placed in the SQL string, so
                // quotes inside the betacode need no escaping.
                MySqlCommand cmd2 = new MySqlCommand("UPDATE parallel SET MTPhraseFull = @MTPhraseFull, LXXPhrasefull = @LXXPhraseFull"
                    + " Where SequenceNumber = @SequenceNumber", conn);
                cmd2.Parameters.AddWithValue("@MTPhraseFull", rawMTPhraseFull);
                cmd2.Parameters.AddWithValue("@LXXPhraseFull", rawLXXPhraseFull);
                cmd2.Parameters.AddWithValue("@SequenceNumber", SequenceNumber);
                cmd2.Connection.Open();
                cmd2.ExecuteNonQuery();
                cmd2.Connection.Close();
            }
        }

        /// <summary>
        /// Creates the RegExp tab. It holds a database list, a field list that is filled when a
        /// database is chosen, radio options with count boxes, an Add button, the element grid, the
        /// expression box, and the Clear, Build and Execute buttons. The handlers find controls by
        /// Name through tp2.Controls or groupBox3.Controls, so those names and parent containers
        /// must stay in step with the lookups.
        /// </summary>
        public void RegExpBuilder()
        //Builds RegExp for use in searches.
        {
            //Building the search tab
            TabPage tp2 = CreateTabPage("Delete");
            tabControl1.Controls.Add(tp2);
            tabControl1.SelectTab(tp2);
            tabControl1.Show();
            tp2.Text = "RegExp";

            Label databaseLabel = new Label();
            databaseLabel.AutoSize = true;
            databaseLabel.Location = new Point(5, 10);
            databaseLabel.Text = "Database";
            tp2.Controls.Add(databaseLabel);


            // Although the variable is called firstCombo, it is a ListBox named listboxDbCodes.
            // Selecting an item refills the field list through
            // listboxDbCodes_SelectedIndexChanged.
            ListBox firstCombo = new ListBox();
            firstCombo.Location = new Point(5, 30);
            firstCombo.Size = new Size(100, 150);
            firstCombo.Name = "listboxDbCodes";
            firstCombo.SelectedIndexChanged += new EventHandler(listboxDbCodes_SelectedIndexChanged);

            foreach (DataRow dbCodeTuple in DbCodes.Rows)
            {
                string DatabaseType = (string)dbCodeTuple["databasetype"];
                string Database = (string)dbCodeTuple["shortname"];
                string fields = (string)dbCodeTuple["tablename"];
                // Only the three database types that ExecuteSearchButton_Click can dispatch are
                // offered.
                if (DatabaseType == "Bible.Morph"  | DatabaseType == "Bible" | DatabaseType =="Lexicon")
                {
                    firstCombo.Items.Add(Database);
                };
                tp2.Controls.Add(firstCombo);

                Label b = new Label();
                b.AutoSize = true;
                b.Location = new Point(120, 10);
                b.Text = "Search Field";
                tp2.Controls.Add(b);

                ListBox secondCombo = new ListBox();
                secondCombo.Location = new Point(120, 30);
                secondCombo.Size = new Size(100, 150);
                secondCombo.Name = "listboxDbFields";

                tp2.Controls.Add(secondCombo);

            }

            // Each radio option maps to one kind of pattern built in AddElementButton_Click.
            // Because all the options sit in groupBox3, checking one unchecks the others.
            RadioButton literalString = new RadioButton();
            literalString.AutoSize = true;
            literalString.Location = new Point(12, 25);
            literalString.Name = "rbLiteralString";
            literalString.Size = new Size(171, 17);
            literalString.TabIndex = 0;
            literalString.TabStop = true;
            literalString.Text = "Exact match - . wildcard eg. vq.3m.";
            literalString.UseVisualStyleBackColor = true;

            RadioButton anyCombo = new RadioButton();
            anyCombo.AutoSize = true;
            anyCombo.Location = new Point(12, 50);
            anyCombo.Name = "rbAnyCombo";
            anyCombo.Size = new Size(268, 17);
            anyCombo.TabIndex = 1;
            anyCombo.TabStop = true;
            anyCombo.Text = "Any combination of one or more of these characters";
            anyCombo.UseVisualStyleBackColor = true;

            RadioButton anyIntervening = new RadioButton();
            anyIntervening.AutoSize = true;
            anyIntervening.Location = new Point(12, 75);
            anyIntervening.Name = "rbIntervening";
            anyIntervening.Size = new Size(211, 17);
            anyIntervening.TabIndex = 2;
            anyIntervening.TabStop = true;
            anyIntervening.Text = "Any intervening characters (same word)";
            anyIntervening.UseVisualStyleBackColor = true;

            RadioButton anyInterveningPlus = new RadioButton();
            anyInterveningPlus.AutoSize = true;
            anyInterveningPlus.Location = new Point(12, 100);
            anyInterveningPlus.Name = "rbInterveningPlus";
            anyInterveningPlus.Size = new Size(223, 17);
            anyInterveningPlus.TabIndex = 3;
            anyInterveningPlus.TabStop = true;
            anyInterveningPlus.Text = "Any intervening characters (inc new word)";
            anyInterveningPlus.UseVisualStyleBackColor = true;

            RadioButton anyHebCons = new RadioButton();
            anyHebCons.AutoSize = true;
            anyHebCons.Location = new Point(12, 125);
            anyHebCons.Name = "rbHebCons";
            anyHebCons.Size = new Size(223, 17);
            anyHebCons.TabIndex = 3;
            anyHebCons.TabStop = true;
            anyHebCons.Text = "Any Hebrew Consonant";
            anyHebCons.UseVisualStyleBackColor = true;

            // textBox1 belongs to the literal option and textBox2 to the any-combination option.
            // textBox3 and textBox4 hold the maximum counts for the two intervening options, next
            // to the "# chars" labels.
            TextBox textBox1 = new TextBox();
            textBox1.Location = new Point(300, 17);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(60, 20);
            textBox1.TabIndex = 5;

            TextBox textBox2 = new TextBox();
            textBox2.Location = new Point(300, 46);
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(60, 20);
            textBox2.TabIndex = 6;

            TextBox textBox3 = new TextBox();
            textBox3.Location = new Point(300, 73);
            textBox3.Name = "textBox3";
            textBox3.Size = new Size(60, 20);
            textBox3.TabIndex = 7;

            TextBox textBox4 = new TextBox();
            textBox4.Location = new Point(300, 100);
            textBox4.Name = "textBox4";
            textBox4.Size = new Size(60, 20);
            textBox4.TabIndex = 8;

            Label label1 = new Label();
            label1.AutoSize = true;
            label1.Location = new Point(248, 78);
            label1.Name = "label1";
            label1.Size = new Size(43, 13);
            label1.TabIndex = 9;
            label1.Text = "# chars";

            Label label2 = new Label();
            label2.AutoSize = true;
            label2.Location = new Point(248, 103);
            label2.Name = "label2";
            label2.Size = new Size(43, 13);
            label2.TabIndex = 10;
            label2.Text = "# chars";

            GroupBox groupBox3 = new GroupBox();
            groupBox3.Controls.Add(label2);
            groupBox3.Controls.Add(label1);
            groupBox3.Controls.Add(textBox4);
            groupBox3.Controls.Add(textBox3);
            groupBox3.Controls.Add(textBox1);
            groupBox3.Controls.Add(textBox2);
            groupBox3.Controls.Add(anyInterveningPlus);
            groupBox3.Controls.Add(anyIntervening);
            groupBox3.Controls.Add(literalString);
            groupBox3.Controls.Add(anyCombo);
            groupBox3.Controls.Add(anyHebCons);
            groupBox3.Location = new Point(240, 9);
            groupBox3.Size = new Size(366, 150);
            groupBox3.Name = "groupBox3";
            groupBox3.TabIndex = 9;
            groupBox3.TabStop = false;

            tp2.Controls.Add(groupBox3);

            Button AddElementButton = new Button();
            AddElementButton.Location = new Point(300, 160);
            AddElementButton.Size = new Size(150, 25);
            AddElementButton.TabIndex = 1;
            AddElementButton.Text = "Add REGEXP Element";
            AddElementButton.UseVisualStyleBackColor = true;
            AddElementButton.Click += AddElementButton_Click;

            tp2.Controls.Add(AddElementButton);

            // The grid has Type, Data and RegExp columns. Only RegExp is read back when the
            // expression is built.
            DataGridView RegExpGrid = new DataGridView()
            {
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize
            };


            RegExpGrid.Location = new System.Drawing.Point(240, 190);
            RegExpGrid.Size = new System.Drawing.Size(366, 100);
            RegExpGrid.Name = "RegExpGrid";

            RegExpGrid.Columns.Add("Type", "Type");
            RegExpGrid.Columns.Add("Data", "Data");
            RegExpGrid.Columns.Add("RegExp", "RegExp");

            tp2.Controls.Add(RegExpGrid);

            Label sText = new Label();
            sText.AutoSize = true;
            sText.Location = new Point(650, 10);
            sText.Text = "Search Expression";
            tp2.Controls.Add(sText);

            TextBox searchText = new TextBox();
            searchText.Location = new Point(650, 30);
            searchText.Size = new Size(300, 150);
            searchText.Multiline = true;
            searchText.Name = "searchtext";
            tp2.Controls.Add(searchText);

            Button ClearSearchButton = new Button();
            ClearSearchButton.Location = new Point(650, 200);
            ClearSearchButton.Size = new Size(50, 25);
            ClearSearchButton.TabIndex = 1;
            ClearSearchButton.Name = "ClearSearchButton";
            ClearSearchButton.Text = "Clear";
            ClearSearchButton.UseVisualStyleBackColor = true;
            ClearSearchButton.Click += ClearSearchButton_Click;

            tp2.Controls.Add(ClearSearchButton);

            Button BuildSearchButton = new Button();
            BuildSearchButton.Location = new Point(710, 200);
            BuildSearchButton.Size = new Size(150, 25);
            BuildSearchButton.TabIndex = 1;
            BuildSearchButton.Name = "BuildSearchButton";
            BuildSearchButton.Text = "Build Search Expression";
            BuildSearchButton.UseVisualStyleBackColor = true;
            // Build and Execute start disabled. Add enables Build, and Build enables Execute.
            BuildSearchButton.Enabled = false;
            BuildSearchButton.Click += BuildSearchButton_Click;

            tp2.Controls.Add(BuildSearchButton);

            Button ExecSearchButton = new Button();
            ExecSearchButton.Location = new Point(860, 200);
            ExecSearchButton.Size = new Size(85, 25);
            ExecSearchButton.Name = "ExecuteSearchButton";
            ExecSearchButton.TabIndex = 1;
            ExecSearchButton.Text = "Execute Search";
            ExecSearchButton.UseVisualStyleBackColor = true;
            ExecSearchButton.Enabled = false;
            ExecSearchButton.Click += ExecuteSearchButton_Click;

            tp2.Controls.Add(ExecSearchButton);
        }  // RegExpBuilder

        /// <summary>
        /// Fills the field list for the chosen database with the row's searchfields array, skipping
        /// null entries, then adds its displayfield last. For example, searchfields {A, null, B}
        /// with displayfield D gives A, B, D.
        /// </summary>
        private void listboxDbCodes_SelectedIndexChanged(object sender, EventArgs e)
        {
            ListBox sourceListBox = (ListBox)sender;

            // Check if an item is selected
            if (sourceListBox.SelectedItems.Count > 0)
            {
                // The field list is found by name among the controls of the list box's parent, the
                // tab page.
                ListBox secondCombo = (ListBox)sourceListBox.Parent.Controls["listboxDbFields"];

                DataRow ThisRow = DbCodes.Rows.Find(((string)sourceListBox.SelectedItem));
                string DisplayField = (string)ThisRow["displayfield"];
                // The cast requires the searchfields column of DbCodes to hold a string array, not
                // text.
                string[] SearchFields = (string[])ThisRow["searchfields"];
                secondCombo.Items.Clear();
                foreach (string SearchField in SearchFields)
                {
                    if (SearchField != null)
                    {
                        secondCombo.Items.Add(SearchField);
                    }
                }
                secondCombo.Items.Add(DisplayField);
            }
        } // listboxDbCodes_SelectedIndexChanged

        /// <summary>
        /// Adds a pattern element to the grid for the checked option. The radio buttons are
        /// exclusive, so at most one row is added per click. If none is checked, nothing is added,
        /// but Build is still enabled.
        /// </summary>
        private void AddElementButton_Click(object sender, EventArgs e)
        {
            Button parentButton = (Button)sender;
            TabPage tp2 = (TabPage)parentButton.Parent;
            DataGridView RegExpGrid = (DataGridView)tp2.Controls["RegExpGrid"];
            GroupBox groupBox3 = (GroupBox)tp2.Controls["groupBox3"];
            RadioButton anyCombo = (RadioButton)groupBox3.Controls["rbAnyCombo"];
            RadioButton literalString = (RadioButton)groupBox3.Controls["rbLiteralString"];
            RadioButton anyIntervening = (RadioButton)groupBox3.Controls["rbIntervening"];
            RadioButton anyInterveningPlus = (RadioButton)groupBox3.Controls["rbInterveningPlus"];
            RadioButton anyHebCons = (RadioButton)groupBox3.Controls["rbHebCons"];
            TextBox textBox1 = (TextBox)groupBox3.Controls["textBox1"];
            TextBox textBox2 = (TextBox)groupBox3.Controls["textBox2"];
            TextBox textBox3 = (TextBox)groupBox3.Controls["textBox3"];
            TextBox textBox4 = (TextBox)groupBox3.Controls["textBox4"];
            Button BuildSearchButton = (Button)tp2.Controls["BuildSearchButton"];

            if (literalString.Checked == true)
            {
                // A literal element puts the typed text into the pattern unchanged.
                RegExpGrid.Rows.Add("LiteralString", textBox1.Text, textBox1.Text);
            }


            if (anyCombo.Checked == true)
            {
                // Any-combination: the text "ABC" gives [ABC]{1,3}, which matches one to three
                // characters from the typed set.
                RegExpGrid.Rows.Add("Any Combo", textBox2.Text, "[" + textBox2.Text + "]{1," + textBox2.Text.Length + "}");
            }

            if (anyIntervening.Checked == true)
            {
                // Intervening: a count of "4" gives the consonant class followed by {0,4},
                // matching up to four of those characters within the word.
                RegExpGrid.Rows.Add("Intervening", textBox3.Text, "[)BGDHWZX+YKLMNS(PCQR#&$T)]{0," + textBox3.Text + "}");
            }

            if (anyInterveningPlus.Checked == true)
            {
                // Same as the intervening option, but the class also contains a space, so the gap
                // may run into the next word.
                RegExpGrid.Rows.Add("InterveningPlus", textBox4.Text, "[ )BGDHWZX+YKLMNS(PCQR#&$T)]{0," + textBox4.Text + "}");
            }

            if (anyHebCons.Checked == true)
            {
                // A single consonant with no count. The Data cell is left empty.
                RegExpGrid.Rows.Add("Heb Cons", "", "[)BGDHWZX+YKLMNS(PCQR#&$T)]");
            }

            BuildSearchButton.Enabled = true;

        } // AddElementButton_Click

        /// <summary>
        /// Empties the expression text and disables Build and Execute. Grid rows and list
        /// selections are left as they are.
        /// </summary>
        private void ClearSearchButton_Click(object sender, EventArgs e)
        {
            Button parentButton = (Button)sender;
            TabPage tp2 = (TabPage)parentButton.Parent;
            DataGridView RegExpGrid = (DataGridView)tp2.Controls["RegExpGrid"];
            Button ExecSearchButton = (Button)tp2.Controls["ExecuteSearchButton"];
            TextBox searchText = (TextBox)tp2.Controls["searchtext"];
            ListBox secondCombo = (ListBox)tp2.Controls["listboxDbFields"];
            Button BuildSearchButton = (Button)tp2.Controls["BuildSearchButton"];
            searchText.Text = "";
            ExecSearchButton.Enabled = false;
            BuildSearchButton.Enabled = false;
        } // ClearSearchButton_Click

        /// <summary>
        /// Joins the RegExp cells of all grid rows, in grid order, into one pattern and wraps it as
        /// field REGEXP '...'. For example, field F with rows [AB]{1,2} and x gives F REGEXP
        /// '[AB]{1,2}x', and a second build appends " AND F REGEXP '...'". The grid is then cleared
        /// and Execute is enabled.
        /// </summary>
        private void BuildSearchButton_Click(object sender, EventArgs e)
        {
            Button parentButton = (Button)sender;
            TabPage tp2 = (TabPage)parentButton.Parent;
            DataGridView RegExpGrid = (DataGridView)tp2.Controls["RegExpGrid"];
            Button ExecSearchButton = (Button)tp2.Controls["ExecuteSearchButton"];
            TextBox searchText = (TextBox)tp2.Controls["searchtext"];
            ListBox secondCombo = (ListBox)tp2.Controls["listboxDbFields"];
            string field = (string)secondCombo.SelectedItem;
            string RegExp = "";

            foreach (DataGridViewRow row in RegExpGrid.Rows)
            {
                // The ?. skips the grid's blank new-row entry, whose cell value is null.
                RegExp += row.Cells["RegExp"].Value?.ToString();
            }

            // Every dot in the joined pattern, including any typed into a literal element, is
            // replaced by a backslash followed by a dot before the pattern is quoted.
            RegExp = RegExp.Replace(".", "\\.");
            RegExp = field + " REGEXP '" + RegExp + "'";
            // The first condition built becomes the whole text. Later conditions are joined to it
            // with AND.
            if (searchText.Text == "")
            {
                searchText.Text = RegExp;
            }
            else
            {
                searchText.Text = searchText.Text + " AND " + RegExp;
            }
            ExecSearchButton.Enabled = true;
            RegExpGrid.Rows.Clear();

        } // BuildSearchButton_Click

        /// <summary>
        /// Runs the expression against the selected database. The types Bible.Morph and Bible go to
        /// ExecuteSearch and Lexicon goes to ExecuteLexiconSearch, each given the shortname and the
        /// expression box text as it currently stands, so hand edits made after Build are included.
        /// Any other type does nothing.
        /// </summary>
        private void ExecuteSearchButton_Click(object sender, EventArgs e)
        {
            Button parentButton = (Button)sender;
            TabPage tp2 = (TabPage)parentButton.Parent;

            TextBox searchText = (TextBox)tp2.Controls["searchtext"];
            ListBox firstCombo = (ListBox)tp2.Controls["listboxDbCodes"];

            // Find the DataRow with the matching primary key
            DataRow ThisRow = DbCodes.Rows.Find((string)firstCombo.SelectedItem);
            string shortname = (string)ThisRow["databasetype"];
            string DbShortName = (string)ThisRow["shortname"];
            string tablename = (string)ThisRow["tablename"];

            string SearchText = searchText.Text;

            if (shortname == "Bible.Morph")
            {
                ExecuteSearch(DbShortName, SearchText);
            }
            if (shortname == "Bible")
            {
                ExecuteSearch(DbShortName, SearchText);
            }
            if (shortname == "Lexicon")
            {
                ExecuteLexiconSearch(DbShortName, SearchText);
            }
        } // ExecuteSearchButton_Click
    } // Class Biblecrawler
} // Namespace
