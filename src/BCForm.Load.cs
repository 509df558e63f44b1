/*
 * Starts the form by finding the data folder that holds BibleCrawler.ini and reading its key=value
 * settings. It then builds the in-memory tables and binds them to the grids: search patterns, the
 * result bucket, database definitions and layout templates. Finally it fills those tables from
 * files on disk and builds the menus. LoadLayoutCodes reads the .bcl layout files and
 * HTMLHead.html, and LoadDBCodes reads the .bcd definition files under the folder named by
 * DbEngine. MyDataPath must be set, and the DbLayout and DbCodes schemas built, before those
 * loaders run, and the abbreviation lookup needs the "BibleCrawler" row that LoadDBCodes adds.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using MySql.Data;
using MySql.Data.MySqlClient;
using System.Data.SQLite;

namespace BibleCrawler
{
	public partial class BCForm : Form
    {
		/// <summary>
		/// A second ConverterBC instance, conv, is declared below; each field holds its own object.
		/// </summary>
		ConverterBC convert = new ConverterBC();

        /// <summary>
        /// Holds DbLayout once Form1_Load adds it, so layout rows live in this DataSet.
        /// </summary>
        DataSet LayoutDataSet = new DataSet();
        DataSet DBConfig = new DataSet();
        /// <summary>
        /// One row per .bcd definition file, keyed on shortname; LoadDBCodes fills it and
        /// Form1_Load looks up the "BibleCrawler" row in it.
        /// </summary>
        DataTable DbCodes = new DataTable("DbCodeTable");
        
		
		/// <summary>
		/// One row per .bcl layout file, keyed on LayoutCode, with the header, repeated-row and
		/// footer HTML split out of that file.
		/// </summary>
		DataTable DbLayout = new DataTable("DbLayoutTable");
		
		/// <summary>
		/// Stays empty until Form1_Load replaces it with the Abbrev query result; the Tables.Count
		/// check there keys off this empty state.
		/// </summary>
		DataSet AbbrevDataSet = new DataSet();
		DataTable AbbrevTable = new DataTable();
		
        DataSet PreFetch = new DataSet();
		
		ConverterBC conv = new ConverterBC();
		Morphexpander morph = new Morphexpander();

        /// <summary>
        /// Filled by LoadDBCodes with the shortnames of definitions whose DatabaseType is
        /// Bible.Morph.GNT; MTtexts below gets the Bible.Morph.MT ones.
        /// </summary>
        System.Collections.Generic.List<string> GNTtexts = new System.Collections.Generic.List<string>();
        System.Collections.Generic.List<string> MTtexts = new System.Collections.Generic.List<string>();		
		
	    /// <summary>
	    /// Supplies the image for each layout menu item built in LoadLayoutCodes.
	    /// </summary>
	    private ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCForm));

        public BCForm()
        {
            InitializeComponent();
            // Wired after InitializeComponent, so every designer control exists by the time
            // Form1_Load touches it.
            Load += new System.EventHandler(Form1_Load);
        }

        /// <summary>
        /// Runs once when the form loads: it resolves settings, builds table schemas and grid
        /// bindings, then calls the loaders in the order their dependencies need.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            //loading personal defaults from ini file
            if (System.IO.File.Exists("c:\\biblecrawler\\BibleCrawler.ini"))
            {
                // The ini is searched for in a fixed order: c:\biblecrawler first, then the
                // working directory, then AppData\BibleCrawler; the first place that has the file
                // wins.
                MyDataPath = "c:\\biblecrawler";
            }
            else
            {
                if (System.IO.File.Exists(System.Environment.CurrentDirectory + "\\BibleCrawler.ini"))
                {
                    MyDataPath = System.Environment.CurrentDirectory;
                }
                else
                {
                    // This fallback is chosen without checking that the file exists there; the
                    // check just below catches that case.
                    MyDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    MyDataPath = MyDataPath + "\\BibleCrawler";
                }
            }


            if (!System.IO.File.Exists(MyDataPath + "\\BibleCrawler.ini"))
            {
                // Returning here leaves every table, grid and menu unbuilt, since all later steps
                // read files under MyDataPath.
                System.Windows.Forms.MessageBox.Show("Can't find " + MyDataPath + "\\BibleCrawler.ini");
                return;
            }
            String line;
            StreamReader filein = new System.IO.StreamReader(MyDataPath + "\\BibleCrawler.ini");
            try
            {
                // Each line is matched by prefix and the value is everything after the first '=',
                // e.g. "DbEngine=SQLite" gives "SQLite". Unknown lines are ignored, and a key that
                // appears twice keeps its last value. "DefaultBible=" does not match
                // "DefaultBible2=" because the '=' is part of each prefix.
                while ((line = filein.ReadLine()) != null)
                {

                    if (line.StartsWith("DbEngine="))
                    {
                        DbEngine = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("DefaultBible="))
                    {
                        DefaultBible = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("DefaultBible2="))
                    {
                        DefaultBible2 = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("DefaultBible3="))
                    {
                        DefaultBible3 = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("DefaultMT="))
                    {
                        DefaultMT = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("DefaultGNT="))
                    {
                        DefaultGNT = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("ProgramVersion="))
                    {
                        ProgramVersion = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("MTVariantDisplay="))
                    {
                        MTVariantDisplay = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("MTVariantSearch="))
                    {
                        MTVariantSearch = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("KetivQere="))
                    {
                        KetivQere = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("HebrewAccents="))
                    {
                        HebrewAccents = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("MySQLLocal="))
                    {
                        MySQLLocal = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("MySQLOnline="))
                    {
                        MySQLOnline = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("MySQLDefault="))
                    {
                        MySQLDefault = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("OutputToFile="))
                    {
                        OutputToFile = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("UseWebview="))
                    {
                        UseWebview = line.Substring(line.IndexOf("=") + 1);
                    }
                    if (line.StartsWith("OverrideTooltip="))
                    {
                        OverrideTooltip = line.Substring(line.IndexOf("=") + 1);
                    }                    
                }
            }
            finally
            {
                // Runs in finally so the ini file is released even if reading throws.
                if (filein != null) filein.Dispose();
            }

            // Only the exact strings JET, MySQL and SQLite tick a menu item; any other value
            // leaves all three unticked.
            if (DbEngine == "JET")
            {
                JETToolStripMenuItem.Checked = true;
            }
            if (DbEngine == "MySQL")
            {
                mySQLToolStripMenuItem.Checked = true;
            }
            if (DbEngine == "SQLite")
            {
                SQLiteToolStripMenuItem.Checked = true;
            }

            // An empty second or third Bible becomes "---", which matches the placeholder entry
            // LoadDBCodes puts at the top of the Bible2 and Bible3 dropdowns.
            if (DefaultBible2 == "")
            {
                DefaultBible2 = "---";
            }

            if (DefaultBible3 == "")
            {
                DefaultBible3 = "---";
            }

            // Empty morphology defaults fall back to the fixed shortnames mtTOT and gntTAG;
            // DefaultBible gets no such fallback.
            if (DefaultMT == "")
            {
                DefaultMT = "mtTOT";
            }

            if (DefaultGNT == "")
            {
                DefaultGNT = "gntTAG";
            }

            BibleToolStripDropDown.Text = DefaultBible;
            Bible2ToolStripDropDown.Text = DefaultBible2;
            Bible3ToolStripDropDown.Text = DefaultBible3;

			
			// Declare DataTable and DataColumn and  DataRow variables.
			table = new DataTable("SearchTable");
			// The three search columns are named with one, two and three spaces because column
			// names in a DataTable must be distinct; the visible headers are set further down.
			DataColumn column;

	        // Create new DataColumn, set DataType, ColumnName and add to DataTable.
			column = new DataColumn();
			// All three columns hold plain editable strings with no key or uniqueness, so the user
			// can enter any number of identical patterns.
			column.DataType = Type.GetType("System.String");
			column.AutoIncrement = false;
			column.ReadOnly = false;
			column.ColumnName = " ";
			// Add the Column to the DataColumnCollection.
			column.Unique = false;
			table.Columns.Add(column);
			
			
			// Create second column.
			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.AutoIncrement = false;
			column.ReadOnly = false;
			column.ColumnName = "  ";
			column.Unique = false;
			table.Columns.Add(column);
                        			
			//new column 2
			column = new DataColumn();
			column.DataType = Type.GetType("System.String");
			column.AutoIncrement = false;
			column.ReadOnly = false;
			column.ColumnName = "   ";
			column.Unique = false;
			table.Columns.Add(column);
		
			// The grid is bound through a DataSet plus DataMember, so it shows SearchTable by name
			// rather than the table object directly.
			DataSet ds = new DataSet();
			ds.Tables.Add(table);
			
			dataGridViewSearchTable.DataSource = ds;
			dataGridViewSearchTable.DataMember = "SearchTable";
			dataGridViewSearchTable.AutoSize = true;

            // On Mono the widths, font and header texts are skipped, so the columns keep their
            // blank space-only names there.
            if(!IsRunningOnMono())
            {            
			dataGridViewSearchTable.Columns[0].Width = 50;
			dataGridViewSearchTable.Columns[1].Width = 440;
             
            		// Column 1 holds the search pattern, which gets the Ezra SIL font.
            		dataGridViewSearchTable.Columns[1].DefaultCellStyle.Font = new Font("Ezra SIL", 10);
            
            dataGridViewSearchTable.Columns[0].HeaderText = "DB";
			dataGridViewSearchTable.Columns[1].HeaderText = "Search Pattern";
			dataGridViewSearchTable.Columns[2].HeaderText = "Highlight";
            }

			//results
			ResultBSet = new DataSet();
			// The result bucket holds one row per VerseID; Count is a 16-bit integer and the
			// alternate verse IDs sit beside it.
			Btable = new DataTable("ResultBtable");
            DataColumn[] keyColumn = new DataColumn[1];

            column = new DataColumn("VerseID", System.Type.GetType("System.String"));
            Btable.Columns.Add(column);
            // VerseID is kept as the key column; the primary key itself is applied further down,
            // after the grid binding, and from then on adding a second row with the same VerseID
            // throws.
            keyColumn[0] = column;
            Btable.Columns.Add(new DataColumn("Count", System.Type.GetType("System.Int16")));
			Btable.Columns.Add(new DataColumn("Found", System.Type.GetType("System.String")));
			Btable.Columns.Add(new DataColumn("VerseIDORG", System.Type.GetType("System.String"))); 
			Btable.Columns.Add(new DataColumn("VerseIDLXX", System.Type.GetType("System.String"))); 
			Btable.Columns.Add(new DataColumn("VerseIDVul", System.Type.GetType("System.String")));
            Btable.Columns.Add(new DataColumn("ChapterID", System.Type.GetType("System.String")));
			
			ResultBSet.Tables.Add(Btable);
			
			// Bound the same way as the search grid, through the DataSet and the "ResultBtable"
			// member name.
			dataGridBucketView.DataSource = ResultBSet;
            dataGridBucketView.Dock = System.Windows.Forms.DockStyle.None;
            dataGridBucketView.DataMember = "ResultBtable";
			dataGridBucketView.Name = "ResultBtable";
			dataGridBucketView.ScrollBars = ScrollBars.Both;
			
			
			//need to add a context menu
            ContextMenuStrip cm = new ContextMenuStrip();

            // The menu item's Tag carries the grid's Name, "ResultBtable", so the click handler
            // can tell which grid it came from.
            ToolStripMenuItem displayResultsItem = new ToolStripMenuItem("Display Results", null, new System.EventHandler(toolStripMenuDisplayResultsBucket_Click));
            displayResultsItem.Tag = dataGridBucketView.Name;
            cm.Items.Add(displayResultsItem);
            dataGridBucketView.ContextMenuStrip = cm;
            Btable.PrimaryKey = keyColumn;
            if (!IsRunningOnMono())
			{
			// Columns 1 and 2 are Count and Found; the widths apply only off Mono, like the search
			// grid.
			dataGridBucketView.Columns[1].Width = 200;
			dataGridBucketView.Columns[2].Width = 450;
			}
			

			//**** LOAD layout  in memory layout structure

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "shortname";
            // shortname is the primary key, which makes Rows.Find("BibleCrawler") work and makes a
            // second definition with the same shortname fail in Rows.Add.
            DbCodes.Columns.Add(column);
            DataColumn[] keyColumn2 = new DataColumn[1];
            keyColumn2[0] = column;
            DbCodes.PrimaryKey = keyColumn2;

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "tablename";
            DbCodes.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "SELECTclause";
            DbCodes.Columns.Add(column);
            
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "FROMclause";
            DbCodes.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "connectvia";
            DbCodes.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "connectstring";
            DbCodes.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "keyfield";
            DbCodes.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "displayfield";
            DbCodes.Columns.Add(column);
            
			column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "versification";
            DbCodes.Columns.Add(column);
			           
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "displayfieldtransform";
            DbCodes.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "definitionfield";
            DbCodes.Columns.Add(column);
            
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "interlinearfield";
            DbCodes.Columns.Add(column);
            
            
            column = new DataColumn();
            // The two System.Array columns hold the 15-slot string arrays that LoadDBCodes builds
            // for each definition's search fields and their transforms.
            column.DataType = System.Type.GetType("System.Array");
            column.ColumnName = "searchfields";
            DbCodes.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Array");
            column.ColumnName = "searchfieldstransform";
            DbCodes.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "DatabaseType";
            DbCodes.Columns.Add(column);

			column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            // LoadDBCodes writes this column as "PreFetch"; DataRow lookup by name falls back to a
            // case-insensitive match, so both spellings reach the same column.
            column.ColumnName = "Prefetch";
            DbCodes.Columns.Add(column);
			
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "information";
            DbCodes.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "TooltipTemplate";
            DbCodes.Columns.Add(column);

            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "lexiconlink";
            DbCodes.Columns.Add(column);
			
			
			column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "LayoutCode";
            DbLayout.Columns.Add(column);
            DataColumn[] keyColumn3 = new DataColumn[1];
            keyColumn3[0] = column;
            // LayoutCode, the layout file name without .bcl, is the key of DbLayout.
            DbLayout.PrimaryKey = keyColumn3;
			
            // Columns.Add with only a name creates string columns.
            DbLayout.Columns.Add("HTMLHeader");
			DbLayout.Columns.Add("HTMLRow");
			DbLayout.Columns.Add("HTMLFooter");
			
			LayoutDataSet.Tables.Add(DbLayout);
			
			// LoadHelpWindow is async void and is not awaited, so Form1_Load carries on as soon as
			// it reaches its first await (only in the WebView2 path).
			LoadHelpWindow();

			// The layouts load before the database codes, and both need the schemas built above;
			// the abbreviation lookup below needs DbCodes already filled.
			LoadLayoutCodes();
			
			LoadDBCodes();
			
			//Load Abbrev LU Table
			if(AbbrevDataSet.Tables.Count==0)
			{
			// Book abbreviations are read through the connection settings of the definition whose
			// shortname is BibleCrawler.
			string sql = "SELECT Abbrev,Bookname from Abbrev order by Bookname";

            // Requires a BibleCrawler.bcd under the engine folder; without it Find returns null
            // and the indexer on the next line fails.
            DataRow TheRowB = DbCodes.Rows.Find("BibleCrawler");

            string mysqldbconnectvia = (string)TheRowB["connectvia"];
            string mysqldbconnectstring = (string)TheRowB["connectstring"];

			// Only the first table of the returned DataSet is used as the lookup table.
			AbbrevDataSet = ExecuteQueryAndReturnResults(mysqldbconnectvia, mysqldbconnectstring, sql);
			AbbrevTable = AbbrevDataSet.Tables[0];
			// Keying on Abbrev lets callers resolve an abbreviation to its book name with
			// Rows.Find.
			AbbrevTable.PrimaryKey = new DataColumn[] { AbbrevTable.Columns["Abbrev"] };
			}
			
		}
				
		/// <summary>
		/// Rebuilds DbLayout and the layout dropdown from every *.bcl file in the Layouts folder,
		/// then loads HTMLHead.html. It clears both first so it can be called again to refresh.
		/// </summary>
		public void LoadLayoutCodes()
		{
			DbLayout.Clear();
            LayouttoolStripDropDown.DropDownItems.Clear();
            DataRow row;
            String sLine;
	
	// C counts only the non-Standard layouts and picks each menu item's background: the 1st gets
	// Control, the 2nd Blue, the 3rd Green, and so on up to HotPink for the 9th. From the 10th on,
	// items keep Control.
	int C = 0;
				//*** load layout codes from directory
				DirectoryInfo fileDirectory = new DirectoryInfo(MyDataPath + "\\Layouts");
                
				
                       // Files are taken in the order GetFiles returns them, which also decides
                       // which layout gets which colour.
                       foreach (FileInfo fileItem in fileDirectory.GetFiles("*.bcl"))
						{
						String s = fileItem.Name;
						s = s.Replace(".bcl","");
					
						//build menus
						if (s != "Standard")
							{
						C++;
						// The shared field is pointed at a fresh item each pass, so after the loop
						// it refers to the last layout added.
						LayoutToolStripMenuItem = new ToolStripMenuItem();
						LayoutToolStripMenuItem.Image = ((Image)(resources.GetObject("LayoutToolStripMenuItem.Image")));
						LayoutToolStripMenuItem.ImageTransparentColor = Color.Magenta;
						LayoutToolStripMenuItem.Name = s;
						LayoutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
						LayoutToolStripMenuItem.Text = s;
						// Tag carries the layout name, which is the LayoutCode key of that
						// layout's row in DbLayout.
						LayoutToolStripMenuItem.Tag = s;
                        // Control is set first so layouts past the 9th, which match none of the
                        // checks below, still get a defined colour.
                        LayoutToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
                        if(C == 1)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
                        }                         
                        if(C == 2)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.Blue;
                        }
                        if(C == 3)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.Green;
                        }
                        if(C == 4)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.Silver;
                        }
                        if(C == 5)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.Tan;
                        }
                        if(C == 6)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.Red;
                        }
                        if(C == 7)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.Orange;
                        }
                        if(C == 8)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.Brown;
                        }
                        if(C == 9)
                        {
                        	LayoutToolStripMenuItem.BackColor = System.Drawing.Color.HotPink;
                        }

						LayoutToolStripMenuItem.Click += new System.EventHandler(LayoutToolStripMenuItem_Click);
								
						LayouttoolStripDropDown.DropDownItems.Add(LayoutToolStripMenuItem);
								
						}
							//build html from bcl files
                //load layout dataset
                row = DbLayout.NewRow();
                // Every layout, Standard included, gets a DbLayout row; only the menu skips
                // Standard.
                row["LayoutCode"] = s;
				String html = "";
				int L = 0;
				
								using (StreamReader filein = new StreamReader(MyDataPath + "\\Layouts\\" + fileItem.Name))
									{
										while ((sLine = filein.ReadLine()) != null)
										{
                                            // Text before the first break becomes HTMLHeader, text
                                            // between later breaks becomes HTMLRow (the last such
                                            // section wins), and text after the last break becomes
                                            // HTMLFooter. For "A / break / B / break / C" that
                                            // gives header "A", row "B" and footer "C". A file
                                            // with no break puts everything in the footer and
                                            // leaves header and row null.
                                            if (sLine == "***SectionBreak***")
                                            {
												L++;
												if(L==1)
												{
                                                row["HTMLHeader"] = html;
												}
												if(L>1)
												{
												row["HTMLRow"] = html;
												}
                                                html = "";
                                            }
                                            else
                                            {
                                                // Lines are re-joined with CRLF, so each stored
                                                // section ends in a line break.
                                                html = html + sLine + "\r\n";
                                            }
										}
									}
                // Whatever follows the last section break, or the whole file if there is none,
                // becomes the footer.
                row["HTMLFooter"] = html;
                DbLayout.Rows.Add(row); 
                        }



					HTMLHead = "";

                    // HTMLHead.html must exist in Layouts; if it is missing, opening it throws and
                    // this method stops after the layout rows are built.
                    using (StreamReader filein = new StreamReader(MyDataPath + "\\Layouts\\HTMLHead.html"))
									{
										while ((sLine = filein.ReadLine()) != null)
										{
                                       HTMLHead = HTMLHead + sLine + "\r\n";
										}
									}
                   // The [BCDIRECTORY] placeholder is swapped for the data folder path, so the
                   // head HTML can point at files under it.
                   HTMLHead = HTMLHead.Replace("[BCDIRECTORY]", MyDataPath);
		}
		
		/// <summary>
		/// Rebuilds DbCodes, the Bible dropdowns, the morphology text lists and the lexicon search
		/// menus from the *.bcd files under MyDataPath\DbEngine. Each file becomes one row, and its
		/// DatabaseType decides which menus or lists it joins.
		/// </summary>
		public void LoadDBCodes()
		{
                DbCodes.Clear();

                wordSearchToolStripMenuItem.DropDownItems.Clear();
				
				BibleToolStripDropDown.DropDownItems.Clear();
				
				Bible2ToolStripDropDown.DropDownItems.Clear();
				Bible3ToolStripDropDown.DropDownItems.Clear();

                GNTtexts.Clear();
                MTtexts.Clear();
                
                // The "---" entry goes in first, so Bible2 and Bible3 can always be set back to no
                // selection.
                Bible2ToolStripMenuItem1 = new ToolStripMenuItem();
                Bible2ToolStripMenuItem1.Text = "---";
                Bible2ToolStripMenuItem1.Tag = Bible2ToolStripMenuItem1.Text;
                Bible2ToolStripMenuItem1.Click += new System.EventHandler(Bible2ToolStripMenuItem_Click);
                Bible2ToolStripDropDown.DropDownItems.Add(Bible2ToolStripMenuItem1);

                Bible3ToolStripMenuItem1 = new ToolStripMenuItem();
                Bible3ToolStripMenuItem1.Text = "---";
                Bible3ToolStripMenuItem1.Tag = Bible3ToolStripMenuItem1.Text;
                Bible3ToolStripMenuItem1.Click += new System.EventHandler(Bible3ToolStripMenuItem_Click);
                Bible3ToolStripDropDown.DropDownItems.Add(Bible3ToolStripMenuItem1);
                

            DataRow row;
			
			// The engine name picks the folder, e.g. DbEngine "SQLite" reads
			// MyDataPath\SQLite\*.bcd.
			DirectoryInfo fileDirectory = new DirectoryInfo(MyDataPath + "\\" + DbEngine);
                String DBtype = "";
				
                       foreach (FileInfo fileItem in fileDirectory.GetFiles("*.bcd"))
						{
						String dbfile = MyDataPath + "\\" + DbEngine + "\\" + fileItem.Name;
                        String sLine;
                        // Each definition has room for 15 search fields; slots not filled stay
                        // null. A 16th searchfield line throws IndexOutOfRangeException, which the
                        // per-line catch below reports as a bad line.
                        String[] searchfield = new String[15];
						String[] searchfieldtransform = new String[15];
						Int32 searchfieldCount = 0;
						row = DbCodes.NewRow();
						// DBtype is reset for each file so a file without a DatabaseType line
						// joins no menu.
						DBtype = "";
						
						string onlyname = fileItem.Name.Replace(".bcd", "");
						
                        using (StreamReader filein = new StreamReader(dbfile))
									{
										// Lines have the form key~value and are matched by prefix;
										// the value is everything after the first '~'. Lines
										// matching no key are ignored.
										while ((sLine = filein.ReadLine()) != null)
										{
                                        // The try wraps a single line, so a malformed line is
                                        // reported and reading goes on with the next one.
                                        try
                                            {
                                            
                                            if(sLine.StartsWith("shortname"))
											{
                                            	// This value is overwritten by the file name further
                                            	// down, so the file name is what becomes the key.
                                            	row["shortname"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }
                                            
                                            if(sLine.StartsWith("tablename"))
											{
                                            	row["tablename"] = sLine.Substring(sLine.IndexOf("~") + 1);
											}
											
										
                                            
                                            if(sLine.StartsWith("SELECTclause"))
											{
                                            	row["SELECTclause"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }
                                            
                                            if(sLine.StartsWith("FROMclause"))
											{
                                            	row["FROMclause"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }
                                            
                                            if(sLine.StartsWith("connectvia"))
											{
                                            	row["connectvia"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }
                                            

                                            if(sLine.StartsWith("connectstring"))
											{
                                            	row["connectstring"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }
											if(sLine.StartsWith("keyfield"))
											{
                                            	row["keyfield"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }

                                            if(sLine.StartsWith("versification"))
											{
                                            	row["versification"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }

                                           
								
                                            // The value holds a field and its transform split at a
                                            // second '~': "displayfield~Text~upper" gives field
                                            // "Text" and transform "upper". Without a second '~',
                                            // IndexOf returns -1, Substring throws, and the catch
                                            // reports the line.
                                            if(sLine.StartsWith("displayfield"))
											{
                                                //**** parse out and save off transform**
                                            	String temps = sLine.Substring(sLine.IndexOf("~") + 1);
                                                row["displayfield"] = temps.Substring(0, temps.IndexOf("~"));
                                                row["displayfieldtransform"] = temps.Substring(temps.IndexOf("~") + 1);
                                            }
											
											if(sLine.StartsWith("definitionfield"))
											{
                                            	row["definitionfield"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }	
											if(sLine.StartsWith("interlinearfield"))
											{
                                            	row["interlinearfield"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }

                                            // Search fields are split the same way as displayfield
                                            // and fill the arrays in file order, one slot per
                                            // line.
                                            if(sLine.StartsWith("searchfield"))
											{
                                            	//**** parse out and save off searchtransform**
                                            	String temps = sLine.Substring(sLine.IndexOf("~") + 1);
                                                searchfield[searchfieldCount] = temps.Substring(0, temps.IndexOf("~"));
                                                searchfieldtransform[searchfieldCount] = temps.Substring(temps.IndexOf("~") + 1);
												searchfieldCount++;
                                            }
											
											if(sLine.StartsWith("DatabaseType"))
											{
                                                DBtype = sLine.Substring(sLine.IndexOf("~") + 1);
												row["DatabaseType"] = DBtype;
                                            }
											// The file key is "Information" while the column is
											// "information"; the prefix match is case-sensitive
											// but the column lookup is not.
											if (sLine.StartsWith("Information"))
											{
												row["information"] = sLine.Substring(sLine.IndexOf("~") + 1);
											}
											if(sLine.StartsWith("TooltipTemplate"))
											{
                                            	row["TooltipTemplate"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }
                                            if(sLine.StartsWith("lexiconlink"))
											{
                                            	row["lexiconlink"] = sLine.Substring(sLine.IndexOf("~") + 1);
                                            }

                                        }
                                        catch (System.SystemException)
                                        {
                                            // The message names the file and the offending line;
                                            // the row keeps whatever was parsed before and after
                                            // it.
                                            MessageBox.Show("There is a problem with the file " + fileItem + " on the line\r\n" + sLine);
                                        }
									} //end of reading file
									
									// A blank or absent connectstring falls back to MySQLLocal, or
									// to MySQLOnline when MySQLDefault is "O"; a missing value
									// reads as DBNull, whose ToString is empty.
									if(row["connectstring"].ToString().Trim()=="")
                                        {
											row["connectstring"] = MySQLLocal;
											if(MySQLDefault=="O")
											{
												row["connectstring"] = MySQLOnline;
											}
                                        }
									
									// The arrays are stored in the row as they are, including
									// their unused null slots.
									row["searchfields"] = searchfield;
                            		row["searchfieldstransform"] = searchfieldtransform;
									// The shortname key is the file name without .bcd, whatever
									// the file's own shortname line said.
									row["shortname"] = onlyname;
									row["PreFetch"] = "";
                            		// A duplicate key is recognised by the start of the exception
                            		// message; it shows a message and skips this file's menu
                            		// entries. Any other SystemException from Rows.Add is caught
                            		// too, and execution falls through to the menu code.
                            		try{DbCodes.Rows.Add(row);}catch(System.SystemException exc)
                            		{
                            			if(exc.Message.StartsWith("Column 'shortname' is constrained to be unique"))
                            				{
                            				MessageBox.Show("Duplicate DatabaseCode - " + row["shortname"]);
                            				continue;
                            				}
                            		}
                            		
                            		// A Bible definition gets an entry in all three Bible
                            		// dropdowns, and each entry's Tag holds the shortname for its
                            		// click handler.
                            		if(DBtype == "Bible")
			                        {
                                        BibleToolStripMenuItem1 = new ToolStripMenuItem();
										BibleToolStripMenuItem1.Text = onlyname;
                                        BibleToolStripMenuItem1.Tag = BibleToolStripMenuItem1.Text;
                                        BibleToolStripMenuItem1.Click += new System.EventHandler(BibleToolStripMenuItem_Click);
                                        BibleToolStripDropDown.DropDownItems.Add(BibleToolStripMenuItem1);

                                        Bible2ToolStripMenuItem1 = new ToolStripMenuItem();
                                        Bible2ToolStripMenuItem1.Text = onlyname;
                                        Bible2ToolStripMenuItem1.Tag = Bible2ToolStripMenuItem1.Text;
                                        Bible2ToolStripMenuItem1.Click += new System.EventHandler(Bible2ToolStripMenuItem_Click);
                                        Bible2ToolStripDropDown.DropDownItems.Add(Bible2ToolStripMenuItem1);

                                        Bible3ToolStripMenuItem1 = new ToolStripMenuItem();
										Bible3ToolStripMenuItem1.Text = onlyname;
                                        Bible3ToolStripMenuItem1.Tag = Bible3ToolStripMenuItem1.Text;
                                        Bible3ToolStripMenuItem1.Click += new System.EventHandler(Bible3ToolStripMenuItem_Click);
                                        Bible3ToolStripDropDown.DropDownItems.Add(Bible3ToolStripMenuItem1);
                                    }

                                    // Morphology texts get no menu entry here; they are only
                                    // recorded by shortname in MTtexts or GNTtexts.
                                    if (DBtype == "Bible.Morph.MT")
                                    {
										MTtexts.Add(onlyname);
                                    }

                                    if (DBtype == "Bible.Morph.GNT")
                                    {
                                        GNTtexts.Add(onlyname); 

                                    }
											
									// A lexicon gets a "Search <name>" submenu holding one text
									// box per searchable field, plus a free "WHERE ..." text box
									// at the end.
									if (DBtype == "Lexicon")
			                        {
										ToolStripMenuItem lexiconSearchMenu = new ToolStripMenuItem("Search " + onlyname);
												wordSearchToolStripMenuItem.DropDownItems.Add(lexiconSearchMenu);

                                        foreach (String s1 in searchfield)
                                        {
                                            // Count-type fields and the empty or null unused slots
                                            // get no text box.
                                            if (s1 != "Count" & s1 != "GNTCount" &  s1 != "LXXCount" & s1 != "CountP" & s1 != "CountT"  & s1 != "CountBA" & s1 != "" & s1 != null)
                                                {
                                                    ToolStripMenuItem mnu = new ToolStripMenuItem("Search " + s1);
                                                    lexiconSearchMenu.DropDownItems.Add(mnu);
                                                    ToolStripTextBox tb = new ToolStripTextBox();
                                                    tb.Size = new System.Drawing.Size(110, 21);
                                                    // The Tag packs the lexicon shortname, the field and
                                                    // "LIKE" as "name|field LIKE", for
                                                    // wordSearchTextBox_KeyPress to read.
                                                    tb.Tag = onlyname + "|" + s1 + " LIKE";
                                                    tb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wordSearchTextBox_KeyPress);
                                                    mnu.DropDownItems.Add(tb);
                                                }
                                        }
                                        // A Label is wrapped in a ToolStripControlHost because a
                                        // plain label cannot be placed in a dropdown otherwise.
                                        ToolStripControlHost whereLabel = new ToolStripControlHost(
                                        new Label() { Text = "WHERE ...", Width = 200 }
                                        );
                                        whereLabel.Size = new System.Drawing.Size(110, 21);
                                        lexiconSearchMenu.DropDownItems.Add(whereLabel);


                                        ToolStripTextBox whereTextBox = new ToolStripTextBox();
                                        whereTextBox.Size = new System.Drawing.Size(110, 21);
                                        // This box's Tag is only the lexicon shortname, since its
                                        // text is handled by the custom WHERE handler.
                                        whereTextBox.Tag = onlyname;
                                        whereTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wordSearchTextBoxCustom_KeyPress);
                                        lexiconSearchMenu.DropDownItems.Add(whereTextBox);
                                    }

                                }
                				

						}

        }

        /// <summary>
        /// Adds and selects a Help tab. It shows biblecrawler.htm from the help folder, in the
        /// classic WebBrowser unless UseWebview is "Y", in which case it uses WebView2.
        /// </summary>
        private async void LoadHelpWindow()
		{
			TabPage tabPage = CreateTabPage("Delete");
			// The 25-pixel top padding keeps the browser clear of the area above it in the tab
			// page.
			tabPage.Padding = new Padding(0, 25, 0, 0);
			tabPage.Text = "Help";
			tabControl1.Controls.Add(tabPage);
			tabControl1.SelectTab(tabPage);
            tabControl1.Show();

            if (UseWebview != "Y")
            {
                WebBrowser webBrowser1 = new WebBrowser();
                webBrowser1.Location = new System.Drawing.Point(10, 25);
                webBrowser1.Dock = DockStyle.Fill;
                webBrowser1.Name = "webBrowser1";

                webBrowser1.ContextMenuStrip = ConMenuWeb1;
                // The built-in browser menu is turned off so the ConMenuWeb1 strip shows on
                // right-click instead.
                webBrowser1.IsWebBrowserContextMenuEnabled = false;

                // Link clicks in help pages go through webBrowser1_Navigating.
                webBrowser1.Navigating += new WebBrowserNavigatingEventHandler(this.webBrowser1_Navigating);

                webBrowser1.TabIndex = 1;
                tabPage.Controls.Add(webBrowser1);
                webBrowser1.Navigate(MyDataPath + "\\help\\biblecrawler.htm");
            }
            else
            {
                // The second argument is the WebView2 user data folder, so browser profile data is
                // written under MyDataPath.
                var cwv2Environment = await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync(null, MyDataPath, null);


                Microsoft.Web.WebView2.WinForms.WebView2 webView1 = new Microsoft.Web.WebView2.WinForms.WebView2();
                // CoreWebView2 is only usable after this await completes; the Navigate call below
                // depends on it.
                await webView1.EnsureCoreWebView2Async(cwv2Environment);

                webView1.Location = new System.Drawing.Point(10, 25);
                webView1.Dock = System.Windows.Forms.DockStyle.Fill;
                webView1.Name = "webView1";

                // Navigation in the WebView2 path goes through webView_Navigating, matching the
                // WebBrowser path.
                webView1.NavigationStarting += new EventHandler<Microsoft.Web.WebView2.Core.CoreWebView2NavigationStartingEventArgs>(webView_Navigating);

                webView1.TabIndex = 1;
                tabPage.Controls.Add(webView1);
                webView1.CoreWebView2.Navigate(MyDataPath + "\\help\\biblecrawler.htm");

            }

        }

        
        //Run on Mono
        public static bool IsRunningOnMono()
        {
           // Mono is detected by whether the Mono.Runtime type can be loaded; on the .NET
           // Framework it cannot, so this returns false.
           return Type.GetType ("Mono.Runtime") != null;
        }

	}

}
