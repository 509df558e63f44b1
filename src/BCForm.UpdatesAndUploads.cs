/*
 * Brings the program's local Bible databases up to date and bulk-loads text sources into database
 * tables. For updates, a remote MySQL "updates" table lists update files per database. Each entry
 * is compared with the version string that the matching local database stores under the key
 * 'VERCODE'. In spare, missing .sql files are downloaded into MyDataPath\Updates and run line by
 * line over MySQL or ODBC. The upload handlers parse an XML, space-separated text, HTML or
 * marked-up text source, build a "Book chapter:verse" key, and insert one row per verse or word
 * with parameterised commands. The update methods set the shared MyDataPath field and read
 * connection details from rows of the DbCodes table.
 */
using System;
using System.Drawing;
using System.Text;
using System.IO;
using System.Net;
using System.Xml;
using System.Data.Common;
using System.Data;
using System.Data.Odbc;
using System.Windows.Forms;
using System.Data.OleDb;

using MySql.Data.MySqlClient;
using System.Data.Sql;
using System.Data.SQLite;
using System.Web;


namespace BibleCrawler
{
    public partial class BCForm : Form
    {
        /// <summary>
        /// Adds an "Update" tab and lists the remote update entries that are newer than what each
        /// local database reports. The remaining entries are bound to a grid; nothing is downloaded
        /// or executed here.
        /// </summary>
        private void CheckUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage tabPage1 = new TabPage();
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Padding = new System.Windows.Forms.Padding(3);
            tabPage1.TabIndex = 2;
            tabPage1.UseVisualStyleBackColor = true;
            Button btn1 = new System.Windows.Forms.Button();
            btn1.Location = new Point(900, 1);
            btn1.Size = new Size(22, 22);
            btn1.Image = Properties.Resources.Close;
            btn1.TabIndex = 1;
            btn1.Tag = "Delete";
            btn1.UseVisualStyleBackColor = true;
            btn1.Click += new System.EventHandler(DeleteButton_Click);
            tabPage1.Controls.Add(btn1);
            TextBox tbx1 = new TextBox();
            tbx1.Size = new Size(600, 200);
            tbx1.Multiline = true;
            tabPage1.Text = "Update";
            
            tabPage1.Controls.Add(tbx1);
            tabControl1.Controls.Add(tabPage1);
            tabControl1.SelectTab(tabPage1);
            tabControl1.Show();
            // DoEvents lets the new tab paint before the remote query below blocks the UI thread.
            Application.DoEvents();
            // When BibleCrawler.ini sits in the current directory, data lives there; otherwise it
            // lives in the user's ApplicationData folder under "BibleCrawler".
            if (File.Exists(System.Environment.CurrentDirectory + "\\BibleCrawler.ini"))
            {
                MyDataPath = System.Environment.CurrentDirectory;
            }
            else
            {
                MyDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                MyDataPath += "\\BibleCrawler";
            }
            MySqlConnection conn = new MySqlConnection("Data Source=updates.example;User Id=updates_public;Password=YOUR_PASSWORD;Database=updates");
            conn.Open();
            // Reads every update entry for every database, ordered by file name; filtering happens
            // locally in the loop below.
            string Query1 = "SELECT * from updates ORDER BY updates.updatefile ";
            DataSet ds1 = new DataSet();
            MySqlDataAdapter adapter = new MySqlDataAdapter(Query1, conn);
            adapter.Fill(ds1);
            // Find looks the entry's Database value up by DbCodes' primary key. Entries for
            // unknown databases are dropped, and so are entries the local database already has.
            foreach (DataRow row in ds1.Tables[0].Rows)
            {
                String thisdb = (string)row["Database"];
                String thisupdate = (string)row["UpdateFile"];
                DataRow res = DbCodes.Rows.Find(thisdb);
                if (res != null)
                {
                    String dbtype = (string)res["databasetype"];
                    String dbname = (string)res["shortname"];
                    String tablename = (string)res["tablename"];
                    String connectvia = (string)res["connectvia"];
                    String connectstring = (string)res["connectstring"];
                    String db_keyfieldname = (string)res["keyfield"];
                    String db_displayfieldname = (string)res["displayfield"];
                    // Selects the display field of the row whose key field equals 'VERCODE', which
                    // is where each local database keeps its own version string.
                    String CommandString = "SELECT " + db_displayfieldname + " from " + tablename + " WHERE " + db_keyfieldname + " = 'VERCODE'";
                    // CompareTo is a culture-sensitive text comparison, so versions must sort as
                    // text. Installed "v12" against update "v11" gives a positive result and the
                    // entry is dropped; "v09" against "v10" is negative and the entry stays.
                    if (ExecuteQueryAndReturnString(connectvia, connectstring, CommandString).CompareTo(thisupdate) >= 0)
                    {
                        // Rows filled from the adapter are Unchanged, so Delete only marks them
                        // Deleted instead of removing them, and the enumeration over Rows can
                        // continue.
                        row.Delete();
                    }
                }
                else
                {
                    //db not found so update is irrelevant
                    row.Delete();
                }
            }
            foreach (DataRow row in ds1.Tables[0].Rows)
            {
                // Deleted rows must be skipped because reading their fields throws
                // DeletedRowInaccessibleException.
                if (row.RowState != DataRowState.Deleted)
                {
                    String thisdb = (string)row["Database"];
                    String thisupdate = (string)row["UpdateFile"];
                    // Entries are appended with no separator between them.
                    tbx1.Text = tbx1.Text + "To process" + thisupdate + ":";
                }
            }
            DataGridView grid1 = new DataGridView();
            grid1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid1.Location = new Point(10, 10);
            grid1.Name = "Updates";
            grid1.Size = new System.Drawing.Size(145, 150);
            // The grid binds to the table's default view, which hides Deleted rows, so only the
            // pending updates appear.
            grid1.DataSource = ds1;
            grid1.DataMember = ds1.Tables[0].TableName;
            tabPage1.Controls.Add(grid1);
        }

