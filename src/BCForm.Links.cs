/*
 * Decides how the form reacts to a link URI. The known host and path are stripped first, then the
 * rest is checked against a series of independent markers. Each marker present triggers its own
 * action, such as loading a passage, running a text or lexicon search, adding rows to the shared
 * highlight table, or opening an external program. A lookup link instead builds a context menu on
 * the fly from its '~'-separated word features and shows it at the cursor. The method returns true
 * when any marker matched, so the caller can cancel the navigation. The phrase and search branches
 * blank the URI so that no later marker check fires on the same link.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Web;
using System.Data.SqlClient;
using System.Diagnostics;
using MySql.Data.MySqlClient;
using System.Runtime.InteropServices;

namespace BibleCrawler
{
    public partial class BCForm : Form
    {

        #region Event Handlers



            /// <summary>
            /// Checks the link against each marker in turn; the checks are plain if statements, not
            /// else-ifs, so one link can trigger several branches. eCancel is passed by value, so
            /// the caller learns the decision only through the return value, and it stays false
            /// when no marker is found.
            /// </summary>
            bool web_Navigating(string UriString, bool eCancel)
            {

                UriString = System.Text.RegularExpressions.Regex.Replace(UriString, @"^https://[^/?]*(\.example|biblecrawler\.net)/[^?]*\?", "");

                //switch to BibleORG
                if (UriString.Contains("**"))
                {
                    // Every branch that handles the link sets this, so the returned value tells
                    // the caller to stop the browser from following it.
                    eCancel = true;
                    string x = UriString;

                    MessageBox.Show(UriString);

                    // Strips the viewer prefix and any about: scheme that a link from another host
                    // may still carry.
                    x = x.Replace("https://passage-viewer.example/viewer.aspx?lookup=", "");

                    // "about:blank" must be replaced before "about:", or the word "blank" would
                    // stay in the passage reference.
                    x = x.Replace("about:blank", "");
                    x = x.Replace("about:", "");

                    // With the "**" marker removed, only the passage reference and an optional
                    // versification tag remain.
                    x = x.Replace("**", "");

                    // A "[MT]" tag switches the versification dropdown to the ORG image and Tag
                    // before the passage loads, so LoadPassage sees the new setting.
                    if (x.Contains("[MT]"))
                    {
                        x = x.Replace("[MT]", "");
                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleORGToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "BibleORG";
                    }

                    // When both tags are present this block runs second, so the LXX versification
                    // wins.
                    if (x.Contains("[LXX]"))
                    {
                        x = x.Replace("[LXX]", "");

                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleLXXToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "BibleLXX";

                    }

                    // This branch does not clear UriString, so the marker checks below still test
                    // the original link.
                    LoadPassage(x);
                }

                // The link minus its "?BROWSER" marker goes to Process.Start, which hands the URI
                // to the shell to open with its default program instead of the embedded view.
                if (UriString.Contains("?BROWSER"))
                {

                    eCancel = true;

                    Process.Start(UriString.Replace("?BROWSER", ""));


                }

                // A phrase link carries a database tag and word features separated by '~'. It both
                // adds highlight rows and runs a verse text search.
                if (UriString.Contains("phrase="))
                {
                    eCancel = true;

                    string x = UriString;

                    x = x.Replace("https://passage-viewer.example/viewer.aspx?phrase=", "");

                    // An input without '~' yields a single part, so the loop still runs once.
                    string[] parts = x.Split(new char[] { '~' });

                    string DatabaseCode = "";
                    string HighLight = "";

                    foreach (string part in parts)
                    {

                        // A bracketed part names the database, and that name applies to every part
                        // after it until another bracketed part appears. A word part that comes
                        // before any tag is stored with "[]".
                        if (part.StartsWith("["))
                        {
                            DatabaseCode = part;
                            DatabaseCode = DatabaseCode.Replace("[", "").Replace("]", "");
                        }
                        else
                        {
                            // Adds a row holding the bracketed database code, the whole feature
                            // text and the colour "red".
                            table.Rows.Add("[" + DatabaseCode + "]", part,"red");
                            // Keeps the text after the first apostrophe and drops the final
                            // character. For example, "GrkLemma='abc'" gives "abc'" and then
                            // "abc". A part with no apostrophe keeps its full text, because
                            // IndexOf returns -1 and adding 1 gives 0, and then loses its last
                            // character.
                            string HighLight1 = part.Substring(part.IndexOf("'") + 1);
                            HighLight1 = HighLight1.Substring(0, HighLight1.Length - 1);
                            // Each value is converted to beta code and joined with a trailing
                            // space, so "abc" and "def" build "abc def ".
                            HighLight = HighLight + conv.ConvertUnicodeToBetacodeAll(HighLight1) + " ";
                        }
                        
                    }

                    // The search target is the database code with "verse" appended, for example
                    // "GNT" becomes "GNTverse".
                    DatabaseCode += "verse";

                    // Trim removes the trailing space left by the loop, giving for example
                    // "Versetext LIKE '%abc def%'". The words are matched as one contiguous
                    // substring, not separately.
                    string where = "Versetext LIKE '%" + HighLight.Trim() + "%'";
                    ExecuteSearch(DatabaseCode, where);
                    // Blanking the URI makes every later Contains check false, so a link handled
                    // here cannot also fire the search, lookup or other branches.
                    UriString = "";
                }

                // A highlight link only adds rows to the table, one per '~'-separated word, each
                // with the empty database code "[]". No search runs.
                if (UriString.Contains("highlight="))
                {
                    eCancel = true;

                    NameValueCollection qscoll = HttpUtility.ParseQueryString(UriString);
                    string scope = qscoll.Get("highlight");

                    string[] WordsToHighlight = scope.Split(new char[] { '~' });
                    foreach (string Word in WordsToHighlight)
                    {
                        table.Rows.Add("[]", Word,"red");
                    }
                    
                }

                // The search value has the form "[CODE]~condition". For example,
                // "[GNT]~GrkLemma='abc'" gives the code "GNT" and the phrase "GrkLemma='abc'".
                if (UriString.Contains("search="))
                {
                    eCancel = true;

                    NameValueCollection qscoll = HttpUtility.ParseQueryString(UriString);
                    string scope = qscoll.Get("search");
                    
                    // The value must contain '~'; without one, IndexOf returns -1 and Substring(0,
                    // -1) throws.
                    string DatabaseCode = scope.Substring(0, scope.IndexOf("~"));
                    DatabaseCode = DatabaseCode.Replace("[", "");
                    DatabaseCode = DatabaseCode.Replace("]", "");
                    
                    // Everything after the first '~' is passed on as it is, including any further
                    // '~' separators.
                    string searchphrase = scope.Substring(scope.IndexOf("~") + 1);
                    
                    ExecuteSearch(DatabaseCode, searchphrase);
                    // Cleared for the same reason as in the phrase branch, so the lookup branch
                    // below does not also treat this link as a lookup.
                    UriString = "";
                }

                // Splits the value the same way as the search branch, with the same need for a
                // '~', but sends it to ExecuteLexiconSearch. UriString is left intact here.
                if (UriString.Contains("lexicon="))
                {
                    eCancel = true;

                    NameValueCollection qscoll = HttpUtility.ParseQueryString(UriString);

                    string scope = qscoll.Get("lexicon");
                    string DatabaseCode = scope.Substring(0, scope.IndexOf("~"));
                    DatabaseCode = DatabaseCode.Replace("[", "");
                    DatabaseCode = DatabaseCode.Replace("]", "");

                    string searchphrase = scope.Substring(scope.IndexOf("~") + 1);

                    ExecuteLexiconSearch(DatabaseCode, searchphrase);
                }

                // Each of the three LouwNida markers passes its decoded query value straight to
                // its own handler, with no splitting or tag removal.
                if (UriString.Contains("LouwNidaSection="))
                {
                    eCancel = true;

                    NameValueCollection qscoll = HttpUtility.ParseQueryString(UriString);

                    string scope = qscoll.Get("LouwNidaSection");
                    
                    LouwNidaSectionSearch(scope);
                }

                if (UriString.Contains("LouwNidaChapter="))
                {
                    eCancel = true;

                    NameValueCollection qscoll = HttpUtility.ParseQueryString(UriString);

                    string scope = qscoll.Get("LouwNidaChapter");

                    LouwNidaChapterSearch(scope);
                }

                if (UriString.Contains("LouwNidaIndex="))
                {
                    eCancel = true;

                    NameValueCollection qscoll = HttpUtility.ParseQueryString(UriString);

                    string scope = qscoll.Get("LouwNidaIndex");

                    LouwNidaIndex(scope);
                }

                // A passage link may name a versification. Only the four listed values change the
                // dropdown; a missing key gives null, which matches none of them, so the current
                // setting is kept.
                if (UriString.Contains("passage="))
                {

                    eCancel = true;

                    // ParseQueryString decodes percent escapes, so "passage=Gen%201%3A1" yields
                    // "Gen 1:1".
                    string passage = HttpUtility.ParseQueryString(UriString).Get("passage");

                    string versification = HttpUtility.ParseQueryString(UriString).Get("versification");

                    if (versification == "Bible")
                    {
                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "Bible";
                    }
                    if (versification == "Bible.ORG")
                    {
                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleORGToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "BibleORG";
                    }
                    if (versification == "Bible.LXX")
                    {
                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleLXXToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "BibleLXX";
                    }
                    if (versification == "Bible.Vul")
                    {
                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleVULToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "BibleVUL";
                    }
                    // The dropdown Tag is set before LoadPassage is called, so the passage loads
                    // under the chosen versification.
                    LoadPassage(passage);
                }

                // A lookup link describes one word as '~'-separated features, led by a bracketed
                // database code. It produces a context menu whose items depend on which feature
                // keys appear.
                if (UriString.Contains("lookup="))
                {
                    eCancel = true;
     

                    NameValueCollection qscoll = HttpUtility.ParseQueryString(UriString);
                    string scope = qscoll.Get("lookup");
                // Everything from the first "###" onward is discarded before the features are
                // parsed.
                if (scope.Contains("###"))
                {
                    scope = scope.Substring(0, scope.IndexOf("###"));

                }

                    // ParseQueryString has already decoded the value once, so a doubly encoded
                    // percent arrives as "%25". Turning it back into "%" lets later checks such as
                    // HebrewOrAramaic='%' match.
                    scope = scope.Replace("%25", "%");
                    scope = scope.Replace("NoteId=''", ""); //for some reason in ie9 NoteId comes through as a blank phrase

                    char[] Sp = { '~' };

                    // For example, "[MT]~HebLemma='abc'~HebMorphology='xyz'" splits into "[MT]",
                    // "HebLemma='abc'" and "HebMorphology='xyz'".
                    string[] parts = scope.Split(Sp);

                    // Split always returns at least one element, so parts[0] exists. It is taken
                    // as the database code whether or not it is bracketed, and "[]" leaves an
                    // empty code.
                    string DatabaseCode = parts[0];
                    DatabaseCode = DatabaseCode.Replace("[", "");
                    DatabaseCode = DatabaseCode.Replace("]", "");

                    // A new menu is built for each lookup. LostFocus closes it, and Closed queues
                    // Dispose through BeginInvoke, so the strip is not disposed while it is still
                    // raising its Closed event.
                    ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
                    contextMenuStrip1.LostFocus += new EventHandler(this.ContextMenuLostFocus);
                    contextMenuStrip1.Closed += (s, a) => BeginInvoke(new Action(contextMenuStrip1.Dispose));

                    // Counts feature parts from 1. The number goes into item Names, and the
                    // bracketed code part is not counted.
                    int i = 0;
                    foreach (string part in parts)
                    {

                        if (part.StartsWith("[") == false)
                        {
                            

                            // The counter advances even for parts skipped by the next check, so
                            // the numbers keep each feature's position in the list.
                            i += 1;

                            // Features with an empty value, and the HebrewOrAramaic flag part,
                            // produce no items. The flag is still read later from the full scope
                            // string.
                            if (part.Contains("=''") == false && part.Contains("HebrewOrAramaic=") == false) 
                            {

                                
                                // A generic item is built for every feature that qualifies. Its
                                // Tag holds the whole feature string and its Name holds the
                                // position number, and it also serves as the parent for the
                                // submenus added below.
                                System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                searchToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                searchToolStripMenuItem.Text = "Search for " + part;
                                searchToolStripMenuItem.Name = Convert.ToString(i);
                                searchToolStripMenuItem.Tag = scope; 
                                searchToolStripMenuItem.Click += new EventHandler(searchToolStripMenuItem_Click);

                                // Feature kinds that get their own tailored items are kept out of
                                // the top-level menu here. BdbID re-adds the generic item further
                                // down, and LouwNida or Strongs parts keep it only as an
                                // unattached object.
                                if (!part.Contains("LexemeId=") & !part.Contains("BdbID=") & !part.Contains("BdbLemma=") & !part.Contains("Strongs=") & !part.Contains("BLB=") & !part.Contains("LouwNida=") & !part.Contains("CalLemma=") & !part.Contains("passage-viewer.example"))
                                {
                                    contextMenuStrip1.Items.Add(searchToolStripMenuItem);
                                }

                                if (part.StartsWith("LouwNida="))
                                {
                                    
                                    

                                    // The value can list several codes separated by '|'. The
                                    // quotes are removed first, and each code gets its own
                                    // submenu.
                                    foreach (string LN in part.Substring(part.IndexOf("=") + 1).Replace("'", "").Split(new char[] { '|' }))
                                    {

                                        //LouwNida Domain and article main menu

                                        System.Windows.Forms.ToolStripMenuItem LouwNidaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                        LouwNidaToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                        // This top-level item has no click handler. It only groups
                                        // the four lookup items below.
                                        LouwNidaToolStripMenuItem.Text = "LouwNida='" + LN + "'";
                                        LouwNidaToolStripMenuItem.Name = "LN 1" ;
                                        LouwNidaToolStripMenuItem.Tag = "LouwNida='" + LN + "'"; 

                                        searchToolStripMenuItem.Text = "LouwNida='" + LN + "'";

                                        contextMenuStrip1.Items.Add(LouwNidaToolStripMenuItem);

                                        //Lookup Logos for
                                        System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLN1Logos = new System.Windows.Forms.ToolStripMenuItem();

                                        searchToolStripMenuLN1Logos.Size = new System.Drawing.Size(181, 22);

                                        // Takes the text after the first '-'. If there is no '-',
                                        // IndexOf gives -1 and the whole code is used.
                                        string LN1 = LN.Substring(LN.IndexOf("-") + 1);

                                        searchToolStripMenuLN1Logos.Text = "Lookup Logos for " + LN1;
                                        // Builds a resource link from the article part of the
                                        // code; the item's click handler decides how the link is
                                        // opened.
                                        searchToolStripMenuLN1Logos.Tag = "logosres:louwnida;art=r" + LN1;
                                        searchToolStripMenuLN1Logos.Name = "Logos " + Convert.ToString(i);

                                        searchToolStripMenuLN1Logos.Click += new EventHandler(searchToolStripLogosSearch_Click);

                                        LouwNidaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLN1Logos);

                                        //Lookup Logos for section = the section level
                                        System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLN2Logos = new System.Windows.Forms.ToolStripMenuItem();

                                        searchToolStripMenuLN2Logos.Size = new System.Drawing.Size(181, 22);

                                        // The part before the first '-' is the section. This
                                        // Substring throws if the code has no '-'.
                                        string LN2 = LN.Substring(0, LN.IndexOf("-"));

                                        // Removes the modifier apostrophe. If any capital letter
                                        // remains, the last character is dropped, wherever the
                                        // capital is. For example, "10B" becomes "10", while "10"
                                        // stays as it is.
                                        string LN3 = LN2.Replace("ʼ", "");
                                        if (LN3.IndexOfAny( "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray()) != -1)
                                        {
                                            LN3 = LN3.Substring(0, LN3.Length - 1);
                                        }
                                        searchToolStripMenuLN2Logos.Text = "Lookup Logos: Section " + LN3;
                                        searchToolStripMenuLN2Logos.Tag = "logosres:louwnida;ref=LouwNida." + LN3;
                                        searchToolStripMenuLN2Logos.Name = "Logos " + Convert.ToString(i);

                                        searchToolStripMenuLN2Logos.Click += new EventHandler(searchToolStripLogosSearch_Click);

                                        LouwNidaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLN2Logos);


                                        //Passages containing this Section
                                        System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLN4 = new System.Windows.Forms.ToolStripMenuItem();

                                        searchToolStripMenuLN4.Size = new System.Drawing.Size(181, 22);
                                        
                                        searchToolStripMenuLN4.Text = "Words for Section: " + LN2;
                                        // The Tag keeps the original bracketed database code in
                                        // front, for example "[GNT]" + "10B" gives "[GNT]10B".
                                        // LouwNidaSectionSearch_Click receives that combined
                                        // string.
                                        searchToolStripMenuLN4.Tag = parts[0] + LN2;
                                        searchToolStripMenuLN4.Click += new EventHandler(LouwNidaSectionSearch_Click);

                                        LouwNidaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLN4);

                                        //Passages containing this Article
                                        System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLN5 = new System.Windows.Forms.ToolStripMenuItem();

                                        searchToolStripMenuLN5.Size = new System.Drawing.Size(181, 22);

                                        searchToolStripMenuLN5.Text = "Words for Article: " + LN;
                                        // Same layout as the section item but with the full code,
                                        // and it uses the article handler.
                                        searchToolStripMenuLN5.Tag = parts[0] + LN;
                                        searchToolStripMenuLN5.Click += new EventHandler(LouwNidaArticle_Click);

                                        LouwNidaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLN5);

                                    }
                                }

                                // BdbID parts were kept out of the top level above. The generic
                                // item is relabelled and added here, with a "bdb" Name prefix and
                                // the generic click handler still attached.
                                if (part.Contains("BdbID="))
                                {
                                    searchToolStripMenuItem.Text = "Show BDB Lexicon for " + part;
                                    searchToolStripMenuItem.Name = "bdb " + Convert.ToString(i);
                                    contextMenuStrip1.Items.Add(searchToolStripMenuItem);
                                }

                                if (part.Contains("Strongs="))
                                {
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuStrongsLookup = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuStrongsLookup.Size = new System.Drawing.Size(181, 22);

                                    // Takes the value after '=' and removes the quotes and every
                                    // lowercase a, b, c and d. Replace is case-sensitive, so
                                    // capitals stay. For example, "Strongs='H1234a'" gives
                                    // "H1234", which becomes "h1234" in the link.
                                    string theStrongs = part.Substring(part.IndexOf("=") + 1);
                                    theStrongs = theStrongs.Replace("'", "");
                                    theStrongs = theStrongs.Replace("a", "");
                                    theStrongs = theStrongs.Replace("b", "");
                                    theStrongs = theStrongs.Replace("c", "");
                                    theStrongs = theStrongs.Replace("d", "");

                                    searchToolStripMenuStrongsLookup.Text = "Lookup Strongs " + theStrongs;
                                    searchToolStripMenuStrongsLookup.Name = "strongs " + Convert.ToString(i);

                                    // The Tag is a full external lexicon URL, opened by the
                                    // external-web click handler.
                                    string theBLBHebrewLookup = "https://www.blueletterbible.org/lexicon/" + theStrongs.ToLower() + "/esv/wlc/0-1/";

                                    searchToolStripMenuStrongsLookup.Tag = theBLBHebrewLookup;

                                    searchToolStripMenuStrongsLookup.Click += new EventHandler(searchToolStripWebExternal_Click);
                                    contextMenuStrip1.Items.Add(searchToolStripMenuStrongsLookup);
                                }

                                if (part.Contains("BLB="))
                                {
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuBLB = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuBLB.Size = new System.Drawing.Size(181, 22);

                                    // Cleaned exactly like the Strongs value, but the item uses a
                                    // different click handler.
                                    string theBDB = part.Substring(part.IndexOf("=") + 1);
                                    theBDB = theBDB.Replace("'", "");
                                    theBDB = theBDB.Replace("a", "");
                                    theBDB = theBDB.Replace("b", "");
                                    theBDB = theBDB.Replace("c", "");
                                    theBDB = theBDB.Replace("d", "");

                                    searchToolStripMenuBLB.Text = "Lookup BDB in Blue Letter Bible";
                                    searchToolStripMenuBLB.Name = "strongs " + Convert.ToString(i);

                                    string theBLBHebrewLookupBDB = "https://www.blueletterbible.org/lexicon/" + theBDB.ToLower() + "/esv/wlc/0-1/";

                                    searchToolStripMenuBLB.Tag = theBLBHebrewLookupBDB;

                                    searchToolStripMenuBLB.Click += new EventHandler(searchToolStripStrongsBLB_Click);
                                    contextMenuStrip1.Items.Add(searchToolStripMenuBLB);
                                }

                                if (part.Contains("BdbLemma="))
                                {
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLogosLemmaBdB = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLogosLemmaBdB.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLogosLemmaBdB.Text = "Lookup Logos for " + part;

                                    // The value after '=' still carries its quotes. With an
                                    // underscore, for example "'abc_2'", the text is cut to "'abc"
                                    // and a closing quote is added to give "'abc'". Without one,
                                    // the value is used unchanged.
                                    string theLogosLemma = part.Substring(part.IndexOf("=") + 1);
                                    if (theLogosLemma.Contains("_"))
                                    {
                                        theLogosLemma = theLogosLemma.Substring(0, theLogosLemma.IndexOf("_")) + "'";  //remove trailing disambiguator _1, _2, _3... if present; add a trailing ' if not the case that no _ was present
                                    } 
                                    searchToolStripMenuLogosLemmaBdB.Tag = "logosres:bdb;hw=" + theLogosLemma;

                                    searchToolStripMenuLogosLemmaBdB.Name = "Logos " + Convert.ToString(i);

                                    searchToolStripMenuLogosLemmaBdB.Click += new EventHandler(searchToolStripLogosSearch_Click);
                                    contextMenuStrip1.Items.Add(searchToolStripMenuLogosLemmaBdB);
                                }

                                // Hebrew lemma items are skipped for parts that also mention
                                // Morphology; those are handled by the Morphology block below.
                                if (part.Contains("HebLemma=") & part.Contains("Morphology") == false)
                                {
                                    // An empty code from "[]" falls back to DefaultMT. The
                                    // assignment changes DatabaseCode for every later part in this
                                    // lookup, including the HebFamily lookup below.
                                    if (DatabaseCode == "")
                                    {
                                        DatabaseCode = DefaultMT;
                                    }
  
                                    // Rows.Find needs DbCodes to have a primary key. A missing
                                    // code returns null, which leaves lexiconlink empty.
                                    DataRow dr = DbCodes.Rows.Find(DatabaseCode);


                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                    // These child items go under the generic item. Their Name is a
                                    // target code plus the part number, and their Tag is the full
                                    // scope.
                                    AddItemToToolStripMenu("Search ParallelMT for " + part, scope, "ParallelMT " + Convert.ToString(i), searchToolStripMenuItem);
                                    
                                    if (lexiconlink != "")
                                    {
                                        // The lexicon item is offered only when the database row
                                        // has a non-null lexiconlink, and that value becomes the
                                        // Name prefix.
                                        AddItemToToolStripMenu("Show Lexicon for " + part, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }

                                    AddItemToToolStripMenu("Cluster Analysis for " + part, scope, "MTCluster " + Convert.ToString(i), searchToolStripMenuItem);

                                    // A resource-link item for the Hebrew lemma, using the same
                                    // underscore trimming as the BdbLemma case.
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogos = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogos.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogos.Text = "Logos Lexicon (default) for " + part;

                                    string theLogosLemma = part.Substring(part.IndexOf("=") + 1);
                                    if (theLogosLemma.Contains("_"))
                                    {
                                        theLogosLemma = theLogosLemma.Substring(0, theLogosLemma.IndexOf("_")) + "'";  //remove trailing disambiguator _1, _2, _3... if present; add a trailing ' if not the case that no _ was present
                                    }
                                    searchToolStripMenuLemmaLogos.Tag = "logosref:Hebrew." + theLogosLemma;
                                    searchToolStripMenuLemmaLogos.Name = "Logos " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogos.Click += new EventHandler(searchToolStripLogosSearch_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogos);

                                }

                                // The morphology expansion is read from the full scope, not from
                                // this part. So the HebrewOrAramaic flag, which is its own part,
                                // can decide between Hebrew and Greek.
                                if (part.Contains("Morphology"))
                                {

                                    if (scope.Contains("HebrewOrAramaic"))
                                    {

                                        // 15 is the length of "HebMorphology='", so i1 points at
                                        // the first character of the value. The closing quote is
                                        // then searched for from the next character onward.
                                        int i1 = scope.IndexOf("HebMorphology='") + 15;
                                        int iend = scope.IndexOf("'", i1 + 1);



                                        if (i1 > -1)
                                        {

                                            // For example, with "HebMorphology='xyz'" in the
                                            // scope, substr is "xyz".
                                            string substr = scope.Substring(i1, iend - i1);

                                            // The flag's value becomes a one-character prefix on
                                            // the code, so ExpandHebMorphology can tell which of
                                            // the two it is dealing with.
                                            if (scope.Contains("HebrewOrAramaic='%'"))
                                            {
                                                substr = "%" + substr;
                                            }
                                            if (scope.Contains("HebrewOrAramaic='@'"))
                                            {
                                                substr = "@" + substr;
                                            }

                                            System.Windows.Forms.ToolStripMenuItem searchToolStripMenuMorph = new System.Windows.Forms.ToolStripMenuItem();
                                            // This item has no click handler. It only shows the
                                            // expanded description as menu text.
                                            searchToolStripMenuMorph.Text = morph.ExpandHebMorphology(substr);

                                            searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuMorph);

                                        }

                                    }
                                    else
                                    {
                                        // Same extraction as the Hebrew case, using the
                                        // 15-character "GrkMorphology='" prefix, with no prefix
                                        // character added.
                                        int i1 = scope.IndexOf("GrkMorphology='") + 15;
                                        int iend = scope.IndexOf("'", i1 + 1);

                                        if (i1 > -1)
                                        {
                                            string substr = scope.Substring(i1, iend - i1);

                                            System.Windows.Forms.ToolStripMenuItem searchToolStripMenuMorph = new System.Windows.Forms.ToolStripMenuItem();
                                            searchToolStripMenuMorph.Text = morph.ExpandGrkMorphology(substr);

                                            searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuMorph);

                                        }

                                    }


                                    // Every morphology part also gets the inspector item, whether
                                    // or not an expansion was added.
                                    AddItemToToolStripMenu("Morphology Inspector", scope, "MorphInspect " + Convert.ToString(i), searchToolStripMenuItem);
                                }

                                if (part.Contains("SDBH="))
                                {
                                    // The first item searches for the exact SDBH value. When the
                                    // value has an underscore, a second item is added for a prefix
                                    // match.
                                    AddItemToToolStripMenu("Show SDBH Lexicon for " + part, scope, "SDBH " + Convert.ToString(i), searchToolStripMenuItem);

                                    string p1 = "";

                                    if (part.IndexOf("_") > 0)
                                    {
                                        // For example, "SDBH='abc_001'" is cut to "SDBH='abc" and
                                        // rebuilt as "SDBH LIKE 'abc". In the scope, the part is
                                        // replaced by "SDBH LIKE 'abc%'", which matches every code
                                        // that starts with that stem.
                                        p1 = part.Substring(0, part.IndexOf("_"));
                                        p1 = "SDBH LIKE " + p1.Substring(p1.IndexOf("'"));

                                        AddItemToToolStripMenu("Show SDBH Lexicon for " + p1, scope.Replace(part, p1 + "%'"), "SDBH " + Convert.ToString(i), searchToolStripMenuItem);

                                    }

                                }

                                if (part.Contains("LexDomain="))
                                {
                                    // LexDomain parts reuse the SDBH target Name, so they reach
                                    // the same lexicon view.
                                    AddItemToToolStripMenu("Show SDBH Lexicon for " + part, scope, "SDBH " + Convert.ToString(i), searchToolStripMenuItem);
                                }

                                if (part.Contains("HebFamily="))
                                {

                                    // DatabaseCode may still be empty here, or DefaultMT if a
                                    // HebLemma part earlier in the list replaced it.
                                    DataRow dr = DbCodes.Rows.Find(DatabaseCode);


                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                    // The Name starts with the current database code, so the
                                    // search runs against whatever database this lookup came from.
                                    AddItemToToolStripMenu("Search MT for " + part, scope, DatabaseCode + " " + Convert.ToString(i), searchToolStripMenuItem);

                                    
                                    if (lexiconlink != "")
                                    {
                                        AddItemToToolStripMenu("Show Lexicon for " + part, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                }

                                // Parts that also mention Morphology, or that contain "LOUWNIDA"
                                // in capitals, are left out. The check is case-sensitive, so
                                // "LouwNida" does not exclude a part.
                                if (part.Contains("GrkLemma=") & part.Contains("Morphology") == false & part.Contains("LOUWNIDA") == false)
                                {
                                    

                                    // The parallel item is offered only when DbCodes holds a row
                                    // keyed "PARS".
                                    if (DbCodes.Rows.Find("PARS") != null)
                                    {
                                        AddItemToToolStripMenu("Search ParallelLXX for " + part, scope, "ParallelLXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    }

                                    DataRow dr = DbCodes.Rows.Find(DatabaseCode);


                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                // For a lookup that came from the LXX, the NT search is sent to
                                // DefaultGNT. Otherwise it goes to the current database, and the
                                // LXX search always targets "LXX".
                                if (DatabaseCode == "LXX")
                                    {
                                        AddItemToToolStripMenu("Search Greek NT for " + part, scope, DefaultGNT + " " + Convert.ToString(i), searchToolStripMenuItem);
                                        AddItemToToolStripMenu("Search LXX for " + part, scope, "LXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                    else
                                    {
                                        AddItemToToolStripMenu("Search Greek NT for " + part, scope, DatabaseCode + " " + Convert.ToString(i), searchToolStripMenuItem);
                                        AddItemToToolStripMenu("Search LXX for " + part, scope, "LXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                    

                                if (lexiconlink != "")
                                {
                                    AddItemToToolStripMenu("Show Lexicon (" + lexiconlink + ") for " + part, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                }
                                    AddItemToToolStripMenu("Cluster Analysis (GNT) for " + part, scope, "GNTCluster " + Convert.ToString(i), searchToolStripMenuItem);
                                    AddItemToToolStripMenu("Cluster Analysis (LXX) for " + part, scope, "LXXCluster " + Convert.ToString(i), searchToolStripMenuItem);

                                // The Greek resource link uses the value after '=' as it is,
                                // without the underscore trimming applied to Hebrew lemmas.
                                System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogos = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogos.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogos.Text = "Logos Lexicon (default) for " + part;

                                    string theLogosLemma = part.Substring(part.IndexOf("=") + 1);
                                    searchToolStripMenuLemmaLogos.Tag = "logosref:Greek." + theLogosLemma;

                                    searchToolStripMenuLemmaLogos.Name = "Logos " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogos.Click += new EventHandler(searchToolStripLogosSearch_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogos);

                                    //Perseus
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogosPerseus = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogosPerseus.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogosPerseus.Text = "Perseus Online Lexicon for " + part;

                                    theLogosLemma = part.Substring(part.IndexOf("=") + 1);
                                    // The first web lexicon gets the lemma as lowercase beta code.
                                    // The second, below, gets the raw value after '='.
                                    string theLogosLemmaPerseus = conv.ConvertUnicodeToBetacodeGreek(theLogosLemma);

                                    theLogosLemmaPerseus = theLogosLemmaPerseus.ToLower();
                                    searchToolStripMenuLemmaLogosPerseus.Tag = "http://www.perseus.tufts.edu/hopper/morph.jsp?la=greek&l=" + theLogosLemmaPerseus;

                                    searchToolStripMenuLemmaLogosPerseus.Name = "Web " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogosPerseus.Click += new EventHandler(searchToolStripWebSearch_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogosPerseus);


                                    //Logeion
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogosLogeion = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogosLogeion.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogosLogeion.Text = "Logeion Online Lexicon for " + part;

                                    theLogosLemma = part.Substring(part.IndexOf("=") + 1);
                                    string theLogosLemmaLogeion = theLogosLemma;



                                    searchToolStripMenuLemmaLogosLogeion.Tag = "https://logeion.uchicago.edu/" + theLogosLemmaLogeion;

                                    searchToolStripMenuLemmaLogosLogeion.Name = "Web2 " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogosLogeion.Click += new EventHandler(searchToolStripWeb2Search_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogosLogeion);


                                }

                                // Greek family searches run over LXX and the current database,
                                // plus a lexicon item when the row has a lexiconlink.
                                if (part.Contains("GrkFamily="))
                                {
                                    

                                    DataRow dr = DbCodes.Rows.Find(DatabaseCode );
                                    string lexiconlink = "";

                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }


                                    AddItemToToolStripMenu("Search LXX for " + part, scope, "LXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    AddItemToToolStripMenu("Search GNT for " + part, scope, DatabaseCode + " " + Convert.ToString(i), searchToolStripMenuItem);

                                    if (lexiconlink != "")
                                    {
                                        AddItemToToolStripMenu("Show Lexicon (" + lexiconlink + ") for " + part, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                }

                                if (part.Contains("LatinLemma="))
                                {
                                    

                                    DataRow dr = DbCodes.Rows.Find(DatabaseCode);

                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                    // Latin lemma searches always target "VUL", whatever the
                                    // current database is.
                                    AddItemToToolStripMenu("Search VUL for " + part, scope, "VUL " + Convert.ToString(i), searchToolStripMenuItem);
                                // When a Parsing feature follows, a second item merges it into the
                                // preceding piece. For example, "[VUL]~LatinLemma='x'~Parsing='y'"
                                // becomes "[VUL]~LatinLemma='x' and Parsing='y'", so both
                                // conditions apply to one search.
                                if (scope.Contains("~Parsing"))
                                {
                                    AddItemToToolStripMenu("Parsing Search for " + part, scope.Replace("~Parsing"," and Parsing"), "VUL " + Convert.ToString(i), searchToolStripMenuItem);
                                }
                                if (lexiconlink != "")
                                    {
                                        AddItemToToolStripMenu("Show Lexicon for " + part, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                }

                                if (part.Contains("CalLemma="))
                                {

                                    string theCalLemma = part.Substring(part.IndexOf("=") + 1);


                                    // All quotes are removed, so the rebuilt text and Tag below
                                    // always put the value in one pair of quotes.
                                    theCalLemma = theCalLemma.Replace("'", "");

                                    System.Windows.Forms.ToolStripMenuItem CalLemmaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                    CalLemmaToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                    // This top-level item has no click handler. It only groups the
                                    // searches and lookups for the lemma.
                                    CalLemmaToolStripMenuItem.Text = "CalLemma='" + theCalLemma + "'";
                                    CalLemmaToolStripMenuItem.Tag = "CalLemma='" + theCalLemma + "'"; //contains complete tag for all CalLemma
                                    
                                    contextMenuStrip1.Items.Add(CalLemmaToolStripMenuItem);

                                    // The HebrewOrAramaic='%' flag is removed from the scope for
                                    // the two searches whose targets are "PESE" and "TARG", but it
                                    // is kept for the DefaultMT search.
                                    AddItemToToolStripMenu("Search Peshitta for " + part, scope.Replace("HebrewOrAramaic='%'",""), "PESE " + Convert.ToString(i), CalLemmaToolStripMenuItem);
                                    AddItemToToolStripMenu("Search Targum for " + part, scope.Replace("HebrewOrAramaic='%'", ""), "TARG " + Convert.ToString(i), CalLemmaToolStripMenuItem);
                                    AddItemToToolStripMenu("Search Biblical Aramaic for " + part, scope, DefaultMT + " " + Convert.ToString(i), CalLemmaToolStripMenuItem);
                                    AddItemToToolStripMenu("Show Lexicon for " + part, scope, "CalLex " + Convert.ToString(i), CalLemmaToolStripMenuItem);


                                    //CAL online
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuCAL = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuCAL.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuCAL.Text = "CAL Online for " + part;

                                    // The online item is added only when the lemma has an '@'. The
                                    // text before the last '@' is the lemma, and the text after it
                                    // is the second field.
                                    if (theCalLemma.Contains("@"))
                                    {

                                        string theCalLemmaCAL = theCalLemma.Substring(0, theCalLemma.LastIndexOf("@"));
                                        string theCalLemmaCAL2 = theCalLemma.Substring(theCalLemma.LastIndexOf("@") + 1);

                                        // Underscores become '@' only when the first one sits
                                        // before the last two characters. So "xy_zw" becomes
                                        // "xy@zw", while "abc_1" stays as it is.
                                        if (theCalLemmaCAL.Contains("_") && theCalLemmaCAL.IndexOf("_") < theCalLemmaCAL.Length - 2)
                                        {
                                            theCalLemmaCAL = theCalLemmaCAL.Replace("_", "@");   //the Logos lemma will have had @ converted to an underscore.  Here CAL will convert it back 
                                        }

                                        // The second field is cut at its first underscore; for
                                        // example, "12_1" becomes "12".
                                        if (theCalLemmaCAL2.Contains("_"))
                                        {
                                            //remove any trailing bit which is not a part of the lemma, e.g. a lemma ID 1598a#1 becomes simply 1598
                                            theCalLemmaCAL2 = theCalLemmaCAL2.Substring(0, theCalLemmaCAL2.IndexOf("_"));
                                        }

                                        theCalLemmaCAL = theCalLemmaCAL.ToLower();

                                        // These characters would otherwise be read as URL syntax,
                                        // so they are percent-encoded by hand. The space that
                                        // joins the two fields is left unencoded.
                                        theCalLemmaCAL = theCalLemmaCAL.Replace("+", "%2B");
                                        theCalLemmaCAL = theCalLemmaCAL.Replace("#", "%23");
                                        theCalLemmaCAL = theCalLemmaCAL.Replace("&", "%26");

                                        // For example, the lemma "xy_zw@12_1" produces
                                        // "...lemma=xy@zw 12".
                                        string theSearchLinkCAL = "http://cal.huc.edu/oneentry.php?cits=all&lemma=" + theCalLemmaCAL + " " + theCalLemmaCAL2;

                                        searchToolStripMenuCAL.Tag = theSearchLinkCAL;

                                        searchToolStripMenuCAL.Name = "Web " + Convert.ToString(i);

                                        searchToolStripMenuCAL.Click += new EventHandler(searchToolStripWebSearch_Click);
                                        CalLemmaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuCAL);
                                    }

                                }   

                                if (part.Contains("LexemeId="))
                                {
                                    // The value may hold several ids separated by '|'. Each id
                                    // gets its own top-level item that opens an external lexeme
                                    // page.
                                    string[] LexemeIds = part.Substring(part.IndexOf("=") + 1).Replace("'", "").Split(new char[] { '|' });
                                    
                                    foreach (string Lex in LexemeIds)
                                    {

                                        System.Windows.Forms.ToolStripMenuItem DukhranaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                        DukhranaToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                        DukhranaToolStripMenuItem.Text = "Dukhrana LexemeId " + Lex;
                                        DukhranaToolStripMenuItem.Tag = "https://dukhrana.com/lexicon/lexeme.php?adr=1:" + Lex;
                                        DukhranaToolStripMenuItem.Name = "Web " + Convert.ToString(i);

                                        DukhranaToolStripMenuItem.Click += new EventHandler(searchToolStripWebSearch_Click);
                                        contextMenuStrip1.Items.Add(DukhranaToolStripMenuItem);

                                    }
                                    
                                }

                                if (part.Contains("NoteId="))
                                {

                                    // With the quotes removed, the bare id becomes the Tag that
                                    // searchToolStripPBNote_Click receives.
                                    string theNoteID = part.Substring(part.IndexOf("=") + 1);


                                    theNoteID = theNoteID.Replace("'", "");

                                    System.Windows.Forms.ToolStripMenuItem NoteIdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                    NoteIdToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                    NoteIdToolStripMenuItem.Text = "Text Note";
                                    NoteIdToolStripMenuItem.Tag = theNoteID;
                                    NoteIdToolStripMenuItem.Name = "Web " + Convert.ToString(i);

                                    NoteIdToolStripMenuItem.Click += new EventHandler(searchToolStripPBNote_Click);
                                    contextMenuStrip1.Items.Add(NoteIdToolStripMenuItem);
                                }

                            }
                        }

                    }

 
                    // The menu is shown at the pointer even if no item was added, in which case it
                    // opens empty.
                    contextMenuStrip1.Show(Cursor.Position);
                    contextMenuStrip1.Enabled = true;
                    contextMenuStrip1.Visible = true;

                    contextMenuStrip1.BringToFront();

                }

                return eCancel;
            }



        #endregion
        /// <summary>
        /// Adds a child item under the given parent, wired to searchToolStripMenuItem_Click. Items
        /// built here differ only in Text, in Tag, which holds the feature string, and in Name,
        /// which holds a target code followed by the part number, so those are all the shared
        /// handler has to tell them apart.
        /// </summary>
        private void AddItemToToolStripMenu(string Text,  string wordfeatures, string Name, System.Windows.Forms.ToolStripMenuItem parentMenuItem)
        {
            System.Windows.Forms.ToolStripMenuItem menuItem = new System.Windows.Forms.ToolStripMenuItem();

            menuItem.Size = new System.Drawing.Size(181, 22);
                                       
            menuItem.Text = Text;
            menuItem.Tag = wordfeatures; 
            menuItem.Name = Name;
            menuItem.Click += new EventHandler(searchToolStripMenuItem_Click);

            parentMenuItem.DropDownItems.Add(menuItem);
        }

        /// <summary>
        /// Closing on lost focus raises the strip's Closed event, which then disposes it through
        /// the handler set up in the lookup branch.
        /// </summary>
        private void ContextMenuLostFocus(object sender, EventArgs e)
        {
            ((ContextMenuStrip)sender).Close();
        }

        private void DoNothing(object sender, EventArgs e)
        {
        }

    }


}
