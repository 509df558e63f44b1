/*
 * Handles the main form's menu, layout and drag events, and keeps the Bucket: Btable, a DataTable
 * that gathers verse rows copied from results grids. Results grids pass their DataSet to
 * CopyToBucket or RemoveFromBucket, either by drag-and-drop or through buttons on the grid's
 * panel. Rows are matched on Btable's primary key, which the verse and chapter radio buttons
 * switch between VerseID and ChapterID. In chapter mode a matched row's references widen into
 * ranges through ExpandVerseRange. BuildHTMLfromVerselist turns a verse DataSet into HTML from a
 * layout template and then clears the PreFetch tables.
 */
using System;
using System.Data;
using System.Web;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using HtmlAgilityPack;
using System.Data.SqlClient;
using System.Resources;
using System.Security.AccessControl;

namespace BibleCrawler
{
    public partial class BCForm : Form
    {
        /// <summary>
        /// Keeps the three engine menu items acting as one choice, stores the engine name, then
        /// saves settings and reloads codes in that order; the SQLite handler below follows the
        /// same steps.
        /// </summary>
        private void mySQLToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            mySQLToolStripMenuItem.Checked = true;
            JETToolStripMenuItem.Checked = false;
            SQLiteToolStripMenuItem.Checked = false;
            this.DbEngine = "MySQL";
            SaveBibleCrawlerIniFile();
            LoadDBCodes();
        }