        /// <summary>
        /// For each DbCodes row, reads the installed version and asks the remote table for later
        /// entries of that database. It then makes sure each named .sql file exists locally,
        /// downloading it if needed, and executes the file against that database.
        /// </summary>
        void spare()
        {
            System.Windows.Forms.Application.DoEvents();
            foreach (DataRow row in DbCodes.Rows)
            {
                String dbtype = (string)row["databasetype"];
                String dbname = (string)row["shortname"];
                String tablename = (string)row["tablename"];
                String connectvia = (string)row["connectvia"];
                String connectstring = (string)row["connectstring"];
                String db_keyfieldname = (string)row["keyfield"];
                String db_displayfieldname = (string)row["displayfield"];
                System.Windows.Forms.Application.DoEvents();
                String CommandString = "SELECT " + db_displayfieldname + " from " + tablename + " WHERE " + db_keyfieldname + " = 'VERCODE'";
                // The returned string is passed to the server as @version, so the "> @version"
                // test uses the server's string ordering.
                String Version = ExecuteQueryAndReturnString(connectvia, connectstring, CommandString);
                System.Windows.Forms.Application.DoEvents();
                // Try to read change list from website:
                MySqlConnection conn = new MySqlConnection("Data Source=updates.example;User Id=updates_public;Password=YOUR_PASSWORD;Database=updates");
                conn.Open();
                CommandString = "SELECT updates.updates from updates where updates.database = @database and updates.updates > @version ORDER BY updates.updates ";
                DataSet ds1 = new DataSet();
                MySqlCommand selectCommand = new MySqlCommand(CommandString, conn);
                selectCommand.Parameters.AddWithValue("@database", dbname);
                selectCommand.Parameters.AddWithValue("@version", Version);
                MySqlDataAdapter adapter = new MySqlDataAdapter(selectCommand);
                adapter.Fill(ds1);
                conn.Close();
                foreach (DataRow row1 in ds1.Tables[0].Rows)
                {
                    // GetFileName keeps only the last path segment of the stored name, so every
                    // file lands directly in the Updates folder with ".sql" appended.
                    string updatename = Path.GetFileName(row1[0].ToString());
                    System.Windows.Forms.Application.DoEvents();
                    // if not found on local machine, then download:
                    string FullName = MyDataPath + "\\Updates\\" + updatename + ".sql";
                    if (!File.Exists(FullName))
                    {
                        // A failed download is swallowed; the File.Exists check below then skips
                        // that update.
                        try
                        {
                            System.Windows.Forms.Application.DoEvents();
                            WebClient wc = new WebClient();
                            wc.DownloadFile("https://updates.example/files/updates/" + updatename + ".sql", FullName);
                        }
                        catch
                        {
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    if (File.Exists(FullName))
                    {
                        System.Windows.Forms.Application.DoEvents();
                        StreamReader myFile = new StreamReader(FullName);
                        // Update files hold one complete statement per non-empty line; each line
                        // is executed as its own command.
                        if (connectvia == "MySQL")
                        {
                            MySqlConnection myConnection = new MySqlConnection(connectstring);
                            myConnection.Open();
                            // ReadLine runs before Peek is tested, so an empty file still passes
                            // through once safely: ReadLine returns null, IsNullOrEmpty skips it,
                            // and Peek returns -1.
                            do
                            {
                                string myLine = myFile.ReadLine();
                                if (!string.IsNullOrEmpty(myLine))
                                {
                                    MySqlCommand myCommand = new MySqlCommand(myLine, myConnection);
                                    myCommand.ExecuteNonQuery();
                                }
                            }
                            while (myFile.Peek() != -1);
                            myFile.Close();
                            myConnection.Close();
                        }
                        if (connectvia == "JET")
                        {
                            // The "[UserAppDataPath]" placeholder becomes MyDataPath\JET\. The
                            // assignment persists for later files of the same database, but by
                            // then the placeholder is already gone.
                            connectstring = connectstring.Replace("[UserAppDataPath]", MyDataPath+"\\JET\\");
                            OdbcConnection myConnection = new OdbcConnection(connectstring);
                            myConnection.Open();
                            do
                            {
                                string myLine = myFile.ReadLine();
                                // Over ODBC, lines starting with "USE" are skipped, so the target
                                // database comes only from the connection string.
                                if (!string.IsNullOrEmpty(myLine) && !myLine.StartsWith("USE"))
                                {
                                    OdbcCommand myCommand = new OdbcCommand(myLine, myConnection);
                                    myCommand.ExecuteNonQuery();
                                }
                            }
                            while (myFile.Peek() != -1);
                            myFile.Close();
                            myConnection.Close();
                        }
                        myFile.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the local file Updates\spare.sql against the database registered in DbCodes as
        /// "HebLex". It uses the same per-line MySQL/JET execution as spare, with no version check
        /// and no download.
        /// </summary>
        private void runSingleUpdatetempToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (File.Exists(System.Environment.CurrentDirectory + "\\BibleCrawler.ini"))
            {
                MyDataPath = System.Environment.CurrentDirectory;
            }
            else
            {
                MyDataPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                MyDataPath += "\\BibleCrawler";
            }
            String FullName = MyDataPath + "\\Updates\\spare.sql";
            // Find returns null when no "HebLex" row exists, and the indexing on the next line
            // then throws NullReferenceException.
            DataRow dataRow = DbCodes.Rows.Find("HebLex");
            String dbtype = (string)dataRow["databasetype"];
            String dbname = (string)dataRow["shortname"];
            String tablename = (string)dataRow["tablename"];
            String connectvia = (string)dataRow["connectvia"];
            String connectstring = (string)dataRow["connectstring"];
            // If spare.sql is missing, the handler does nothing.
            if (File.Exists(FullName))
            {
                StreamReader myFile = new StreamReader(FullName);
                if (connectvia == "MySQL")
                {
                    MySqlConnection myConnection = new MySqlConnection(connectstring);
                    myConnection.Open();
                    do
                    {
                        string myLine = myFile.ReadLine();
                        if (!string.IsNullOrEmpty(myLine))
                        {
                            MySqlCommand myCommand = new MySqlCommand(myLine, myConnection);
                            myCommand.ExecuteNonQuery();
                        }
                    }
                    while (myFile.Peek() != -1);
                    myFile.Close();
                    myConnection.Close();
                }
                if (connectvia == "JET")
                {
                    // The JET connection string gets the same placeholder substitution as in
                    // spare.
                    connectstring = connectstring.Replace("[UserAppDataPath]", MyDataPath+"\\JET\\");
                    OdbcConnection myConnection = new OdbcConnection(connectstring);
                    myConnection.Open();
                    do
                    {
                        string myLine = myFile.ReadLine();
                        if (!string.IsNullOrEmpty(myLine) && !myLine.StartsWith("USE"))
                        {
                            OdbcCommand myCommand = new OdbcCommand(myLine, myConnection);
                            myCommand.ExecuteNonQuery();
                        }
                    }
                    while (myFile.Peek() != -1);
                    myFile.Close();
                    myConnection.Close();
                }
            }
        }

        /// <summary>
        /// Streams a fixed XML file and inserts one (VerseId, VerseText) row per verse element into
        /// the bible table of the local LND database.
        /// </summary>
        private void uploadFromXMLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MySqlConnection myConnection = new MySqlConnection("Database=LND;Data Source=localhost;User Id=bible;Password=YOUR_PASSWORD;charset=utf8");
            
            XmlTextReader textReader = new XmlTextReader(@"C:\common\LaParola\Nuova Diodati.xml");
            // With no resolver, external resources such as DTDs are not fetched.
            textReader.XmlResolver = null;
            // This Read consumes the first node; the loop's Read continues from the next one.
            textReader.Read();
            string VC ="";
            string Stext = "";
            bool ignore = false;
            
            // If the node has value  
            while (textReader.Read())
            {

                // Move to fist element  
                textReader.MoveToElement();

                if (textReader.Name == "verse" & textReader.NodeType == XmlNodeType.Element)
                {
                    // The verse reference comes from the osisID attribute.
                    textReader.MoveToAttribute("osisID");
                    VC = textReader.Value;
                    // The first dot becomes a space and the remaining dots become colons:
                    // "Gen.1.1" becomes "Gen 1.1" and then "Gen 1:1". An osisID with no dot makes
                    // IndexOf return -1, and Substring throws.
                    VC = VC.Substring(0, VC.IndexOf(".")) + " " + VC.Substring(VC.IndexOf(".") + 1);
                    VC = VC.Replace(".", ":");
                }

                // Text inside head elements is excluded until the matching end tag clears the
                // flag.
                if (textReader.Name == "head" & textReader.NodeType == XmlNodeType.Element)
                {
                    ignore = true;
                }

                if (textReader.Name == "head" & textReader.NodeType == XmlNodeType.EndElement)
                {
                    ignore = false;
                }

                // Text is collected only while a verse is open (VC not empty). Text before the
                // first verse or between verses is dropped. Whitespace-only nodes have a
                // whitespace node type rather than Text, so they are not added.
                if (VC != "" && textReader.NodeType == XmlNodeType.Text && !ignore)
                {
                    Stext += textReader.Value;
                }

                // At the verse end tag, the collected text is written. VC and Stext are then
                // reset, so the next verse starts empty.
                if (textReader.Name == "verse" & textReader.NodeType == XmlNodeType.EndElement)
                {
                    MySqlCommand myCommand = new MySqlCommand("INSERT INTO bible (VerseId, VerseText) VALUES (@VerseId, @VerseText)", myConnection);
                    myCommand.Parameters.AddWithValue("@VerseId", VC);
                    myCommand.Parameters.AddWithValue("@VerseText", Stext);
                    // The shared connection is opened and closed around every single insert.
                    myCommand.Connection.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Connection.Close();
                    VC = "";
                    Stext = "";
                }
                // Read next element  
            }
            textReader.Close();
        }

        /// <summary>
        /// Reads a space-separated file with one word per line and inserts one gntmorph row per
        /// word into a local SQLite database.
        /// </summary>
        private void uploadMGNTToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SQLiteConnection myConnection = new SQLiteConnection("Data Source =c:\\BibleCrawler\\SQLite\\gntmorph.s3db; Version = 3;");

            StreamReader myFile = new StreamReader("C:\\Develop\\BibleCrawlerNew\\MorphGNT\\morphgnt.all");
            String myLine;
            int book, chap;
            string bookname;
            int seqnum = 0;
            char[] charSeparators = new char[] {' '};
            while ((myLine = myFile.ReadLine()) != null)
            {
                // Each line needs at least seven fields; fields 4 and 5 are not used. A shorter
                // line throws IndexOutOfRangeException.
                string[] values = myLine.Split(charSeparators);
                string bcv = values[0];
                string pos = values[1];
                string parsing = values[2];
                string Text = values[3];
                string Norm = values[6];
                // bcv holds six digits: two for the book code, then two loaded into book, then two
                // loaded into chap.
                string bc = bcv.Substring(0, 2);
                book = Convert.ToInt32(bcv.Substring(2, 2));
                chap = Convert.ToInt32(bcv.Substring(4, 2));
                bookname = "";
                // Codes 01 to 27 map to short book names; any other code leaves bookname empty.
                if (bc == "01") {bookname = "Matt";}
                if (bc == "02") {bookname = "Mark";}
                if (bc == "03") {bookname = "Luke";}
                if (bc == "04") {bookname = "John";}
                if (bc == "05") {bookname = "Acts";}
                if (bc == "06") {bookname = "Rom";}
                if (bc == "07") {bookname = "1Cor";}
                if (bc == "08") {bookname = "2Cor";}
                if (bc == "09") {bookname = "Gal";}
                if (bc == "10") {bookname = "Eph";}
                if (bc == "11") {bookname = "Phil";}
                if (bc == "12") {bookname = "Col";}
                if (bc == "13") {bookname = "1Thess";}
                if (bc == "14") {bookname = "2Thess";}
                if (bc == "15") {bookname = "1Tim";}
                if (bc == "16") {bookname = "2Tim";}
                if (bc == "17") {bookname = "Titus";}
                if (bc == "18") {bookname = "Phlm";}
                if (bc == "19") {bookname = "Heb";}
                if (bc == "20") {bookname = "Jas";}
                if (bc == "21") {bookname = "1Pet";}
                if (bc == "22") {bookname = "2Pet";}
                if (bc == "23") {bookname = "1John";}
                if (bc == "24") {bookname = "2John";}
                if (bc == "25") {bookname = "3John";}
                if (bc == "26") {bookname = "Jude";}
                if (bc == "27") {bookname = "Rev";}

                // For bcv "040316": bc "04" plus 139 gives "143", book 3 pads to "003", chap 16
                // pads to "016", so VCOrg is "143003016".
                string bcch = (Int32.Parse(bc) + 139).ToString().Trim();
                string bchap = book.ToString().Trim();
                bchap = bchap.PadLeft(3, Convert.ToChar("0"));
                string bver = chap.ToString().Trim();
                bver = bver.PadLeft(3, Convert.ToChar("0"));
                string VCOrg = bcch + bchap + bver;

                // book holds the middle digit pair and chap the last pair; they are stored as
                // Chapter and Verse. For "040316" VC is "John 3:16", since Convert.ToInt32 drops
                // leading zeros.
                string VC = bookname + " " + book.ToString().Trim() + ":" + chap.ToString().Trim();
                string Gword = convert.ConvertBetacodeGreekToUnicode(Text);
                string Glemma = convert.ConvertBetacodeGreekToUnicode(Norm);
                string Fullparse = pos + parsing;
                // seqnum counts words across the whole file starting at 1 and is never reset per
                // verse.
                seqnum++;
                string OrgMorph = "";
                // If Fullparse were "V-3AAI-S--", character 2 is "3", so OrgMorph is "V-" + " " +
                // "AAI" + "3" + "S--". If character 2 is "-", the whole string is kept.
                if (Fullparse.Substring(0, 1) == "V")
                {
                    if (Fullparse.Substring(2, 1) != "-") 
                    {
                        OrgMorph = Fullparse.Substring(0, 2) + " " + Fullparse.Substring(3, 3) + Fullparse.Substring(2, 1) + Fullparse.Substring(7, 3);
                    }
                    else
                    {
                        OrgMorph = Fullparse;
                    }
                }
                else
                {
                    // Non-verbs keep characters 0 to 2 and 6 to 9, so "N-----NSF-" becomes
                    // "N--NSF-". This branch and the verb branch need Fullparse to be at least ten
                    // characters long.
                    OrgMorph = Fullparse.Substring(0, 3) + Fullparse.Substring(6, 4);
                }
                // Dashes become spaces, so "N--NSF-" is stored as "N  NSF ".
                OrgMorph = OrgMorph.Replace("-"," ");
                SQLiteCommand myCommand = new SQLiteCommand("INSERT INTO gntmorph (VerseId, Book, Chapter, Verse, SequenceNumber, Word, GrkLemma, GrkMorphology, TauberMorph, VerseCodeOrg) VALUES (@VerseId, @Book, @Chapter, @Verse, @SequenceNumber, @Word, @GrkLemma, @GrkMorphology, @TauberMorph, @VerseCodeOrg)", myConnection);
                myCommand.Parameters.AddWithValue("@VerseId", VC);
                myCommand.Parameters.AddWithValue("@Book", bookname);
                myCommand.Parameters.AddWithValue("@Chapter", book);
                myCommand.Parameters.AddWithValue("@Verse", chap);
                myCommand.Parameters.AddWithValue("@SequenceNumber", seqnum);
                myCommand.Parameters.AddWithValue("@Word", Gword);
                myCommand.Parameters.AddWithValue("@GrkLemma", Glemma);
                myCommand.Parameters.AddWithValue("@GrkMorphology", OrgMorph);
                // The unmodified concatenation is kept alongside the reformatted one.
                myCommand.Parameters.AddWithValue("@TauberMorph", Fullparse);
                myCommand.Parameters.AddWithValue("@VerseCodeOrg", VCOrg);
                myCommand.Connection.Open();
                myCommand.ExecuteNonQuery();
                myCommand.Connection.Close();
            }
            myFile.Dispose();

        }

        /// <summary>
        /// Parses an HTML file line by line, buffers verse text, and writes each completed verse to
        /// the brenton table.
        /// </summary>
        private void uploadBrentonFromTXTToolStripMenuItem_Click()
        {
            MySqlConnection myConnection = new MySqlConnection("Database=biblecrawler;Data Source=localhost;User Id=root;Password=;charset=utf8");
            StreamReader myFile = new StreamReader("C:\\Data\\Language\\BrentonsSeptuagint.htm");
            System.Text.StringBuilder Stext = new System.Text.StringBuilder("");
            String myLine;
            string B = "";
            string VC = "";
            
            while ((myLine = myFile.ReadLine()) != null)
            {
                // A line starting with "<" flushes the buffer. This check runs before the current
                // line is parsed, so VC still names the buffered verse. Length greater than 1
                // skips an empty buffer.
                if (myLine.StartsWith("<") && Stext.Length > 1)
                {
                    // VC "1:1" with B "Gen" gives C "1", V "1" and VerseId "Gen 1:1".
                    string C = VC.Substring(0, VC.IndexOf(":"));
                    string V = VC.Substring(VC.IndexOf(":") + 1);
                    string VC1 = B + " " + VC;
                    MySqlCommand myCommand = new MySqlCommand("INSERT INTO brenton (VerseId, Book, Chapter, Verse, VerseText) VALUES (@VerseId, @Book, @Chapter, @Verse, @VerseText)", myConnection);
                    myCommand.Parameters.AddWithValue("@VerseId", VC1);
                    myCommand.Parameters.AddWithValue("@Book", B);
                    myCommand.Parameters.AddWithValue("@Chapter", C);
                    myCommand.Parameters.AddWithValue("@Verse", V);
                    myCommand.Parameters.AddWithValue("@VerseText", Stext.ToString().Trim());
                    myCommand.Connection.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Connection.Close();
                    Stext = new System.Text.StringBuilder("");
                }
                // Only the "Genesis" anchor sets B; other anchors leave B unchanged. The anchor
                // line is blanked so its markup is not buffered.
                if (myLine.StartsWith("<a name=\"#"))
                {
                    if (myLine.Substring(myLine.IndexOf("#") + 1, myLine.IndexOf("\"", myLine.IndexOf("#")) - myLine.IndexOf("#") - 1) == "Genesis")
                    {
                        B = "Gen";
                    }
                    myLine = "";
                }
                if (myLine.IndexOf("<STRONG>") > -1)
                {
                    // 9 is the length of "</STRONG>", so the whole STRONG element including both
                    // tags is cut out. A fixed font-tag prefix is then removed.
                    myLine = myLine.Replace(myLine.Substring(myLine.IndexOf("<STRONG>"), myLine.IndexOf("</STRONG>") - myLine.IndexOf("<STRONG>") + 9), "");
                    myLine = myLine.Replace("<P><FONT SIZE=\"+2\"></FONT><FONT SIZE=\"-1\">", "");
                }
                if (myLine.StartsWith("<P><FONT SIZE=\"-1\">"))
                {
                    myLine = myLine.Replace("<P><FONT SIZE=\"-1\">", "");
                    // For "<P><FONT SIZE=\"-1\">1:1 In the beginning", VC becomes "1:1" and the
                    // remaining text becomes the start of that verse.
                    VC = myLine.Substring(0, myLine.IndexOf(" "));
                    // Replace removes every occurrence of the VC string in the line, not only the
                    // leading one.
                    myLine = myLine.Replace(VC, "");
                }
                myLine = myLine.Replace("</FONT></P>", "");
                myLine = myLine.Trim();
                if (myLine != "")
                {
                    // Lines are joined with single spaces; the trailing space is trimmed at flush
                    // time.
                    Stext.Append(myLine).Append(" ");
                }
            }
            myFile.Dispose();
        }

        /// <summary>
        /// Reads one verse per line in the form "Book C:V text" and inserts each line into the
        /// brenton table.
        /// </summary>
        private void uploadBrentonFromCCAToolStripMenuItem_Click()
        {
            MySqlConnection myConnection = new MySqlConnection("Database=biblecrawler;Data Source=localhost;User Id=root;Password=;charset=utf8");
            StreamReader myFile = new StreamReader("C:\\Data\\BibleCrawlerNew\\Brenton\\Brenton.ccat.txt");
            String myLine;
            String Stext = "";
            while ((myLine = myFile.ReadLine()) != null)
            {

                // SN runs up to the first space after the first colon. For "Gen 1:1 In the
                // beginning", the colon is at 5 and that space at 7, so SN is "Gen 1:1", B is
                // "Gen", C is "1" and V is "1". A line lacking a colon or a following space
                // throws.
                string SN = myLine.Substring(0, myLine.IndexOf(" ", myLine.IndexOf(":")));
                string B = SN.Substring(0, SN.IndexOf(" "));
                string CV = SN.Substring(SN.IndexOf(" ") + 1);
                string C = CV.Substring(0, CV.IndexOf(":"));
                string V = CV.Substring(CV.IndexOf(":")+1);
                // Replace strips every "Gen 1:1 " occurrence in the line, leaving the verse text.
                Stext = myLine.Replace(SN +" ", "");
                MySqlCommand myCommand = new MySqlCommand("INSERT INTO brenton (VerseId, Book, Chapter, Verse, VerseText) VALUES (@VerseId, @Book, @Chapter, @Verse, @VerseText)", myConnection);
                myCommand.Parameters.AddWithValue("@VerseId", SN);
                myCommand.Parameters.AddWithValue("@Book", B);
                myCommand.Parameters.AddWithValue("@Chapter", C);
                myCommand.Parameters.AddWithValue("@Verse", V);
                myCommand.Parameters.AddWithValue("@VerseText", Stext.ToString().Trim());
                myCommand.Connection.Open();
                myCommand.ExecuteNonQuery();
                myCommand.Connection.Close();
            }
            myFile.Dispose();
        }

        /// <summary>
        /// Loads a whole HTML file and walks its span elements in order. Book, chapter and
        /// verse-number spans update B, C and V; each verse span inserts a row keyed "B C:V".
        /// </summary>
        private void uploadBrentonFromHTMLToolStripMenuItem_Click()
        {
            MySqlConnection myConnection = new MySqlConnection("Database=biblecrawler;Data Source=localhost;User Id=root;Password=;charset=utf8");
            StreamReader myFile = new StreamReader("C:\\Data\\BibleCrawlerNew\\Brenton\\three.htm");
            String myLine;
            // B stays "Dan" until a book span is seen.
            string B = "Dan";
            string C = "";
            string V = "";
            string Stext = "";

            myLine = myFile.ReadToEnd();
            // Removing this boundary merges two adjacent verse spans split by a paragraph break
            // into one verse span.
            myLine = myLine.Replace("</span></p><p><span class=\"verse\">", "");
            int a = myLine.IndexOf("<span class=");
            int ea = 0;
            while (a > -1)
            {

                // The lengths 19, 22, 24 and 20 are the exact lengths of the opening tags they
                // compare against. Each value therefore ends at the closing "> of that tag, and
                // the content runs to the next "</span>".
                if (myLine.Substring(a, 19) == "<span class=\"book\">")
                {
                    ea = myLine.IndexOf("</span>", a);
                    B = myLine.Substring(a + 19, ea - a - 19);
                    // Only the Genesis anchor markup is turned into "Gen"; other book spans keep
                    // their raw content.
                    if (B == "<a name=\"Genesis\">Genesis</a>")
                    {
                        B = "Gen";
                    }
                }

                if (myLine.Substring(a, 22) == "<span class=\"chapter\">")
                {
                    ea = myLine.IndexOf("</span>", a);
                    C = myLine.Substring(a + 22, ea - a - 22);
                    // "Chapter 3" becomes "3"; any anchor element inside the chapter text is cut
                    // out before trimming.
                    C = C.Replace("Chapter ", "");
                    C = C.Replace("&nbsp;", " ");
                    if (C.IndexOf("<a") > -1 && C.IndexOf("</a>") > -1)
                    {
                        string A = C.Substring(C.IndexOf("<a"), C.IndexOf("</a>") + 4 - C.IndexOf("<a"));
                        C = C.Replace(A, "");
                    }
                    C = C.Trim();
                }
                if (myLine.Substring(a, 24) == "<span class=\"verse_num\">")
                {
                    ea = myLine.IndexOf("</span>", a);
                    V = myLine.Substring(a + 24, ea - a - 24);
                    // "3:24" becomes "24". The space test runs before "&nbsp;" is replaced, so "2
                    // 5" becomes "5", while "&nbsp;5" stays one token and then trims to "5".
                    if (V.IndexOf(":") > -1)
                    {
                        V = V.Substring(V.IndexOf(":") + 1);
                    }
                    V = V.Trim();
                    if (V.IndexOf(" ") > 0)
                    {
                        V = V.Substring(V.LastIndexOf(" ") + 1);
                    }
                    V = V.Replace("&nbsp;", " ");
                    V = V.Trim();
                }
                if (myLine.Substring(a, 20) == "<span class=\"verse\">")
                {
                    ea = myLine.IndexOf("</span>", a);
                    Stext = myLine.Substring(a + 20, ea - a - 20);
                    // Text of length 0 or 1 is neither written nor reset. Text beginning with
                    // either of the two fixed prefixes is discarded without an insert.
                    if (Stext.Length > 1)
                    {
                        if (!Stext.StartsWith("J. R. Sample") && !Stext.StartsWith("<a href=\"http://transcriber.example/lxx/Sirach/audio"))
                        {
                            Stext = Stext.Replace("&nbsp;", " ");
                            Stext = Stext.Trim();
                            // With B "Dan", C "3" and V "24", the key is "Dan 3:24".
                            string SN = B + " " + C + ":" + V;
                            MySqlCommand myCommand = new MySqlCommand("INSERT INTO brenton (VerseId, Book, Chapter, Verse, VerseText) VALUES (@VerseId, @Book, @Chapter, @Verse, @VerseText)", myConnection);
                            myCommand.Parameters.AddWithValue("@VerseId", SN);
                            myCommand.Parameters.AddWithValue("@Book", B);
                            myCommand.Parameters.AddWithValue("@Chapter", C);
                            myCommand.Parameters.AddWithValue("@Verse", V);
                            myCommand.Parameters.AddWithValue("@VerseText", Stext.Trim());
                            myCommand.Connection.Open();
                            myCommand.ExecuteNonQuery();
                            myCommand.Connection.Close();
                        }
                        Stext = "";
                    }
                }
                // The search resumes one character after the current span start, so each span
                // opening is visited once, and the loop ends when none remains.
                a = myLine.IndexOf("<span class=", a + 1);
            }
            myFile.Dispose();
        }
        /// <summary>
        /// Reads a whole .sql file and sends it as one command text to the local MT database.
        /// </summary>
        private void testSQLFileImportToolStripMenuItem_OLD (object sender, EventArgs e)
        {
            MySqlConnection myConnection = new MySqlConnection("Database=MT;Data Source=localhost;User Id=bible;Password=YOUR_PASSWORD;charset=utf8");
            FileInfo MyFile = new FileInfo(@"c:\Documents and Settings\privivio\Desktop\ExodusMorphology.sql");
            StreamReader textFile = MyFile.OpenText();
            string text = textFile.ReadToEnd();
            textFile.Close();
            MySqlCommand myCommand = new MySqlCommand(text, myConnection);
            myCommand.Connection.Open();
            myCommand.ExecuteNonQuery();
            myCommand.Connection.Close();
            myConnection.Close();
        }
        private void uploadLXXVARToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Parses a UTF-8 file of chapter/verse markers and text lines for one book. It accumulates
        /// lines per verse and inserts each verse into LXXVAR as "bookname c:v".
        /// </summary>
        private void uploadLXXVAR(String varfilename, String bookname)
        {
            String textFileName = varfilename;
            String Stext = "";
            String Line;
            int c = 0;
            int v = 0;
            MySqlConnection myConnection = new MySqlConnection("Database=LXXVAR;Data Source=localhost;User Id=bible;Password=YOUR_PASSWORD;charset=utf8");
            // Text lines are collected only after the first marker line sets started.
            bool started = false;
            using (StreamReader file = new StreamReader(textFileName, Encoding.UTF8))
            {
                while ((Line = file.ReadLine()) != null)
                {
                    Line = Line.Trim();
                    // style2 spans are unwrapped; if the result starts with "1", a "#" is prefixed
                    // so the line is read as a marker.
                    if (Line.IndexOf("<span class=\"style2\">") > -1)
                    {
                        Line = Line.Replace("<span class=\"style2\">","");
                        Line = Line.Replace("</span>", "");
                        Line = Line.Trim();
                        if (Line.Substring(0,1)=="1")
                        {
                            Line = "#" + Line;
                        }
                    }
                    // This and the following rewrites patch individual source lines. A "-" prefix
                    // stops a line counting as a marker so it is kept as text. Other lines are
                    // rewritten into the "~x<chapter>y<verse>" form or blanked so they are
                    // ignored.
                    if (Line.StartsWith("# και εως"))
                    {
                        Line = "-" + Line;
                    }
                    if (Line.StartsWith("~15y12"))
                    {
                        Line = "~x15y12";
                    }
                    if (Line.StartsWith("~21y28"))
                    {
                        Line = "~x21y28";
                    }
                    if (Line.StartsWith("~x23y7] Ra"))
                    {
                        Line = "";
                    }
                    if (Line.StartsWith("~x26y1]"))
                    {
                        Line = "~x25y19";
                    }
                    // This line is dropped only while the current verse is already 24.
                    if (Line.StartsWith("~x28y24") && v == 24)
                    {
                        Line = "";
                    }
                    if (Line.StartsWith("~31y45"))
                    {
                        Line = "~x31y45";
                    }
                    if (Line.StartsWith("~x35y15 ???"))
                    {
                        Line = "";
                    }
                    if (Line.StartsWith("~x6y15[?]"))
                    {
                        Line = "";
                    }
                    if (Line.StartsWith("~x12[~x13 Ra]"))
                    {
                        Line = "";
                    }
                    if (Line.StartsWith("~y32[~y1 Ra]"))
                    {
                        Line = "~x12y32";
                    }
                    if (Line.StartsWith("~x22[~x23 Ra]"))
                    {
                        Line = "";
                    }
                    if (Line.StartsWith("~y30[~y1 Ra]"))
                    {
                        Line = "~x22y30";
                    }
                    if (Line.StartsWith("~x25(y3)"))
                    {
                        Line = "";
                    }
                    if (Line.StartsWith("# τω"))
                    {
                        Line = "-" + Line;
                    }

                    if (Line != "")
                    {
                        // Any line starting with "#" or "~" is a marker, except "#Inscriptio
                        // <br>", which falls through and is stored as text once started.
                        if (Line.Substring(0, 1) == "#" || Line.Substring(0, 1) == "~")
                        {
                            if (Line != "#Inscriptio <br>")
                            {
                                // The buffered text is flushed before the new marker is parsed, so
                                // it is stored under the previous c:v. Single quotes become
                                // backticks and double quotes become doubled backticks.
                                if (Stext != "")
                                {
                                    Stext = Stext.Replace("'", "`");
                                    Stext = Stext.Replace("\"", "``");
                                    string VC = bookname + " " + Convert.ToString(c) + ":" + Convert.ToString(v);
                                    // The body is converted to ucs2 on the server before
                                    // insertion.
                                    MySqlCommand myCommand = new MySqlCommand("INSERT INTO LXXVAR (VerseId, Body) VALUES (@VerseId, CONVERT(@Body using ucs2))", myConnection);
                                    myCommand.Parameters.AddWithValue("@VerseId", VC);
                                    myCommand.Parameters.AddWithValue("@Body", Stext);
                                    myCommand.Connection.Open();
                                    myCommand.ExecuteNonQuery();
                                    myCommand.Connection.Close();
                                    Stext = "";
                                }
                                started = true;
                                // "#Subscriptio:" ends the book: the method reports the last
                                // position and returns, reading no further lines.
                                if (Line.StartsWith("#Subscriptio:"))
                                {
                                    myConnection.Close();
                                    MessageBox.Show("Finished @ " + bookname + " " + c.ToString() + ":" + v.ToString());
                                    return;
                                }
                                if (Line.Substring(0, 1) == "#")
                                {
                                    // A doubled "##" is reduced to a single "#", and anything from
                                    // "&" onward is cut off.
                                    if (Line.Substring(0, 2) == "##")
                                    {
                                        Line = Line.Substring(1);
                                    }
                                    if (Line.IndexOf("&") > -1)
                                    {
                                        Line = Line.Substring(0, Line.IndexOf("&"));
                                    }
                                    // Dotted form: "#3.12 text" gives c 3 and vs "12", so v is 12;
                                    // "#3.12]" also gives 12.
                                    if (Line.IndexOf(".") > 0)
                                    {
                                        c = Convert.ToInt32(Line.Substring(1, Line.IndexOf(".") - 1));
                                        string vs = Line.Substring(Line.IndexOf(".") + 1);
                                        vs = vs.Replace("<br>", "");
                                        if (vs.IndexOf(" ") > 0)
                                        {
                                            vs = vs.Substring(0, vs.IndexOf(" "));
                                        }
                                        vs = vs.Replace("]", "");
                                        v = Convert.ToInt32(vs);
                                    }
                                    else
                                    {
                                        // Spaced form: x and y keep a trailing space, which
                                        // Convert.ToInt32 and TryParse tolerate. "#5 12" sets c 5
                                        // and v 12. For "#7 text" the second token is not a
                                        // number, so v becomes 7 and "text" starts that verse's
                                        // buffer. A marker with neither "." nor a space throws.
                                        int xpos = Line.IndexOf(" ");
                                        string x = Line.Substring(1, xpos);
                                        string y = "";
                                        int ypos = Line.IndexOf(" ", xpos + 1);
                                        if (ypos == -1)
                                        {
                                            y = Line.Substring(xpos + 1);
                                        }
                                        else
                                        {
                                            y = Line.Substring(xpos + 1, ypos - xpos);
                                        }
                                        int yNumber;
                                        if (int.TryParse(y, out yNumber) && yNumber > 0)
                                        {
                                            c = Convert.ToInt32(x);
                                            v = Convert.ToInt32(y);
                                        }
                                        else
                                        {
                                            v = Convert.ToInt32(x);
                                            Stext = Line.Substring(xpos + 1) + "\r\n";
                                        }
                                    }
                                }
                                if (Line.Substring(0, 1) == "~")
                                {
                                    // Tilde form: markers start with "~x" or "~y"; two fixed
                                    // prefixes are ignored, and two fixed fragments are removed
                                    // first.
                                    if (Line.Substring(0, 2) == "~x" || Line.Substring(0, 2) == "~y")
                                    {
                                        if (!Line.StartsWith("~x\"t\"") && !Line.StartsWith("~y(&gt"))
                                        {
                                            Line = Line.Replace("(x19,y1)", "");
                                            Line = Line.Replace("--~x24 ~y2", "");
                                            // For "~x12y5] text", c1 is "12" and v1 trims to "5".
                                            // For "~y32" there is no "x", so c1 is the leading "~"
                                            // and the chapter stays unchanged.
                                            int x = Line.IndexOf("x");
                                            int y = Line.IndexOf("y");
                                            string c1 = "";
                                            if (y != -1)
                                            {
                                                c1 = Line.Substring(x + 1, y - (x + 1));
                                            }
                                            else
                                            {
                                                c1 = Line.Substring(x + 1);
                                            }
                                            if (c1.IndexOf("(") > -1) { c1 = c1.Substring(0,c1.IndexOf("(")); }
                                            if (c1 != "~")
                                            {
                                                c = Convert.ToInt32(c1);
                                            }
                                            if (y != -1)
                                            {
                                                string v1 = Line.Substring(y + 1);
                                                v1 = v1.Replace("<br>", "");
                                                if (v1.IndexOf("&") > -1) { v1 = v1.Substring(0, v1.IndexOf("&")); }
                                                // v1 is cut at the first of several stop characters
                                                // so only the digits remain before conversion.
                                                if (v1.IndexOf("]") > -1) { v1 = v1.Substring(0, v1.IndexOf("]")); }
                                                if (v1.IndexOf("(") > -1) { v1 = v1.Substring(0, v1.IndexOf("(")); }
                                                if (v1.IndexOf("\"") > -1) { v1 = v1.Substring(0, v1.IndexOf("\"")); }
                                                if (v1.IndexOf("[") > -1) { v1 = v1.Substring(0, v1.IndexOf("[")); }
                                                if (v1.IndexOf("%") > -1) { v1 = v1.Substring(0, v1.IndexOf("%")); }
                                                if (v1.IndexOf("?") > -1) { v1 = v1.Substring(0, v1.IndexOf("?")); }
                                                if (v1.IndexOf(" ") > -1) { v1 = v1.Substring(0, v1.IndexOf(" ")); }
                                                v1 = v1.Trim();
                                                v = Convert.ToInt32(v1);
                                            }
                                        }
                                    }
                                }
                                // The marker line is cleared so it is not appended to the verse
                                // text below.
                                Line = "";
                            }
                        }
                    }
                    if ((started && Line != ""))
                    {
                        // Each collected line is stored with a CRLF line ending.
                        Stext = (string)Stext + Line + "\r\n";
                    }
                }
            }
            // Reached when the file ends without a "#Subscriptio:" marker; it reports the last
            // chapter and verse seen.
            MessageBox.Show("Finished @ " + bookname + " " + c.ToString() + ":" + v.ToString());
            myConnection.Close();
        }
    }
    
}
