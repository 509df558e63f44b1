/*
 * Runs a lexicon query chosen by a database code and a where clause, renders the result rows as an
 * HTML table, and shows it in a new tab page. ExecuteLexiconSearch first normalizes the clause,
 * then reads the connection and query pieces from the DbCodes row and builds and runs the SQL. It
 * renders each column according to the transform name held at the same index in a parallel array.
 * The HTML goes to either a WebBrowser or a WebView2 control, chosen by UseWebview. CreateTabPage
 * builds the hosting tab and its buttons.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Web;
using System.Data;
using System.Drawing;

using HtmlAgilityPack;
using MySql.Data.MySqlClient;
using System.Data.SQLite;

using BibleCrawler.Properties;
using Microsoft.Web.WebView2.Core;

namespace BibleCrawler
{
    public partial class BCForm
    {
        /// <summary>
        /// Because this is async void, callers cannot await it. Control returns to the caller at
        /// the first await, which happens only on the WebView2 path, and the tab is added to
        /// tabControl1 only after that await finishes.
        /// </summary>
        private async void ExecuteLexiconSearch(string DatabaseCode, string WhereClause)
        {
            // Built from the clause before any of the rewriting below and stored in newtab.Tag at
            // the end. For example, code "BDB" with clause "BdbID='x'" gives "[BDB]BdbID='x'".
            string TabPageTag = "[" + DatabaseCode + "]" + WhereClause;

            // The tab title is a copy with line breaks and surrounding spaces removed and the
            // HebrewOrAramaic prefix dropped. Only the exact forms "HebrewOrAramaic='%' and " and
            // "HebrewOrAramaic='@' and " match, with a lowercase "and" and single spaces.
            string WhereClauseDisplay = WhereClause;
            WhereClauseDisplay = WhereClauseDisplay.Replace("\r\n", "");
            WhereClauseDisplay = WhereClauseDisplay.Trim();
            WhereClauseDisplay = WhereClauseDisplay.Replace("HebrewOrAramaic='%' and ", "");
            WhereClauseDisplay = WhereClauseDisplay.Replace("HebrewOrAramaic='@' and ", "");
            // A BdbID clause also loses the HebrewOrAramaic filter in the real query. For any
            // other clause the filter stays in the SQL and is only hidden from the title.
            if (WhereClause.Contains("BdbID="))
            {
                WhereClause = WhereClause.Replace("HebrewOrAramaic='%' and ", "");
                WhereClause = WhereClause.Replace("HebrewOrAramaic='@' and ", "");
            }
            // A pipe marks a list of alternatives, which becomes an instr test on pipe-delimited
            // text. Only one leading condition, up to and including the first "and ", is kept
            // unchanged. For example, "Strongs='H1|H2'" gives fieldname "Strongs" and fieldvalue
            // "'H1|H2'". The result is instr("|"||'H1|H2'||"|", "|"||Strongs||"|") > 0, which
            // finds "|H1|" inside "|H1|H2|" and so matches whole tokens only.
            if (WhereClause.Contains("|"))
            {
                string leftstuff = "";
                if (WhereClause.Contains("and "))
                {
                    leftstuff = WhereClause.Substring(0, WhereClause.IndexOf("and ") + 4);
                    WhereClause = WhereClause.Substring(WhereClause.IndexOf("and ") + 4);
                }
                // The field name is everything before the first "=" and the value runs from the
                // first single quote to the end. Any text after the closing quote is therefore
                // carried into the instr argument.
                string fieldname = WhereClause.Substring(0, WhereClause.IndexOf("="));
                string fieldvalue = WhereClause.Substring(WhereClause.IndexOf("'"));

                WhereClause = leftstuff + "instr(\"|\"||" + fieldvalue + "||\"|\", \"|\"||" + fieldname + "||\"|\") > 0";
            }
            // This substitution runs after the pipe rewrite. A caller can pass "░" to put a
            // literal pipe into the query without it being read as an alternatives list.
            if (WhereClause.Contains("░"))
            {
                WhereClause = WhereClause.Replace("░","|");
            }

            // The wait cursor is set back to the default after the new tab is shown.
            Cursor.Current = Cursors.WaitCursor;

            //******************************Start of Lexicon Search



            if (DatabaseCode != "")
            {
                // DatabaseCode must be a primary key value in DbCodes. Rows.Find returns null for
                // an unknown code, and the casts below then throw.
                DataRow DbCodeRow = DbCodes.Rows.Find(DatabaseCode);

                string ReportConnString = (string)DbCodeRow["connectstring"];
                string ReportDBType = (string)DbCodeRow["connectvia"];
                string TableName = (string)DbCodeRow["tablename"];
                string SELECTclause = (string)DbCodeRow["SELECTclause"];
                string FROMclause = (string)DbCodeRow["FROMclause"];
                string keyfield = (string)DbCodeRow["keyfield"];
                // searchfields and searchfieldstransform are parallel arrays. Both loops below
                // stop at the first null in searchfields, so that array needs a null entry after
                // its last real field. The transform at the same index picks how the column
                // renders: "NoDisplay" hides it and "" prints the raw value.
                string[] searchfields = (string[])DbCodeRow["searchfields"];
                string[] searchfieldstransform = (string[])DbCodeRow["searchfieldstransform"];

                string DefaultLL = "";
                // lexiconlink may be DBNull. DefaultLL is the database code placed in Hebrew
                // lookup links and in the ConvertCountMT search link.
                if (DbCodeRow["lexiconlink"] != System.DBNull.Value)
                {
                    DefaultLL = (string)DbCodeRow["lexiconlink"];
                }
                // With no configured lexicon link, BdbID clauses fall back to DefaultMT for those
                // links.
                if (DefaultLL == "" && WhereClause.Contains("BdbID"))
                {
                    DefaultLL = DefaultMT;
                }

                // The where clause is appended verbatim on its own line after the configured
                // SELECT and FROM pieces.
                string SQLquery = "SELECT " + SELECTclause + " FROM " + FROMclause + " where \r\n" + WhereClause;

                // Hebrew and then Greek Unicode in the query text, such as typed search values,
                // are turned into betacode. This matches the stored form that the display
                // transforms below convert back to Unicode.
                String lexicondBsearch = conv.ConvertUnicodeToBetacodeHebrew(SQLquery);
                lexicondBsearch = conv.ConvertUnicodeToBetacodeGreek(lexicondBsearch);

                // The clause is normalized after the SQL is built so that the StartsWith("BdbID")
                // test in the LinkBdbID branch is not thrown off by a leading line break or space.
                WhereClause = WhereClause.Replace("\r\n", "");
                WhereClause = WhereClause.Trim();


                // Only the first table of the returned DataSet is rendered.
                DataSet dsResults = ExecuteQueryAndReturnResults(ReportDBType, ReportConnString, lexicondBsearch);


                //Convert dataset to webtext suitable for display
                //first the table header
                string HTMLText = HTMLHead;

                // This empty div stays in the page unless a LinkBdbID column is rendered for a
                // clause starting with "BdbID". In that case the first such cell swaps it for root
                // navigation links, and later rows find nothing left to replace.
                HTMLText += "<div id='bdbnav'></div>"; //BDB links will be inserted below
                HTMLText += "<br><table>";

                int i;
                HTMLText += "<tr> ";
                // The header row writes the raw field names of displayed columns, so its cells
                // line up with the body cells only when each displayed transform emits exactly one
                // cell.
                for (i = 0; searchfields[i] != null; i++)
                {
                    if (searchfieldstransform[i] != "NoDisplay")
                    {
                        HTMLText += "<td> <p align=left> " + searchfields[i] + " </p> </td>";
                    }
                }

                HTMLText += "</tr>";

                // link, tooltip and bdbid are reset for each row. bdbid takes the key field's
                // value when that field is reached. The ConvertCount* columns build their links
                // from it, so keyfield must come before them in searchfields, or their links carry
                // an empty value.
                foreach (System.Data.DataRow dbrow in dsResults.Tables[0].Rows)
                {
                    HTMLText += "<tr> ";
                    i = 0;
                    string link = "";
                    string tooltip = "";
                    string bdbid = "";
                    for(; searchfields[i] != null; i++)
                    {
                        if (searchfieldstransform[i] != "NoDisplay")
                        {
                            // The field name must be a column of the result set. A DBNull value
                            // renders as an empty string through ToString.
                            string fieldtext = dbrow[searchfields[i]].ToString();

                            if (searchfields[i] == keyfield)
                            {
                                bdbid = fieldtext;
                            }

                            // The transform tests are separate ifs, and each writes its own cell.
                            // A transform name that matches none of them emits no cell for that
                            // field.
                            if (searchfieldstransform[i] == "")
                            {
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            // Each pipe-separated alternative is converted on its own and becomes
                            // a popup link that looks up that form in the DefaultLL lexicon. The
                            // cell is right-aligned for Hebrew.
                            if (searchfieldstransform[i] == "ConvertBetacodeHebrewToUnicode")
                            {
                                HTMLText += "<td> <p align=right> ";
                                foreach (string instance in fieldtext.Split('|'))
                                {
                                    string fieldhtml = conv.ConvertBetacodeHebrewToUnicode(instance, HebrewAccents, "@");
                                    link = "https://lexicon-links.example/biblecrawler.aspx?lookup=[" + DefaultLL + "]~" + searchfields[i] + "='" + fieldhtml + "'###";
                                    tooltip = searchfields[i] + ": " + fieldhtml;
                                    fieldtext = "<SPAN class='hebrewfont'>" + BuildHTMLPopup(link, tooltip, fieldhtml, "", "HE", "") + "</SPAN>";
                                    HTMLText += fieldtext + " ";
                                }
                                HTMLText += " </p> </td>";
                            }
                            // Syriac is converted and shown without any link.
                            if (searchfieldstransform[i] == "ConvertBetacodeSyriacToUnicode")
                            {
                                fieldtext = conv.ConvertBetacodeSyriacToUnicode(fieldtext);

                                HTMLText += "<td><p align=right><span class='syriacfont'> " + fieldtext + "</span></p></td>";
                            }
                            // Syriac betacode is shown in Hebrew script inside a hebrewfont span.
                            // No link is added.
                            if (searchfieldstransform[i] == "ConvertBetacodeSyriacToHebrewUnicode")
                            {
                                fieldtext = conv.ConvertBetacodeSyriacToHebrewUnicode(fieldtext,"Y","%");
                                HTMLText += "<td><p align=right><span class='hebrewfont'> " + fieldtext + "</span></p></td>";
                            }
                            // A Greek value is treated as one form, not split on pipes, and links
                            // to a lookup in DefaultGNT.
                            if (searchfieldstransform[i] == "ConvertBetacodeGreekToUnicode")
                            {
                                fieldtext = conv.ConvertBetacodeGreekToUnicode(fieldtext);
                                link = "https://lexicon-links.example/biblecrawler.aspx?lookup=[" + DefaultGNT + "]~" + searchfields[i] + "='" + fieldtext + "'###";
                                tooltip = searchfields[i] + ": " + fieldtext;
                                fieldtext = "<SPAN class=\"greekfont\">" + BuildHTMLPopup(link, tooltip, fieldtext, "", "EL", "") + "</SPAN>";
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            // Reads the number from a p="N" attribute inside the value. For
                            // example, text containing p="123" gives start just past the quote,
                            // pgnbr 123 and the link text "Pg.123". A value without p=" emits no
                            // cell. A non-numeric N makes Convert.ToInt32 throw.
                            if (searchfieldstransform[i] == "ExtractPagelink")
                            {
                                int start = fieldtext.IndexOf("p=\"");
                                if (start > -1)
                                {
                                    start += 3;
                                    int end = fieldtext.IndexOf("\"", start);
                                    int pgnbr = System.Convert.ToInt32(fieldtext.Substring(start, end - start));
                                    HTMLText += "<td> <p align=left> ";
                                    HTMLText += "<a href =\"https://archive.org/details/hebrewenglishlex00browuoft/page/" + pgnbr + "/mode/1up?view=theater?BROWSER \">Pg." + pgnbr + "</a>";
                                    HTMLText += "</p> </td>";
                                }
                            }
                            // The value is used unchanged as both the resource id in the logosres
                            // link and its visible text.
                            if (searchfieldstransform[i] == "ConvertLogosID")
                            {
                                string LogosID = fieldtext;
                                HTMLText += "<td> <p align=left> ";
                                HTMLText += "<a href =\"logosres:bdb;art=lbdb." + LogosID + "?BROWSER\">" + LogosID + "</a>";
                                HTMLText += "</p> </td>";
                            }
                            // Each pipe-separated BDB id becomes a lexicon link. When there are
                            // several ids, each id's gloss is fetched separately from the "BDB"
                            // database. The glosses are joined with <br> so they line up with the
                            // link lines, which also end in <br>.
                            if (searchfieldstransform[i] == "LinkBdbID")
                            {
                                bool ExpandBDBid = fieldtext.Contains("|");
                                string glosses = "";
                                string[] BDBInstances = fieldtext.Split('|');
                                fieldtext = "";
                                string lastbdbid = "";
                                foreach (string instance in BDBInstances)
                                {
                                    link = "https://lexicon-links.example/biblecrawler.aspx?lexicon=[Bdb]~BdbID='" + instance + "'";
                                    tooltip = searchfields[i] + ": " + instance + "<br>";
                                    // OverrideTooltip "Y" puts the tooltip in a tooltiptext
                                    // element inside a tooltip-class anchor. Otherwise it uses the
                                    // title attribute, with <br> changed to a line break.
                                    if (OverrideTooltip == "Y")
                                    {
                                        fieldtext = fieldtext + "<a class='tooltip' href=\"" + link + "\"><tooltiptext>" + tooltip + "</tooltiptext>" + instance + "<br></a>";
                                    }
                                    else
                                    {
                                        fieldtext = fieldtext + "<a href=\"" + link + "\" title=\"" + tooltip.Replace("<br>", "\r\n") + "\">" + instance + "<br></a>";
                                    }
                                    lastbdbid = instance;
                                    if (ExpandBDBid)
                                    {
                                        // The gloss lookup always uses the DbCodes row keyed
                                        // "BDB", whatever database the main query ran against.
                                        DataRow BDBDRow2 = DbCodes.Rows.Find("BDB");
                                        string ReportDBType2 = (string)BDBDRow2["connectvia"];
                                        string ReportConnString2 = (string)BDBDRow2["connectstring"];
                                        string FROMclause2 = (string)BDBDRow2["FROMclause"];

                                        // Single quotes in the id are doubled so it fits inside
                                        // the SQL string literal. ifnull returns '' for a missing
                                        // gloss, so an empty gloss still adds its own <br> line.
                                        string SQLquery2 = "SELECT ifnull(Gloss,'') as Gloss FROM " + FROMclause2 + " where BdbID = '" + instance.Replace("'", "''") + "'";

                                        string BDBGlosses = ExecuteQueryAndReturnString(ReportDBType2, ReportConnString2, SQLquery2);

                                        glosses = glosses + BDBGlosses + "<br>";
                                    }
                                }
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                                // The joined glosses overwrite the next field's column in this
                                // DataRow. When that field is rendered later in the same loop it
                                // shows the glosses, so the LinkBdbID field must be followed
                                // directly by the gloss field. A single id leaves that column as
                                // the database returned it.
                                if (ExpandBDBid) { dbrow[searchfields[i + 1]] = glosses; }
                                // The navigation is built from the last id in the cell. thisroot
                                // is the id up to and including its second dot, so the id needs
                                // two dots with at least two characters after the first.
                                if (WhereClause.StartsWith("BdbID"))
                                {
                                    string thisroot = lastbdbid.Substring(0, lastbdbid.IndexOf(".", lastbdbid.IndexOf(".") + 1) + 1);
                                    string langprefix = thisroot.Substring(0, thisroot.IndexOf("."));
                                    char prvalpha = System.Convert.ToChar(thisroot.Substring(thisroot.IndexOf(".") + 1, 1));
                                    char curalpha = System.Convert.ToChar(thisroot.Substring(thisroot.IndexOf(".") + 2, 1));
                                    // The two letters after the first dot are stepped back as a
                                    // two-letter counter that wraps at 'a'. For example, "x.bc."
                                    // gives "x.bb.", and "x.ba." gives "x.az.".
                                    if (curalpha == 'a')
                                    {
                                        prvalpha -= (char)1;
                                        curalpha = 'z';
                                    }
                                    else
                                    {
                                        curalpha -= (char)1;
                                    }
                                    string prevbdbnbr = langprefix + "." + prvalpha + curalpha + ".";

                                    prvalpha = System.Convert.ToChar(thisroot.Substring(thisroot.IndexOf(".") + 1, 1));
                                    curalpha = System.Convert.ToChar(thisroot.Substring(thisroot.IndexOf(".") + 2, 1));
                                    // Stepping forward wraps at 'z'. For example, "x.bc." gives
                                    // "x.bd.", and "x.bz." gives "x.ca.".
                                    if (curalpha == 'z')
                                    {
                                        prvalpha += (char)1;
                                        curalpha = 'a';
                                    }
                                    else
                                    {
                                        curalpha += (char)1;
                                    }
                                    string nextbdbnbr = langprefix + "." + prvalpha + curalpha + ".";

                                    // All three links are prefix (like '...%') searches against
                                    // the bdb lexicon, covering every id under the previous,
                                    // current and next root.
                                    string bdbnav = "<table><tr>";
                                    bdbnav += "<td> <a href=\"https://lexicon-links.example/biblecrawler.aspx?lexicon=[bdb]~BdbID like '" + prevbdbnbr + "%'\">Previous BDB Root</a></td>";
                                    bdbnav += "<td> <a href=\"https://lexicon-links.example/biblecrawler.aspx?lexicon=[bdb]~BdbID like '" + thisroot + "%'\">This BDB Root</a></td>";
                                    bdbnav += "<td> <a href=\"https://lexicon-links.example/biblecrawler.aspx?lexicon=[bdb]~BdbID like '" + nextbdbnbr + "%'\">Next BDB Root</a></td>";
                                    bdbnav += "</tr></table>";
                                    HTMLText = HTMLText.Replace("<div id='bdbnav'></div>", bdbnav);
                                }
                            }
                            // Inserts line breaks before bold sense markers: numbered ones 1 to 9
                            // start a new line, and lettered ones a to p also get two non-breaking
                            // spaces of indent. A marker is matched only in the exact form "<b>N.
                            // " with one trailing space.
                            if (searchfieldstransform[i] == "ConvertAbridgedBDB")
                            {
                                string BDBXml = fieldtext;

                                BDBXml = BDBXml.Replace("<b>1. ", "<br><b>1. ");
                                BDBXml = BDBXml.Replace("<b>2. ", "<br><b>2. ");
                                BDBXml = BDBXml.Replace("<b>3. ", "<br><b>3. ");
                                BDBXml = BDBXml.Replace("<b>4. ", "<br><b>4. ");
                                BDBXml = BDBXml.Replace("<b>5. ", "<br><b>5. ");
                                BDBXml = BDBXml.Replace("<b>6. ", "<br><b>6. ");
                                BDBXml = BDBXml.Replace("<b>7. ", "<br><b>7. ");
                                BDBXml = BDBXml.Replace("<b>8. ", "<br><b>8. ");
                                BDBXml = BDBXml.Replace("<b>9. ", "<br><b>9. ");

                                BDBXml = BDBXml.Replace("<b>a. ", "<br>&nbsp&nbsp<b>a. ");
                                BDBXml = BDBXml.Replace("<b>b. ", "<br>&nbsp&nbsp<b>b. ");
                                BDBXml = BDBXml.Replace("<b>c. ", "<br>&nbsp&nbsp<b>c. ");
                                BDBXml = BDBXml.Replace("<b>d. ", "<br>&nbsp&nbsp<b>d. ");
                                BDBXml = BDBXml.Replace("<b>e. ", "<br>&nbsp&nbsp<b>e. ");
                                BDBXml = BDBXml.Replace("<b>f. ", "<br>&nbsp&nbsp<b>f. ");
                                BDBXml = BDBXml.Replace("<b>g. ", "<br>&nbsp&nbsp<b>g. ");
                                BDBXml = BDBXml.Replace("<b>h. ", "<br>&nbsp&nbsp<b>h. ");
                                BDBXml = BDBXml.Replace("<b>i. ", "<br>&nbsp&nbsp<b>i. ");
                                BDBXml = BDBXml.Replace("<b>j. ", "<br>&nbsp&nbsp<b>j. ");
                                BDBXml = BDBXml.Replace("<b>k. ", "<br>&nbsp&nbsp<b>k. ");
                                BDBXml = BDBXml.Replace("<b>l. ", "<br>&nbsp&nbsp<b>l. ");
                                BDBXml = BDBXml.Replace("<b>m. ", "<br>&nbsp&nbsp<b>m. ");
                                BDBXml = BDBXml.Replace("<b>n. ", "<br>&nbsp&nbsp<b>n. ");
                                BDBXml = BDBXml.Replace("<b>o. ", "<br>&nbsp&nbsp<b>o. ");
                                BDBXml = BDBXml.Replace("<b>p. ", "<br>&nbsp&nbsp<b>p. ");

                                // Stem labels Pi. and Hiph. also start a new line.
                                BDBXml = BDBXml.Replace("<b>Pi.", "<br><b>Pi.");
                                BDBXml = BDBXml.Replace("<b>Hiph.", "<br><b>Hiph.");

                                // Only the "<heb" prefix is replaced, so any attributes on the heb
                                // tag carry over to the span.
                                BDBXml = BDBXml.Replace("<heb", "<span class=\"hebrewfont\"");
                                BDBXml = BDBXml.Replace("</heb>", "</span>");

                                HTMLText += "<td> <p align=left> ";

                                // A fixed line height leaves room for the Hebrew font inside the
                                // flowing text.
                                HTMLText += "<span style=\"line-height:22px;\">" + BDBXml + "</span>";

                                HTMLText += "</p> </td>";
                            }
                            // Blank alternatives are skipped. Each remaining value shows as a
                            // fixed small-caps "bdb+" link, with the real value only in the link
                            // and the title.
                            if (searchfieldstransform[i] == "ConvertBLB")
                            {
                                string[] BLBInstances = fieldtext.Split('|');
                                fieldtext = "";
                                foreach (String instance in BLBInstances)
                                {
                                    if (instance.Trim() != "")
                                    {
                                        link = "https://lexicon-links.example/biblecrawler.aspx?lookup=[BLB]~" + searchfields[i] + "='" + instance + "'###";
                                        tooltip = searchfields[i] + ": " + instance + "<br>";
                                        fieldtext = fieldtext + "<a href=\"" + link + "\" title=\"" + tooltip + "\"><span style='font-variant: small-caps;'>bdb+</span></a>" + "<br>";
                                    }
                                }
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            // ConvertStrongs opens a lookup on the current field's name, while
                            // LinkStrongs below opens the Strongs lexicon on the Estrong field.
                            if (searchfieldstransform[i] == "ConvertStrongs")
                            {
                                string[] StrongsInstances = fieldtext.Split('|');
                                fieldtext = "";
                                foreach (String instance in StrongsInstances)
                                {
                                    link = "https://lexicon-links.example/biblecrawler.aspx?lookup=[Strongs]~" + searchfields[i] + "='" + instance + "'###";
                                    tooltip = searchfields[i] + ": " + instance;
                                    fieldtext = fieldtext + "<a href=\"" + link + "\" title=\"" + tooltip + "\">" + instance + "<br></a>";
                                }
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            if (searchfieldstransform[i] == "LinkStrongs")
                            {
                                string[] StrongsInstances = fieldtext.Split('|');
                                fieldtext = "";
                                foreach (String instance in StrongsInstances)
                                {
                                    link = "https://lexicon-links.example/biblecrawler.aspx?lexicon=[Strongs]~Estrong='" + instance + "'";
                                    tooltip = searchfields[i] + ": " + instance;
                                    fieldtext = fieldtext + "<a href=\"" + link + "\" title=\"" + tooltip + "\">" + instance + "<br></a>";
                                }
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            // In the count columns the cell text is this field's own value, and
                            // the link searches a corpus for the row's key value. The LXX and GNT
                            // links convert the key from Greek betacode and the MT link from
                            // Hebrew betacode. The Peshitta, Targum and Vulgate links pass the key
                            // unchanged and ask for the "Ancient Versions" layout.
                            if (searchfieldstransform[i] == "ConvertCountLXX")
                            {
                                link = "https://lexicon-links.example/biblecrawler.aspx?search=[LXX]~" + keyfield + "='" + conv.ConvertBetacodeGreekToUnicode(bdbid) + "'&highlight=" + keyfield + "='" + conv.ConvertBetacodeGreekToUnicode(bdbid) + "'";
                                tooltip = "Search LXX for " + conv.ConvertBetacodeGreekToUnicode(bdbid) + "='" + bdbid + "'";
                                fieldtext = BuildHTMLPopup(link, tooltip, fieldtext, "", "", "") + "</SPAN>";
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            if (searchfieldstransform[i] == "ConvertCountGNT")
                            {
                                link = "https://lexicon-links.example/biblecrawler.aspx?search=[" + DefaultGNT + "]~" + keyfield + "='" + conv.ConvertBetacodeGreekToUnicode(bdbid) + "'&highlight=" + keyfield + "='" + conv.ConvertBetacodeGreekToUnicode(bdbid) + "'";
                                tooltip = "Search GNT for " + keyfield + "='" + conv.ConvertBetacodeGreekToUnicode(bdbid) + "'";
                                fieldtext = BuildHTMLPopup(link, tooltip, fieldtext, "", "", "") + "</SPAN>";
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            if (searchfieldstransform[i] == "ConvertCountP")
                            {
                                link = "https://lexicon-links.example/biblecrawler.aspx?search=[PESEA]~" + keyfield + "='" + bdbid + "'&highlight=" + keyfield + "='" + bdbid + "'&layout=Ancient Versions";
                                tooltip = "Search Peshitta for " + keyfield + "='" + bdbid + "'";
                                fieldtext = BuildHTMLPopup(link, tooltip, fieldtext, "", "", "") + "</SPAN>";
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            if (searchfieldstransform[i] == "ConvertCountT")
                            {
                                link = "https://lexicon-links.example/biblecrawler.aspx?search=[TARG]~" + keyfield + "='" + bdbid + "'&highlight=" + keyfield + "='" + bdbid + "'&layout=Ancient Versions";
                                tooltip = "Search Targum for " + keyfield + "='" + bdbid + "'";
                                fieldtext = BuildHTMLPopup(link, tooltip, fieldtext, "", "", "") + "</SPAN>";
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            if (searchfieldstransform[i] == "ConvertCountMT")
                            {
                                link = "https://lexicon-links.example/biblecrawler.aspx?search=[" + DefaultLL + "]~" + keyfield + "='" + conv.ConvertBetacodeHebrewToUnicode(bdbid, "Y", "@") + "'&highlight=" + keyfield + "='" + conv.ConvertBetacodeHebrewToUnicode(bdbid, "Y", "@") + "'";
                                tooltip = "Search MT for " + conv.ConvertBetacodeHebrewToUnicode(bdbid, "Y", "@") + "='" + bdbid + "'";
                                fieldtext = BuildHTMLPopup(link, tooltip, fieldtext, "", "", "") + "</SPAN>";
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            if (searchfieldstransform[i] == "ConvertCountV")
                            {
                                link = "https://lexicon-links.example/biblecrawler.aspx?search=[VUL]~" + keyfield + "='" + bdbid + "'&highlight=" + keyfield + "='" + bdbid + "'&layout=Ancient Versions";
                                tooltip = "Search Vulgate for " + keyfield + "='" + bdbid + "'";
                                fieldtext = BuildHTMLPopup(link, tooltip, fieldtext, "", "", "") + "</SPAN>";
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            // Each pipe-separated lemma becomes a lookup link in CalLemma.
                            if (searchfieldstransform[i] == "ConvertCalLemma")
                            {
                                string[] ins = fieldtext.Split('|');
                                fieldtext = "";
                                foreach(string instance in ins)
                                {
                                    link = "https://lexicon-links.example/biblecrawler.aspx?lookup=[CalLemma]~" + searchfields[i] + "='" + instance + "'###";
                                    tooltip = searchfields[i] + ": " + instance + "\r\n";
                                    fieldtext = fieldtext + "<a href=\"" + link + "\" title=\"" + tooltip + "\">" + instance + "<br></a>";
                                }
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                            // Turns the entry's markup into HTML. Part-of-speech and definition
                            // tags become bold, stem tags become emphasis, w tags become Hebrew
                            // spans, ref tags become passage links and sense tags become numbered
                            // lines.
                            if (searchfieldstransform[i] == "ConvertBdbEntry")
                            {
                                fieldtext = fieldtext.Replace("<pos>", "<b>");
                                fieldtext = fieldtext.Replace("</pos>", "</b>");
                                fieldtext = fieldtext.Replace("<def>", "<b>");
                                fieldtext = fieldtext.Replace("</def>", "</b>");

                                //Convert <w src="...">xlm</w> to a hebrewfont span, linked to the lexicon when it has a src
                                while (fieldtext.Contains("<w"))
                                {
                                    // Each pass rewrites the first remaining "<w" tag together
                                    // with its closing tag. For example, <w src="a.b">xyz</w>
                                    // becomes a hebrewfont span linking to BdbID='a.b' with text "
                                    // xyz". The loop ends once no "<w" is left.
                                    int wstart = fieldtext.IndexOf("<w");
                                    int end = fieldtext.IndexOf(">", wstart);
                                    if (end < 0) { end = wstart; } //forgiving if ">" missing
                                    string wtag = fieldtext.Substring(wstart, end - wstart);
                                    int start = end + 1;
                                    int endwtxt = fieldtext.IndexOf("<", start);
                                    if (endwtxt < 0) { endwtxt = start; } //forgiving if "<" missing
                                    string wtext = fieldtext.Substring(start, endwtxt - start);
                                    int wtend = fieldtext.IndexOf(">", endwtxt);
                                    if (wtag.Contains("src="))
                                    {
                                        // The src value is read between the first pair of double
                                        // quotes after "src=". A tag without src becomes a plain
                                        // span.
                                        start = wtag.IndexOf("\"", wtag.IndexOf("src=")) + 1;
                                        end = wtag.IndexOf("\"", start);
                                        if (end < 0) { end = start; }
                                        string wtsrc = wtag.Substring(start, end - start);
                                        fieldtext = fieldtext.Substring(0, wstart) + "<span class=\"hebrewfont\"><a href=\"https://lexicon-links.example/biblecrawler.aspx?lexicon=[bdb]~BdbID='" + wtsrc + "'\"> " + wtext + "</a></span>" + fieldtext.Substring(wtend + 1);
                                    }
                                    else
                                    {
                                        fieldtext = fieldtext.Substring(0, wstart) + "<span class=\"hebrewfont\">" + wtext + "</span>" + fieldtext.Substring(wtend + 1);
                                    }
                                }

                                fieldtext = fieldtext.Replace("<stem>", "<em>");
                                fieldtext = fieldtext.Replace("</stem>", "</em>");

                                //Convert <ref target="Gen.1.p">Gen 1</ref>
                                //To <a href="biblecrawler.aspx?passage=Gen 1:p">Gen 1</a>
                                while (fieldtext.Contains("<ref"))
                                {
                                    // Each pass replaces the first remaining ref element with a
                                    // passage link. The target is the first double-quoted value in
                                    // the tag, whatever its attribute name.
                                    int refstart = fieldtext.IndexOf("<ref");
                                    int end = fieldtext.IndexOf(">", refstart);
                                    if (end < 0) { end = refstart; } //forgiving if ">" missing
                                    string reftag = fieldtext.Substring(refstart, end - refstart);
                                    int start = end + 1;
                                    int endrtxt = fieldtext.IndexOf("<", start);
                                    if (endrtxt < 0) { endrtxt = start; } //forgiving if "<" missing
                                    string reftext = fieldtext.Substring(start, endrtxt - start);
                                    int endrt = fieldtext.IndexOf(">", endrtxt);
                                    start = reftag.IndexOf("\"") + 1;
                                    end = reftag.IndexOf("\"", start);
                                    if (end < 0) { end = start; } //forgiving if second '"' missing
                                    string reftarg = reftag.Substring(start, end - start);
                                    // Appending "..." guarantees that indexes 1 and 2 exist for
                                    // short targets. For example, "Ps.23.1!a" splits as Ps, 23,
                                    // "1!a", and the part from "!" on is cut to give "Ps 23:1".
                                    // "Ps" alone gives "Ps :".
                                    string[] refparts = (reftarg + "...").Split('.');
                                    string refbook = refparts[0];
                                    string refchapter = refparts[1];
                                    string refverse = refparts[2];
                                    if (refverse.Contains("!"))
                                    {
                                        refverse = refverse.Substring(0, refverse.IndexOf("!"));
                                    }
                                    reftarg = refbook + " " + refchapter + ":" + refverse;
                                    string midlink = "<a href=\"https://lexicon-links.example/biblecrawler.aspx?passage=" + reftarg + "\">" + reftext + " </a>";
                                    fieldtext = fieldtext.Substring(0, refstart) + midlink + fieldtext.Substring(endrt + 1);
                                }

                                //Covert <sense>...</sense> to numbers

                                if (fieldtext.Contains("<sense"))
                                {
                                    // Only n values 1 to 9 become numbers. A bare <sense> becomes
                                    // a plain break, and any other n value keeps its opening tag
                                    // while its closing tag is removed.
                                    fieldtext = fieldtext.Replace("<sense n=\"1\">", "<br>1. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"2\">", "<br>2. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"3\">", "<br>3. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"4\">", "<br>4. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"5\">", "<br>5. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"6\">", "<br>6. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"7\">", "<br>7. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"8\">", "<br>8. ");
                                    fieldtext = fieldtext.Replace("<sense n=\"9\">", "<br>9. ");
                                    fieldtext = fieldtext.Replace("<sense>", "<br>");
                                    fieldtext = fieldtext.Replace("</sense>", "");
                                }
                                HTMLText += "<td> <p align=left> " + fieldtext + " </p> </td>";
                            }
                        }
                    }

                    HTMLText += "</tr>";
                }
                HTMLText += "</table>";

                // The tab gets Delete and Refresh buttons, and CreateTabPage always adds Move as
                // well. The 25-pixel top padding keeps the docked browser below that button row.
                TabPage newtab = CreateTabPage("Delete, Refresh");
                newtab.Padding = new Padding(0, 25, 0, 0);

                // Any UseWebview value other than "Y" selects the WebBrowser control. Its built-in
                // context menu is turned off in favour of ConMenuWeb1, and its navigations go to
                // webBrowser1_Navigating.
                if (UseWebview != "Y")
                {
                    var wb = new WebBrowser();
                    wb.Location = new System.Drawing.Point(10, 25);
                    wb.Dock = DockStyle.Fill;
                    wb.Name = "webBrowser1";
                    wb.ContextMenuStrip = ConMenuWeb1;
                    wb.IsWebBrowserContextMenuEnabled = false;
                    wb.Navigating += new WebBrowserNavigatingEventHandler(webBrowser1_Navigating);
                    wb.TabIndex = 1;
                    newtab.Controls.Add(wb);

                    WebBrowserDisplayHTML(wb, HTMLText);
                }
                else
                {
                    // Each search creates a WebView2 environment that keeps its user data in
                    // MyDataPath. EnsureCoreWebView2Async must finish before the control's
                    // CoreWebView2 can load the HTML.
                    var env = await CoreWebView2Environment.CreateAsync(userDataFolder: MyDataPath);

                    Microsoft.Web.WebView2.WinForms.WebView2 wvBrowser = new Microsoft.Web.WebView2.WinForms.WebView2();
                    await wvBrowser.EnsureCoreWebView2Async(env);
                    wvBrowser.Location = new System.Drawing.Point(10, 25);
                    wvBrowser.Dock = DockStyle.Fill;
                    wvBrowser.Name = "webView1";
                    // Navigations in the WebView2 page, such as clicks on the generated links, go
                    // to webView_Navigating.
                    wvBrowser.NavigationStarting += new EventHandler<CoreWebView2NavigationStartingEventArgs>(webView_Navigating);
                    wvBrowser.TabIndex = 1;
                    newtab.Controls.Add(wvBrowser);

                    WebViewDisplayHTML(wvBrowser, HTMLText);
                }

                // After the tab is shown, the cleaned clause becomes its title and the tag set at
                // the start is stored on it.
                tabControl1.Controls.Add(newtab);
                tabControl1.SelectTab(newtab);
                tabControl1.Show();
                newtab.Text = WhereClauseDisplay;
                newtab.Tag = TabPageTag;

                Cursor.Current = Cursors.Default;
            }
            //******************************End of Lexicon Search
        }
        /// <summary>
        /// Each option is enabled when its name appears anywhere in elements as a substring, and
        /// "all" expands to every name. The Move button block has no condition, so every tab gets
        /// one.
        /// </summary>
        private TabPage CreateTabPage(string elements)
        {
            if (elements == "all"){elements = "Layout, Delete, Webbrowser, Refresh";}
            TabPage newtab = new TabPage();
            newtab.Location = new Point(4, 22);
            newtab.Padding = new Padding(3);
            newtab.TabIndex = 2;
            newtab.UseVisualStyleBackColor = true;

            if (elements.IndexOf("Layout") > -1)
            {
                // The layout combo starts with the text held in LayouttoolStripDropDown's Tag, and
                // changes go to cbLayout_SelectedIndexChanged.
                ComboBoxLayout cbLayout = new ComboBoxLayout(LayoutDataSet);

                cbLayout.Text = (string)(LayouttoolStripDropDown.Tag);
                cbLayout.Name = "cbLayout";
                cbLayout.SelectedIndexChanged += new System.EventHandler(cbLayout_SelectedIndexChanged);
                newtab.Controls.Add(cbLayout);
            }

            if (elements.IndexOf("Delete") > -1)
            {
                System.Windows.Forms.Button CloseTabButton = new System.Windows.Forms.Button();
                // The buttons sit in the top row at x 700, 670 and 640, each 22 pixels square. The
                // string in each button's Tag names its action.
                CloseTabButton.Location = new System.Drawing.Point(700, 1);
                CloseTabButton.Size = new System.Drawing.Size(22, 22);
                CloseTabButton.Image = Properties.Resources.Close;
                CloseTabButton.Tag = "Delete";
                CloseTabButton.UseVisualStyleBackColor = true;
                CloseTabButton.Click += new System.EventHandler(DeleteButton_Click);
                newtab.Controls.Add(CloseTabButton);
            }
            {
                System.Windows.Forms.Button MoveTabButton = new System.Windows.Forms.Button();
                MoveTabButton.Location = new System.Drawing.Point(670, 1);
                MoveTabButton.Size = new System.Drawing.Size(22, 22);
                MoveTabButton.Image = Properties.Resources.Move;
                MoveTabButton.Tag = "Move";
                MoveTabButton.UseVisualStyleBackColor = true;
                MoveTabButton.Click += new System.EventHandler(MoveButton_Click);
                newtab.Controls.Add(MoveTabButton);
            }
            if (elements.IndexOf("Refresh") > -1)
            {
                System.Windows.Forms.Button RefreshTabButton = new System.Windows.Forms.Button();
                RefreshTabButton.Location = new System.Drawing.Point(640, 1);
                RefreshTabButton.Size = new System.Drawing.Size(22, 22);
                RefreshTabButton.Image = Properties.Resources.Refresh;
                RefreshTabButton.Tag = "Refresh";
                RefreshTabButton.UseVisualStyleBackColor = true;
                RefreshTabButton.Click += new System.EventHandler(RefreshButton_Click);
                newtab.Controls.Add(RefreshTabButton);
            }
            // This branch sets the same 25-pixel top padding that ExecuteLexiconSearch sets
            // itself, so the docked browser sits below the buttons. It also uses the same context
            // menu and navigation handler as the browser built there.
            if (elements.IndexOf("Webbrowser") > -1)
            {
                var wb = new WebBrowser();
                wb.Location = new System.Drawing.Point(10, 25);
                wb.Dock = DockStyle.Fill;
                newtab.Padding = new Padding(0, 25, 0, 0);
                wb.Name = "webBrowser1";
                wb.ContextMenuStrip = ConMenuWeb1;
                wb.IsWebBrowserContextMenuEnabled = false;
                wb.Navigating += webBrowser1_Navigating;
                wb.TabIndex = 1;
                newtab.Controls.Add(wb);
            }
            return newtab;
        }
    }
}
