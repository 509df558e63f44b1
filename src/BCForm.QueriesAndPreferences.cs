/*
 * Runs SQL text against a backend chosen by a string ("MySQL", "JET" through ODBC, or "SQLite"),
 * or filters a preloaded in-memory table, and shows a message box when a command fails. The
 * preferences menu item builds a "User Preferences" tab from the form's string settings, giving
 * each input control a Name. The tab's save button finds those controls again by Name, writes the
 * values back into the fields, saves them to BibleCrawler.ini and calls LoadDBCodes. Two
 * navigation handlers, one for the WebBrowser control and one for WebView2, URL-decode the target
 * address and pass it to the shared web_Navigating decision.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using HtmlAgilityPack;
using System.Drawing;
using System.Net.NetworkInformation;
using System.IO;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

namespace BibleCrawler
{
    public partial class BCForm : Form
    {
        /// <summary>
        /// Runs a statement that returns no rows, such as an INSERT or UPDATE. ConnectVia picks the
        /// branch. The values are distinct, so at most one branch runs; any other value does
        /// nothing. Failures are not returned to the caller: a message box shows the connection
        /// string, the query and the error, then Application.ExitThread asks this thread's message
        /// loop to end.
        /// </summary>
        public void ExecuteQuery(string ConnectVia, string ConnectString, string SQLQuery)
        {
            if (ConnectVia == "MySQL")
            {
                // The MySQL connection string is used exactly as passed. It gets no
                // [UserAppDataPath] substitution, unlike the JET and SQLite branches.
                using (MySqlConnection conn = new MySqlConnection(ConnectString))
                {
                    conn.Open();

                    MySqlCommand command = new MySqlCommand(SQLQuery, conn);
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch (System.SystemException e)
                    {
                        MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                        conn.Close();
                        // ExitThread does not throw. After the dialog, control continues to the
                        // Close below and the method returns normally.
                        Application.ExitThread();
                    }
                    conn.Close();
                }
            }
            if (ConnectVia == "JET")
            {
                // Expands the placeholder to the per-engine data folder. For example, with
                // MyDataPath "C:\BC", "[UserAppDataPath]" becomes "C:\BC\" + DbEngine + "\".
                ConnectString = ConnectString.Replace("[UserAppDataPath]", this.MyDataPath + @"\" + DbEngine + @"\");
                System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(ConnectString);
                conn.Open();
                System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand(SQLQuery, conn);
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (System.SystemException e)
                {
                    MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                    conn.Close();
                    Application.ExitThread();
                }
                conn.Close();
            }
            if (ConnectVia == "SQLite")
            {
                // SQLite files always live under the fixed SQLite subfolder. For example, with
                // MyDataPath "C:\BC", "Data Source=[UserAppDataPath]x.s3db" becomes "Data
                // Source=C:\BC\SQLite\x.s3db".
                ConnectString = ConnectString.Replace("[UserAppDataPath]", MyDataPath + @"\SQLite\");
                System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(ConnectString);
                conn.Open();
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(SQLQuery, conn);
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (System.SystemException e)
                {
                    MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                    conn.Close();
                    Application.ExitThread();
                }
                conn.Close();
            }
            return;
        }

        /// <summary>
        /// Returns the first column of the first row as a string, with the same ConnectVia branches
        /// and error handling as ExecuteQuery. Stays "" when ConnectVia matches no branch.
        /// </summary>
        public string ExecuteQueryAndReturnString(string ConnectVia, string ConnectString, string SQLQuery)
        {
            string ReturnString = "";
            if (ConnectVia == "MySQL")
            {
                using (MySqlConnection conn = new MySqlConnection(ConnectString))
                {
                    conn.Open();
                    MySqlCommand command = new MySqlCommand(SQLQuery, conn);
                    try
                    {
                        // The result is cast rather than converted. A numeric or DBNull value
                        // raises InvalidCastException, which is a SystemException, so it lands in
                        // the error dialog. When the query yields no rows, ExecuteScalar returns
                        // null and so does this method.
                        ReturnString = (string)command.ExecuteScalar();
                    }
                    catch (System.SystemException e)
                    {
                        MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                        conn.Close();
                        Application.ExitThread();
                    }
                    conn.Close();
                }
            }
            if (ConnectVia == "JET")
            {
                ConnectString = ConnectString.Replace("[UserAppDataPath]", this.MyDataPath + @"\" + DbEngine + @"\");
                System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(ConnectString);
                conn.Open();
                System.Data.Odbc.OdbcCommand command = new System.Data.Odbc.OdbcCommand(SQLQuery, conn);
                try
                {
                    ReturnString = (string)command.ExecuteScalar();
                }
                catch (System.SystemException e)
                {
                    MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                    conn.Close();
                    Application.ExitThread();
                }
                conn.Close();
            }
            if (ConnectVia == "SQLite")
            {
                ConnectString = ConnectString.Replace("[UserAppDataPath]", MyDataPath + @"\SQLite\");
                System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(ConnectString);
                conn.Open();
                // The check is case-sensitive. A connection string that names the main database in
                // other casing still gets the ATTACH prefix.
                if (!ConnectString.Contains("biblecrawler.s3db"))  // otherwise we are already using the data in biblecrawler.s3db
                {
                    // Prepends an ATTACH so the query can refer to tables of the main database
                    // through the schema name bc, on this same open connection. Single quotes in
                    // the path are doubled to keep the SQL string literal intact, so C:\O'Neil
                    // becomes C:\O''Neil.
                    SQLQuery = "attach '" + MyDataPath.Replace("'", "''") + @"\SQLite\biblecrawler.s3db' as bc; " + SQLQuery;
                }
                System.Data.SQLite.SQLiteCommand command = new System.Data.SQLite.SQLiteCommand(SQLQuery, conn);
                try
                {
                    ReturnString = (string)command.ExecuteScalar();
                }
                catch (System.SystemException e)
                {
                    MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                    conn.Close();
                    Application.ExitThread();
                }
                conn.Close();
            }
            return (ReturnString);
        }

        /// <summary>
        /// Fills and returns a DataSet. A "PreFetch:" prefix serves rows from the in-memory
        /// PreFetch data instead of a database. MySQL, JET and SQLite failures either return a
        /// DataSet holding one empty table or, for MySQL, may end the thread or rethrow. An
        /// unrecognized ConnectVia returns a DataSet with no tables.
        /// </summary>
        public DataSet ExecuteQueryAndReturnResults(string ConnectVia, string ConnectString, string SQLQuery)
        {
            DataSet ds = new DataSet();

            if (ConnectVia.StartsWith("PreFetch"))
            {
                // The table name is everything after "PreFetch:". For example, "PreFetch:Verses"
                // reads PreFetch.Tables["Verses"]. The connection string is not used on this path.
                string tablename = ConnectVia.Replace("PreFetch:", "");
                // Takes the text after the first lowercase "where" plus one character, normally
                // the following space. The query must therefore contain "where" in lowercase, and
                // uppercase "ORDER BY" if it sorts.
                string WhereClause = SQLQuery.Substring(SQLQuery.IndexOf("where") + 6);
                string OrderBy = "";
                if (WhereClause.IndexOf("ORDER BY") > -1) 
                {
                    // For example, "select * from T where book=1 ORDER BY verse" gives the filter
                    // "book=1 " and the sort " verse". Both are then handed to DataTable.Select as
                    // a filter expression and a sort string.
                    OrderBy = WhereClause.Substring(WhereClause.IndexOf("ORDER BY") + 8);
                    WhereClause = WhereClause.Substring(0, WhereClause.IndexOf("ORDER BY"));
                }

                DataRow[] dr = PreFetch.Tables[tablename].Select(WhereClause, OrderBy);
                // Clone copies only the columns, with no rows. ImportRow then copies each matching
                // row, in sorted order, into the new table, leaving the PreFetch table itself
                // unchanged.
                ds.Tables.Add(PreFetch.Tables[tablename].Clone());
                foreach (DataRow d in dr)
                {
                    ds.Tables[0].ImportRow(d);
                }
                return (ds);
            }

            if (ConnectVia == "MySQL")
            {
                // The connection is never opened here. The DataAdapter opens a closed connection
                // for Fill and closes it again, so the later Close calls have nothing left to do.
                MySql.Data.MySqlClient.MySqlConnection conn = new MySqlConnection(ConnectString);
                MySql.Data.MySqlClient.MySqlDataAdapter MyComm = new MySql.Data.MySqlClient.MySqlDataAdapter(SQLQuery, conn);
                try
                {
                    MyComm.Fill(ds);
                }
                catch (System.SystemException e)
                {
                    // Unlike the other backends, MySQL lets the user choose. Yes continues with an
                    // empty result, No ends the thread, and Cancel raises an exception to the
                    // caller.
                    DialogResult dr = MessageBox.Show("SQL Command Triggered an Error.\r\n\r\n" +
                                                "System Error Details:" + e.Source + ": " + e.Message +
                                                "\r\n\r\nConnectString=" + ConnectString + 
                                                "\r\n\r\nQuery=" + SQLQuery + 
                                                "\r\n\r\nDO YOU WANT TO CONTINUE?",
                                                "Warning: SQL Error", MessageBoxButtons.YesNoCancel);
                    if (dr == DialogResult.Yes)
                    {
                        conn.Close();
                        DataTable t = new DataTable();  // The other 2 options lead to exceptions elsewhere, so set to empty dataset to avoid exceptions
                        ds.Tables.Add(t);
                        return (ds);
                    }
                    if (dr == DialogResult.No)
                    {
                        conn.Close();
                        DataTable t = new DataTable();  // The other 2 options lead to exceptions elsewhere, so set to empty dataset to avoid exceptions
                        ds.Tables.Add(t);
                        // Execution still continues after ExitThread. It falls through to the
                        // Close below and returns the DataSet with the empty table added just
                        // above.
                        Application.ExitThread();
                    }
                    if (dr == DialogResult.Cancel)
                    {
                        conn.Close();
                        // The new exception's message joins the source and message with no
                        // separator. The original exception is not attached as an inner exception.
                        throw new System.SystemException(e.Source + e.Message);
                    }

                }
                conn.Close();
            }
            if (ConnectVia == "JET")
            {
                // There is an Access issue with Unicode. Even though I built the database with MS Access,
                // I cannot use real Unicode characters in WHERE clauses because I get an error in the
                // OdbcDataAdapter FILL method, even though I can use the characters in the FindFirst method.
                ConnectString = ConnectString.Replace("[UserAppDataPath]", this.MyDataPath + @"\" + DbEngine + @"\");
                // As with MySQL, Fill opens and closes this connection itself.
                System.Data.Odbc.OdbcConnection conn = new System.Data.Odbc.OdbcConnection(ConnectString);
                System.Data.Odbc.OdbcDataAdapter MyComm = new System.Data.Odbc.OdbcDataAdapter(SQLQuery, conn);
                try
                {
                    MyComm.Fill(ds);
                }
                catch (System.SystemException e)
                {
                    MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                    conn.Close();
                    // Returns one empty table so that callers reading Tables[0] still find a
                    // table.
                    ds.Tables.Add(new DataTable());
                    return (ds);
                }
                 conn.Close();
            }
            if (ConnectVia == "SQLite")
            {
                ConnectString = ConnectString.Replace("[UserAppDataPath]", MyDataPath + @"\SQLite\");
                System.Data.SQLite.SQLiteConnection conn = new System.Data.SQLite.SQLiteConnection(ConnectString);
                // Opened explicitly so that the ATTACH prefix and the query run in the same
                // session. When the connection is already open, Fill leaves it open.
                conn.Open();
                if (!ConnectString.Contains("biblecrawler.s3db"))  // otherwise we are already using the data in biblecrawler.s3db
                {
                    // The same ATTACH prefix as in ExecuteQueryAndReturnString, making the main
                    // database available under the name bc.
                    SQLQuery = "attach '" + MyDataPath.Replace("'", "''") + @"\SQLite\biblecrawler.s3db' as bc; " + SQLQuery;
                }
                System.Data.SQLite.SQLiteDataAdapter MyComm = new System.Data.SQLite.SQLiteDataAdapter(SQLQuery, conn);
                try
                {
                    MyComm.Fill(ds);
                }
                catch (System.SystemException e)
                {
                    MessageBox.Show("SQL Command Triggered an Error. Here are the details:\r\n" + "ConnectString=" + ConnectString + "\r\n" + " Query=" + SQLQuery + "\r\n" + "System Error Details:" + e.Source + ": " + e.Message);
                    conn.Close();
                    // Callers receive one empty table rather than an exception.
                    ds.Tables.Add(new DataTable());
                    return (ds);
                }
                 conn.Close();
            }

            return (ds);
        }

        /// <summary>
        /// Overwrites BibleCrawler.ini in MyDataPath with one Key=Value line per setting, in a
        /// fixed order. The on/off settings are written as "Y" or as an empty value.
        /// </summary>
        private void SaveBibleCrawlerIniFile()
        {
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(MyDataPath + @"\BibleCrawler.ini"))
            {
                file.WriteLine("DbEngine=" + DbEngine);  // Ignore with v4.0
                file.WriteLine("DefaultBible=" + DefaultBible);
                file.WriteLine("DefaultBible2=" + DefaultBible2);
                file.WriteLine("DefaultBible3=" + DefaultBible3);
                file.WriteLine("DefaultMT=" + DefaultMT);
                file.WriteLine("DefaultGNT=" + DefaultGNT);
                file.WriteLine("ProgramVersion=" + ProgramVersion);  // Ignore with v4.0
                file.WriteLine("MTVariantDisplay=" + MTVariantDisplay);
                file.WriteLine("MTVariantSearch=" + MTVariantSearch);
                file.WriteLine("KetivQere=" + KetivQere);
                file.WriteLine("HebrewAccents=" + HebrewAccents);
                file.WriteLine("MySQLLocal=" + MySQLLocal);
                file.WriteLine("MySQLOnline=" + MySQLOnline);
                file.WriteLine("MySQLDefault=" + MySQLDefault);
                file.WriteLine("OutputToFile=" + OutputToFile);
                file.WriteLine("UseWebview=" + UseWebview);
                file.WriteLine("OverrideTooltip=" + OverrideTooltip);
                file.Close();
            }
        }

        /// <summary>
        /// Builds the preferences tab from the current field values. The Name given to each input
        /// control is the key that saveButton_Click uses to find it, so renaming a control breaks
        /// the lookup there.
        /// </summary>
        private void preferencesToolStripMenuItem_Click_1(object sender, EventArgs e)   // see User Preferences in the BibleCrawler V3.2.docx manual
        {
            // Create the new tab
            TabPage tp = CreateTabPage("Delete");  // Bad hack to shorten the tab name for display.

            // Create the save button
            Button savebutton = new Button();
            savebutton.Location = new System.Drawing.Point(500, 5);
            savebutton.Size = new System.Drawing.Size(150, 22);
            savebutton.Text = "Save and Close Window";
            savebutton.TabIndex = 4;
            // The button is added straight to the tab page. saveButton_Click depends on this,
            // because it takes the button's Parent as the page that holds all the other controls.
            savebutton.Click += new System.EventHandler(this.saveButton_Click);
            tp.Controls.Add(savebutton);

            Label GNTlabel = new Label();
            GNTlabel.Location = new System.Drawing.Point(12, 26);
            GNTlabel.Size = new System.Drawing.Size(80, 20);
            GNTlabel.Text = "Greek Text";
            tp.Controls.Add(GNTlabel);
            ComboBox GNTlistbox = new ComboBox();
            GNTlistbox.Size = new System.Drawing.Size(120, 44);
            GNTlistbox.Name = "GNTListBox";
            GNTlistbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            GNTlistbox.Location = new System.Drawing.Point(100, 26);
            foreach (string s in GNTtexts)
            {
                GNTlistbox.Items.Add(s);
                // If DefaultGNT is not among GNTtexts, nothing is selected. The combo's Text is
                // then empty, and saving stores an empty DefaultGNT.
                if (s == DefaultGNT) GNTlistbox.SelectedItem = s;
            }
            tp.Controls.Add(GNTlistbox);


            Label MTlabel = new Label();
            MTlabel.Location = new System.Drawing.Point(12, 50);
            MTlabel.Size = new System.Drawing.Size(80, 20);
            MTlabel.Text = "Hebrew Text";
            tp.Controls.Add(MTlabel);
            ComboBox MTlistbox = new ComboBox();
            MTlistbox.Size = new System.Drawing.Size(120, 44);
            MTlistbox.Name = "MTListBox";
            MTlistbox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            MTlistbox.Location = new System.Drawing.Point(100, 50);
            foreach (string s in MTtexts)
            {
                MTlistbox.Items.Add(s);
                // Same rule as the Greek list: when DefaultMT does not match any entry, saving
                // stores an empty DefaultMT.
                if (s == DefaultMT) MTlistbox.SelectedItem = s;
            }
            tp.Controls.Add(MTlistbox);

            CheckBox MTVariantDisplayCheckbox = new CheckBox();
            MTVariantDisplayCheckbox.AutoSize = true;
            MTVariantDisplayCheckbox.Location = new System.Drawing.Point(12, 76);
            MTVariantDisplayCheckbox.Name = "MTVariantDisplay";
            MTVariantDisplayCheckbox.Size = new System.Drawing.Size(126, 17);
            MTVariantDisplayCheckbox.TabIndex = 2;
            MTVariantDisplayCheckbox.Text = "MT Variants - Display";
            MTVariantDisplayCheckbox.UseVisualStyleBackColor = true;
            if (MTVariantDisplay == "Y") MTVariantDisplayCheckbox.Checked = true;
            tp.Controls.Add(MTVariantDisplayCheckbox);

            CheckBox MTVariantSearchCheckbox = new CheckBox();
            MTVariantSearchCheckbox.AutoSize = true;
            MTVariantSearchCheckbox.Location = new System.Drawing.Point(12, 102);
            MTVariantSearchCheckbox.Name = "MTVariantSearch";
            MTVariantSearchCheckbox.Size = new System.Drawing.Size(175, 17);
            MTVariantSearchCheckbox.TabIndex = 3;
            MTVariantSearchCheckbox.Text = "MT Variants - Include in Search";
            MTVariantSearchCheckbox.UseVisualStyleBackColor = true;
            if (MTVariantSearch == "Y") MTVariantSearchCheckbox.Checked = true;
            tp.Controls.Add(MTVariantSearchCheckbox);

            CheckBox HebrewAccentsCheckbox = new CheckBox();
            HebrewAccentsCheckbox.AutoSize = true;
            HebrewAccentsCheckbox.Location = new System.Drawing.Point(12, 128);
            HebrewAccentsCheckbox.Name = "HebrewAccents";
            HebrewAccentsCheckbox.Size = new System.Drawing.Size(1, 17);
            HebrewAccentsCheckbox.TabIndex = 5;
            HebrewAccentsCheckbox.Text = "Display Hebrew Accents";
            HebrewAccentsCheckbox.UseVisualStyleBackColor = true;
            if (HebrewAccents == "Y") HebrewAccentsCheckbox.Checked = true;
            tp.Controls.Add(HebrewAccentsCheckbox);

            Label KetivQerelabel = new Label();
            KetivQerelabel.Location = new System.Drawing.Point(12, 154);
            KetivQerelabel.Size = new System.Drawing.Size(170, 17);
            KetivQerelabel.Text = "Include Ketiv/Qere in Searches";
            tp.Controls.Add(KetivQerelabel);
            RadioButton KQrbBoth = new RadioButton();
            KQrbBoth.Location = new System.Drawing.Point(10, 8);
            KQrbBoth.Name = "rbBoth";
            KQrbBoth.Size = new System.Drawing.Size(60, 17);
            KQrbBoth.Text = "Both";
            // KetivQere maps "" to Both, "K" to Ketiv, "Q" to Qere and "N" to None. Any other
            // value leaves all four buttons unchecked, and saving then stores "".
            if (KetivQere == "") KQrbBoth.Checked = true;
            RadioButton KQrbKetiv = new RadioButton();
            KQrbKetiv.Location = new System.Drawing.Point(70, 8);
            KQrbKetiv.Name = "rbKetiv";
            KQrbKetiv.Size = new System.Drawing.Size(75, 17);
            KQrbKetiv.Text = "Ketiv Only";
            if (KetivQere == "K") KQrbKetiv.Checked = true;
            RadioButton KQrbQere = new RadioButton();
            KQrbQere.Location = new System.Drawing.Point(155, 8);
            KQrbQere.Name = "rbQere";
            KQrbQere.Size = new System.Drawing.Size(75, 17);
            KQrbQere.Text = "Qere Only";
            if (KetivQere == "Q") KQrbQere.Checked = true;
            RadioButton KQrbNone = new RadioButton();
            KQrbNone.Location = new System.Drawing.Point(230, 8);
            KQrbNone.Name = "rbNone";
            KQrbNone.Size = new System.Drawing.Size(60, 17);
            KQrbNone.Text = "None";
            if (KetivQere == "N") KQrbNone.Checked = true;

            // Radio buttons are mutually exclusive within their container. This group box keeps
            // the Ketiv/Qere choice apart from the MySQL Local/Online choice below.
            GroupBox KQgroupbox = new GroupBox();
            KQgroupbox.Controls.Add(KQrbBoth);
            KQgroupbox.Controls.Add(KQrbKetiv);
            KQgroupbox.Controls.Add(KQrbQere);
            KQgroupbox.Controls.Add(KQrbNone);
            KQgroupbox.Location = new System.Drawing.Point(190, 154);
            KQgroupbox.Name = "KQgroupBox";
            KQgroupbox.Size = new System.Drawing.Size(300, 26);
            KQgroupbox.TabStop = false;
            tp.Controls.Add(KQgroupbox);

            Label MySQLoptionslabel = new Label();
            MySQLoptionslabel.Location = new System.Drawing.Point(12, 180);
            MySQLoptionslabel.Size = new System.Drawing.Size(100, 20);
            MySQLoptionslabel.Text = "MySQL Options";
            MySQLoptionslabel.Font = new Font(Control.DefaultFont, FontStyle.Bold);
            tp.Controls.Add(MySQLoptionslabel);
            Label MySQLLocallabel = new Label();
            MySQLLocallabel.Location = new System.Drawing.Point(12, 206);
            MySQLLocallabel.Size = new System.Drawing.Size(50, 20);
            MySQLLocallabel.Text = "Local";
            tp.Controls.Add(MySQLLocallabel);

            TextBox mySQLLocaltextbox = new TextBox();
            mySQLLocaltextbox.Location = new System.Drawing.Point(65, 206);
            mySQLLocaltextbox.Name = "MySQLLocal";
            mySQLLocaltextbox.Size = new System.Drawing.Size(500, 20);
            mySQLLocaltextbox.TabIndex = 6;
            mySQLLocaltextbox.Text = MySQLLocal;
            tp.Controls.Add(mySQLLocaltextbox);

            Label MySQLOnlinelabel = new Label();
            MySQLOnlinelabel.Location = new System.Drawing.Point(12, 232);
            MySQLOnlinelabel.Size = new System.Drawing.Size(50, 20);
            MySQLOnlinelabel.Text = "Online";
            tp.Controls.Add(MySQLOnlinelabel);
            TextBox mySQLOnlinetextbox = new TextBox();
            mySQLOnlinetextbox.Location = new System.Drawing.Point(65, 232);
            mySQLOnlinetextbox.Name = "MySQLOnline";
            mySQLOnlinetextbox.Size = new System.Drawing.Size(500, 20);
            mySQLOnlinetextbox.TabIndex = 7;
            mySQLOnlinetextbox.Text = MySQLOnline;
            tp.Controls.Add(mySQLOnlinetextbox);

            RadioButton MySQLrbLocal = new RadioButton();
            MySQLrbLocal.Location = new System.Drawing.Point(15, 8);
            MySQLrbLocal.Name = "rbLocal";
            MySQLrbLocal.Size = new System.Drawing.Size(75, 17);
            MySQLrbLocal.Text = "Local";
            // MySQLDefault "L" checks Local and "O" checks Online. Any other value leaves both
            // unchecked, and saving then stores "L".
            if (MySQLDefault == "L") MySQLrbLocal.Checked = true;

            RadioButton MySQLrbOnline = new RadioButton();
            MySQLrbOnline.Location = new System.Drawing.Point(90, 8);
            MySQLrbOnline.Name = "rbOnline";
            MySQLrbOnline.Size = new System.Drawing.Size(60, 17);
            MySQLrbOnline.Text = "Online";
            if (MySQLDefault == "O") MySQLrbOnline.Checked = true;

            GroupBox MySQLgroupbox = new GroupBox();
            MySQLgroupbox.Controls.Add(MySQLrbLocal);
            MySQLgroupbox.Controls.Add(MySQLrbOnline);
            MySQLgroupbox.Location = new System.Drawing.Point(12, 258);
            MySQLgroupbox.Name = "MySQLgroupBox";
            MySQLgroupbox.Size = new System.Drawing.Size(180, 29);
            MySQLgroupbox.TabStop = false;
            tp.Controls.Add(MySQLgroupbox);

            Label DisplayOptionsLabel = new Label();
            DisplayOptionsLabel.Location = new System.Drawing.Point(12, 300);
            DisplayOptionsLabel.Size = new System.Drawing.Size(100, 20);
            DisplayOptionsLabel.Text = "Display Options";
            DisplayOptionsLabel.Font = new Font(Control.DefaultFont, FontStyle.Bold);
            tp.Controls.Add(DisplayOptionsLabel);

            CheckBox UseWebview2Checkbox = new CheckBox();
            UseWebview2Checkbox.AutoSize = true;
            UseWebview2Checkbox.Location = new System.Drawing.Point(12, 330);
            UseWebview2Checkbox.Name = "UseWebview";
            UseWebview2Checkbox.Size = new System.Drawing.Size(1, 17);
            UseWebview2Checkbox.TabIndex = 6;
            UseWebview2Checkbox.Text = "Use Webview";
            UseWebview2Checkbox.UseVisualStyleBackColor = true;
            if (UseWebview == "Y") UseWebview2Checkbox.Checked = true;
            tp.Controls.Add(UseWebview2Checkbox);

            CheckBox OverrideTooltipCheckbox = new CheckBox();
            OverrideTooltipCheckbox.AutoSize = true;
            OverrideTooltipCheckbox.Location = new System.Drawing.Point(12, 356);
            OverrideTooltipCheckbox.Name = "OverrideTooltip";
            OverrideTooltipCheckbox.Size = new System.Drawing.Size(1, 17);
            OverrideTooltipCheckbox.TabIndex = 7;
            OverrideTooltipCheckbox.Text = "Override Tooltip";
            OverrideTooltipCheckbox.UseVisualStyleBackColor = true;
            if (OverrideTooltip == "Y") OverrideTooltipCheckbox.Checked = true;
            tp.Controls.Add(OverrideTooltipCheckbox);

            // The page is added and selected before its title is changed to the display name.
            tabControl1.Controls.Add(tp);
            tabControl1.SelectTab(tp);
            tabControl1.Show();

            // Fix the title of the new tab
            tp.Text = "User Preferences";

        }

        /// <summary>
        /// Reads the preferences tab back into the form's fields, persists them, and closes the
        /// tab. The control lookups use the Names set in preferencesToolStripMenuItem_Click_1. A
        /// missing name yields null and fails when the value is read.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            // Retrieve the settings 
            TabPage p = (TabPage)((Button)sender).Parent;
            CheckBox MTVariantDisplayCheckbox = (CheckBox)p.Controls["MTVariantDisplay"];
            CheckBox MTVariantSearchCheckbox = (CheckBox)p.Controls["MTVariantSearch"];
            GroupBox KQgroupbox = (GroupBox)p.Controls["KQgroupBox"];
            RadioButton rbKetiv = (RadioButton)KQgroupbox.Controls["rbKetiv"];
            RadioButton rbQere = (RadioButton)KQgroupbox.Controls["rbQere"];
            RadioButton rbNone = (RadioButton)KQgroupbox.Controls["rbNone"];
            CheckBox HebrewAccentsCheckbox = (CheckBox)p.Controls["HebrewAccents"];
            TextBox MySQLLocaltextbox = (TextBox)p.Controls["MySQLLocal"];
            TextBox MySQLOnlinetextbox = (TextBox)p.Controls["MySQLOnline"];
            RadioButton rbOnline = (RadioButton)((GroupBox)p.Controls["MySQLgroupBox"]).Controls["rbOnline"];
            ComboBox MTlistbox = (ComboBox)p.Controls["MTListBox"];
            ComboBox GNTlistbox = (ComboBox)p.Controls["GNTListBox"];
            CheckBox UseWebview2Checkbox = (CheckBox)p.Controls["UseWebview"];
            CheckBox OverrideTooltipCheckbox = (CheckBox)p.Controls["OverrideTooltip"];

            // Text of a DropDownList combo is the selected item, or empty when nothing is
            // selected.
            DefaultMT = MTlistbox.Text;
            DefaultGNT = GNTlistbox.Text;
            MTVariantDisplay = "";
            if (MTVariantDisplayCheckbox.Checked) MTVariantDisplay = "Y";
            MTVariantSearch = "";
            if (MTVariantSearchCheckbox.Checked) MTVariantSearch = "Y";
            // Both is stored as "", since only the Ketiv, Qere and None buttons are read.
            KetivQere = "";
            if (rbKetiv.Checked) KetivQere = "K";
            if (rbQere.Checked) KetivQere = "Q";
            if (rbNone.Checked) KetivQere = "N";
            HebrewAccents = "";
            if (HebrewAccentsCheckbox.Checked) HebrewAccents = "Y";
            MySQLLocal = MySQLLocaltextbox.Text;
            MySQLOnline = MySQLOnlinetextbox.Text;
            // Local is the value stored unless Online is checked. This includes the case where
            // neither button was checked when the tab opened.
            MySQLDefault = "L";
            if (rbOnline.Checked) MySQLDefault = "O";
            UseWebview = ""; if (UseWebview2Checkbox.Checked) UseWebview = "Y";
            OverrideTooltip = ""; if (OverrideTooltipCheckbox.Checked) OverrideTooltip = "Y";
            // The fields are assigned before saving, so the file gets the new values. LoadDBCodes
            // runs after the file is written.
            SaveBibleCrawlerIniFile();
            LoadDBCodes();
            TabControl t = (TabControl)p.Parent;
            // Removes the selected tab, which is this preferences page because its button was just
            // clicked. Afterward the last remaining tab, if any, is selected.
            t.TabPages.Remove(t.SelectedTab);
            if (t.TabCount > 0) t.SelectTab(t.TabCount - 1);
        }

        // This is the WebBrowser control Navigating event; the alternative is the webView_Navigating event below
        private void webBrowser1_Navigating(System.Object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            // The address is URL-decoded before the shared check, so "%20" becomes a space and "+"
            // also becomes a space. Whatever web_Navigating returns decides whether this
            // navigation is cancelled.
            bool cancel = false;
            string argUrl = System.Web.HttpUtility.UrlDecode(e.Url.ToString());  
            cancel = web_Navigating(argUrl, cancel);
            e.Cancel = cancel;
        }

        // This is the Webview2 Navigating event; the alternative is the webBrowser1_Navigating event above
        private void webView_Navigating(object sender, CoreWebView2NavigationStartingEventArgs e)
        {
            // The same flow for WebView2, which gives the address in e.Uri instead of e.Url.
            // Setting e.Cancel to true stops the navigation from starting.
            bool cancel = false;
            string argUrl = System.Web.HttpUtility.UrlDecode(e.Uri.ToString());
            cancel = web_Navigating(argUrl, cancel);
            e.Cancel = cancel;
        }
    }
}
