/*
 * Builds the HTML, or plain joined text, for one Bible verse, a verse range or a word span taken
 * from a configured text database. GetVerse looks up the database's settings row in DbCodes and
 * builds a SQL query from it. It runs the query through ExecuteQueryAndReturnResults and walks the
 * result rows one word at a time: it converts betacode to Unicode, colours words that match the
 * search criteria in the form's `table` grid, fills a tooltip template and wraps each word with
 * BuildHTMLPopup. GetVerseBetacode builds its query the same way but only joins the raw display
 * field with spaces. Output depends on the form-level settings OverrideTooltip, MTVariantDisplay
 * and HebrewAccents. The remaining members are menu and button handlers that forward to other form
 * methods, plus Dispose.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using HtmlAgilityPack;
using MySql.Data;
using System.Data.SQLite;
using System.Web;

namespace BibleCrawler
{
    public partial class BCForm : Form
    {
        string GetVerse(string VerseID, string DatabaseCode, string OriginalVerseId, string StartReference, string EndReference)
        {
            // Parallel-table codes are routed away before the empty-VerseID check, so
            // BuildParallelTable also receives empty verse IDs.
            if (DatabaseCode.Contains("PAR"))
            {
                return BuildParallelTable(VerseID, DatabaseCode, OriginalVerseId);
            }
            // An empty reference returns before the settings lookup, so no query runs for it.
            if (VerseID == "") return "";
            // The DbCodes row keyed by the database code supplies every setting below; the direct
            // string casts require those columns to be non-null, and only interlinearfield and
            // TooltipTemplate are checked for DBNull.
            var row = DbCodes.Rows.Find(DatabaseCode);
            string connectstring = (string)row["connectstring"];
            string connectvia = (string)row["connectvia"];
            string tablename = (string)row["tablename"];
            string SELECTclause = (string)row["SELECTclause"];
            string FROMclause = (string)row["FROMclause"];
            string displayfield = (string)row["displayfield"];
            string displayfieldtransform = (string)row["displayfieldtransform"];
            string definitionfield = (string)row["definitionfield"];
            string interlinearfield = "";
            if (row["interlinearfield"] != DBNull.Value) interlinearfield = (string)row["interlinearfield"];
            string versification = (string)row["versification"];
            // searchfields is read until its first null entry (see the loop below), so the array
            // must end with a null; searchfieldstransform is indexed in step with it.
            string[] searchfields = (string[])row["searchfields"];
            string[] searchfieldstransform = (string[])row["searchfieldstransform"];
            string DatabaseType = (string)row["DatabaseType"];
            string PrefetchSwitch = (string)row["PreFetch"];
            string TooltipTemplate = "";
            if (row["TooltipTemplate"] != DBNull.Value) TooltipTemplate = (string)row["TooltipTemplate"];
            // Stays empty except for MT, PES and TARG rows, where it becomes "HE" and is passed to
            // BuildHTMLPopup as the Language argument.
            string RTL = "";
            // The book is the text before the first space, e.g. "John 3:16" gives "John". It is
            // checked with a substring search of the pipe-separated list, and a book that is not
            // found gives an empty result for this database.
            if (DatabaseType == "Bible.Morph.GNT")
            {
                string book = VerseID.Substring(0, VerseID.IndexOf(" "));
                if (!("Matt|Mark|Luke|John|Acts|Rom|1Cor|2Cor|Gal|Eph|Phil|Col|1Thess|2Thess|1Tim|2Tim|Titus|Phlm|Heb|Jas|1Pet|2Pet|1John|2John|3John|Jude|Rev".Contains(book))) return "";
            }
            if (DatabaseType == "Bible.Morph.MT")
            {
                string book = VerseID.Substring(0, VerseID.IndexOf(" "));
                if (!("Gen|Exod|Lev|Num|Deut|Josh|Judg|Ruth|1Sam|2Sam|1Kgs|2Kgs|1Chr|2Chr|Ezra|Neh|Esth|Job|Ps|Prov|Eccl|Song|Isa|Jer|Lam|Ezek|Dan|Hos|Joel|Amos|Obad|Jonah|Mic|Nah|Hab|Zeph|Hag|Zech|Mal".Contains(book))) return "";
            }
            if (DatabaseType == "Bible.Morph.LXX")
            {
                string book = VerseID.Substring(0, VerseID.IndexOf(" "));
                if (!("Gen|Exod|Lev|Num|Deut|Josh|Judg|Ruth|1Sam|2Sam|1Kgs|2Kgs|1Chr|2Chr|1Esd|2Esd|Ezra|Neh|Esth|Job|Ps|Prov|Eccl|Song|Isa|Jer|Lam|Ezek|Dan|Hos|Joel|Amos|Obad|Jonah|Mic|Nah|Hab|Zeph|Hag|Zech|Mal|TobS|PsSol|BelTh|DanTh|SusTh|Tob|Jdt|Wis|Bar|EpJer|PrAzar|Sus|Bel|1Macc|2Macc|1Esd|PrMan|2Esd|3Macc|4Macc|Ps151|Sir|AddEsth|Sp|Ode|Preface|JoshA|JudgA|JoshB|JudgB|Lao|PsLXX".Contains(book))) return "";
            }
            // Single quotes are doubled so the verse ID can sit inside a SQL string literal.
            string VerseIDSql = VerseID.Replace("'", "''");
            string sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID = '" + VerseIDSql + "'";
            // With MT variant display on, rows from MTVAR are added by UNION and sorted by
            // WordNumber; the range and word-span branches below replace sql completely, so those
            // queries do not include these variant rows.
            if (MTVariantDisplay == "Y" && DatabaseType == "Bible.Morph.MT") sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID = '" + VerseIDSql + "'" + " UNION " + "SELECT MTVAR.* FROM MT.MTVAR where VerseID = '" + VerseIDSql + "'" + " ORDER BY WordNumber";
            // Range references become an IN list, e.g. "Gen 1:3-5" gives bookChapter "Gen 1" and
            // the list 'Gen 1:3','Gen 1:4','Gen 1:5'.
            if(VerseID.IndexOf("-")>-1)
            {
                string bookChapter = VerseID.Substring(0, VerseID.IndexOf(":")).Replace("'", "''");
                string verseRange = VerseID.Substring(VerseID.IndexOf(":") + 1);
                // Both ends must be integers, otherwise Convert.ToInt32 throws.
                int firstVerse = Convert.ToInt32(verseRange.Substring(0, verseRange.IndexOf("-")));
                int lastVerse = Convert.ToInt32(verseRange.Substring(verseRange.IndexOf("-") + 1));
                StringBuilder verseList = new StringBuilder();
                for (int verse = firstVerse; verse <= lastVerse; verse++)
                {
                    if (verseList.ToString() == "") verseList.Append("'" + bookChapter + ":" + Convert.ToString(verse) + "'");
                    else verseList.Append(",'" + bookChapter + ":" + Convert.ToString(verse) + "'");
                }
                // The sort column follows the database's versification; any versification not
                // named here keeps "versecode".
                string orderfield = "versecode";
                if (versification == "Bible.ORG") orderfield = "versecodeORG";
                if (versification == "Bible.LXX") orderfield = "versecodeLXX";
                if (versification == "Bible.VUL") orderfield = "versecodeVUL";
                sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID in (" + verseList.ToString() + ") ORDER BY " + orderfield;
            }
            // A word span narrows the query only for MT (WordNumber within VerseID) and LXX
            // (Sequence within VerseIDPlus); other database types keep the query built above.
            if(StartReference!="")
            {
                // Both bounds pass through SqlNumber, so only a reformatted number is concatenated
                // into the SQL.
                string startNumber = SqlNumber(StartReference);
                string endNumber = SqlNumber(EndReference);
                if (DatabaseType == "Bible.Morph.MT") sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID = '" + VerseIDSql + "'" + " and WordNumber >= " + startNumber + " and WordNumber <= " + endNumber + " ORDER BY WordNumber";
                if (DatabaseType == "Bible.Morph.LXX") sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseIDPlus = '" + VerseIDSql + "'" + " and Sequence >= " + startNumber + " and Sequence <= " + endNumber + " ORDER BY Sequence";
            }
            // Only the first table of the returned DataSet is read.
            DataSet dataSet1 = ExecuteQueryAndReturnResults(connectvia, connectstring, sql);

            // The search table maps each search criterion string, its primary key, to a highlight
            // colour, so word matching below is a keyed lookup.
            DataTable search = new DataTable();
            DataColumn column;
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Search";
            search.Columns.Add(column);
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = column;
            search.PrimaryKey = PrimaryKeyColumns;
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Highlight";
            search.Columns.Add(column);
            // howMany is Count + 1 and the loop stops at howMany - 2, so it visits rows 0 to Count
            // - 1 of the form's grid table.
            int howMany = table.Rows.Count + 1;
            for (int rowIndex = 0; rowIndex <= howMany - 2; rowIndex++)
            {
                DataRow gridRow = table.Rows[rowIndex];
                // Grid text is converted to betacode because the comparison strings built from the
                // database rows below use the raw, unconverted field values.
                string searchText = conv.ConvertUnicodeToBetacodeAll((string)gridRow[1]);
                string highlightColour = "red";
                // A missing colour in column 2 leaves the default red.
                if (!Convert.IsDBNull(gridRow[2]))
                {
                    highlightColour = (string)gridRow[2];
                }
                DataRow searchRow = search.NewRow();
                searchRow[0] = searchText;
                searchRow[1] = highlightColour;
                // A duplicate criterion violates the primary key; the exception is swallowed, so
                // the first colour given for that text is the one kept.
                try
                {
                    search.Rows.Add(searchRow);
                }
                catch (SystemException)
                {
                }
            }

            // previousWord and previousValue carry word grouping between rows for MT, PES and
            // TARG. HebrewOrAramaic defaults to "@" and keeps the last value read. RecordId also
            // keeps its last value.
            string previousWord = "";
            string previousValue = "";
            string HebrewOrAramaic = "@";
            string RecordId = "";
            StringBuilder returnstring = new StringBuilder("");
            foreach (DataRow row2 in dataSet1.Tables[0].Rows)
            {
                string displayfieldvalue = row2[displayfield].ToString();
                int i = 0;
                // lookup starts as "[code]" and gains one "~field='value'" part per search field;
                // it becomes the query string of the word's link.
                string lookup = "[" + DatabaseCode + "]";
                string TooltipData = TooltipTemplate;
                string definitionfieldvalue = "";
                if (definitionfield != "")
                {
                    definitionfieldvalue = row2[definitionfield].ToString();
                }
                // Quotes are removed because the tooltip ends up inside a quoted HTML attribute or
                // tooltip element built by BuildHTMLPopup.
                definitionfieldvalue = definitionfieldvalue.Replace("\'", "");
                definitionfieldvalue = definitionfieldvalue.Replace("\"", "");
                TooltipData = TooltipData.Replace("[definitionfield]", definitionfieldvalue);
                string interlinearfieldvalue = "";
                if (interlinearfield != "")
                {
                    interlinearfieldvalue = row2[interlinearfield].ToString();
                }
                TooltipData = TooltipData.Replace("[interlinearfield]", interlinearfieldvalue);
                string HighlightWordCheck = "";
                // Each database names at most one display transform; an unrecognised name leaves
                // the raw field value.
                if (displayfieldtransform == "ConvertBetacodeHebrewToUnicode")
                {
                    // When the row has no HebrewOrAramaic column, the previous value, initially
                    // "@", is passed to the converter.
                    if (row2.Table.Columns.Contains("HebrewOrAramaic"))
                    {
                        HebrewOrAramaic = row2["HebrewOrAramaic"].ToString();
                    }
                    displayfieldvalue = conv.ConvertBetacodeHebrewToUnicode(displayfieldvalue, HebrewAccents, HebrewOrAramaic);
                }
                if (displayfieldtransform == "ConvertBetacodeGreekToUnicode") displayfieldvalue = conv.ConvertBetacodeGreekToUnicode(displayfieldvalue);
                if (displayfieldtransform == "ConvertBetacodeSyriacToUnicode") displayfieldvalue = conv.ConvertBetacodeSyriacToUnicode(displayfieldvalue);
                if (displayfieldtransform == "ConvertBetacodeSyriacToHebrewUnicode") displayfieldvalue = conv.ConvertBetacodeSyriacToHebrewUnicode(displayfieldvalue, HebrewAccents, "%");
                // The interlinear forms put the gloss in blue parentheses after the word, inside a
                // no-wrap span, and clear the tooltip because the gloss is already shown.
                if (displayfieldtransform == "ConvertBetacodeSyriacToInterlinear")
                {
                    displayfieldvalue = "<span style='white-space:nowrap'>" + "<span class='syriacfont'>" + conv.ConvertBetacodeSyriacToUnicode(displayfieldvalue) + "</span>";
                    displayfieldvalue = displayfieldvalue + "<SPAN class='interlinearfont' dir='ltr'>&nbsp;(<span" + " style='color: blue'>" + definitionfieldvalue.Replace("\r\n", "") + "</span>)&nbsp;" + "</span></span>\r\n";
                    TooltipData = "";
                }
                if (displayfieldtransform == "ConvertBetacodeHebrewToInterlinear")
                {
                    // Punctuation and marker characters are stripped before the Hebrew-script
                    // conversion.
                    displayfieldvalue = displayfieldvalue.Replace(",", "").Replace(".", "").Replace(":", "");
                    displayfieldvalue = displayfieldvalue.Replace("_", "").Replace("-", "").Replace("'", "").Replace("%", "");
                    displayfieldvalue = "<span style='white-space:nowrap'>" + "<span class='hebrewfont'>" + conv.ConvertBetacodeSyriacToHebrewUnicode(displayfieldvalue, "%", "%") + "</span>";
                    displayfieldvalue = displayfieldvalue + "<SPAN class='interlinearfont' dir='ltr'>&nbsp;(<span" + " style='color: blue'>" + definitionfieldvalue.Replace("\r\n", "") + "</span>)&nbsp;" + "</span></span>\r\n";
                    TooltipData = "";
                }
                // Each "<span class='X'" gets hover handlers. Renaming to "xxclass" first marks
                // the spans still to be done, and each replacement writes "class" back, so the
                // loop ends. 15 is the length of "<span xxclass='". For example, class w1 becomes
                // "<span class='w1' onmouseover='bchoveron(this,"w1")'
                // onmouseout='bchoveroff(this,"w1")'".
                if (displayfieldtransform == "ExpandHTMLClassForHover")
                {
                    displayfieldvalue = displayfieldvalue.Replace("<span class='", "<span xxclass='");
                    while (displayfieldvalue.Contains("<span xxclass='"))
                    {
                        int spanStart = displayfieldvalue.IndexOf("<span xxclass='");
                        int classStart = spanStart + 15;
                        int classEnd = displayfieldvalue.IndexOf("'", classStart);
                        string className = displayfieldvalue.Substring(classStart, classEnd - classStart);
                        string replacement = "<span class='" + className + "' onmouseover='bchoveron(this,\"" + className + "\")' onmouseout='bchoveroff(this,\"" + className + "\")'";
                        displayfieldvalue = displayfieldvalue.Substring(0, spanStart) + replacement + displayfieldvalue.Substring(classEnd + 1);
                    }
                }
                // RecordId becomes the span class and the hover-handler argument in
                // BuildHTMLPopup.
                if(row2.Table.Columns.Contains("RecordId"))
                {
                    RecordId = row2["RecordId"].ToString();
                }
                // For each search field: try to highlight using the raw value, then convert the
                // value for display, add it to the lookup link and fill its tooltip placeholder.
                while (searchfields[i] != null)
                {
                    string lookupfield = row2[searchfields[i]].ToString();
                    // Empty values skip highlighting but are still added to the lookup and the
                    // tooltip.
                    if (lookupfield != "")
                    {
                        string comparisonstring = "";
                        // A Morphology field is paired with the field before it, giving "prev='a'
                        // and morph='b'", so it can never be the first entry. The string has the
                        // same form as the criteria keys in the search table.
                        if (searchfields[i].Contains("Morphology"))
                        {
                            string temp = row2[searchfields[i - 1]].ToString();
                            comparisonstring = searchfields[i - 1] + "='" + temp + "' and " + searchfields[i] + "='" + lookupfield + "'";
                        }
                        else
                        {
                            comparisonstring = searchfields[i] + "='" + lookupfield + "'";
                        }
                        DataRow rowj = search.Rows.Find(comparisonstring);
                        if (rowj != null)
                        {
                            // Colour precedence when several criteria match: the first match sets
                            // the colour, and a green result is replaced by any later match.
                            // Otherwise a later green or blue is ignored, red replaces only blue,
                            // and any other colour always replaces the current one. Trace: blue
                            // then red gives red; red then blue stays red; red then purple gives
                            // purple.
                            string value = rowj[1].ToString();
                            if (HighlightWordCheck == "")
                            {
                                HighlightWordCheck = " style='color:" + value + "'";
                            }
                            else if (HighlightWordCheck == " style='color:green'")
                            {
                                HighlightWordCheck = " style='color:" + value + "'";
                            }
                            else
                            {
                                switch (value)
                                {
                                    case "green": break;
                                    case "blue": break;
                                    case "red":
                                        if (HighlightWordCheck == " style='color:green'")
                                        { HighlightWordCheck = " style='color:" + value + "'"; }
                                        if (HighlightWordCheck == " style='color:blue'")
                                        { HighlightWordCheck = " style='color:" + value + "'"; }
                                        break;
                                    default:
                                        HighlightWordCheck = " style='color:" + value + "'";
                                        break;
                                }
                            }
                        }
                    }
                    // The conversions below apply only to the display, lookup and tooltip copies,
                    // after the comparison has used the raw betacode.
                    if (searchfieldstransform[i] == "ConvertBetacodeHebrewToUnicode")
                    {
                        lookupfield = conv.ConvertBetacodeHebrewToUnicode(lookupfield, "Y", "@");
                    }
                    if (searchfieldstransform[i] == "ConvertBetacodeSyriacToUnicode")
                    {
                        lookupfield = conv.ConvertBetacodeSyriacToUnicode(lookupfield);
                    }
                    if (searchfieldstransform[i] == "ConvertBetacodeSyriacToHebrewUnicode")
                    {
                        lookupfield = conv.ConvertBetacodeSyriacToHebrewUnicode(lookupfield, "Y", "%");
                    }
                    if (searchfieldstransform[i] == "ConvertBetacodeGreekToUnicode")
                    {
                        lookupfield = conv.ConvertBetacodeGreekToUnicode(lookupfield);
                    }
                    // The paired field's value is converted with only the Hebrew or Greek
                    // transform, whichever its transform entry names.
                    if (searchfields[i].Contains("Morphology"))
                    {
                        string temp = row2[searchfields[i - 1]].ToString();
                        if (searchfieldstransform[i - 1] == "ConvertBetacodeHebrewToUnicode") temp = conv.ConvertBetacodeHebrewToUnicode(temp, "Y", "@");
                        if (searchfieldstransform[i - 1] == "ConvertBetacodeGreekToUnicode") temp = conv.ConvertBetacodeGreekToUnicode(temp);
                        lookup = lookup + "~" + searchfields[i - 1] + "='" + temp + "' and " + searchfields[i] + "='" + lookupfield + "'";
                    }
                    else
                    {
                        lookup = lookup + "~" + searchfields[i] + "='" + lookupfield + "'";
                    }
                    // Template placeholders are written as "[fieldname]" and receive the converted
                    // value.
                    TooltipData = TooltipData.Replace("[" + searchfields[i] + "]", lookupfield);
                    if (searchfields[i].Contains("GrkMorphology"))
                    {
                        TooltipData = TooltipData.Replace("[GrkMorphologyExpand]", morph.ExpandGrkMorphology(lookupfield));
                    }
                    // The Hebrew morphology expansion is given the language flag followed by the
                    // code.
                    if (searchfields[i].Contains("HebMorphology") && row2.Table.Columns.Contains("HebrewOrAramaic"))
                    {
                        HebrewOrAramaic = row2["HebrewOrAramaic"].ToString();
                        TooltipData = TooltipData.Replace("[HebMorphologyExpand]", morph.ExpandHebMorphology(HebrewOrAramaic + lookupfield));
                    }
                    i++;
                }
                // Databases other than MT, PES and TARG put a space before every row; a Variant
                // value of "Y" colours the word silver, replacing any search highlight.
                if (DatabaseType != "Bible.Morph.MT" & DatabaseType != "Bible.Morph.PES" & DatabaseType != "Bible.Morph.TARG")
                {
                    returnstring.Append(" ");
                    string variant = "";
                    if (row2.Table.Columns.Contains("Variant"))
                    {
                        variant = row2["Variant"].ToString();
                        if (variant == "Y")
                        {
                            HighlightWordCheck = " style='color:Silver'";
                        }
                    }
                    string editions = "";
                    if (row2.Table.Columns.Contains("Editions"))
                    {
                        editions = row2["Editions"].ToString();
                    }
                    string spellingVariants = "";
                    if (row2.Table.Columns.Contains("SpellingVariants"))
                    {
                        spellingVariants = row2["SpellingVariants"].ToString();
                    }
                    string meaningVariants = "";
                    if (row2.Table.Columns.Contains("MeaningVariants"))
                    {
                        meaningVariants = row2["MeaningVariants"].ToString();
                    }
                    // Variant details are added to the tooltip when the word is a variant, lists
                    // several editions (separated by comma or semicolon), or has meaning variants.
                    if (variant == "Y" | editions.Contains(",") | editions.Contains(";") | meaningVariants != "")
                    {
                        TooltipData = TooltipData + "<br>Variants: " + editions;
                        TooltipData = TooltipData + " " + spellingVariants;
                        TooltipData = TooltipData + " " + meaningVariants.Replace("\"", "");
                    }
                }
                else
                { 
                    // MT, PES and TARG rows can share one Word value, for example the parts of a
                    // compound word; separators and the optional no-wrap span are written only
                    // when the Word value changes, and word "1" gets no leading separator.
                    string MTWord = row2["Word"].ToString();
                    if (MTWord != previousWord)
                    {
                        if (MTWord != "1")
                        {
                            if(OverrideTooltip == "Y") returnstring.Append("</span>");
                            if (!previousValue.EndsWith("־")) returnstring.Append(" "); // this checks whether the word ends with a maqqaf and omits the space if so
                        }
                        if(OverrideTooltip=="Y") returnstring.Append("<span style=\"white-space:nowrap\">");
                    }
                    previousWord = MTWord;
                    // Ketiv, qere and variant colours replace any search highlight, and their
                    // label is appended to the tooltip.
                    if (DatabaseType == "Bible.Morph.MT")
                    {
                        RTL = "HE";
                        string KetivQere = row2["KetivQere"].ToString();
                        if(KetivQere=="Q")
                        {
                            HighlightWordCheck = " style='color:darkgray'";
                            TooltipData += "Qere";
                        }
                        if (KetivQere == "K")
                        {
                            HighlightWordCheck = " style='color:LightSteelBlue'";
                            TooltipData += "Ketiv";
                        }
                        if (KetivQere == "V")
                        {
                            HighlightWordCheck = " style='color:Silver'";
                            TooltipData += "Variant";
                        }
                    }
                    // PES uses its Variant column as a code; each code sets its own colour and
                    // tooltip label.
                    if (DatabaseType == "Bible.Morph.PES")
                    {
                        RTL = "HE";
                        string KetivQere = row2["Variant"].ToString();
                        if (KetivQere == "Y")
                        {
                            HighlightWordCheck = " style='color:Silver'";
                            TooltipData += "Variant";
                        }
                        if (KetivQere == "E")
                        {
                            HighlightWordCheck = " style='color:darkgray'";
                            TooltipData += "ETCBC";
                        }
                        if (KetivQere == "B")
                        {
                            HighlightWordCheck = " style='color:LightSteelBlue'";
                            TooltipData += "Bauscher";
                        }
                    }
                    if (DatabaseType == "Bible.Morph.TARG")
                    {
                        RTL = "HE";
                        string KetivQere = row2["Variant"].ToString();
                        if (KetivQere == "Y")
                        {
                            HighlightWordCheck = " style='color:Silver'";
                            TooltipData += "Variant";
                        }
                    }
                }
                string suffix = "";
                // GNT edition marks are split off the word: a leading mark becomes its own red
                // toggle link before the word, and everything from the closing mark onward becomes
                // a toggle link appended after it.
                if (DatabaseType == "Bible.Morph.GNT")
                {
                    if (displayfieldvalue.Substring(0, 1) == "⸀")
                    {
                        displayfieldvalue = displayfieldvalue.Substring(1);
                        returnstring.Append("<a class=\"toggle\" href=\"#\" style=\"color:red\">⸀</a>");
                    }
                    if (displayfieldvalue.Substring(0, 1) == "⸂")
                    {
                        displayfieldvalue = displayfieldvalue.Substring(1);
                        returnstring.Append("<a class=\"toggle\" href=\"#\" style=\"color:red\">⸂</a>");
                    }
                    if (displayfieldvalue.Contains("⸃"))
                    {
                        suffix = "<a class=\"toggle\" href=\"#\" style=\"color:red\">" + displayfieldvalue.Substring(displayfieldvalue.IndexOf("⸃")) + "</a>";
                        displayfieldvalue = displayfieldvalue.Substring(0, displayfieldvalue.IndexOf("⸃"));
                    }
                }
                // Only "Bible.Morph" databases get the tooltip link; the others append the display
                // text as it is.
                if (DatabaseType.StartsWith("Bible.Morph"))
                {
                    returnstring.Append(BuildHTMLPopup("https://lookup.example/lookup.aspx?lookup=" + lookup, TooltipData, displayfieldvalue, HighlightWordCheck, RTL, RecordId));
                }
                else
                {
                    returnstring.Append(displayfieldvalue);
                }
                returnstring.Append(suffix);
                // Kept so the next word change can test for a trailing maqqaf.
                previousValue = displayfieldvalue;
            }
            // RSV output has every "@" removed.
            if (DatabaseCode == "RSV")
            {
                returnstring.Replace("@", "");
            }
            // "vvv" markers in the text become a light-grey arrow.
            returnstring = returnstring.Replace("vvv", "<span style='color: lightgrey'>→</span>");
            // When the verse shown differs from the one asked for, the actual VerseID is appended
            // in brackets so the reader can see the substitution.
            if (OriginalVerseId != VerseID) returnstring.Append("<span class='stdfont' dir='ltr' style='white-space:nowrap'>[" + VerseID + "]</span>");
            return returnstring.ToString();
        }

        /// <summary>
        /// Gives the verse as raw display-field text, without conversion, highlighting or links. It
        /// uses the same settings, book filters and query building as GetVerse, but does not route
        /// parallel-table codes.
        /// </summary>
        string GetVerseBetacode(string VerseID, string DatabaseCode, string OriginalVerseId, string StartReference, string EndReference)
        {
            if (VerseID == "") return "";
            var row = DbCodes.Rows.Find(DatabaseCode);
            string connectstring = (string)row["connectstring"];
            string connectvia = (string)row["connectvia"];
            string tablename = (string)row["tablename"];
            string SELECTclause = (string)row["SELECTclause"];
            string FROMclause = (string)row["FROMclause"];
            string displayfield = (string)row["displayfield"];
            string displayfieldtransform = (string)row["displayfieldtransform"];
            string definitionfield = (string)row["definitionfield"];
            string versification = (string)row["versification"];
            string[] searchfields = (string[])row["searchfields"];
            string[] searchfieldstransform = (string[])row["searchfieldstransform"];
            string DatabaseType = (string)row["DatabaseType"];
            string PrefetchSwitch = (string)row["PreFetch"];
            if (DatabaseType == "Bible.Morph.GNT")
            {
                string book = VerseID.Substring(0, VerseID.IndexOf(" "));
                if (!("Matt|Mark|Luke|John|Acts|Rom|1Cor|2Cor|Gal|Eph|Phil|Col|1Thess|2Thess|1Tim|2Tim|Titus|Phlm|Heb|Jas|1Pet|2Pet|1John|2John|3John|Jude|Rev".Contains(book))) return "";
            }
            if (DatabaseType == "Bible.Morph.MT")
            {
                string book = VerseID.Substring(0, VerseID.IndexOf(" "));
                if (!("Gen|Exod|Lev|Num|Deut|Josh|Judg|Ruth|1Sam|2Sam|1Kgs|2Kgs|1Chr|2Chr|Ezra|Neh|Esth|Job|Ps|Prov|Eccl|Song|Isa|Jer|Lam|Ezek|Dan|Hos|Joel|Amos|Obad|Jonah|Mic|Nah|Hab|Zeph|Hag|Zech|Mal".Contains(book))) return "";
            }
            if (DatabaseType == "Bible.Morph.LXX")
            {
                string book = VerseID.Substring(0, VerseID.IndexOf(" "));
                if (!("Gen|Exod|Lev|Num|Deut|Josh|Judg|Ruth|1Sam|2Sam|1Kgs|2Kgs|1Chr|2Chr|1Esd|2Esd|Ezra|Neh|Esth|Job|Ps|Prov|Eccl|Song|Isa|Jer|Lam|Ezek|Dan|Hos|Joel|Amos|Obad|Jonah|Mic|Nah|Hab|Zeph|Hag|Zech|Mal|TobS|PsSol|BelTh|DanTh|SusTh|Tob|Jdt|Wis|Bar|EpJer|PrAzar|Sus|Bel|1Macc|2Macc|1Esd|PrMan|2Esd|3Macc|4Macc|Ps151|Sir|AddEsth|Sp|Ode|Preface|JoshA|JudgA|JoshB|JudgB|Lao|PsLXX".Contains(book))) return "";
            }
            string VerseIDSql = VerseID.Replace("'", "''");
            string sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID = '" + VerseIDSql + "'";
            if (MTVariantDisplay == "Y" && DatabaseType == "Bible.Morph.MT") sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID = '" + VerseIDSql + "'" + " UNION " + "SELECT MTVAR.* FROM MT.MTVAR where VerseID = '" + VerseIDSql + "'"+ " ORDER BY WordNumber";
            if (VerseID.IndexOf("-") > -1)
            {
                string bookChapter = VerseID.Substring(0, VerseID.IndexOf(":")).Replace("'", "''");
                string verseRange = VerseID.Substring(VerseID.IndexOf(":") + 1);
                int firstVerse = Convert.ToInt32(verseRange.Substring(0, verseRange.IndexOf("-")));
                int lastVerse = Convert.ToInt32(verseRange.Substring(verseRange.IndexOf("-") + 1));
                StringBuilder verseList = new StringBuilder();
                for (int verse = firstVerse; verse <= lastVerse; verse++)
                {
                    if (verseList.ToString() == "") verseList.Append("'" + bookChapter + ":" + Convert.ToString(verse) + "'");
                    else verseList.Append(",'" + bookChapter + ":" + Convert.ToString(verse) + "'");
                }
                string orderfield = "versecode";
                if (versification == "Bible.ORG") orderfield = "versecodeORG";
                if (versification == "Bible.LXX") orderfield = "versecodeLXX";
                if (versification == "Bible.VUL") orderfield = "versecodeVUL";
                sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID in (" + verseList.ToString() + ") ORDER BY " + orderfield;
            }
            if (StartReference != "")
            {
                string startNumber = SqlNumber(StartReference);
                string endNumber = SqlNumber(EndReference);
                if (DatabaseType == "Bible.Morph.MT") sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseID = '" + VerseIDSql + "'" + " and WordNumber >= " + startNumber + " and WordNumber <= " + endNumber + " ORDER BY WordNumber";
                if (DatabaseType == "Bible.Morph.LXX") sql = "SELECT " + SELECTclause + " FROM " + FROMclause + " where VerseIDPlus = '" + VerseIDSql + "'" + " and Sequence >= " + startNumber + " and Sequence <= " + endNumber + " ORDER BY Sequence";
            }
            DataSet dataSet1 = ExecuteQueryAndReturnResults(connectvia, connectstring, sql);

            string previousWord = "";
            string previousValue = "";
            StringBuilder returnstring = new StringBuilder("");
            foreach (DataRow row2 in dataSet1.Tables[0].Rows)
            {
                string displayfieldvalue = row2[displayfield].ToString();
                // Non-MT rows are each preceded by a space; MT rows of the same Word are joined
                // directly, and a new word gets a space unless the previous text ends with a
                // hyphen.
                if(DatabaseType!="Bible.Morph.MT")
                {
                    returnstring.Append(" ");
                }
                else
                { 
                    string MTWord = row2["Word"].ToString();
                    if (MTWord != previousWord)
                    {
                        if(!previousValue.EndsWith("-")) returnstring.Append(" ");
                        previousWord = MTWord;
                    }
                }
                returnstring.Append(displayfieldvalue);
                previousValue = displayfieldvalue;
            }
            if (DatabaseCode == "RSV")
            {
                returnstring.Replace("@", "");
            }
            // The arrow uses double-quoted style here, unlike GetVerse.
            returnstring = returnstring.Replace("vvv", "<span style=\"color: lightgrey\">→</span>");
            // Trim removes the leading space added before the first row.
            return returnstring.ToString().Trim(); 
        }

        /// <summary>
        /// Parses the text as an invariant-culture decimal and formats it again, e.g. " 3.5 " gives
        /// "3.5"; text that is not a number throws FormatException instead of reaching the SQL.
        /// </summary>
        private static string SqlNumber(string value)
        {
            return decimal.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Wraps one word in an anchor whose link is href and whose tooltip is title, after
        /// removing NoteId parts from both. OverrideTooltip chooses between a custom tooltiptext
        /// element and the native title attribute.
        /// </summary>
        string BuildHTMLPopup(string href, string title, string displaytext, string highlight, string Language, string RecordId)
        {
            string strReturn;
            // Takes the text from "~NoteId=" up to, but not including, the first quote found at
            // least 12 characters later, and removes it from href only when that text ends with
            // "-'".
            if(href.Contains("~NoteId="))
            {
                int noteStart = href.IndexOf("~NoteId=");
                int noteEnd = href.IndexOf("'", noteStart + 12);
                if (noteEnd > noteStart)
                {
                    string noteText = href.Substring(noteStart, noteEnd - noteStart);
                    if (noteText.EndsWith("-'"))
                    {
                        href = href.Replace(noteText, "");
                    }
                }
            }
            // Removes from "NoteId" through the next "-\r\n" found at least 10 characters on; the
            // noteEnd > noteStart check keeps the title when that test fails.
            if (title.Contains("NoteId:"))
            {
                int noteStart = title.IndexOf("NoteId");
                int noteEnd = title.IndexOf("-\r\n", noteStart + 10) + 3;
                if (noteEnd > noteStart)
                {
                    string noteText = title.Substring(noteStart, noteEnd - noteStart);
                    title = title.Replace(noteText, "");
                }
            }
            strReturn = "";
            // With OverrideTooltip "Y" the tooltip HTML stays inside a tooltiptext element that
            // the page styles, so "<br>" markup still renders.
            if (OverrideTooltip == "Y")
            {
                strReturn = strReturn + "<a class='tooltip' href=\"" + href + "\"";
                strReturn = strReturn + " onmouseover=\"bchoveron(this,'" + RecordId + "')\"";
                strReturn = strReturn + " onmouseout=\"bchoveroff(this,'" + RecordId + "')\"";
                strReturn += ">";
                strReturn = strReturn + "<tooltiptext>" + title + "</tooltiptext>";
                strReturn = strReturn + "<span class='" + RecordId + "' " + highlight + ">" + displaytext + "</span></a>";
            }
            else
            {
                // A title attribute shows plain text, so "<br>" is turned into line breaks; the
                // title is single-quoted, which is why GetVerse strips quotes from definitions.
                title = title.Replace("<br>", "\r\n");
                strReturn = strReturn + "<a href=\"" + href + "\"";
                strReturn = strReturn + " onmouseover=\"bchoveron(this,'" + RecordId + "')\"";
                strReturn = strReturn + " onmouseout=\"bchoveroff(this,'" + RecordId + "')\"";
                strReturn = strReturn + "title='" + title + "'";
                strReturn += ">";
                strReturn = strReturn + "<span class='" + RecordId + "' " + highlight + ">" + displaytext + "</span></a>";
            }
            return strReturn;
        }

        /// <summary>
        /// Opens the search builder.
        /// </summary>
        private void searchBuilderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegExpBuilder();
        }

        /// <summary>
        /// Builds the parallel table.
        /// </summary>
        private void createParallelTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CreateParallelTable();
        }

        /// <summary>
        /// Imports the Brenton text from HTML.
        /// </summary>
        private void uploadBrentonToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uploadBrentonFromHTMLToolStripMenuItem_Click();
        }

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Runs the same handler as the MGNT upload menu item.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            uploadMGNTToolStripMenuItem_Click(sender, e);
        }

        private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

        }

        private void BCForm_Load(object sender, EventArgs e)
        {

        }

        private void ConMenuWeb1_Opening(object sender, CancelEventArgs e)
        {

        }

        private void wordSearchToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Designer-style disposal: the components container is disposed only when called with
        /// disposing true, then the base Form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
