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



            bool web_Navigating(string UriString, bool eCancel)
            {

                UriString = System.Text.RegularExpressions.Regex.Replace(UriString, @"^https://[^/?]*(\.example|biblecrawler\.net)/[^?]*\?", "");

                //switch to BibleORG
                if (UriString.Contains("**"))
                {
                    eCancel = true;
                    string x = UriString;

                    MessageBox.Show(UriString);

                    x = x.Replace("https://passage-viewer.example/viewer.aspx?lookup=", "");

                    x = x.Replace("about:blank", "");
                    x = x.Replace("about:", "");

                    x = x.Replace("**", "");

                    if (x.Contains("[MT]"))
                    {
                        x = x.Replace("[MT]", "");
                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleORGToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "BibleORG";
                    }

                    if (x.Contains("[LXX]"))
                    {
                        x = x.Replace("[LXX]", "");

                        VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("bibleLXXToolStripMenuItem.Image")));
                        VersificationToolStripDropdown.Tag = "BibleLXX";

                    }

                    LoadPassage(x);
                }

                if (UriString.Contains("?BROWSER"))
                {

                    eCancel = true;

                    Process.Start(UriString.Replace("?BROWSER", ""));


                }

                if (UriString.Contains("phrase="))
                {
                    eCancel = true;

                    string x = UriString;

                    x = x.Replace("https://passage-viewer.example/viewer.aspx?phrase=", "");

                    string[] LANG = x.Split(new char[] { '~' });

                    string country = "";
                    string HighLight = "";

                    foreach (string x1 in LANG)
                    {

                        if (x1.StartsWith("["))
                        {
                            country = x1;
                            country = country.Replace("[", "").Replace("]", "");
                        }
                        else
                        {
                            table.Rows.Add("[" + country + "]", x1,"red");
                            string HighLight1 = x1.Substring(x1.IndexOf("'") + 1);
                            HighLight1 = HighLight1.Substring(0, HighLight1.Length - 1);
                            HighLight = HighLight + conv.ConvertUnicodeToBetacodeAll(HighLight1) + " ";
                        }
                        
                    }

                    country += "verse";

                    string where = "Versetext LIKE '%" + HighLight.Trim() + "%'";
                    ExecuteSearch(country, where);
                    UriString = "";
                }

                if (UriString.Contains("highlight="))
                {
                    eCancel = true;

                    string x = UriString;
                    NameValueCollection qscoll = HttpUtility.ParseQueryString(x);
                    string scope = qscoll.Get("highlight");

                    string[] WordsToHighlight = scope.Split(new char[] { '~' });
                    foreach (string Word in WordsToHighlight)
                    {
                        table.Rows.Add("[]", Word,"red");
                    }
                    
                }

                if (UriString.Contains("search="))
                {
                    eCancel = true;

                    string x = UriString;
                    NameValueCollection qscoll = HttpUtility.ParseQueryString(x);
                    string scope = qscoll.Get("search");
                    
                    string country = scope.Substring(0, scope.IndexOf("~"));
                    country = country.Replace("[", "");
                    country = country.Replace("]", "");
                    
                    string searchphrase = scope.Substring(scope.IndexOf("~") + 1);
                    
                    ExecuteSearch(country, searchphrase);
                    UriString = "";
                }

                if (UriString.Contains("lexicon="))
                {
                    eCancel = true;

                    string x = UriString;
                    NameValueCollection qscoll = HttpUtility.ParseQueryString(x);

                    string scope = qscoll.Get("lexicon");
                    string country = scope.Substring(0, scope.IndexOf("~"));
                    country = country.Replace("[", "");
                    country = country.Replace("]", "");

                    string searchphrase = scope.Substring(scope.IndexOf("~") + 1);

                    ExecuteLexiconSearch(country, searchphrase);
                }

                if (UriString.Contains("LouwNidaSection="))
                {
                    eCancel = true;

                    string x = UriString;
                    NameValueCollection qscoll = HttpUtility.ParseQueryString(x);

                    string scope = qscoll.Get("LouwNidaSection");
                    
                    LouwNidaSectionSearch(scope);
                }

                if (UriString.Contains("LouwNidaChapter="))
                {
                    eCancel = true;

                    string x = UriString;
                    NameValueCollection qscoll = HttpUtility.ParseQueryString(x);

                    string scope = qscoll.Get("LouwNidaChapter");

                    LouwNidaChapterSearch(scope);
                }

                if (UriString.Contains("LouwNidaIndex="))
                {
                    eCancel = true;

                    string x = UriString;
                    NameValueCollection qscoll = HttpUtility.ParseQueryString(x);

                    string scope = qscoll.Get("LouwNidaIndex");

                    LouwNidaIndex(scope);
                }

                if (UriString.Contains("passage="))
                {

                    eCancel = true;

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
                    LoadPassage(passage);
                }

                if (UriString.Contains("lookup="))
                {
                    eCancel = true;
     

                    string x = UriString;
                    NameValueCollection qscoll = HttpUtility.ParseQueryString(x);
                    string scope = qscoll.Get("lookup");
                if (scope.Contains("###"))
                {
                    scope = scope.Substring(0, scope.IndexOf("###"));

                }

                    scope = scope.Replace("%25", "%");
                    scope = scope.Replace("NoteId=''", ""); //for some reason in ie9 NoteId comes through as a blank phrase

                    char[] Sp = { '~' };

                    string[] LANG = scope.Split(Sp);

                    string country = LANG[0];
                    country = country.Replace("[", "");
                    country = country.Replace("]", "");

                    ContextMenuStrip contextMenuStrip1 = new ContextMenuStrip();
                    contextMenuStrip1.LostFocus += new EventHandler(this.ContextMenuLostFocus);
                    contextMenuStrip1.Closed += (s, a) => BeginInvoke(new Action(contextMenuStrip1.Dispose));

                    int i = 0;
                    foreach (string x1 in LANG)
                    {

                        if (x1.StartsWith("[") == false)
                        {
                            

                            i += 1;

                            if (x1.Contains("=''") == false && x1.Contains("HebrewOrAramaic=") == false) 
                            {

                                
                                System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                searchToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                searchToolStripMenuItem.Text = "Search for " + x1;
                                searchToolStripMenuItem.Name = Convert.ToString(i);
                                searchToolStripMenuItem.Tag = scope; 
                                searchToolStripMenuItem.Click += new EventHandler(searchToolStripMenuItem_Click);

                                if (!x1.Contains("LexemeId=") & !x1.Contains("BdbID=") & !x1.Contains("BdbLemma=") & !x1.Contains("Strongs=") & !x1.Contains("BLB=") & !x1.Contains("LouwNida=") & !x1.Contains("CalLemma=") & !x1.Contains("passage-viewer.example"))
                                {
                                    contextMenuStrip1.Items.Add(searchToolStripMenuItem);
                                }

                                if (x1.StartsWith("LouwNida="))
                                {
                                    
                                    

                                    foreach (string LN in x1.Substring(x1.IndexOf("=") + 1).Replace("'", "").Split(new char[] { '|' }))
                                    {

                                        //LouwNida Domain and article main menu

                                        System.Windows.Forms.ToolStripMenuItem LouwNidaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                        LouwNidaToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                        LouwNidaToolStripMenuItem.Text = "LouwNida='" + LN + "'";
                                        LouwNidaToolStripMenuItem.Name = "LN 1" ;
                                        LouwNidaToolStripMenuItem.Tag = "LouwNida='" + LN + "'"; 

                                        searchToolStripMenuItem.Text = "LouwNida='" + LN + "'";

                                        contextMenuStrip1.Items.Add(LouwNidaToolStripMenuItem);

                                        //Lookup Logos for
                                        System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLN1Logos = new System.Windows.Forms.ToolStripMenuItem();

                                        searchToolStripMenuLN1Logos.Size = new System.Drawing.Size(181, 22);

                                        string LN1 = LN.Substring(LN.IndexOf("-") + 1);

                                        searchToolStripMenuLN1Logos.Text = "Lookup Logos for " + LN1;
                                        searchToolStripMenuLN1Logos.Tag = "logosres:louwnida;art=r" + LN1;
                                        searchToolStripMenuLN1Logos.Name = "Logos " + Convert.ToString(i);

                                        searchToolStripMenuLN1Logos.Click += new EventHandler(searchToolStripLogosSearch_Click);

                                        LouwNidaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLN1Logos);

                                        //Lookup Logos for section = the section level
                                        System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLN2Logos = new System.Windows.Forms.ToolStripMenuItem();

                                        searchToolStripMenuLN2Logos.Size = new System.Drawing.Size(181, 22);

                                        string LN2 = LN.Substring(0, LN.IndexOf("-"));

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
                                        searchToolStripMenuLN4.Tag = LANG[0] + LN2;
                                        searchToolStripMenuLN4.Click += new EventHandler(LouwNidaSectionSearch_Click);

                                        LouwNidaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLN4);

                                        //Passages containing this Article
                                        System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLN5 = new System.Windows.Forms.ToolStripMenuItem();

                                        searchToolStripMenuLN5.Size = new System.Drawing.Size(181, 22);

                                        searchToolStripMenuLN5.Text = "Words for Article: " + LN;
                                        searchToolStripMenuLN5.Tag = LANG[0] + LN;
                                        searchToolStripMenuLN5.Click += new EventHandler(LouwNidaArticle_Click);

                                        LouwNidaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLN5);

                                    }
                                }

                                if (x1.Contains("BdbID="))
                                {
                                    searchToolStripMenuItem.Text = "Show BDB Lexicon for " + x1;
                                    searchToolStripMenuItem.Name = "bdb " + Convert.ToString(i);
                                    contextMenuStrip1.Items.Add(searchToolStripMenuItem);
                                }

                                if (x1.Contains("Strongs="))
                                {
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuStrongsLookup = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuStrongsLookup.Size = new System.Drawing.Size(181, 22);

                                    string theStrongs = x1.Substring(x1.IndexOf("=") + 1);
                                    theStrongs = theStrongs.Replace("'", "");
                                    theStrongs = theStrongs.Replace("a", "");
                                    theStrongs = theStrongs.Replace("b", "");
                                    theStrongs = theStrongs.Replace("c", "");
                                    theStrongs = theStrongs.Replace("d", "");

                                    searchToolStripMenuStrongsLookup.Text = "Lookup Strongs " + theStrongs;
                                    searchToolStripMenuStrongsLookup.Name = "strongs " + Convert.ToString(i);

                                    string theBLBHebrewLookup = "https://www.blueletterbible.org/lexicon/" + theStrongs.ToLower() + "/esv/wlc/0-1/";

                                    searchToolStripMenuStrongsLookup.Tag = theBLBHebrewLookup;

                                    searchToolStripMenuStrongsLookup.Click += new EventHandler(searchToolStripWebExternal_Click);
                                    contextMenuStrip1.Items.Add(searchToolStripMenuStrongsLookup);
                                }

                                if (x1.Contains("BLB="))
                                {
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuBLB = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuBLB.Size = new System.Drawing.Size(181, 22);

                                    string theBDB = x1.Substring(x1.IndexOf("=") + 1);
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

                                if (x1.Contains("BdbLemma="))
                                {
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLogosLemmaBdB = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLogosLemmaBdB.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLogosLemmaBdB.Text = "Lookup Logos for " + x1;

                                    string theLogosLemma = x1.Substring(x1.IndexOf("=") + 1);
                                    if (theLogosLemma.Contains("_"))
                                    {
                                        theLogosLemma = theLogosLemma.Substring(0, theLogosLemma.IndexOf("_")) + "'";  //remove trailing disambiguator _1, _2, _3... if present; add a trailing ' if not the case that no _ was present
                                    } 
                                    searchToolStripMenuLogosLemmaBdB.Tag = "logosres:bdb;hw=" + theLogosLemma;

                                    searchToolStripMenuLogosLemmaBdB.Name = "Logos " + Convert.ToString(i);

                                    searchToolStripMenuLogosLemmaBdB.Click += new EventHandler(searchToolStripLogosSearch_Click);
                                    contextMenuStrip1.Items.Add(searchToolStripMenuLogosLemmaBdB);
                                }

                                if (x1.Contains("HebLemma=") & x1.Contains("Morphology") == false)
                                {
                                    if (country == "")
                                    {
                                        country = DefaultMT;
                                    }
  
                                    DataRow dr = DbCodes.Rows.Find(country);


                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                    AddItemToToolStripMenu("Search ParallelMT for " + x1, scope, "ParallelMT " + Convert.ToString(i), searchToolStripMenuItem);
                                    
                                    if (lexiconlink != "")
                                    {
                                        AddItemToToolStripMenu("Show Lexicon for " + x1, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }

                                    AddItemToToolStripMenu("Cluster Analysis for " + x1, scope, "MTCluster " + Convert.ToString(i), searchToolStripMenuItem);

                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogos = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogos.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogos.Text = "Logos Lexicon (default) for " + x1;

                                    string theLogosLemma = x1.Substring(x1.IndexOf("=") + 1);
                                    if (theLogosLemma.Contains("_"))
                                    {
                                        theLogosLemma = theLogosLemma.Substring(0, theLogosLemma.IndexOf("_")) + "'";  //remove trailing disambiguator _1, _2, _3... if present; add a trailing ' if not the case that no _ was present
                                    }
                                    searchToolStripMenuLemmaLogos.Tag = "logosref:Hebrew." + theLogosLemma;
                                    searchToolStripMenuLemmaLogos.Name = "Logos " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogos.Click += new EventHandler(searchToolStripLogosSearch_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogos);

                                }

                                if (x1.Contains("Morphology"))
                                {

                                    if (scope.Contains("HebrewOrAramaic"))
                                    {

                                        int i1 = scope.IndexOf("HebMorphology='") + 15;
                                        int iend = scope.IndexOf("'", i1 + 1);



                                        if (i1 > -1)
                                        {

                                            string substr = scope.Substring(i1, iend - i1);

                                            if (scope.Contains("HebrewOrAramaic='%'"))
                                            {
                                                substr = "%" + substr;
                                            }
                                            if (scope.Contains("HebrewOrAramaic='@'"))
                                            {
                                                substr = "@" + substr;
                                            }

                                            System.Windows.Forms.ToolStripMenuItem searchToolStripMenuMorph = new System.Windows.Forms.ToolStripMenuItem();
                                            searchToolStripMenuMorph.Text = morph.ExpandHebMorphology(substr);

                                            searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuMorph);

                                        }

                                    }
                                    else
                                    {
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


                                    AddItemToToolStripMenu("Morphology Inspector", scope, "MorphInspect " + Convert.ToString(i), searchToolStripMenuItem);
                                }

                                if (x1.Contains("SDBH="))
                                {
                                    AddItemToToolStripMenu("Show SDBH Lexicon for " + x1, scope, "SDBH " + Convert.ToString(i), searchToolStripMenuItem);

                                    string p1 = "";

                                    if (x1.IndexOf("_") > 0)
                                    {
                                        p1 = x1.Substring(0, x1.IndexOf("_"));
                                        p1 = "SDBH LIKE " + p1.Substring(p1.IndexOf("'"));

                                        AddItemToToolStripMenu("Show SDBH Lexicon for " + p1, scope.Replace(x1, p1 + "%'"), "SDBH " + Convert.ToString(i), searchToolStripMenuItem);

                                    }

                                }

                                if (x1.Contains("LexDomain="))
                                {
                                    AddItemToToolStripMenu("Show SDBH Lexicon for " + x1, scope, "SDBH " + Convert.ToString(i), searchToolStripMenuItem);
                                }

                                if (x1.Contains("HebFamily="))
                                {

                                    DataRow dr = DbCodes.Rows.Find(country);


                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                    AddItemToToolStripMenu("Search MT for " + x1, scope, country + " " + Convert.ToString(i), searchToolStripMenuItem);

                                    
                                    if (lexiconlink != "")
                                    {
                                        AddItemToToolStripMenu("Show Lexicon for " + x1, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                }

                                if (x1.Contains("GrkLemma=") & x1.Contains("Morphology") == false & x1.Contains("LOUWNIDA") == false)
                                {
                                    

                                    if (DbCodes.Rows.Find("PARS") != null)
                                    {
                                        AddItemToToolStripMenu("Search ParallelLXX for " + x1, scope, "ParallelLXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    }

                                    DataRow dr = DbCodes.Rows.Find(country);


                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                if (country == "LXX")
                                    {
                                        AddItemToToolStripMenu("Search Greek NT for " + x1, scope, DefaultGNT + " " + Convert.ToString(i), searchToolStripMenuItem);
                                        AddItemToToolStripMenu("Search LXX for " + x1, scope, "LXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                    else
                                    {
                                        AddItemToToolStripMenu("Search Greek NT for " + x1, scope, country + " " + Convert.ToString(i), searchToolStripMenuItem);
                                        AddItemToToolStripMenu("Search LXX for " + x1, scope, "LXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                    

                                if (lexiconlink != "")
                                {
                                    AddItemToToolStripMenu("Show Lexicon (" + lexiconlink + ") for " + x1, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                }
                                    AddItemToToolStripMenu("Cluster Analysis (GNT) for " + x1, scope, "GNTCluster " + Convert.ToString(i), searchToolStripMenuItem);
                                    AddItemToToolStripMenu("Cluster Analysis (LXX) for " + x1, scope, "LXXCluster " + Convert.ToString(i), searchToolStripMenuItem);

                                System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogos = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogos.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogos.Text = "Logos Lexicon (default) for " + x1;

                                    string theLogosLemma = x1.Substring(x1.IndexOf("=") + 1);
                                    searchToolStripMenuLemmaLogos.Tag = "logosref:Greek." + theLogosLemma;

                                    searchToolStripMenuLemmaLogos.Name = "Logos " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogos.Click += new EventHandler(searchToolStripLogosSearch_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogos);

                                    //Perseus
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogosPerseus = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogosPerseus.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogosPerseus.Text = "Perseus Online Lexicon for " + x1;

                                    theLogosLemma = x1.Substring(x1.IndexOf("=") + 1);
                                    string theLogosLemmaPerseus = conv.ConvertUnicodeToBetacodeGreek(theLogosLemma);

                                    theLogosLemmaPerseus = theLogosLemmaPerseus.ToLower();
                                    searchToolStripMenuLemmaLogosPerseus.Tag = "http://www.perseus.tufts.edu/hopper/morph.jsp?la=greek&l=" + theLogosLemmaPerseus;

                                    searchToolStripMenuLemmaLogosPerseus.Name = "Web " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogosPerseus.Click += new EventHandler(searchToolStripWebSearch_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogosPerseus);


                                    //Logeion
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogosLogeion = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogosLogeion.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogosLogeion.Text = "Logeion Online Lexicon for " + x1;

                                    theLogosLemma = x1.Substring(x1.IndexOf("=") + 1);
                                    string theLogosLemmaLogeion = theLogosLemma;



                                    searchToolStripMenuLemmaLogosLogeion.Tag = "https://logeion.uchicago.edu/" + theLogosLemmaLogeion;

                                    searchToolStripMenuLemmaLogosLogeion.Name = "Web2 " + Convert.ToString(i);

                                    searchToolStripMenuLemmaLogosLogeion.Click += new EventHandler(searchToolStripWeb2Search_Click);
                                    searchToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogosLogeion);


                                }

                                if (x1.Contains("GrkFamily="))
                                {
                                    

                                    DataRow dr = DbCodes.Rows.Find(country );
                                    string lexiconlink = "";

                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }


                                    AddItemToToolStripMenu("Search LXX for " + x1, scope, "LXX " + Convert.ToString(i), searchToolStripMenuItem);
                                    AddItemToToolStripMenu("Search GNT for " + x1, scope, country + " " + Convert.ToString(i), searchToolStripMenuItem);

                                    if (lexiconlink != "")
                                    {
                                        AddItemToToolStripMenu("Show Lexicon (" + lexiconlink + ") for " + x1, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                }

                                if (x1.Contains("LatinLemma="))
                                {
                                    

                                    DataRow dr = DbCodes.Rows.Find(country);

                                    string lexiconlink = "";
                                    if (dr != null && dr["lexiconlink"] != System.DBNull.Value)
                                    {
                                        lexiconlink = (String)dr["lexiconlink"];
                                    }

                                    AddItemToToolStripMenu("Search VUL for " + x1, scope, "VUL " + Convert.ToString(i), searchToolStripMenuItem);
                                if (scope.Contains("~Parsing"))
                                {
                                    AddItemToToolStripMenu("Parsing Search for " + x1, scope.Replace("~Parsing"," and Parsing"), "VUL " + Convert.ToString(i), searchToolStripMenuItem);
                                }
                                if (lexiconlink != "")
                                    {
                                        AddItemToToolStripMenu("Show Lexicon for " + x1, scope, lexiconlink + " " + Convert.ToString(i), searchToolStripMenuItem);
                                    }
                                }

                                if (x1.Contains("CalLemma="))
                                {

                                    string theCalLemma = x1.Substring(x1.IndexOf("=") + 1);


                                    theCalLemma = theCalLemma.Replace("'", "");

                                    System.Windows.Forms.ToolStripMenuItem CalLemmaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

                                    CalLemmaToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
                                    CalLemmaToolStripMenuItem.Text = "CalLemma='" + theCalLemma + "'";
                                    CalLemmaToolStripMenuItem.Tag = "CalLemma='" + theCalLemma + "'"; //contains complete tag for all CalLemma
                                    
                                    contextMenuStrip1.Items.Add(CalLemmaToolStripMenuItem);

                                    AddItemToToolStripMenu("Search Peshitta for " + x1, scope.Replace("HebrewOrAramaic='%'",""), "PESE " + Convert.ToString(i), CalLemmaToolStripMenuItem);
                                    AddItemToToolStripMenu("Search Targum for " + x1, scope.Replace("HebrewOrAramaic='%'", ""), "TARG " + Convert.ToString(i), CalLemmaToolStripMenuItem);
                                    AddItemToToolStripMenu("Search Biblical Aramaic for " + x1, scope, DefaultMT + " " + Convert.ToString(i), CalLemmaToolStripMenuItem);
                                    AddItemToToolStripMenu("Show Lexicon for " + x1, scope, "CalLex " + Convert.ToString(i), CalLemmaToolStripMenuItem);


                                    //CAL online
                                    System.Windows.Forms.ToolStripMenuItem searchToolStripMenuLemmaLogosPerseus = new System.Windows.Forms.ToolStripMenuItem();

                                    searchToolStripMenuLemmaLogosPerseus.Size = new System.Drawing.Size(181, 22);

                                    searchToolStripMenuLemmaLogosPerseus.Text = "CAL Online for " + x1;

                                    if (theCalLemma.Contains("@"))
                                    {

                                        string theCalLemmaCAL = theCalLemma.Substring(0, theCalLemma.LastIndexOf("@"));
                                        string theCalLemmaCAL2 = theCalLemma.Substring(theCalLemma.LastIndexOf("@") + 1);

                                        if (theCalLemmaCAL.Contains("_") && theCalLemmaCAL.IndexOf("_") < theCalLemmaCAL.Length - 2)
                                        {
                                            theCalLemmaCAL = theCalLemmaCAL.Replace("_", "@");   //the Logos lemma will have had @ converted to an underscore.  Here CAL will convert it back 
                                        }

                                        if (theCalLemmaCAL2.Contains("_"))
                                        {
                                            //remove any trailing bit which is not a part of the lemma, e.g. a lemma ID 1598a#1 becomes simply 1598
                                            theCalLemmaCAL2 = theCalLemmaCAL2.Substring(0, theCalLemmaCAL2.IndexOf("_"));
                                        }

                                        theCalLemmaCAL = theCalLemmaCAL.ToLower();

                                        theCalLemmaCAL = theCalLemmaCAL.Replace("+", "%2B");
                                        theCalLemmaCAL = theCalLemmaCAL.Replace("#", "%23");
                                        theCalLemmaCAL = theCalLemmaCAL.Replace("&", "%26");

                                        string theSearchLinkCAL = "http://cal.huc.edu/oneentry.php?cits=all&lemma=" + theCalLemmaCAL + " " + theCalLemmaCAL2;

                                        searchToolStripMenuLemmaLogosPerseus.Tag = theSearchLinkCAL;

                                        searchToolStripMenuLemmaLogosPerseus.Name = "Web " + Convert.ToString(i);

                                        searchToolStripMenuLemmaLogosPerseus.Click += new EventHandler(searchToolStripWebSearch_Click);
                                        CalLemmaToolStripMenuItem.DropDownItems.Add(searchToolStripMenuLemmaLogosPerseus);
                                    }

                                }   

                                if (x1.Contains("LexemeId="))
                                {
                                    string[] LexemeIds = x1.Substring(x1.IndexOf("=") + 1).Replace("'", "").Split(new char[] { '|' });
                                    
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

                                if (x1.Contains("NoteId="))
                                {

                                    string theNoteID = x1.Substring(x1.IndexOf("=") + 1);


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

 
                    contextMenuStrip1.Show(Cursor.Position);
                    contextMenuStrip1.Enabled = true;
                    contextMenuStrip1.Visible = true;

                    contextMenuStrip1.BringToFront();

                }

                return eCancel;
            }



        #endregion
        private void AddItemToToolStripMenu(string Text,  string wordfeatures, string Name, System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem)
        {
            System.Windows.Forms.ToolStripMenuItem ToolStripMenuLN4 = new System.Windows.Forms.ToolStripMenuItem();

            ToolStripMenuLN4.Size = new System.Drawing.Size(181, 22);
                                       
            ToolStripMenuLN4.Text = Text;
            ToolStripMenuLN4.Tag = wordfeatures; 
            ToolStripMenuLN4.Name = Name;
            ToolStripMenuLN4.Click += new EventHandler(searchToolStripMenuItem_Click);

            searchToolStripMenuItem.DropDownItems.Add(ToolStripMenuLN4);
        }

        private void ContextMenuLostFocus(object sender, EventArgs e)
        {
            ((ContextMenuStrip)sender).Close();
        }

        private void DoNothing(object sender, EventArgs e)
        {
        }

    }


}
