/*
 * Two menu handlers on the main form, one for data import and one for a web query. The first reads
 * a tab-separated text file of record IDs and morphology strings and writes each value into the mt
 * table, over MySQL or ODBC depending on how the "MT" database code is configured. The second logs
 * in to a web service over HTTP and keeps the session cookie. It then posts a URL-encoded MQL
 * query with that cookie and shows the returned HTML in a new browser tab. Neither handler shares
 * state with the other beyond the form's controls and MyDataPath.
 */
using Emdros;
using HtmlAgilityPack;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Win32;
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using HtmlDocument = HtmlAgilityPack.HtmlDocument;

namespace BibleCrawler
{
    public partial class BCForm : System.Windows.Forms.Form
    {
        #region Move Morphology
        private void testSQLFileImportToolStripMenuItem_ShortVersion(object sender, EventArgs e)
        {

            // The "MT" row of DbCodes supplies both the driver choice (connectvia) and the
            // connection string. Find returns null if that key is absent, so the indexers below
            // would then throw.
            DataRow drv = DbCodes.Rows.Find("MT");
            string dbType = (string)drv["connectvia"];
            string connectString = (string)drv["connectstring"];

            // An ini file in the working directory makes the program portable and keeps data
            // beside it. Otherwise data lives under the user's roaming AppData in a BibleCrawler
            // folder. The JET branch needs this path to fill its connection-string placeholder.
            if (File.Exists(Environment.CurrentDirectory + @"\BibleCrawler.ini"))
            {
                MyDataPath = Environment.CurrentDirectory;
            }
            else
            {
                MyDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                MyDataPath = MyDataPath + @"\BibleCrawler";
            }



            string TextFile = @"c:\Documents and Settings\user\Desktop\ExodusMorphology.txt";
            string Line = "";
            string RecordID = "";
            string MTMorphology = "";
            StreamReader fileSQL = new System.IO.StreamReader(TextFile);

            if (dbType == "MySQL")
            {
                MySqlConnection con = new MySqlConnection(connectString);
                con.Open();

                // The do-while reads at least one line before testing, then stops once Peek
                // reports end of stream (-1). Empty lines and lines without a tab are skipped
                // rather than failing.
                do
                {
                    Line = fileSQL.ReadLine();
                    if (!string.IsNullOrEmpty(Line) && Line.IndexOf("\t") >= 0)
                    {
                        // The line splits at the first tab only. For example, "17\tabc\tdef" gives
                        // RecordID "17" and MTMorphology "abc\tdef", so any later tabs stay in the
                        // morphology.
                        RecordID = Line.Substring(0, Line.IndexOf("\t"));
                        MTMorphology = Line.Substring(Line.IndexOf("\t") + 1);
                        // Echoing each pair into the two text boxes shows which record is being
                        // written.
                        BibleRefTextBox.Text = RecordID;
                        PhraseSearchTextBox.Text = MTMorphology;
                        MySqlCommand command = new MySqlCommand("Update mt Set HebMorphology = @HebMorphology where recordId = @RecordID", con);
                        command.Parameters.AddWithValue("@HebMorphology", MTMorphology);
                        command.Parameters.AddWithValue("@RecordID", RecordID);
                        command.ExecuteNonQuery();
                    }
                } while (fileSQL.Peek() != -1);
                fileSQL.Close();
                con.Close();
            }
            // When connectvia is neither "MySQL" nor "JET", neither branch runs and no row is
            // updated.
            if (dbType == "JET")
            {
                // The stored connection string holds a [UserAppDataPath] token. It is replaced
                // with the JET subfolder of MyDataPath, for example "<MyDataPath>\JET\".
                connectString = connectString.Replace("[UserAppDataPath]", MyDataPath + @"\JET\");
                OdbcConnection con = new OdbcConnection(connectString);
                con.Open();

                do
                {
                    Line = fileSQL.ReadLine();
                    if (!string.IsNullOrEmpty(Line) && Line.IndexOf("\t") >= 0)
                    {
                        RecordID = Line.Substring(0, Line.IndexOf("\t"));
                        MTMorphology = Line.Substring(Line.IndexOf("\t") + 1);
                        BibleRefTextBox.Text = RecordID;
                        PhraseSearchTextBox.Text = MTMorphology;
                        // ODBC binds the ? markers by position and ignores the names given to
                        // AddWithValue. The value must therefore be added before the ID to match
                        // the order of the SQL.
                        OdbcCommand command = new OdbcCommand("Update mt Set HebMorphology = ? where recordId = ?", con);
                        command.Parameters.AddWithValue("@HebMorphology", MTMorphology);
                        command.Parameters.AddWithValue("@RecordID", RecordID);
                        command.ExecuteNonQuery();
                    }
                } while (fileSQL.Peek() != -1);
                fileSQL.Close();
                con.Close();
            }
            fileSQL.Close();

        }

        #endregion
        #region Verse Swap
        private void WIVUEmdrossOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Uri address = new Uri("http://wivu.dans.knaw.nl/index.php");
            string Cookie = "";
            // Both requests run only for an http scheme. If this block were skipped, Cookie would
            // stay empty and the query would go out without a session.
            if (address.Scheme == Uri.UriSchemeHttp)
            {
                // Create Request
                HttpWebRequest putRequest = (HttpWebRequest)HttpWebRequest.Create(address);
                putRequest.Method = "POST";
                putRequest.ContentType = "application/x-www-form-urlencoded";
                string strPost = "user=user%40mail.example&password=PASSWORD_PLACEHOLDER";
                // ContentLength uses the character count. This equals the byte count because the
                // body is written as ASCII and contains only ASCII characters.
                putRequest.ContentLength = strPost.Length;
                StreamWriter stOut = new StreamWriter(putRequest.GetRequestStream(), Encoding.ASCII);
                stOut.Write(strPost);
                stOut.Close();
                HttpWebResponse webResponse = (HttpWebResponse)putRequest.GetResponse();
                Cookie = webResponse.Headers.Get("Set-Cookie") ?? "";
                // Only the name=value part before the first ';' is kept. Attributes such as path
                // or expiry are not sent back in a Cookie header.
                if (Cookie.IndexOf(";") >= 0) Cookie = Cookie.Substring(0, Cookie.IndexOf(";"));
                webResponse.Close();
            }

            Uri addressQuery = new Uri("http://wivu.dans.knaw.nl/index.php?view=showQueryResult");
            if (addressQuery.Scheme == Uri.UriSchemeHttp)
            {
                // Create Request
                HttpWebRequest QueryRequest = (HttpWebRequest)HttpWebRequest.Create(addressQuery);
                QueryRequest.Method = "POST";
                QueryRequest.Headers.Add("Keep-Alive", "300");
                // Sending the login cookie ties the query to the authenticated session from the
                // first request.
                QueryRequest.Headers.Add("Cookie", Cookie);
                QueryRequest.ContentType = "application/x-www-form-urlencoded";
                // The body is already URL-encoded. It carries the MQL text in mql_query_area and
                // asks for Hebrew output.
                string strPost = "mql_query_area=SELECT+ALL+OBJECTS%0D%0AWHERE%0D%0A%5BClause%0D%0A++" +
                                 "%5BPhrase%0D%0A" + "+++%5BWord+psp+%3D+verb+AND+lexeme+%3D+%22FJM" +
                                 "%5B%22%5D%0D%0A++%5D%0D%0A++..%0D%0A++%5BPhrase+function+%3D+Objc" +
                                 "+OR+function+%3D+IrpO%5D%0D%0A++..%0D%0A++%5BPhrase+function+%3D" +
                                 "+Objc+OR+function+%3D+IrpO%5D%0D%0A%5D%0D%0AGO%09%09%09%0D%0A%09%09%09%09%09%09%09%09%0D%0A%09%09%09%09%09%09%09%09%0D%0A%09%09%09%09%09&outputAs=hebrew";
                QueryRequest.ContentLength = strPost.Length;
                StreamWriter stOut = new StreamWriter(QueryRequest.GetRequestStream(), Encoding.ASCII);
                stOut.Write(strPost);
                stOut.Close();
                HttpWebResponse webResponse = (HttpWebResponse)QueryRequest.GetResponse();
                QueryRequest.GetResponse();
                StreamReader stIn = new StreamReader(webResponse.GetResponseStream());
                string Results = stIn.ReadToEnd();
                webResponse.Close();
                // CreateTabPage must supply a WebBrowser control named "webBrowser1". The lookup
                // by name and the cast depend on that name.
                TabPage tb1 = CreateTabPage("Webbrowser, Delete");
                System.Windows.Forms.WebBrowser webBrowser1 = (System.Windows.Forms.WebBrowser)tb1.Controls["webBrowser1"];
                tabControl1.Controls.Add(tb1);
                tabControl1.SelectTab(tb1);
                tabControl1.Show();
                tb1.Text = "Test";
                WebBrowserDisplayHTML(webBrowser1, Results);

            }
        }
        #endregion
    }

}
