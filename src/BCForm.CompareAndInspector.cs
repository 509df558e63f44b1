/*
 * Compares the vocabulary of two Bible passages and builds report tabs for morphology and for
 * Hebrew–Greek parallels. The compare handlers parse two reference strings and query each
 * passage's distinct lemmas and families from a database described by a DbCodes row. They list in
 * the "Compare" grid each lemma of passage 1 also found in passage 2, then the shared families
 * among the rows left over. The show handlers turn the grid rows into entries in the shared
 * `table`, load both passages and move the compare tab into tabControlResults.
 * DisplayMorphInspector and DisplayParallelMTSearch run grouped queries, build an HTML table and
 * show it in a new tab, using WebBrowser or WebView2 depending on UseWebview.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime;
using System.Text;
using System.Windows.Forms;
using System.Web;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;


namespace BibleCrawler
{
    public partial class BCForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Hebrew compare. It runs two queries and makes two matching passes. The first pass
        /// matches on lemma and the second on family, so a word shared at lemma level is listed
        /// once and is never listed again as a family match.
        /// </summary>
        private void CompareButton_Click(object sender, EventArgs e)
        {
            // The controls are found by name on the button's parent tab page, so the button must
            // sit directly on the page that holds txtPassage1, txtPassage2, ShowPassages and
            // Compare.
            TabPage tpCompare = (TabPage)((Button)sender).Parent;
            TextBox txtPass1 = (TextBox)tpCompare.Controls["txtPassage1"];
            TextBox txtPass2 = (TextBox)tpCompare.Controls["txtPassage2"];
            ((Button)tpCompare.Controls["ShowPassages"]).Enabled = true;
            DataGridView dgv = (DataGridView)(tpCompare.Controls["Compare"]);
            // Clearing first keeps repeated clicks from stacking the results of earlier
            // comparisons.
            dgv.Rows.Clear();

            // Parse fills Book, StartChapter, StartVerse and EndVerse. The query filters on
            // StartChapter only, so a passage is read as a verse range inside one chapter.
            BibleReferenceReformatter passage1Ref = new BibleReferenceReformatter(AbbrevTable);
            passage1Ref.Parse(txtPass1.Text);

            // DbCodes is keyed by database code. Rows.Find returns null for an unknown key, and
            // the column reads that follow would then throw.
            DataRow myDbCodeRow = DbCodes.Rows.Find(DefaultMT);
            string myConnectString = (string)myDbCodeRow["connectstring"];
            string myConnectVia = (string)myDbCodeRow["connectvia"];
            string myFROMclause = (string)myDbCodeRow["FROMclause"];
            string myTableName = (string)myDbCodeRow["tablename"];
            string myDefinitionField = (string)myDbCodeRow["definitionfield"];

            // The first passage's query returns four columns: lemma, family, an empty LexDomain
            // placeholder and the definition. This matches the four grid cells filled below. It
            // reads through FROMclause so that the definition field can come from a joined table,
            // and it skips rows whose HebMorphology is one of the five listed codes.
            string myQuery1 = "SELECT DISTINCT "
                + myTableName + ".Heblemma, "
                + myTableName + ".HebFamily, "
                + "'' as LexDomain, "
                + myDefinitionField + " as Definition from "
                + myFROMclause +
                " where Book = '" + passage1Ref.Book
                + "' and chapter = " + passage1Ref.StartChapter
                + " and verse >= " + passage1Ref.StartVerse + " and verse <= " + passage1Ref.EndVerse
                + " and " + myTableName + ".HebMorphology not in ('Pa','Po','Pp','Pc','Pr')";
            DataSet DSQ1Results = ExecuteQueryAndReturnResults(myConnectVia, myConnectString, myQuery1);

            BibleReferenceReformatter passage2Ref = new BibleReferenceReformatter(AbbrevTable);
            passage2Ref.Parse(txtPass2.Text);

            // The second passage is needed only for comparison, so this query reads lemma and
            // family straight from the table, with no definition and no join.
            myQuery1 = "SELECT DISTINCT "
                + myTableName + ".Heblemma, "
                + myTableName + ".HebFamily, "
                + "'' as LexDomain "
                + "from " + myTableName +
                " where Book = '" + passage2Ref.Book
                + "' and chapter = " + passage2Ref.StartChapter
                + " and verse >= " + passage2Ref.StartVerse + " and verse <= " + passage2Ref.EndVerse
                + " and HebMorphology not in ('Pa','Po','Pp','Pc','Pr')";
            DataSet DSQ2Results = ExecuteQueryAndReturnResults(myConnectVia, myConnectString, myQuery1);

            DataTable dtQ1Results = DSQ1Results.Tables[0];
            DataTable dtQ2Results = DSQ2Results.Tables[0];
            // Lemma pass. When a row of passage 1 matches any row of passage 2, one grid row is
            // added and every passage 1 row with that lemma is marked deleted. For example, if
            // lemma A comes back twice (with families F1 and F2) and passage 2 also has A, one
            // grid row is added for the first A and both A rows are then skipped. The loop can
            // keep enumerating only because Delete marks Unchanged rows as Deleted and leaves them
            // in the collection.
            foreach (DataRow drQ1 in dtQ1Results.Rows)
            {
                if (drQ1.RowState != DataRowState.Deleted)
                {
                    string strQ1Lemma = drQ1["HebLemma"].ToString();
                    foreach (DataRow drQ2 in dtQ2Results.Rows)
                    {
                        // The RowState test in the inner condition stops a second grid row when
                        // passage 2 holds the same lemma more than once, because drQ1 is already
                        // deleted by then.
                        if (drQ2["HebLemma"].ToString() == strQ1Lemma && drQ1.RowState != DataRowState.Deleted)
                        {
                            // The lemma and family are turned from betacode into Unicode for
                            // display. The LexDomain placeholder and the definition are passed
                            // through as they are.
                            dgv.Rows.Add(new object[] {
                                convert.ConvertBetacodeHebrewToUnicode(drQ1[0].ToString(),"Y","@"),
                                convert.ConvertBetacodeHebrewToUnicode(drQ1[1].ToString(),"Y","@"),
                                drQ1[2],drQ1[3]});
                            // DataTable.Select skips rows already marked deleted. drQ1[0] is read
                            // here before drQ1 itself is deleted by this loop.
                            foreach (DataRow drRemove in dtQ1Results.Select("HebLemma='" + drQ1[0].ToString() + "'"))
                            {
                                drRemove.Delete();
                            }
                        }
                    }
                }
            }
            // Family pass over the rows the lemma pass left. An empty family is skipped, so that
            // rows with no family do not all match one another through the blank value.
            foreach (DataRow drQ1 in dtQ1Results.Rows)
            {
                if (drQ1.RowState != DataRowState.Deleted)
                {
                    string strQ1Lemma = drQ1["HebFamily"].ToString();
                    if (strQ1Lemma != "")
                    {
                        foreach (DataRow drQ2 in dtQ2Results.Rows)
                        {
                            if (drQ2["HebFamily"].ToString() == strQ1Lemma && drQ1.RowState != DataRowState.Deleted)
                            {
                                // The lemma cell is left blank, which marks the row as a
                                // family-level match. The show handler later skips this blank
                                // cell.
                                dgv.Rows.Add(new object[] {
                                "",
                                convert.ConvertBetacodeHebrewToUnicode(drQ1[1].ToString(),"Y","@"),
                                drQ1[2],drQ1[3]}
                                );
                                // Deleting every remaining row with this family yields at most one
                                // grid row per shared family.
                                foreach (DataRow drRemove in dtQ1Results.Select("HebFamily='" + drQ1[1].ToString() + "'"))
                                {
                                    drRemove.Delete();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the compare grid into highlight conditions in `table`. Each condition is tagged
        /// with DefaultMT in brackets and a colour: red for lemma, blue for family, green for
        /// domain. Both passages are then loaded and the tab is moved to the results control.
        /// </summary>
        private void ComparePassagesShow_Click(object sender, EventArgs e)
        {
            TabPage tpCompare = (TabPage)((Button)sender).Parent;
            TextBox txtPass1 = (TextBox)tpCompare.Controls["txtPassage1"];
            TextBox txtPass2 = (TextBox)tpCompare.Controls["txtPassage2"];
            ((Button)tpCompare.Controls["ShowPassages"]).Enabled = true;
            DataGridView dgv = (DataGridView)(tpCompare.Controls["Compare"]);

            // The list is cleared so that only the current grid's words are highlighted.
            table.Clear();
            foreach (DataGridViewRow dgvRow in dgv.Rows)
            {
                if (!Convert.IsDBNull(dgvRow.Cells[0]))
                {
                    // Blank cells produce no condition. A family-only row therefore adds just its
                    // blue family entry, and the placeholder LexDomain column adds nothing.
                    if (dgvRow.Cells[0].Value.ToString() != "") table.Rows.Add(new object[] { "[" + DefaultMT + "]", "HebLemma='" + dgvRow.Cells[0].Value.ToString() + "'", "red" });
                    if (dgvRow.Cells[1].Value.ToString() != "") table.Rows.Add(new object[] { "[" + DefaultMT + "]", "HebFamily='" + dgvRow.Cells[1].Value.ToString() + "'", "blue" });
                    if (dgvRow.Cells[2].Value.ToString() != "") table.Rows.Add(new object[] { "[" + DefaultMT + "]", "LexDomain='" + dgvRow.Cells[2].Value.ToString() + "'", "green" });
                }
            }
            // The versification dropdown is switched to BibleORG, with its image and tag, before
            // the passages are loaded.
            VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleORGToolStripMenuItem.Image")));
            VersificationToolStripDropdown.Tag = "BibleORG";

            LoadPassage(txtPass1.Text);
            LoadPassage(txtPass2.Text);

            // This assumes that the selected tab of tabControl1 is the compare tab holding the
            // clicked button. That tab is moved into tabControlResults.
            TabPage tp = tabControl1.SelectedTab;
            tabControlResults.Controls.Add(tp);
            tabControl1.TabPages.Remove(tp);

            // After the move, the last remaining tab is selected. The count check keeps SelectTab
            // from being given index -1 when no tabs are left.
            if (tabControl1.TabCount > 0) tabControl1.SelectTab(tabControl1.TabCount - 1);
            tabControlResults.SelectTab(tp);
            tabControlResults.Show();
        }

        /// <summary>
        /// Builds the Greek compare tab. The names given here (txtPassage1, txtPassage2,
        /// ShowPassages, Compare) are the keys that both Greek handlers use to look up the
        /// controls, so renaming any of them breaks those lookups.
        /// </summary>
        private void BuildComparePassagesFormGreek()
        {
            TabPage newTab = CreateTabPage("Delete");
            newTab.Text = "Compare (Greek)";
            newTab.UseVisualStyleBackColor = true;
            // The tab is added and selected before its controls are created, so it is the
            // SelectedTab that ComparePassagesGreekShow_Click later moves.
            tabControl1.Controls.Add(newTab);
            tabControl1.SelectTab(newTab);
            tabControl1.Show();

            TextBox textbox1 = new TextBox();
            textbox1.Location = new System.Drawing.Point(65, 5);
            textbox1.Name = "txtPassage1";
            textbox1.Size = new System.Drawing.Size(151, 20);
            textbox1.TabIndex = 0;
            newTab.Controls.Add(textbox1);

            TextBox textbox2 = new TextBox();
            textbox2.Location = new System.Drawing.Point(279, 5);
            textbox2.Name = "txtPassage2";
            textbox2.Size = new System.Drawing.Size(151, 20);
            textbox2.TabIndex = 0;
            newTab.Controls.Add(textbox2);

            Button button1 = new Button();
            button1.Location = new System.Drawing.Point(500, 5);
            button1.Size = new System.Drawing.Size(150, 22);
            button1.Text = "Compare Passages";
            button1.TabIndex = 0;
            // The compare button has no Name because no handler looks it up. Only its Click wiring
            // matters.
            button1.Click += new EventHandler(CompareButtonGreek_Click);
            newTab.Controls.Add(button1);

            Button button2 = new Button();
            button2.Location = new System.Drawing.Point(700, 5);
            button2.Size = new System.Drawing.Size(150, 22);
            button2.Text = "Show Passages";
            button2.Name = "ShowPassages";
            // Show starts disabled, and CompareButtonGreek_Click enables it, so the grid is filled
            // before the show step can run.
            button2.Enabled = false;
            button2.TabIndex = 0;
            button2.Click += new EventHandler(ComparePassagesGreekShow_Click);
            newTab.Controls.Add(button2);

            DataGridView dataGridView1 = new DataGridView();
            dataGridView1.Location = new System.Drawing.Point(3, 30);
            dataGridView1.Name = "Compare";
            dataGridView1.Size = new System.Drawing.Size(600, 180);
            // Three columns, matching the three values each Greek compare row supplies. The show
            // handler reads cells 0 and 1.
            dataGridView1.Columns.Add("GrkLemma", "Lemma");
            dataGridView1.Columns.Add("GrkFamily", "Family");
            dataGridView1.Columns.Add("Definition", "Definition");
            dataGridView1.Columns[0].DefaultCellStyle.Font = new System.Drawing.Font("Galatia SIL", 10F);
            dataGridView1.Columns[1].DefaultCellStyle.Font = new System.Drawing.Font("Galatia SIL", 10F);
            // Turning off the new-row placeholder keeps the show loop from meeting a row whose
            // cell values are null.
            dataGridView1.AllowUserToAddRows = false;
            newTab.Controls.Add(dataGridView1);

            Label label1 = new Label();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(5, 8);
            label1.Name = "label2";
            label1.Size = new System.Drawing.Size(54, 8);
            label1.Text = "Passage1";
            newTab.Controls.Add(label1);

            Label label2 = new Label();
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(222, 8);
            label2.Name = "label1";
            label2.Size = new System.Drawing.Size(54, 8);
            label2.Text = "Passage2";
            newTab.Controls.Add(label2);

        }

        /// <summary>
        /// Greek compare. It follows the same two-pass logic as CompareButton_Click, but each
        /// passage picks its own database, so the two passages may come from different corpora.
        /// </summary>
        private void CompareButtonGreek_Click(object sender, EventArgs e)
        {
            TabPage tpCompare = (TabPage)((Button)sender).Parent;
            TextBox txtPass1 = (TextBox)tpCompare.Controls["txtPassage1"];
            TextBox txtPass2 = (TextBox)tpCompare.Controls["txtPassage2"];
            ((Button)tpCompare.Controls["ShowPassages"]).Enabled = true;
            DataGridView dgv = (DataGridView)(tpCompare.Controls["Compare"]);
            dgv.Rows.Clear();

            BibleReferenceReformatter passage1Ref = new BibleReferenceReformatter(AbbrevTable);
            passage1Ref.Parse(txtPass1.Text);
            // The database is DefaultGNT unless the parsed BookID is below 140, in which case LXX
            // is used. For example, BookID 150 selects DefaultGNT and BookID 10 selects LXX.
            string DatabaseCode = DefaultGNT;
            if (Convert.ToInt32(passage1Ref.BookID) < 140)
                DatabaseCode = "LXX";

            DataRow myDbCodeRow = DbCodes.Rows.Find(DatabaseCode);
            string myConnectString = (string)myDbCodeRow["connectstring"];
            string myConnectVia = (string)myDbCodeRow["connectvia"];
            string myFROMclause = (string)myDbCodeRow["FROMclause"];
            string myTableName = (string)myDbCodeRow["tablename"];
            string myDefinitionField = (string)myDbCodeRow["definitionfield"];

            // The first query returns three columns: lemma, family and the definition field. This
            // matches the three-column grid built by BuildComparePassagesFormGreek.
            string myQuery1 = "SELECT DISTINCT "
                              + myTableName + ".GrkLemma, "
                              + myTableName + ".GrkFamily, "
                              + myDefinitionField + " FROM "
                              + myFROMclause +
                              " where Book = '" + passage1Ref.Book
                                + "' and chapter = " + passage1Ref.StartChapter
                                + " and verse >= " + passage1Ref.StartVerse + " and verse <= " + passage1Ref.EndVerse;
            DataSet DSQ1Results = ExecuteQueryAndReturnResults(myConnectVia, myConnectString, myQuery1);

            BibleReferenceReformatter passage2Ref = new BibleReferenceReformatter(AbbrevTable);
            passage2Ref.Parse(txtPass2.Text);
            DatabaseCode = DefaultGNT;
            if (Convert.ToInt32(passage2Ref.BookID) < 140)
                DatabaseCode = "LXX";
            // For the second passage, only the connection and the table name are refreshed,
            // because its query reads just lemma and family from the table with no join.
            myDbCodeRow = DbCodes.Rows.Find(DatabaseCode);
            myConnectString = (string)myDbCodeRow["connectstring"];
            myConnectVia = (string)myDbCodeRow["connectvia"];
            myTableName = (string)myDbCodeRow["tablename"];

            myQuery1 = "SELECT DISTINCT "
                              + "GrkLemma, "
                              + "GrkFamily "
                              + "from "
                              + myTableName +
                              " where Book = '" + passage2Ref.Book
                                + "' and chapter = " + passage2Ref.StartChapter
                                + " and verse >= " + passage2Ref.StartVerse + " and verse <= " + passage2Ref.EndVerse;
            DataSet DSQ2Results = ExecuteQueryAndReturnResults(myConnectVia, myConnectString, myQuery1);

            DataTable dtQ1Results = DSQ1Results.Tables[0];
            DataTable dtQ2Results = DSQ2Results.Tables[0];
            // Lemma pass. One grid row is added per lemma of passage 1 that also occurs in passage
            // 2, and every passage 1 row with that lemma is then marked deleted. Matching is plain
            // string equality on the betacode values returned by the two queries.
            foreach (DataRow drQ1 in dtQ1Results.Rows)
            {
                if (drQ1.RowState != DataRowState.Deleted)
                {
                    string strQ1Lemma = drQ1["GrkLemma"].ToString();
                    foreach (DataRow drQ2 in dtQ2Results.Rows)
                    {
                        if (drQ2["GrkLemma"].ToString() == strQ1Lemma && drQ1.RowState != DataRowState.Deleted)
                        {
                            dgv.Rows.Add(new object[] {
                            convert.ConvertBetacodeGreekToUnicode(drQ1[0].ToString()),
                            convert.ConvertBetacodeGreekToUnicode(drQ1[1].ToString()),
                            drQ1[2].ToString()});
                            // Select skips rows already deleted. The filter is built from drQ1
                            // before drQ1 itself is deleted.
                            foreach (DataRow drRemove in dtQ1Results.Select("GrkLemma='" + drQ1[0].ToString() + "'"))
                            {
                                drRemove.Delete();
                            }
                        }
                    }
                }
            }
            // Family pass over the remaining rows. An empty family is skipped, and the lemma cell
            // is left blank to show a family-level match.
            foreach (DataRow drQ1 in dtQ1Results.Rows)
            {
                if (drQ1.RowState != DataRowState.Deleted)
                {
                    string strQ1Lemma = drQ1["GrkFamily"].ToString();
                    if (strQ1Lemma != "")
                    {
                        foreach (DataRow drQ2 in dtQ2Results.Rows)
                        {
                            if (drQ2["GrkFamily"].ToString() == strQ1Lemma && drQ1.RowState != DataRowState.Deleted)
                            {
                                dgv.Rows.Add(new object[] {
                                    "",
                                    convert.ConvertBetacodeGreekToUnicode(drQ1[1].ToString()),
                                    drQ1[2].ToString()
                                    });
                                // Deleting all remaining rows with the same family limits each
                                // shared family to one grid row.
                                foreach (DataRow drRemove in dtQ1Results.Select("GrkFamily='" + drQ1[1].ToString() + "'"))
                                {
                                    drRemove.Delete();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Greek show step. It builds red lemma and blue family conditions tagged with DefaultGNT,
        /// sets versification and layout, loads both passages and moves the tab to
        /// tabControlResults.
        /// </summary>
        private void ComparePassagesGreekShow_Click(object sender, EventArgs e)
        {
            TabPage tpCompare = (TabPage)((Button)sender).Parent;
            TextBox txtPass1 = (TextBox)tpCompare.Controls["txtPassage1"];
            TextBox txtPass2 = (TextBox)tpCompare.Controls["txtPassage2"];
            DataGridView dgv = (DataGridView)(tpCompare.Controls["Compare"]);

            table.Clear();
            foreach (DataGridViewRow dgvRow in dgv.Rows)
            {
                // The blank lemma cell of a family-only row adds no lemma condition, only the
                // family one.
                if (!Convert.IsDBNull(dgvRow.Cells[0]))
                {
                    if (dgvRow.Cells[0].Value.ToString() != "") table.Rows.Add(new object[] { "[" + DefaultGNT + "]", "GrkLemma='" + dgvRow.Cells[0].Value.ToString() + "'", "red" });
                    if (dgvRow.Cells[1].Value.ToString() != "") table.Rows.Add(new object[] { "[" + DefaultGNT + "]", "GrkFamily='" + dgvRow.Cells[1].Value.ToString() + "'", "blue" });
                }
            }
            VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleORGToolStripMenuItem.Image")));
            VersificationToolStripDropdown.Tag = "BibleORG";
            // The layout item keyed "LXX GNT" is chosen, or the first item if no item has that
            // key. Its colour, tag and text are copied onto the dropdown so that the dropdown
            // shows that choice.
            int i = LayouttoolStripDropDown.DropDownItems.IndexOfKey("LXX GNT");
            if (i < 0)
                i = 0;
            ToolStripMenuItem tsmi = (ToolStripMenuItem)LayouttoolStripDropDown.DropDownItems[i];
            tsmi.Select();
            LayouttoolStripDropDown.BackColor = tsmi.BackColor;
            LayouttoolStripDropDown.Tag = tsmi.Tag;
            LayouttoolStripDropDown.ToolTipText = tsmi.Text;

            LoadPassage(txtPass1.Text);
            LoadPassage(txtPass2.Text);

            // The selected tab is the Greek compare tab, because BuildComparePassagesFormGreek
            // selected it. It is moved out of tabControl1 into the results control.
            TabPage tp = tabControl1.SelectedTab;
            tabControlResults.Controls.Add(tp);
            tabControl1.TabPages.Remove(tp);

            if (tabControl1.TabCount > 0) tabControl1.SelectTab(tabControl1.TabCount - 1);
            tabControlResults.SelectTab(tp);
            tabControlResults.Show();
        }
        /// <summary>
        /// Lists each morphology code that a lemma takes in one database, with the count, sample
        /// display values and a lookup popup, in a new "Morph" tab. It is async void, so the caller
        /// does not wait for it, and an empty DatabaseCode does nothing beyond setting the wait
        /// cursor.
        /// </summary>
        private async void DisplayMorphInspector(string DatabaseCode, string LemmaName, string Lemma, string MorphologyName)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            if (DatabaseCode != "")
            {
                DataRow myDbCodeRow = DbCodes.Rows.Find(DatabaseCode);
                string myConnectString = (string)myDbCodeRow["connectstring"];
                string myConnectVia = (string)myDbCodeRow["connectvia"];
                string myTableName = (string)myDbCodeRow["tablename"];
                string myDisplayField = (string)myDbCodeRow["displayfield"];
                string myVersification = (string)myDbCodeRow["versification"];
                // The lemma passes through both Unicode-to-betacode converters in turn, the same
                // way for Hebrew and Greek lemmas.
                Lemma = convert.ConvertUnicodeToBetacodeHebrew(Lemma);
                Lemma = convert.ConvertUnicodeToBetacodeGreek(Lemma);
                // Groups the lemma's rows by the morphology column and orders them by count,
                // highest first. For each code it returns the distinct display-field values with
                // every digit 0–9 removed, joined by group_concat, so values that differ only in
                // digits collapse into one. Single quotes in the lemma are doubled to keep the
                // string literal intact.
                string strQuery = "select " +
                    MorphologyName + ", " +
                    "group_concat(distinct " +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    "replace(" +
                    myDisplayField + ", '9', '')" +
                    ", '8', '')" +
                    ", '7', '')" +
                    ", '6', '')" +
                    ", '5', '')" +
                    ", '4', '')" +
                    ", '3', '')" +
                    ", '2', '')" +
                    ", '1', '')" +
                    ", '0', '') )" +
                    ", count(" +
                    MorphologyName + ") " +
                    "as count from " +
                    myTableName +
                    " where " +
                    LemmaName + "='" +
                    Lemma.Replace("'", "''") +
                    "' group by " +
                    MorphologyName +
                    " order by count desc";
                DataSet DSQueryResults = ExecuteQueryAndReturnResults(myConnectVia, myConnectString, strQuery);
                StringBuilder HTMLText = new StringBuilder(HTMLHead);
                HTMLText.Append("<table border=1 cellspacing=1 cellpadding=1>");
                foreach (DataRow drResult in DSQueryResults.Tables[0].Rows)
                {
                    string Code = drResult[0].ToString();
                    string Verses = drResult[1].ToString();
                    string Total = drResult[2].ToString();
                    // Double commas from group_concat become a placeholder, single commas become
                    // spaces, and the placeholder then becomes ", ". For example, "x,y,,z" becomes
                    // "x,y##z", then "x y##z", then "x y, z".
                    Verses = Verses.Replace(",,", "##");
                    Verses = Verses.Replace(",", " ");
                    Verses = Verses.Replace("##", ", ");
                    // Lists longer than 70 characters are cut at the first space at or after index
                    // 65, and " ---" is appended. Appending a space before IndexOf ensures a
                    // match, so a list with no later space is kept whole. For example, an
                    // 80-character list with a space at index 68 is cut to 68 characters.
                    if (Verses.Length > 70)
                    {
                        Verses = Verses.Substring(0, (Verses + " ").IndexOf(" ", 65));
                        Verses += " ---";
                    }
                    HTMLText.Append("<tr> ");
                    // Greek row. strRef1 is the lookup address carrying the database code, lemma
                    // and morphology condition, strRef2 is the same condition alone, and the lemma
                    // is shown in Unicode.
                    if (LemmaName == "GrkLemma")
                    {
                        string tempGrkLemma = convert.ConvertBetacodeGreekToUnicode(Lemma);
                        string strRef1 = "https://scripture-lookup.example/lookup.aspx" + "?search=" +
                            "[" + DatabaseCode + "]~" +
                            "GrkLemma='" + tempGrkLemma + "' and GrkMorphology='" + Code + "'";
                        string strRef2 = "GrkLemma='" + tempGrkLemma + "' and GrkMorphology='" + Code + "'\r\n";
                        HTMLText.Append("<td CLASS= \"greekfont\"> <p> ").Append(BuildHTMLPopup(strRef1, strRef2, tempGrkLemma, "", "EL", "")).Append(" </p></td>");
                        HTMLText.Append("<td> " + Code + " </td>");
                        HTMLText.Append("<td> " + morph.ExpandGrkMorphology(Code) + " </td>");
                        HTMLText.Append("<td CLASS= \"greekfont\"> <p> " + convert.ConvertBetacodeGreekToUnicode(Verses) + " </p></td>");
                        HTMLText.Append("<td> " + Total + " </td>");
                    }
                    if (LemmaName == "HebLemma")
                    {
                        string tempHebLemma = convert.ConvertBetacodeHebrewToUnicode(Lemma, "Y", "@");
                        // The first character of a Hebrew code is read as the HebrewOrAramaic
                        // value, and the rest as HebMorphology. For example, code "XYZ" gives "X"
                        // and "YZ". The expander still receives the full code.
                        string HebrewOrAramaic = Code.Substring(0, 1);

                        string strRef1 = "https://scripture-lookup.example/lookup.aspx" + "?search=" +
                            "[" + DatabaseCode + "]~" +
                            "HebrewOrAramaic='" + HebrewOrAramaic + "' and " + "HebLemma='" + tempHebLemma + "' and HebMorphology='" + Code.Substring(1) + "'";
                        string strRef2 = 
                            "HebLemma='" + tempHebLemma + "' and HebMorphology='" + Code.Substring(1) + "'\r\n";
                        HTMLText.Append("<td CLASS=\"hebrewfont\">").Append(BuildHTMLPopup(strRef1, strRef2, tempHebLemma, "", "HE", "")).Append("</td>");
                        HTMLText.Append("<td> " + Code.Substring(1) + " </td>");
                        HTMLText.Append("<td> " + morph.ExpandHebMorphology(Code) + " </td>");
                        HTMLText.Append("<td CLASS=\"hebrewfont\">").Append(convert.ConvertBetacodeHebrewToUnicode(Verses, "Y", "@")).Append(" </td>");
                        HTMLText.Append("<td> " + Total + " </td>");
                    }
                    HTMLText.Append("</tr>");
                }
                HTMLText.Append("</table>");
                // The 25-pixel top padding sets the browser control below the tab's top edge.
                TabPage TP = CreateTabPage("Delete");
                TP.Padding = new Padding(0, 25, 0, 0);
                // UseWebview "Y" selects WebView2, and any other value selects the WebBrowser
                // control.
                if(UseWebview != "Y")
                {
                    WebBrowser WB = new WebBrowser();
                    WB.Location = new System.Drawing.Point(10, 25);
                    WB.Dock = DockStyle.Fill;
                    WB.Name = "webBrowser1";
                    // The form's own context menu replaces the browser's built-in one.
                    WB.ContextMenuStrip = ConMenuWeb1;
                    WB.IsWebBrowserContextMenuEnabled = false;
                    WB.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                    WB.TabIndex = 1;
                    TP.Controls.Add(WB);
                    WebBrowserDisplayHTML(WB, HTMLText.ToString());
                } else {
                    // The environment uses MyDataPath as the user data folder.
                    // EnsureCoreWebView2Async must finish before CoreWebView2 can be used on the
                    // next line.
                    var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, MyDataPath, null);
                    WebView2 WV = new WebView2();
                    await WV.EnsureCoreWebView2Async(env);
                    // The script runs in every new document and cancels the contextmenu event, the
                    // WebView2 counterpart of IsWebBrowserContextMenuEnabled = false.
                    await WV.CoreWebView2.AddScriptToExecuteOnDocumentCreatedAsync("window.addEventListener('contextmenu', window => {window.preventDefault();});");
                    WV.Location = new System.Drawing.Point(10, 25);
                    WV.Dock = DockStyle.Fill;
                    WV.Name = "webView1";
                    WV.TabIndex = 1;
                    WV.NavigationStarting += new EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                    WebViewDisplayHTML(WV, HTMLText.ToString());
                    TP.Controls.Add(WV);
                }

                // Because this runs after the awaits, the tab is added only once the view is
                // ready. The continuation resumes on the UI thread under the WinForms
                // synchronization context.
                tabControl1.Controls.Add(TP);
                tabControl1.SelectTab(TP);
                tabControl1.Show();
                TP.Text = "Morph";
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Shows how the Hebrew words matched by WhereClause are rendered in Greek. It builds a
        /// summary table of Greek lemmas with counts and definitions, then a detail table of
        /// matching MT and LXX verse pairs, and shows both in a new tab titled with the Hebrew
        /// term.
        /// </summary>
        private async void DisplayParallelMTSearch(string DatabaseCode, string WhereClause)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The condition is converted to Hebrew betacode, and any HebrewOrAramaic prefix with
            // the value '%' or '@' is dropped. For example, "HebrewOrAramaic='@' and HebLemma='x'"
            // becomes "HebLemma='x'".
            WhereClause = convert.ConvertUnicodeToBetacodeHebrew(WhereClause);
            WhereClause = WhereClause.Replace("HebrewOrAramaic='%' and ", "");
            WhereClause = WhereClause.Replace("HebrewOrAramaic='@' and ", "");
            // The PARS row is a template: each "[MT]" in its connection string, table name, SELECT
            // clause and FROM clause is replaced with DatabaseCode.
            DataRow myDbCodeRow = DbCodes.Rows.Find("PARS");
            string myConnectString = (string)myDbCodeRow["connectstring"];
            myConnectString = myConnectString.Replace("[MT]", DatabaseCode);
            string myConnectVia = (string)myDbCodeRow["connectvia"];
            string myTableName = (string)myDbCodeRow["tablename"];
            myTableName = myTableName.Replace("[MT]", DatabaseCode);
            string mySELECTclause = (string)myDbCodeRow["SELECTclause"];
            mySELECTclause = mySELECTclause.Replace("[MT]", DatabaseCode);
            string myFROMclause = (string)myDbCodeRow["FROMclause"];
            myFROMclause = myFROMclause.Replace("[MT]", DatabaseCode);
            StringBuilder HTMLText = new StringBuilder(HTMLHead);
            // Counts rows per Greek lemma in the table named DatabaseCode followed by "parallel",
            // highest count first. For example, code "X" reads "Xparallel". The LEFT JOIN to
            // grklexicon keeps lemmas that have no lexicon entry, and their definition is then
            // blank.
            string strQuery = "SELECT "
                + DatabaseCode + "parallel.GrkLemma, count(" + DatabaseCode
                + "parallel.grkLemma) AS lemmacount, grklexicon.Definition as defn FROM "
                + DatabaseCode + "parallel LEFT JOIN "
                + "grklexicon ON "
                + DatabaseCode + "parallel.GrkLemma = grklexicon.GrkLemma where "
                + WhereClause +
                " group by "
                + DatabaseCode + "parallel.GrkLemma order by lemmacount DESC";
            // The header cell spans the three summary columns and shows the condition without its
            // "HebLemma=" prefix, converted to Hebrew.
            HTMLText.Append("<table border=1 cellspacing=1 cellpadding=1>")
              .Append("<td colspan = '3'> How <span class='hebrewfont'>"
                  + convert.ConvertBetacodeHebrewToUnicode(WhereClause.Replace("HebLemma=", ""), "Y", "@")
                  + "</span> is translated in the LXX (Summary)</td>");
            DataSet DSQueryResults = ExecuteQueryAndReturnResults(myConnectVia, myConnectString, strQuery);
            foreach (DataRow drResult in DSQueryResults.Tables[0].Rows)
            {
                string tempGrkLemma = drResult["GrkLemma"].ToString();
                string tempLemmacount = drResult["Lemmacount"].ToString();
                string tempDefinition = drResult["defn"].ToString();
                HTMLText.Append("<tr> ");
                tempGrkLemma = convert.ConvertBetacodeGreekToUnicode(tempGrkLemma);
                // An empty Greek lemma is labelled "[Not Translated]", and that label is also used
                // in the popup link.
                if (tempGrkLemma == "") tempGrkLemma = "[Not Translated]";
                string strRef1 = "https://scripture-lookup.example/lookup.aspx" + "?lookup=" +
                    "[LXX]~" +
                    "GrkLemma='" + tempGrkLemma + "'" +
                    "###";
                string strRef2 = "GrkLemma=" + tempGrkLemma + "\r\n";
                HTMLText.Append("<td CLASS= \"greekfont\"> <p> ");
                HTMLText.Append(BuildHTMLPopup(strRef1, strRef2, tempGrkLemma, "", "EL", ""));
                HTMLText.Append(" </p></td>");
                HTMLText.Append("<td> " + tempLemmacount + " </td>");
                HTMLText.Append("<td> " + tempDefinition + " </td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");
            // The detail query is built from the PARS SELECT and FROM clauses, which must supply
            // HebLemma, MTVerseID, MTPhrase, GrkLemma, LXXVerseID and LXXPhrase, because the loop
            // reads those columns by name.
            strQuery = "SELECT " + mySELECTclause + " FROM " + myFROMclause + " where \r\n" + WhereClause + " order by GrkLemma";
            HTMLText.Append("<p><table border=1 cellspacing=1 cellpadding=1>");
            DataSet DSQueryResults1 = ExecuteQueryAndReturnResults(myConnectVia, myConnectString, strQuery);
            foreach (DataRow drResult in DSQueryResults1.Tables[0].Rows)
            {
                string tempHebLemma = drResult["HebLemma"].ToString();
                string tempMTVerseID = drResult["MTVerseID"].ToString();
                string tempMTPhrase = drResult["MTPhrase"].ToString();
                string tempGrkLemma = drResult["GrkLemma"].ToString();
                string tempLXXVerseID = drResult["LXXVerseID"].ToString();
                string tempLXXPhrase = drResult["LXXPhrase"].ToString();
                string UMTPhrase = "";
                string ULXXPhrase = "";
                // Underscores are removed from the MT phrase before it is converted to Hebrew
                // Unicode.
                tempMTPhrase = tempMTPhrase.Replace("_", "");
                UMTPhrase = convert.ConvertBetacodeHebrewToUnicode(tempMTPhrase, "Y", "@");
                ULXXPhrase = convert.ConvertBetacodeGreekToUnicode(tempLXXPhrase);
                HTMLText.Append("<tr> ");
                string tempHebLemmaUni = convert.ConvertBetacodeHebrewToUnicode(tempHebLemma, "Y", "@");
                string strRef1 = "https://scripture-lookup.example/lookup.aspx" + "?lookup=" +
                    "[" + DatabaseCode + "]~" +
                    "HebLemma='" + tempHebLemmaUni + "'";
                string strRef2 = "HebLemma=" + tempHebLemmaUni + "\r\n";
                HTMLText.Append("<td CLASS= \"hebrewfont\"> <p align=right> ").Append(BuildHTMLPopup(strRef1, strRef2, tempHebLemmaUni, "", "HE", "")).Append(" </p> </td>");
                HTMLText.Append("<td CLASS= \"hebrewfont\"> <p align=right> " + UMTPhrase + " </p> </td>");
                // The two verse links carry different versification values: Bible.ORG for MT verse
                // IDs and Bible.LXX for LXX verse IDs.
                HTMLText.Append("<td> <p> ").Append(BuildHTMLPopup("https://scripture-lookup.example/lookup.aspx" + "?passage="
                      + tempMTVerseID + "&versification=Bible.ORG"
                      , tempMTVerseID, tempMTVerseID, "", "", "")).Append(" </p></td>");
                HTMLText.Append("<td> <p> ").Append(BuildHTMLPopup("https://scripture-lookup.example/lookup.aspx" + "?passage="
                    + tempLXXVerseID
                    + "&versification=Bible.LXX"
                    , tempLXXVerseID, tempLXXVerseID, "", "", "")).Append(" </p></td>");
                tempGrkLemma = convert.ConvertBetacodeGreekToUnicode(tempGrkLemma);
                string strRef3 = "https://scripture-lookup.example/lookup.aspx" + "?lookup=" +
                    "[LXX]~" +
                    "GrkLemma='" + tempGrkLemma + "'" +
                    "###";
                string strRef4 = "GrkLemma=" + tempGrkLemma + "\r\n";
                HTMLText.Append("<td CLASS= \"greekfont\"> <p> " + ULXXPhrase + " </p></td>");
                HTMLText.Append("<td CLASS= \"greekfont\"> <p> ").Append(BuildHTMLPopup(strRef3, strRef4, tempGrkLemma, "", "EL", "")).Append(" </p></td>");
                HTMLText.Append("</tr>");
            }
            HTMLText.Append("</table>");
            // The report tab receives WebBrowser or WebView2 by the same UseWebview test used in
            // DisplayMorphInspector.
            TabPage TP = CreateTabPage("Delete");


            if (UseWebview != "Y")
            {
                WebBrowser WB = new WebBrowser();
                WB.Location = new System.Drawing.Point(10, 25);
                WB.Dock = DockStyle.Fill;
                WB.Name = "webBrowser1";
                WB.ContextMenuStrip = ConMenuWeb1;
                WB.IsWebBrowserContextMenuEnabled = false;
                WB.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                WB.TabIndex = 1;
                TP.Controls.Add(WB);
                WebBrowserDisplayHTML(WB, HTMLText.ToString());
            }
            else
            {
                // CoreWebView2 becomes available only after EnsureCoreWebView2Async completes, so
                // the handler and HTML are attached after the await.
                var env = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, MyDataPath, null);
                WebView2 WV = new WebView2();
                await WV.EnsureCoreWebView2Async(env);
                WV.Location = new System.Drawing.Point(10, 25);
                WV.Dock = DockStyle.Fill;
                WV.Name = "webView1";
                WV.TabIndex = 1;
                WV.NavigationStarting += new EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                WebViewDisplayHTML(WV, HTMLText.ToString());
                TP.Controls.Add(WV);

            }

            tabControl1.Controls.Add(TP);
            tabControl1.SelectTab(TP);
            tabControl1.Show();
            // The tab caption is derived from the condition: line breaks are removed, the text is
            // trimmed, "HebLemma=" is dropped and the rest is converted to Hebrew. For example,
            // "HebLemma='abc'\r\n" becomes the Hebrew form of "'abc'", quotes included.
            WhereClause = WhereClause.Replace("\r\n", "");
            WhereClause = WhereClause.Trim();
            TP.Text = convert.ConvertBetacodeHebrewToUnicode(WhereClause.Replace("HebLemma=", ""), "Y", "@");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
    }
}
