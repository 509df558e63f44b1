/*
 * Holds the main form's settings strings and control fields, and builds two tool tabs: a cluster
 * analysis of words that occur near search hits, and the layout of a Hebrew passage-comparison
 * tab. Cluster analysis runs in three stages linked only through controls on its own tab.
 * ClusterAnalysis runs the search and lists the distinct matching verses in a grid.
 * ScanButton_Click counts lemmas within a +/- verse window around each hit, or around each
 * selected hit. StatsButton_Click weighs those counts against corpus-wide lexicon counts to give
 * each lemma a score. The handlers read the database code and search column back from hidden
 * labels, so each analysis tab carries its own state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using System.Data.SQLite;
using MySql.Data.MySqlClient;
using HtmlAgilityPack;

namespace BibleCrawler
{
    public partial class BCForm : System.Windows.Forms.Form
    {
        string CurrentDirectory;

        public string MyDataPath;

        string DbEngine;
        string DefaultBible;
        string DefaultBible2;
        string DefaultBible3;
        /// <summary>
        /// Key into DbCodes for the HebLemma statistics; StatsButton_Click follows that row's
        /// lexiconlink to the lexicon holding corpus-wide Hebrew lemma counts.
        /// </summary>
        string DefaultMT;
        /// <summary>
        /// Key into DbCodes for the GrkLemma statistics; it is also compared with the analysed
        /// DatabaseCode to decide whether the GNTcount column is used.
        /// </summary>
        string DefaultGNT;
        string ProgramVersion;
        string HTMLHead;
        string MTVariantDisplay;
        string MTVariantSearch;
        string KetivQere;
        string HebrewAccents;
        string MySQLLocal;
        string MySQLOnline;
        string MySQLDefault;

        string OutputToFile;

        string UseWebview;
        string OverrideTooltip;
        
        public bool ResizeMode;

        private System.ComponentModel.IContainer components;
        private System.Data.DataTable table;
        private System.Data.DataSet ResultBSet;
        private System.Data.DataTable Btable;

        private System.Windows.Forms.Button button1;

        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newMemopadToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabControl tabControlResults;

        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dataGridViewSearchTable;
        private System.Windows.Forms.TabPage Bucket;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.DataGridView dataGridBucketView;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbChapter;
        private System.Windows.Forms.RadioButton rbVerse;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rbAllInstances;
        private System.Windows.Forms.RadioButton rbUnique;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel searchtabpanel;
        private System.Windows.Forms.Button BucketEmpty;
        private System.Windows.Forms.Button BucketShow;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button SearchClear;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripTextBox BibleRefTextBox;
        private System.Windows.Forms.ToolStripDropDownButton VersificationToolStripDropdown;
        private System.Windows.Forms.ToolStripMenuItem bibleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bibleORGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bibleLXXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bibleVULToolStripMenuItem;
        private System.Windows.Forms.ToolStripDropDownButton LayouttoolStripDropDown;
        private System.Windows.Forms.ToolStripMenuItem LayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel PhraseSearchlbl;
        private System.Windows.Forms.ToolStripTextBox PhraseSearchTextBox;
        private System.Windows.Forms.ToolStripDropDownButton BibleToolStripDropDown;
        private System.Windows.Forms.ToolStripMenuItem BibleToolStripMenuItem1;
        private System.Windows.Forms.ToolStripDropDownButton Bible2ToolStripDropDown;
        private System.Windows.Forms.ToolStripMenuItem Bible2ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripDropDownButton Bible3ToolStripDropDown;
        private System.Windows.Forms.ToolStripMenuItem Bible3ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem wordSearchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem comparePassagesHebMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ComparePassagesGrkMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadLXXVARToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem wIVUEmdrossOnlineToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem bibleGatewayLinkToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem searchBuilderToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem uploadFromXMLToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem runSingleUpdatetempToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem uploadMGNTToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem createParallelTableToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem uploadBrentonToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem configToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem dataSourceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem JETToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mySQLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SQLiteToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem layoutsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem databasesToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem CheckUpdateToolStripMenuItem;

        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem helpinBrowserToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutBibleCrawlerToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ContextMenuStrip ConMenuWeb1;
        private System.Windows.Forms.ToolStripMenuItem PhraseSearch;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;


        /// <summary>
        /// Opens a new "Cluster Analysis" tab, stores the arguments on it, runs the search given by
        /// WhereClause against DatabaseCode, and shows the distinct hit verses in a grid named
        /// "ResultsView". That grid is the input to the Scan step. searchitemname is the lemma
        /// column (HebLemma or GrkLemma) that the later steps count.
        /// </summary>
        private void ClusterAnalysis(string DatabaseCode, string searchitemname, string WhereClause)
        {
            // Create analysis user control

            TabPage newTab = CreateTabPage("Delete");
            newTab.Text = "Cluster Analysis";

            newTab.UseVisualStyleBackColor = true;
            tabControl1.Controls.Add(newTab);
            tabControl1.SelectTab(newTab);
            tabControl1.Show();

            // The two hidden labels are the only place the scan and stats handlers can find this
            // tab's database code and search column. They look them up by Name on the sender's
            // parent, so the names must not change.
            System.Windows.Forms.Label lblsearchitemname = new System.Windows.Forms.Label();
            lblsearchitemname.Visible = false;
            lblsearchitemname.Text = searchitemname;
            lblsearchitemname.Name = "lblsearchitemname";
            newTab.Controls.Add(lblsearchitemname);

            System.Windows.Forms.Label lblDatabaseCode = new System.Windows.Forms.Label();
            lblDatabaseCode.Visible = false;
            lblDatabaseCode.Text = DatabaseCode;
            lblDatabaseCode.Name = "lblDatabaseCode";
            newTab.Controls.Add(lblDatabaseCode);

            System.Windows.Forms.Label lblversescan = new System.Windows.Forms.Label();
            lblversescan.Location = new System.Drawing.Point(10, 170);
            lblversescan.Size = new System.Drawing.Size(90, 20);
            lblversescan.Text = "Verses +/-";
            lblversescan.Name = "lblversescan";
            newTab.Controls.Add(lblversescan);

            // Window half-width in verses, parsed by ScanButton_Click; the default 5 means each
            // hit is widened to its own verse plus five on either side.
            System.Windows.Forms.TextBox versescan = new System.Windows.Forms.TextBox();
            versescan.Location = new System.Drawing.Point(100, 170);
            versescan.Size = new System.Drawing.Size(30, 20);
            versescan.Name = "versescan";
            versescan.Text = "5";
            newTab.Controls.Add(versescan);

            System.Windows.Forms.Button ScanButton = new System.Windows.Forms.Button();
            ScanButton.Location = new System.Drawing.Point(10, 200);
            ScanButton.Size = new System.Drawing.Size(150, 22);
            ScanButton.Text = "Step 1: Start Scan";
            ScanButton.TabIndex = 0;
            ScanButton.Click += new System.EventHandler(ScanButton_Click);
            newTab.Controls.Add(ScanButton);

            // Disabled until a scan has run, because StatsButton_Click needs the "countview" grid
            // that the scan creates.
            System.Windows.Forms.Button StatsButton = new System.Windows.Forms.Button();
            StatsButton.Location = new System.Drawing.Point(10, 240);
            StatsButton.Size = new System.Drawing.Size(150, 22);
            StatsButton.Name = "StatsButton";
            StatsButton.Text = "Step 2: Calc Stats";
            StatsButton.Enabled = false;
            StatsButton.TabIndex = 0;
            StatsButton.Click += new System.EventHandler(StatsButton_Click);
            newTab.Controls.Add(StatsButton);

            Cursor.Current = Cursors.WaitCursor;

            // With an empty code, the tab gets only the input controls and no ResultsView, so
            // pressing Scan later returns at once.
            if (DatabaseCode != "")
            {
                DataRow CodeRow = DbCodes.Rows.Find(DatabaseCode);
                
                // A null versification marks a lexicon entry. The lexicon search adds no
                // "ResultsView" grid to this tab, so Scan has nothing to work on here.
                if (CodeRow.IsNull("versification")) // its a lexicon
                {
                    ExecuteLexiconSearch(DatabaseCode, WhereClause);
                } else {
                    string connectstring = (string)CodeRow["connectstring"];
                    string connectvia = (string)CodeRow["connectvia"];
                    string tablename = (string)CodeRow["tablename"];
                    string versification = (string)CodeRow["versification"];

                    // Joins the searched table to the shared versification table so that each hit
                    // carries its verse code in all four versifications. The default join matches
                    // the table's VerseID against v.VerseID.
                    string T2SQL = "SELECT DISTINCT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul   FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseID) where \r\n" + WhereClause;
                    // For tables stored in another versification, the join switches to the
                    // matching VerseID column, so the same verse is still found in the
                    // versification table.
                    if (versification == "Bible.ORG")
                    {
                        T2SQL = "SELECT DISTINCT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul  FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseIDORG) where \r\n" + WhereClause;
                    }
                    if (versification == "Bible.LXX")
                    {
                        T2SQL = "SELECT DISTINCT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul  FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseIDLXX) where \r\n" + WhereClause;
                    }
                    if (versification == "Bible.VUL")
                    {
                        T2SQL = "SELECT DISTINCT v.VerseID, v.VerseIDORG, v.VerseIDLXX, v.VerseIDVul, v.Versecode, v.VersecodeORG, v.VersecodeLXX, v.VersecodeVul  FROM " + tablename + " LEFT JOIN versification v ON (" + tablename + ".VerseID = v.VerseIDVul) where \r\n" + WhereClause;
                    }
                    // Ordering by the default Versecode lists hits in canonical order, whatever
                    // the table's own versification.
                    T2SQL = T2SQL + " ORDER BY v.Versecode";
                    // Unicode Hebrew and then Greek in the query text are turned into betacode, so
                    // that search terms typed in Unicode compare against the betacode stored in
                    // the tables.
                    string T2SQLBetacode = convert.ConvertUnicodeToBetacodeHebrew(T2SQL);
                    T2SQLBetacode = convert.ConvertUnicodeToBetacodeGreek(T2SQLBetacode);
                    // The cleaned clause, with line breaks and the HebrewOrAramaic prefixes
                    // removed, is kept on the grid's Tag. The query itself was already built from
                    // the unmodified clause.
                    WhereClause = WhereClause.Replace("\r\n","");
                    WhereClause = WhereClause.Trim();
                    WhereClause = WhereClause.Replace("HebrewOrAramaic='%' and ","");
                    WhereClause = WhereClause.Replace("HebrewOrAramaic='@' and ","");

                    DataSet T1Set = ExecuteQueryAndReturnResults(connectvia, connectstring, T2SQLBetacode);

                    DataGridView myResultsView = new DataGridView();
                    myResultsView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                    myResultsView.Location = new System.Drawing.Point(10, 10);
                    myResultsView.Name = "ResultsView";
                    myResultsView.Size = new System.Drawing.Size(145, 150);

                    // Binding through DataMember needs a known table name, so the first result
                    // table is renamed before it is bound.
                    T1Set.Tables[0].TableName = "SearchSet";
                    myResultsView.Tag = WhereClause;
                    myResultsView.DataSource = T1Set;
                    myResultsView.DataMember = T1Set.Tables[0].TableName;

                    newTab.Controls.Add(myResultsView);
                }
            }
        }
        /// <summary>
        /// Step 1: for each hit verse, fetches every searchitemname value in the surrounding verse
        /// window and tallies how often each lemma occurs across all windows. The tallies go into a
        /// new "countview" grid on the tab.
        /// </summary>
        private void ScanButton_Click(object sender, EventArgs e)
        {
            // Every control used here is found by Name on the tab that owns the clicked button, so
            // several analysis tabs can work side by side.
            TabPage myTabPage = (TabPage)((Button)sender).Parent;
            DataGridView myResultsView = (DataGridView)myTabPage.Controls["ResultsView"];
            Button myStatsButton = (Button)myTabPage.Controls["StatsButton"];

            string searchitemname = ((Label)myTabPage.Controls["lblsearchitemname"]).Text;
            string DatabaseCode = ((Label)myTabPage.Controls["lblDatabaseCode"]).Text;
            // The check comes before the Stats button is enabled, so a tab without results never
            // unlocks step 2.
            if (myResultsView == null) return;

            myStatsButton.Enabled = true;

            int VersesScan;
            // A non-numeric window size ends the scan silently, after Stats has already been
            // enabled. Stats then returns, because no "countview" grid exists yet.
            if (!int.TryParse(((TextBox)myTabPage.Controls["versescan"]).Text, out VersesScan)) return;

            DataSet SearchTable;
            // With no rows selected, every hit in the bound result set is scanned. Otherwise only
            // the selected rows are copied into a new table.
            if (myResultsView.SelectedRows.Count == 0)
            {
                SearchTable = (DataSet)myResultsView.DataSource;
            } else
            {
                // The copy holds just the four verse-code columns the scan reads; SearchText is
                // created but never filled here.
                DataSet SelectedSearchTable = new DataSet(); // source for datatable
                DataTable SelectedSubTable = new DataTable("ResultTable");
                // Declare DataColumn and DataRow variables.
                DataColumn workColumn;

                // Create new DataColumn, set DataType, ColumnName and add to DataTable.    
                workColumn = new DataColumn();
                workColumn.DataType = System.Type.GetType("System.String");
                workColumn.ColumnName = "Versecode";
                SelectedSubTable.Columns.Add(workColumn);

                // Create second column.
                workColumn = new DataColumn();
                workColumn.DataType = System.Type.GetType("System.String");
                workColumn.ColumnName = "VersecodeORG";
                SelectedSubTable.Columns.Add(workColumn);

                // Create third column.
                workColumn = new DataColumn();
                workColumn.DataType = System.Type.GetType("System.String");
                workColumn.ColumnName = "VersecodeLXX";
                SelectedSubTable.Columns.Add(workColumn);

                // Create fourth column.
                workColumn = new DataColumn();
                workColumn.DataType = System.Type.GetType("System.String");
                workColumn.ColumnName = "VersecodeVul";
                SelectedSubTable.Columns.Add(workColumn);

                // Create fifth column.
                workColumn = new DataColumn();
                workColumn.DataType = System.Type.GetType("System.String");
                workColumn.ColumnName = "SearchText";
                SelectedSubTable.Columns.Add(workColumn);

                SelectedSearchTable.Tables.Add(SelectedSubTable);

                int rows = myResultsView.SelectedRows.Count;
                int i;
                DataRow row;
                // Walks SelectedRows from the last index to the first. Cells 4 to 7 are Versecode,
                // VersecodeORG, VersecodeLXX and VersecodeVul, following the column order of the
                // ClusterAnalysis SELECT.
                for (i = 1; i <= rows; i++)
                {
                    DataGridViewRow thisrow = myResultsView.SelectedRows[rows - i];
                    row = SelectedSubTable.NewRow();
                    row["Versecode"] = Convert.ToString(thisrow.Cells[4].Value);
                    row["VersecodeORG"] = Convert.ToString(thisrow.Cells[5].Value);
                    row["VersecodeLXX"] = Convert.ToString(thisrow.Cells[6].Value);
                    row["VersecodeVul"] = Convert.ToString(thisrow.Cells[7].Value);

                    SelectedSubTable.Rows.Add(row);
                }
                SearchTable = SelectedSearchTable;
            }
            // Tally table. Lemma is the primary key so Rows.Find can locate an existing entry.
            // LexCount, Gloss, F1, F2 and Score stay empty until StatsButton_Click fills them.
            DataTable ScanTable = new DataTable();
            // Declare DataColumn and DataRow variables.
            DataColumn myColumn;
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];

            // Create new DataColumn, set DataType, ColumnName and add to DataTable.    
            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.String");
            myColumn.ColumnName = "Lemma";
            ScanTable.Columns.Add(myColumn);
            // Make the Lemma column the primary key column.
            PrimaryKeyColumns[0] = myColumn;
            ScanTable.PrimaryKey = PrimaryKeyColumns;

            // Create second column.
            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.Int32");
            myColumn.ColumnName = "Count";
            ScanTable.Columns.Add(myColumn);

            // Create third column.
            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.Int32");
            myColumn.ColumnName = "LexCount";
            ScanTable.Columns.Add(myColumn);

            // Create fourth column.
            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.String");
            myColumn.ColumnName = "Gloss";
            ScanTable.Columns.Add(myColumn);

            // Create fifth column.
            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.Decimal");
            myColumn.ColumnName = "F1";
            ScanTable.Columns.Add(myColumn);

            // Create sixth column.
            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.Decimal");
            myColumn.ColumnName = "F2";
            ScanTable.Columns.Add(myColumn);

            // Create seventh column.
            myColumn = new DataColumn();
            myColumn.DataType = System.Type.GetType("System.Decimal");
            myColumn.ColumnName = "Score";
            ScanTable.Columns.Add(myColumn);
            
            // The row for the analysed database gives the versification and the connection used
            // for the window queries. If DatabaseCode is not found, nothing is counted and no grid
            // is shown.
            DataRow LexiconRow = DbCodes.Rows.Find(DatabaseCode);
            if (LexiconRow != null)
            {
                string versification = (string)LexiconRow["versification"];
                string connectstring = (string)LexiconRow["connectstring"];
                string connectvia = (string)LexiconRow["connectvia"];
                string tablename = (string)LexiconRow["tablename"];
                string SELECTclause = (string)LexiconRow["SELECTclause"];
                string FROMclause = (string)LexiconRow["FROMclause"];

                // Windows of nearby hits can overlap, so a word lying in two windows is counted
                // once for each window.
                foreach (DataRow T3row in SearchTable.Tables[0].Rows)
                {
                    string searchcode = T3row["Versecode"].ToString();
                    string searchcodeORG = T3row["VersecodeORG"].ToString();
                    string searchcodeLXX = T3row["VersecodeLXX"].ToString();
                    string searchcodeVul = T3row["VersecodeVul"].ToString();
                    // A hit whose LEFT JOIN found no versification row has an empty code, and that
                    // hit is skipped.
                    if (searchcode != "")
                    {
                        // The window must be expressed in the table's own versification, because
                        // the query filters that table's matching Versecode column.
                        string reCalced = searchcode;
                        if (versification == "Bible.ORG")
                        {
                            reCalced = searchcodeORG;
                        }
                        if (versification == "Bible.LXX")
                        {
                            reCalced = searchcodeLXX;
                        }
                        if (versification == "Bible.VUL")
                        {
                            reCalced = searchcodeVul;
                        }
                        // The characters from position 6 on are the verse number, and the first
                        // six are kept as the prefix. For example, with code 010001005 and a
                        // window of 5: root 5, begin 0 is clamped to 1, end 10, giving the range
                        // 010001001 to 010001010. The end is not clamped.
                        Int16 VerseRoot = Convert.ToInt16(reCalced.Substring(6));
                        int VerseBegin = VerseRoot - VersesScan;
                        if (VerseBegin < 1)
                        {
                            VerseBegin = 1;
                        }
                        int VerseEnd = VerseRoot + VersesScan;
                        // Pads to three digits so that string comparison orders verses correctly.
                        // A value above 999 keeps only its last three digits.
                        string VerseBegin3 = "00" + Convert.ToString(VerseBegin);
                        string VerseEnd3 = "00" + Convert.ToString(VerseEnd);
                        VerseBegin3 = VerseBegin3.Substring(VerseBegin3.Length - 3);
                        VerseEnd3 = VerseEnd3.Substring(VerseEnd3.Length - 3);
                        string VerseBegin8 = reCalced.Substring(0, 6) + VerseBegin3;
                        string VerseEnd8 = reCalced.Substring(0, 6) + VerseEnd3;

                        // One query per hit. The range is inclusive at both ends, and each branch
                        // compares the versification column that matches the table.
                        string T3SQL = "SELECT " + searchitemname + " FROM " + tablename + " where Versecode >= \"" + VerseBegin8 + "\" and versecode <= \"" + VerseEnd8 + "\"";
                        if (versification == "Bible.ORG")
                        {
                            T3SQL = "SELECT " + searchitemname + " FROM " + tablename + " where VersecodeORG >= \"" + VerseBegin8 + "\" and versecodeORG <= \"" + VerseEnd8 + "\"";
                        }
                        if (versification == "Bible.LXX")
                        {
                            T3SQL = "SELECT " + searchitemname + " FROM " + tablename + " where VersecodeLXX >= \"" + VerseBegin8 + "\" and versecodeLXX <= \"" + VerseEnd8 + "\"";
                        }
                        if (versification == "Bible.VUL")
                        {
                            T3SQL = "SELECT " + searchitemname + " FROM " + tablename + " where VersecodeVUL >= \"" + VerseBegin8 + "\" and versecodeVUL <= \"" + VerseEnd8 + "\"";
                        }

                        DataSet T3Set = ExecuteQueryAndReturnResults(connectvia, connectstring, T3SQL);

                        foreach (DataRow T4row in T3Set.Tables[0].Rows)
                        {
                            string mytext = "";
                            // Stored lemmas are betacode and are turned into Unicode for display
                            // and counting. For any other searchitemname, mytext stays empty and
                            // every word falls into a single "" row.
                            if (searchitemname == "HebLemma")    // required for Ketiv search
                            {
                                mytext = convert.ConvertBetacodeHebrewToUnicode(T4row[searchitemname].ToString(), "Y", "@");
                            }
                            if (searchitemname == "GrkLemma")    
                            {
                                mytext = convert.ConvertBetacodeGreekToUnicode(T4row[searchitemname].ToString());
                            }
                            // Primary-key lookup. The first occurrence adds a row with Count 1 and
                            // its other columns null, and later occurrences add one to Count.
                            DataRow thiscount = ScanTable.Rows.Find(mytext);
                            if (thiscount == null)
                            {
                                ScanTable.Rows.Add(mytext, 1);
                            }
                            else
                            {
                                // The count is read through Int16, so it stays in that range;
                                // beyond 32767 the conversion throws.
                                thiscount["Count"] = Convert.ToInt16(thiscount["Count"]) + 1;
                            }
                        }
                    }
                }

                // Removes the grid from any earlier scan, so a rescan with a new window or
                // selection replaces the counts rather than adding a second grid.
                DataGridView datatocount = (DataGridView)myTabPage.Controls["countview"];

                if (datatocount != null)
                {
                    myTabPage.Controls.Remove(datatocount);
                }

                DataGridView myResultsView2 = new DataGridView();
                myResultsView2.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                myResultsView2.Location = new System.Drawing.Point(170, 30);
                myResultsView2.Name = "countview";
                myResultsView2.Size = new System.Drawing.Size(760, 250);

                // The default view orders lemmas by descending frequency. The grid is bound to the
                // table and shows that view.
                ScanTable.DefaultView.Sort = "Count desc"; // sort very important!
                myResultsView2.DataSource = ScanTable;

                myTabPage.Controls.Add(myResultsView2);
            }
        }

        /// <summary>
        /// Step 2: adds a lexicon count and gloss to each scanned lemma and computes F1, F2 and
        /// Score. The grid is then re-sorted by Score. It requires the "countview" grid from step
        /// 1.
        /// </summary>
        private void StatsButton_Click(object sender, EventArgs e)
        {
            TabPage myTabPage = (TabPage)((Button)sender).Parent;
            DataGridView countview = (DataGridView)myTabPage.Controls["countview"];
            if (countview == null) return;
            string searchitemname = ((Label)myTabPage.Controls["lblsearchitemname"]).Text;
            string DatabaseCode = ((Label)myTabPage.Controls["lblDatabaseCode"]).Text;

            // calculate total number of words here

            int rowcount = 0;
            // rowcount becomes the total number of words in all windows. The grid's placeholder
            // new row adds nothing, because converting its null value gives 0.
            foreach (DataGridViewRow row in countview.Rows)
            {
                rowcount = rowcount + Convert.ToInt16(row.Cells["count"].Value);
            }

            // get the global counts from  lexicon here
            DataSet T2Set = new DataSet();

            // Hebrew lemma counts come from the lexicon linked from the DefaultMT entry, and only
            // rows with HebrewOrAramaic "@" and a positive count are read.
            if (searchitemname == "HebLemma") {
                DataRow LexiconRow = DbCodes.Rows.Find(DefaultMT);
                string lexiconlink = "";
                if (LexiconRow["lexiconlink"] != DBNull.Value)
                {
                   lexiconlink = (string)LexiconRow["lexiconlink"];
                }
                // Without a lexicon link, T2Set stays an empty DataSet and the method returns at
                // the table-count check below.
                if (lexiconlink != "") {
                    LexiconRow = DbCodes.Rows.Find(lexiconlink);
                    if (LexiconRow != null) {
                        string connectstring = (string)LexiconRow["connectstring"];
                        string connectvia = (string)LexiconRow["connectvia"];
                        string tablename = (string)LexiconRow["tablename"];
                        string SELECTclause = (string)LexiconRow["SELECTclause"];
                        string FROMclause = (string)LexiconRow["FROMclause"];
                        string definitionfield = (string)LexiconRow["definitionfield"];
                        string SQLquery = "SELECT HebLemma as lemma,count,"+definitionfield+" as gloss FROM " + FROMclause + " where HebrewOrAramaic = \"@\" and count >0";

                        T2Set = ExecuteQueryAndReturnResults(connectvia, connectstring, SQLquery);
                    }
                }
            }

            if (searchitemname == "GrkLemma") {
                DataRow LexiconRow = DbCodes.Rows.Find(DefaultGNT);
                string lexiconlink = "";
                if (LexiconRow["lexiconlink"] != DBNull.Value)
                {
                    lexiconlink = (string)LexiconRow["lexiconlink"];
                }

                if (lexiconlink != "") {
                    LexiconRow = DbCodes.Rows.Find(lexiconlink);
                    if (LexiconRow != null) {
                        string connectstring = (string)LexiconRow["connectstring"];
                        string connectvia = (string)LexiconRow["connectvia"];
                        string tablename = (string)LexiconRow["tablename"];
                        string SELECTclause = (string)LexiconRow["SELECTclause"];
                        string FROMclause = (string)LexiconRow["FROMclause"];
                        string definitionfield = (string)LexiconRow["definitionfield"];

                        string SQLquery = "";
                        // The Greek lexicon keeps separate LXX and GNT counts. An analysed
                        // database that is neither "LXX" nor DefaultGNT leaves the query empty, so
                        // no statistics are computed.
                        if (DatabaseCode == "LXX")
                        {
                            SQLquery = "SELECT GrkLemma as lemma,LXXcount as count, "+definitionfield+" as gloss FROM " + FROMclause + " where LXXcount >0";
                        }
                        if (DatabaseCode == DefaultGNT)
                        {
                            SQLquery = "SELECT GrkLemma as lemma,GNTcount as count, " + definitionfield + " as gloss FROM " + FROMclause + " where GNTcount >0";
                        }
                        if (SQLquery != "") T2Set = ExecuteQueryAndReturnResults(connectvia, connectstring, SQLquery);
                    }
                }
            }
            // Also reached when the search column is neither HebLemma nor GrkLemma.
            if (T2Set.Tables.Count == 0) return;
            // T2Set_all is the lexicon's total word count, summed from the count column (position
            // 1) over every returned lemma.
            int T2Set_all = 0;
            foreach (DataRow row in T2Set.Tables[0].Rows)
            {
                T2Set_all = T2Set_all + Convert.ToInt32(row[1].ToString());
            }

            // Establish primary key in DataTable.
            DataColumn[] keyColumn = new DataColumn[1];
            keyColumn[0] = T2Set.Tables[0].Columns[0];
            T2Set.Tables[0].PrimaryKey = keyColumn;

            foreach (DataGridViewRow row in countview.Rows)
            {
                if (!row.IsNewRow)
                {
                    // Scanned lemmas were turned into Unicode during the scan, so they are
                    // converted back to betacode to match the lexicon keys. Lemmas not found in
                    // the lexicon keep empty statistics.
                    string mylemma = row.Cells["lemma"].Value.ToString();

                    mylemma = convert.ConvertUnicodeToBetacodeAll(mylemma);
                    DataRow myrow = T2Set.Tables[0].Rows.Find(mylemma);
                    if (myrow != null)
                    {
                        Int32 T2Set_lexcount = Convert.ToInt32(myrow[1]);
                        String mygloss = Convert.ToString(myrow[2]);
                        Int32 T1Set_count = Convert.ToInt32(row.Cells["count"].Value);

                        row.Cells["LexCount"].Value = T2Set_lexcount;
                        row.Cells["Gloss"].Value = mygloss;
                        // F1 and F2 are frequencies per thousand words in the windows and in the
                        // corpus. For example, 4 of 200 window words gives F1 = 20; 50 of 10000
                        // corpus words gives F2 = 0.5.
                        row.Cells["F1"].Value = Convert.ToDecimal(T1Set_count) / Convert.ToDecimal(rowcount) * 1000;
                        row.Cells["F2"].Value = Convert.ToDecimal(T2Set_lexcount) / Convert.ToDecimal(T2Set_all) * 1000;
                        // Score is (window rate / corpus rate - 1) times the window count. With
                        // the numbers above, (0.02 / 0.005 - 1) * 4 = 12. A lemma seen no more
                        // often than expected scores 0 or below.
                        row.Cells["Score"].Value = ((Convert.ToDecimal(T1Set_count) / Convert.ToDecimal(rowcount)) / (Convert.ToDecimal(T2Set_lexcount) / Convert.ToDecimal(T2Set_all)) - 1) * Convert.ToDecimal(T1Set_count);
                    }
                }
            }
            // Commits the values written into the cells to the bound table before sorting, so the
            // sort uses the new Score values.
            countview.BindingContext[countview.DataSource].EndCurrentEdit();
            // Rows without a lexicon match have no Score and are placed together by this sort.
            countview.Sort(countview.Columns["Score"], System.ComponentModel.ListSortDirection.Descending);
        }

        /// <summary>
        /// Lays out the "Compare (Hebrew)" tab: two passage boxes, a compare button, a "Show
        /// Passages" button that starts disabled, and a four-column result grid named "Compare".
        /// The comparing itself is done by the two click handlers wired here.
        /// </summary>
        private void BuildComparePassagesFormHebrew()
        {

            TabPage newTab = CreateTabPage("Delete");
            newTab.Text = "Compare (Hebrew)";

            newTab.UseVisualStyleBackColor = true;
            tabControl1.Controls.Add(newTab);
            tabControl1.SelectTab(newTab);
            tabControl1.Show();

            // The control names set below are the keys for finding these controls through the
            // tab's Controls collection.
            System.Windows.Forms.TextBox textBox1 = new System.Windows.Forms.TextBox();

            textBox1.Location = new System.Drawing.Point(65, 5);
            textBox1.Name = "txtPassage1";
            textBox1.Size = new System.Drawing.Size(151, 20);
            textBox1.TabIndex = 0;
            newTab.Controls.Add(textBox1);

            System.Windows.Forms.TextBox textBox2 = new System.Windows.Forms.TextBox();

            textBox2.Location = new System.Drawing.Point(279, 5);
            textBox2.Name = "txtPassage2";
            textBox2.Size = new System.Drawing.Size(151, 20);
            textBox2.TabIndex = 0;
            newTab.Controls.Add(textBox2);

            // These local variables shadow the form fields button1, button2, label1 and label2, so
            // the form's own fields are left untouched.
            System.Windows.Forms.Button button1 = new System.Windows.Forms.Button();
            button1.Location = new System.Drawing.Point(500, 5);
            button1.Size = new System.Drawing.Size(150, 22);
            button1.Text = "Compare Passages";
            button1.TabIndex = 0;
            button1.Click += new System.EventHandler(CompareButton_Click);
            newTab.Controls.Add(button1);

            System.Windows.Forms.Button button2 = new System.Windows.Forms.Button();
            button2.Location = new System.Drawing.Point(700, 5);
            button2.Size = new System.Drawing.Size(150, 22);
            button2.Text = "Show Passages";
            button2.Name = "ShowPassages";
            button2.TabIndex = 0;
            button2.Click += new System.EventHandler(ComparePassagesShow_Click);
            button2.Enabled = false;
            newTab.Controls.Add(button2);

            // The columns are defined in code rather than bound, and AllowUserToAddRows is off, so
            // the grid holds only rows that are added to it.
            DataGridView tableResults = new System.Windows.Forms.DataGridView();
            tableResults.Location = new System.Drawing.Point(3, 30);
            tableResults.Name = "Compare";
            tableResults.Size = new System.Drawing.Size(600, 180);
            tableResults.Columns.Add("HebLemma", "Lemma");
            tableResults.Columns.Add("HebFamily", "Family");
            tableResults.Columns.Add("Domain", "Domain");
            tableResults.Columns.Add("Definition", "Definition");
            // The lemma and family columns hold Hebrew text and are given a Hebrew font.
            tableResults.Columns[0].DefaultCellStyle.Font = new Font("Ezra SIL", 10);
            tableResults.Columns[1].DefaultCellStyle.Font = new Font("Ezra SIL", 10);
            tableResults.AllowUserToAddRows = false;
            newTab.Controls.Add(tableResults);

            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(5, 8);
            label1.Name = "label2";
            label1.Size = new System.Drawing.Size(54, 8);
            label1.Text = "Passage1";
            newTab.Controls.Add(label1);

            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(222, 8);
            label2.Name = "label1";
            label2.Size = new System.Drawing.Size(54, 8);
            label2.Text = "Passage2";
            newTab.Controls.Add(label2);
        }
    }
}