        private void SQLiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SQLiteToolStripMenuItem.Checked = true;
            JETToolStripMenuItem.Checked = false;
            mySQLToolStripMenuItem.Checked = false;
            this.DbEngine = "SQLite";
            SaveBibleCrawlerIniFile();
            LoadDBCodes();
        }

        private void comparePassagesToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            BuildComparePassagesFormHebrew();
        }

        private void ComparePassagesGrkMenuItem_Click_1(object sender, EventArgs e)
        {
            BuildComparePassagesFormGreek();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void helpToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            LoadHelpWindow();
        }

        private void helpinBrowserToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // The help page path is built by plain concatenation onto MyDataPath with a backslash
            // separator.
            Help.ShowHelp(this, MyDataPath + "\\help\\biblecrawler.htm");
        }

        private void aboutBibleCrawlerToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            LoadAboutWindow();
        }

        private void rbChapter_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires on unchecking as well as checking, so only the newly checked
            // case goes on.
            if (!rbChapter.Checked) return;
            // A ChapterID key cannot be set while rows exist, because several verse rows from one
            // chapter would share a ChapterID and setting the key would throw; checking rbVerse
            // again also resets the key through its own handler.
            if (Btable.Rows.Count > 0)
            {
                MessageBox.Show("You cannot switch to chapter mode once you have data in the Bucket. Empty the bucket first");
                rbVerse.Checked = true;
                return;
            }

            // Chapter mode always counts every instance, so unique mode is turned off here.
            rbAllInstances.Checked = true;
            DataColumn[] pk = new DataColumn[1];
            pk[0] = Btable.Columns["ChapterID"];
            // Btable.Rows.Find in CopyToBucket and RemoveFromBucket matches against this key, so
            // chapter mode merges all verses of a chapter into one row.
            Btable.PrimaryKey = pk;
        }

        private void rbVerse_CheckedChanged(object sender, EventArgs e)
        {
            // No Checked test here, so the key is also set to VerseID when verse mode is being
            // turned off.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = Btable.Columns["VerseID"];
            Btable.PrimaryKey = pk;
        }

        private void BCForm_ResizeBegin(object sender, EventArgs e)
        {
            // The flag stays true from ResizeBegin until ResizeEnd.
            ResizeMode = true;
        }

        private void BCForm_Resize(object sender, EventArgs e)
        {
        }

        private void BCForm_ResizeEnd(object sender, EventArgs e)
        {
            ResizeMode = false;
        }

        /// <summary>
        /// Splits the client height between the upper tab control and the results tabs, minus a 30
        /// pixel margin; for a height of 830, res is 400, each half is 400 high, and the results
        /// start at y 427.
        /// </summary>
        private void screenlayout()
        {
            int z = ClientSize.Height;
            int q = ClientSize.Width;
            int res = (z - 30) / 2;
            tabControl1.Size = new Size(q - 10, (z - 30) / 2);
            tabControlResults.Size = new Size(q - 10, (z - 30) / 2);
            tabControlResults.Location = new Point(5, (z + 25) / 2);
            // Relies on child order: the first results page holds its grid at index 0.
            TabPage tbp = (TabPage)tabControlResults.Controls[0];     //Found
            DataGridView dg = (DataGridView)tbp.Controls[0];
            tbp.Controls[0].Size = new Size(q - 10, res - 30);
            dg.Size = new Size(q - 10, res - 35);      //Slightly smaller than tabcontrol to screen size
            dg.MaximumSize = new Size(q - 10, res - 35);
            tbp = (TabPage)tabControlResults.Controls[1];     //Bucket
            // On the Bucket page the grid is child 2, while child 0 gets the page-level size.
            DataGridView dg2 = (DataGridView)tbp.Controls[2];
            // The Bucket keeps a fixed 600 pixel width, so a wide Found grid does not stretch it.
            tbp.Controls[0].Size = new Size(600, res - 30);      //Don't wipe out the Bucket size when Found is larger
            dg2.Size = new Size(600, res - 35);      //Slightly smaller than tabcontrol to screen size
            dg2.MaximumSize = new Size(600, res - 35);

            foreach (Control t in tabControl1.Controls)
            {
                TabPage tbp2 = (TabPage)t;
                // The name indexer gives null when a page has no webView1 control, which the next
                // test handles.
                Microsoft.Web.WebView2.WinForms.WebView2 webView = (Microsoft.Web.WebView2.WinForms.WebView2)tbp2.Controls["webView1"];
                if (webView != null)
                {
                    webView.Size = new Size(q - 30, res - 55);
                    tbp2.Refresh();
                }
            }
            return;
        }

        private void dataGridResultsView_MouseDown(object sender, MouseEventArgs e)
        {
            // The grid itself is the drag data, so the drop handler can read its DataSource and
            // Tag; DoDragDrop returns only once the drag ends.
            if (e.Button == MouseButtons.Left)  //user pressed left button for drag and drop
            {
                DataGridView dataGridResults = (DataGridView)sender;
                dataGridResults.DoDragDrop(dataGridResults, DragDropEffects.Copy);
            }
        }

        private void tabControlResults_DragEnter(object sender, DragEventArgs e)
        {
            //DragOver doesn't work when the item is switching tabs
            e.Effect = DragDropEffects.Copy;
        }

        private void tabControlResults_DragOver(object sender, DragEventArgs e)
        {
            //This is just a trick to let us drag the data into the proper control.
            Point pt = tabControlResults.PointToClient(new Point(e.X, e.Y));
            // A null child means the pointer is not over a page's area, such as over the tab
            // headers, so the Bucket tab is brought forward to receive the drop.
            Control control = tabControlResults.GetChildAtPoint(pt);
            if (control == null)
            {
                tabControlResults.SelectedTab = Bucket;
            }
        }

        private void Bucket_DragDrop(object sender, DragEventArgs e)
        {
            return;
        }
        private void dataGridBucketView_DragEnter(object sender, DragEventArgs e)
        {
            //the drop destination is asking if we will accept the drag data
            e.Effect = DragDropEffects.Copy;
        }

        private void dataGridBucketView_DragDrop(object sender, DragEventArgs e)
        {
            //This is executed when the user releases the drag-n-drop over the target which is the Bucket
            DataGridView dataGridResults = (DataGridView)e.Data.GetData(typeof(DataGridView));
            // The data is the source grid placed by dataGridResultsView_MouseDown.
            CopyToBucket(dataGridResults);
        }

        private void BucketCopy_Click(object sender, EventArgs e)
        {
            // The button and its results grid share a Panel parent, and the grid is found there by
            // the name ResultsView.
            DataGridView dataGridResults = (DataGridView)((Panel)((Button)sender).Parent).Controls["ResultsView"];
            CopyToBucket(dataGridResults);
        }

        private void CopyToBucket(DataGridView dataGridResults)
        {
            // Only the first table is read; rows must carry VerseID, VerseIDORG, VerseIDLXX and
            // VerseIDVul columns.
            DataSet myDataSet = (DataSet)dataGridResults.DataSource;   //Extract Found data set but may hold multiple tables
            DataTable myDataTable = myDataSet.Tables[0];

            // The grid's Tag is the label added to each Bucket row's Found column.
            String KeyName = (String)dataGridResults.Tag;

            DataRow newrow;
            foreach (DataRow row in myDataTable.Rows)
            {
                // Deleted rows are skipped because reading their fields throws.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                string strVerseID = Convert.ToString(row["VerseID"]);
                string strVerseIDORG = Convert.ToString(row["VerseIDORG"]);
                string strVerseIDLXX = Convert.ToString(row["VerseIDLXX"]);
                string strVerseIDVul = Convert.ToString(row["VerseIDVul"]);

                string ChapterId = "";
                if (strVerseID != "")
                {
                    // The chapter is the text before the first colon, so "Gen 1:5" gives "Gen 1".
                    ChapterId = strVerseID.Substring(0, strVerseID.IndexOf(":"));
                }

                DataRow found = null;
                if (rbChapter.Checked)
                {
                    // Find uses whichever primary key the mode set, so the value looked up must
                    // match it.
                    found = Btable.Rows.Find(ChapterId);
                }

                if (rbVerse.Checked)
                {
                    found = Btable.Rows.Find(strVerseID);
                }

                if (found == null)
                {
                    // A first match creates a row with a count of 1 and the grid's Tag as its only
                    // label.
                    newrow = Btable.NewRow();
                    newrow["VerseID"] = strVerseID;
                    newrow["VerseIDORG"] = strVerseIDORG;
                    newrow["VerseIDLXX"] = strVerseIDLXX;
                    newrow["VerseIDVul"] = strVerseIDVul;
                    newrow["ChapterID"] = ChapterId;
                    newrow["Count"] = 1;
                    newrow["Found"] = KeyName;
                    Btable.Rows.Add(newrow);
                    continue;
                }

                if (rbChapter.Checked)
                {
                    // Widens the stored reference to cover the new verse, e.g. "Gen 1:3" plus "Gen
                    // 1:7" becomes "Gen 1:3-7"; the other three versifications are widened the
                    // same way from their own chapters.
                    found["VerseID"] = ExpandVerseRange(ChapterId, (string)found["VerseID"], strVerseID);   //Adjust range if necessary
                    found["VerseIDORG"] = ExpandVerseRange(strVerseIDORG.Substring(0, strVerseIDORG.IndexOf(":")), (string)found["VerseIDORG"], strVerseIDORG);   //Adjust range if necessary
                    found["VerseIDLXX"] = ExpandVerseRange(strVerseIDLXX.Substring(0, strVerseIDLXX.IndexOf(":")), (string)found["VerseIDLXX"], strVerseIDLXX);   //Adjust range if necessary
                    found["VerseIDVul"] = ExpandVerseRange(strVerseIDVul.Substring(0, strVerseIDVul.IndexOf(":")), (string)found["VerseIDVul"], strVerseIDVul);   //Adjust range if necessary
                }

                string Addcode = (string)found["Found"];
                object Addcount = found["Count"];

                bool AddNew = true;
                // In unique mode a row whose Found text already contains this Tag is left
                // unchanged, so one grid adds to a row only once.
                if (rbUnique.Checked && (Addcode.Contains(KeyName)))            //See if we are in Allinstances or unique mode
                { AddNew = false; }                                                //Unique mode

                if (AddNew)
                {
                    int sCount = Convert.ToInt16(Addcount);
                    found["Count"] = sCount + 1;   //Bump up the word match counters
                    // Found becomes a space-separated list of labels, e.g. "A" then "A B", while
                    // Count goes from 1 to 2.
                    found["Found"] = Addcode + " " + KeyName;  //Add to the code
                }                                                  //End of AddNew
            }//End of foreach

            lblCount.Text = "Count = " + Convert.ToString(Btable.Rows.Count);

        }

        private void dataGridBucketView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            lblCount.Text = "Count = " + Convert.ToString(Btable.Rows.Count - 1);
        }
        //Remove Section
        private void NOT_DragEnter(object sender, DragEventArgs e)
        {
            //the drop destination is asking if we will accept the drag data
            e.Effect = DragDropEffects.Copy;
        }

        private void NOT_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        private void NOT_DragDrop(object sender, DragEventArgs e)
        {
            // The drop takes its grid from the selected results tab rather than from the drag
            // data.
            DataGridView dataGridResults = (DataGridView)tabControlResults.SelectedTab.Controls["ResultsView"];

            RemoveFromBucket(dataGridResults);
        }

        private void BucketNOT_Click(object sender, EventArgs e)
        {
            DataGridView dataGridResults = (DataGridView)((Panel)((Button)sender).Parent).Controls["ResultsView"];

            RemoveFromBucket(dataGridResults);
        }

        private void RemoveFromBucket(DataGridView dataGridResults)
        {
            DataSet myDataSet = (DataSet)dataGridResults.DataSource;   //Extract Found data set but may hold multiple tables

            // Each result row removes its matching Bucket row; in chapter mode one matching verse
            // removes the whole chapter row.
            foreach (DataRow row in myDataSet.Tables[0].Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }

                string verseid = (string)row["VerseID"];
                // The chapter is taken before the first colon, as in CopyToBucket.
                string chapterid = verseid.Substring(0, verseid.IndexOf(":"));

                DataRow found = null;
                if (rbChapter.Checked)
                {
                    found = Btable.Rows.Find(chapterid);
                }

                if (rbVerse.Checked)
                {
                    found = Btable.Rows.Find(verseid);
                }

                if (found != null)
                {
                    Btable.Rows.Remove(found);
                }
            }

            lblCount.Text = "Count = " + Convert.ToString(Btable.Rows.Count);

        }

        /// <summary>
        /// Merges a stored reference, either "C:n" or "C:a-b", with one new single verse and
        /// returns ChapterID plus the widened range; e.g. "Gen 1:3-5" and "Gen 1:9" give "Gen
        /// 1:3-9", while "Gen 1:4" leaves "Gen 1:3-5" unchanged.
        /// </summary>
        private String ExpandVerseRange(String ChapterID, String OldVerseID, String VerseID)
        {
            int First = 0; int Last = 0;
            if (OldVerseID != VerseID)
            {
                // Everything after the first colon is the verse number or range.
                string NumField = OldVerseID.Substring(OldVerseID.IndexOf(":") + 1);
                if (NumField.IndexOf("-") == -1)
                {
                    First = Convert.ToInt32(NumField);
                    Last = Convert.ToInt32(NumField);
                }
                else
                {
                    First = Convert.ToInt32(NumField.Substring(0, NumField.IndexOf("-")));
                    Last = Convert.ToInt32(NumField.Substring(NumField.IndexOf("-") + 1));
                }
                // The new verse must be a single number after its colon; its chapter is not
                // compared, since the caller passes ChapterID.
                int addition = Convert.ToInt32(VerseID.Substring(VerseID.IndexOf(":") + 1));
                if (addition < First)
                {
                    return (ChapterID + ":" + addition.ToString() + "-" + Last.ToString());
                }
                if (addition > Last)
                {
                    return (ChapterID + ":" + First.ToString() + "-" + addition.ToString());
                }
            }
            return (OldVerseID);
        }

        private String BuildHTMLfromVerselist(DataSet myDataSet, String Layout)
        {
            // The layout row supplies header, per-verse row template and footer HTML.
            DataRow lrow = DbLayout.Rows.Find(Layout);
            String hhead = lrow["HTMLHeader"].ToString();
            StringBuilder hrow = new StringBuilder(lrow["HTMLRow"].ToString());
            String hfoot = lrow["HTMLFooter"].ToString();

            StringBuilder HTMLOutput = new StringBuilder(HTMLHead + hhead);       //Create HTML Output
            // BIBLE2 and BIBLE3 are replaced before BIBLE because BIBLE is a prefix of both; the
            // other order would leave the default Bible name followed by a stray digit.
            HTMLOutput.Replace("BIBLE2", DefaultBible2);
            hrow.Replace("BIBLE2", DefaultBible2);
            HTMLOutput.Replace("BIBLE3", DefaultBible3);
            hrow.Replace("BIBLE3", DefaultBible3);
            HTMLOutput.Replace("BIBLE", DefaultBible);
            hrow.Replace("BIBLE", DefaultBible);
            HTMLOutput.Replace("[MT]", DefaultMT);
            hrow.Replace("[MT]", DefaultMT);
            HTMLOutput.Replace("[GNT]", DefaultGNT);
            hrow.Replace("[GNT]", DefaultGNT);


            HTMLOutput.Replace("---", "");
            // Dropping the @@---## marker keeps it out of the code loop below.
            hrow.Replace("@@---##", "");

            foreach (DataRow mrow in myDataSet.Tables[0].Rows)
            {
                string VerseID = mrow["VerseID"].ToString();

                //As of 1.40 we need to choose the right version based on the versification
                string VerseIDORG = mrow["VerseIDORG"].ToString();
                string VerseIDLXX = mrow["VerseIDLXX"].ToString();
                string VerseIDVul = mrow["VerseIDVul"].ToString();

                StringBuilder Newrow = new StringBuilder(hrow.ToString());
                // Non-breaking spaces keep the reference text on one line in the link.
                String linkText = VerseID.Replace(" ", "&nbsp;");
                String ChapterID = VerseID.Substring(0, VerseID.IndexOf(":"));
                // The link points to the whole chapter, while the visible text keeps the full
                // verse reference.
                string linkTag = "<a href=\"https://passages.example/passage.aspx?passage=" + ChapterID + "\">" + linkText + "</a>";
                Newrow.Replace("@@VerseRef##", linkTag);

                //Now replace @@ codes with their content
                int o = Newrow.ToString().IndexOf("@@");

                // Each pass resolves the first @@code## marker, replaces every occurrence of that
                // code, then searches again until no marker is found.
                while (o > 0)
                {
                    int p = Newrow.ToString().IndexOf("##", o);
                    // A marker with no closing ## ends the loop for this row.
                    if (p == -1) { break; }                     //Technically an error, but let's try and continue. 
                    string TheCode = Newrow.ToString().Substring(o + 2, p - o - 2);
                    DataRow mcrow = DbCodes.Rows.Find(TheCode);
                    if (mcrow != null)
                    {
                        string TheID = VerseID;
                        // The code's versification picks which verse id to fetch; a code marked
                        // Bible.LXX gets VerseIDLXX, and any other value keeps VerseID.
                        string versification = (string)mcrow["versification"];
                        if (versification == "Bible.ORG") { TheID = VerseIDORG; }
                        if (versification == "Bible.LXX") { TheID = VerseIDLXX; }
                        if (versification == "Bible.VUL") { TheID = VerseIDVul; }

                        Newrow.Replace("@@" + TheCode + "##", GetVerse(TheID, TheCode, VerseID, "", ""));
                    }
                    else
                    {
                        // Unknown codes are replaced with visible text, which also removes the
                        // marker so the loop can go on.
                        Newrow.Replace("@@" + TheCode + "##", "Invalid code " + TheCode);
                    }
                    o = Newrow.ToString().IndexOf("@@");

                }
                HTMLOutput.Append(Newrow);
            }//End of Dataset loop

            //Append the foot
            HTMLOutput.Append(hfoot);

            //Must clear out pre-fetch AFTER we have created the table.
            while (PreFetch.Tables.Count > 0)
            {
                DataTable PreFetchtable = PreFetch.Tables[0];
                if (PreFetch.Tables.CanRemove(PreFetchtable))
                {
                    // Each PreFetch table is named after a code, and that code's PreFetch column
                    // in DbCodes is reset as the table is dropped.
                    DbCodes.Rows.Find(PreFetchtable.TableName)["PreFetch"] = "";
                    PreFetch.Tables.Remove(PreFetchtable);
                }
            }

            return (HTMLOutput.ToString());
        }
        /// <summary>
        /// Turns each range entry into its single verses, joined by "','" for use inside a quoted
        /// list; e.g. "Gen 1:3-5" becomes "Gen 1:3','Gen 1:4','Gen 1:5". Entries without a dash
        /// stay as they are, and the same array is changed in place and returned.
        /// </summary>
        private String[] ExpandResultVerseRange(String[] VerseIDSet)
        {
            int row = 0;
            foreach (String vid in VerseIDSet)
            {
                if (vid.IndexOf("-") > -1)
                {
                    string myChapter = vid.Substring(0, vid.IndexOf(":"));
                    string myLine = vid.Substring(vid.IndexOf(":") + 1);
                    int myStart = Convert.ToInt32(myLine.Substring(0, myLine.IndexOf("-")));
                    int myEnd = Convert.ToInt32(myLine.Substring(myLine.IndexOf("-") + 1));
                    string WordSet = "";
                    for (int i = myStart; i <= myEnd; i++)
                    {
                        if (WordSet == "") { WordSet = myChapter + ":" + Convert.ToString(i); continue; }
                        WordSet = WordSet + "','" + myChapter + ":" + Convert.ToString(i);
                    }
                    VerseIDSet[row] = WordSet;
                }
                row++;
            }
            return (VerseIDSet);
        }

    }
}
