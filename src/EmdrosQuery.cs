/*
 * Turns Emdros query results over a Hebrew text database into HTML tables of verses, clauses,
 * phrases and words. Each word appears as a hover link whose tooltip carries its morphology, root
 * and lexical domain. ExecuteQuery runs QueryString and walks a nested sheaf by recursion
 * (EvaluateSheaf) or a flat sheaf (EvaluateFlatSheaf), and Mode decides which rows go into the
 * shared HTMLResult field. A second path calls ExecuteVerseQuery to fill the parallel Verselist
 * and Monadlist, then BuildHTMLResultsPage re-queries the words of each monad set. It pairs them
 * with a translation verse looked up by book, chapter and verse in a local OLE DB database.
 * Byte-encoded feature strings are decoded by ConvertToUnicode, and clause, phrase and function
 * codes are expanded by lookup methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web; 
using System.Data.OleDb; 
using System.Data;
using Emdros;

namespace BibleCrawler
{
    /// <summary>
    /// Keeps one Emdros environment for its whole lifetime. QueryString and Mode must be set before
    /// ExecuteQuery, and the list properties carry state from ExecuteVerseQuery into
    /// BuildHTMLResultsPage and into EvaluateFlatSheaf's highlighting.
    /// </summary>
    public class EmdrosQuery
    {
        /// <summary>
        /// Created once in the constructor against a MySQL backend with the UTF-8 charset. Every
        /// query method below executes through it, and enum feature values are turned into names
        /// through it.
        /// </summary>
        Emdros.EmdrosEnv env;

        private string _QueryString;
        /// <summary>
        /// Selects the layout: "ClauseAndPhrase", "TextOnly" or "TextAndTranslation". Any other
        /// value, including the initial null, gets no header row and no verse rows, though word
        /// links are still written.
        /// </summary>
        private string _Mode;
        /// <summary>
        /// True while a row's last cell is left open to receive word links. Any code that starts a
        /// new row or ends the table must first append "&lt;/p&gt;&lt;/td&gt;&lt;/tr&gt;" and reset
        /// this flag.
        /// </summary>
        private bool CellOpen;

        /// <summary>
        /// Parallel lists filled by ExecuteVerseQuery. Entry j of _Verselist is a verse label and
        /// entry j of _Monadlist is the string form of that verse object's monad set, so
        /// BuildHTMLResultsPage relies on both having the same length and order.
        /// </summary>
        private ArrayList _Verselist = new ArrayList();
        private ArrayList _Monadlist = new ArrayList();
        /// <summary>
        /// Comma-separated "self" ids gathered by EvaluateSheafToVerseList; ExecuteVerseQuery
        /// resets it to empty.
        /// </summary>
        private string idlist;
        
        /// <summary>
        /// Page text built by ExecuteQuery and the EvaluateSheaf recursion. It is cleared only
        /// after a query compiles, so a failed call leaves the previous page here.
        /// </summary>
        private string HTMLResult;

        /// <summary>
        /// Parallel lists read by EvaluateFlatSheaf. A word whose feature string equals
        /// SearchTermlist[i] is colored with SearchHighlightlist[i]. Terms must be written as
        /// "name=value", with the value in double quotes for domain, root and
        /// vocalized_lexeme_utf8.
        /// </summary>
        private ArrayList _SearchTermlist = new ArrayList();
        private ArrayList _SearchHighlightlist = new ArrayList();

        System.Text.UnicodeEncoding uniEncoding = new System.Text.UnicodeEncoding();

       /// <summary>
       /// Mode and the lists are not set here: Mode stays null until assigned, and the lists start
       /// empty.
       /// </summary>
       public EmdrosQuery()
       {
           env = new EmdrosEnv(eOutputKind.kOKConsole, eCharsets.kCSUTF8, "localhost", "emdf", "changeme", "wihebplus", eBackendKind.kMySQL);
           _QueryString = "";
       }

       public string QueryString
       {
           get
           {
               return _QueryString;
           }
           set
           {
               _QueryString = value;
           }
       }

       public string Mode
       {
           get
           {
               return _Mode;
           }
           set
           {
               _Mode = value;
           }
       }

       /// <summary>
       /// The setter replaces the list that ExecuteVerseQuery appends to. Nothing clears it between
       /// calls, so entries from repeated verse queries accumulate.
       /// </summary>
       public ArrayList Verselist
       {
           get
           {
               return _Verselist;
           }
           set
           {
               _Verselist = value;
           }
       }

       public ArrayList Monadlist
       {
           get
           {
               return _Monadlist;
           }
           set
           {
               _Monadlist = value;
           }
       }

       public ArrayList SearchTermlist
       {
           get
           {
               return _SearchTermlist; 
           }
           set
           {
               _SearchTermlist = value;
           }
       }

       public ArrayList SearchHighlightlist
       {
           get
           {
               return _SearchHighlightlist;
           }
           set
           {
               _SearchHighlightlist = value;
           }
       }

       /// <summary>
       /// Reads the features of every matched object in every straw in list order and appends HTML
       /// to HTMLResult, then recurses into each object's nested sheaf. Feature values live in
       /// locals of this call, so a nested call starts with empty book, chapter, verse and
       /// morphology. Order in the feature list matters: each output step reads whatever has been
       /// captured so far. Suffix and the morphology features must come before text,
       /// clause_constituent_relation before clause_type, and phrase_function before phrase_type.
       /// </summary>
       private void EvaluateSheaf(Emdros.Sheaf Shf)
       {
           // Each call, including every recursive one, opens its own connection to the translation
           // database and closes it when its loops end.
           OleDbConnection conection = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\Data\InsertBible\RSV.mdb"); 
           OleDbCommand oconnection = new OleDbCommand();
           oconnection.CommandType = CommandType.Text;
           oconnection.Connection = conection;

           string RSVText = "";

           conection.Open();

           Emdros.SheafConstIterator it_shf = Shf.const_iterator();
           string value;
           string book = "";
           string chapter = "";
           string verse = "";
           string domain = "";
           string suffix = "";
           
           string part_of_speech = "";
           string noun_type = "";
           string pronoun_type = "";
           string state = "";
           string stem = "";
           string tense = "";
           string person = "";
           string number = "";
           string gender = "";
           string root = "";

           string vocLex = "";
           string text = "";
           string pS = "";
           string rel = "";
           

           while (it_shf.hasNext())
           {
               Emdros.StrawConstIterator it_straw = it_shf.current().const_iterator();
               while (it_straw.hasNext())
               {
                   Emdros.MatchedObject obj = it_straw.current();
                   string objTypeName = obj.getObjectTypeName();
                   // A new Verse object ends any row whose word cell is still open, so the
                   // previous verse's words stay in their own row.
                   if (objTypeName == "Verse" && CellOpen)
                   {
                       HTMLResult = HTMLResult + "</p></td></tr>";
                       CellOpen = false;
                   }

                   Emdros.StringListConstIterator it_list = obj.getFeatureList().const_iterator();
                   Emdros.EMdFValue fValue;

                   while (it_list.hasNext())
                   {
                       string featureName = it_list.current();
                       fValue = obj.getEMdFValue(featureName);
                       // Values are turned into strings by kind. Any kind other than string,
                       // integer or enum leaves the value empty.
                       Emdros.eEVkind eKind = fValue.getKind();
                       value = "";

                       if (eKind == Emdros.eEVkind.kEVString)
                           value = fValue.getString();
                       if (eKind == Emdros.eEVkind.kEVInt)
                           value = Convert.ToString(fValue.getInt());
                       if (eKind == Emdros.eEVkind.kEVEnum)
                       {
                           System.Boolean found = true;
                           int enumeration = fValue.getEnum();
                           // Enum values are named through the enum type "<feature>_e". Book uses
                           // "book_name_e" instead, so book holds the long name used in the verse
                           // label and in the translation lookup.
                           value = env.getEnumConstNameFromValue(enumeration, featureName + "_e", ref found);
                           if (featureName == "book")
                           {
                               value = env.getEnumConstNameFromValue(enumeration, featureName + "_name_e",ref found);
                           }
                       }

                       if (featureName == "book")
                       {
                           book = value;
                       }

                       if (featureName == "chapter")
                       {
                           chapter = value;
                       }

                       // The verse feature writes the verse row, so book and chapter must already
                       // have been read, earlier in the same call.
                       if (featureName == "verse")
                       {
                           verse = value;
                           // In this mode the verse label gets a row of its own and no cell stays
                           // open, because clause and phrase rows follow beneath it.
                           if (Mode == "ClauseAndPhrase")
                           {
                               // The label cell reads "book chapter:verse"; for example, book "B",
                               // chapter "1" and verse "3" give "B 1:3".
                               HTMLResult = HTMLResult + "<tr> <td width = 100> <p> " + book + " " + chapter + ":" + verse + "</p> </td> </tr>";
                               CellOpen = false;
                           }
                           // Leaves a right-aligned cell open so the verse's word links land
                           // beside the label.
                           if (Mode == "TextOnly")
                           {
                               HTMLResult = HTMLResult + "<tr> <td width = 100> <p> " + book + " " + chapter + ":" + verse + "</p> </td> ";
                               HTMLResult = HTMLResult + "<td><p align=right>";
                               CellOpen = true;
                           }
                           if (Mode == "TextAndTranslation")
                           {
                               // The translation table is keyed by short book names, so the first
                               // four characters are tried first. A few prefixes are remapped, for
                               // example a name starting "Psal" becomes "Ps" and one starting
                               // "I_Sa" becomes "1Sam".
                               string short_book = book.Substring(0, Math.Min(4, book.Length));
                               if (short_book == "Psal")
                               {
                                   short_book = "Ps";
                               }
                               if (short_book == "I_Sa")
                               {
                                   short_book = "1Sam";
                               }
                               if (short_book == "II_S")
                               {
                                   short_book = "2Sam";
                               }
                               if (short_book == "I_Ki")
                               {
                                   short_book = "1Kgs";
                               }
                               if (short_book == "II_K")
                               {
                                   short_book = "2Kgs";
                               }
                               if (short_book == "I_Ch")
                               {
                                   short_book = "1Chr";
                               }
                               if (short_book == "II_C")
                               {
                                   short_book = "2Chr";
                               }

                               // The "?" placeholders are positional, so book, chapter and verse
                               // must be added in exactly this order. The "@" names only label the
                               // parameters.
                               oconnection.CommandText = "SELECT Versetext FROM Bible WHERE book = ? and chapter = ? and verse = ?";
                               oconnection.Parameters.Clear();
                               oconnection.Parameters.AddWithValue("@book", short_book);
                               oconnection.Parameters.AddWithValue("@chapter", chapter);
                               oconnection.Parameters.AddWithValue("@verse", verse);
                               RSVText = (string)oconnection.ExecuteScalar();
                               
                               // When no row matches, the first three characters are tried
                               // instead. For a name such as "Genesis", "Gene" misses and "Gen" is
                               // then queried.
                               if (RSVText == null)
                               {
                                   short_book = book.Substring(0, Math.Min(3, book.Length));
                                   oconnection.Parameters.Clear();
                                   oconnection.Parameters.AddWithValue("@book", short_book);
                                   oconnection.Parameters.AddWithValue("@chapter", chapter);
                                   oconnection.Parameters.AddWithValue("@verse", verse);
                                   RSVText = (string)oconnection.ExecuteScalar();
                               }

                               // "@" characters are stripped from the fetched text. A verse found
                               // by neither lookup stays null, and the concatenation below leaves
                               // its translation cell empty.
                               if (RSVText != null)
                               {
                                   RSVText = RSVText.Replace("@", "");
                               }

                               // Row layout in this mode is label, translation, then an open
                               // right-aligned cell for the Hebrew word links.
                               HTMLResult = HTMLResult + "<tr> <td width = 100> <p> " + book + " " + chapter + ":" + verse + "</p> </td> <td> <p> " + RSVText + " </p> </td>";
                               HTMLResult = HTMLResult + "<td><p align=right>";
                               CellOpen = true;
                           }

                       }

                      

                       // Stored for the next clause_type in this call, so it must come before
                       // clause_type in the feature list.
                       if (featureName == "clause_constituent_relation")
                       {
                           rel = value;
                       }
                       if (Mode == "ClauseAndPhrase")
                       {
                           // Each clause gets its own row, with an empty first cell that places it
                           // under the Clause column. Any open word cell is closed first.
                           if (featureName == "clause_type")
                           {
                               if (CellOpen)
                               {
                                   HTMLResult = HTMLResult + "</p></td></tr>";
                                   CellOpen = false;
                               }

                               string ct_value = value;
                               string CType = GetClauseType(ct_value);
                               string rel1 = GetClauseConstituentRelation(rel);

                               HTMLResult = HTMLResult + "<tr><td width = 75><p></p></td>";  // clause
                               HTMLResult = HTMLResult + "<td><p>";
                               if (rel1 == "none:")
                               {
                                   rel1 = "";
                               }
                               // The link target joins the raw code, expanded type, raw relation
                               // and expanded relation with "~". The tooltip shows the expanded
                               // type over the expanded relation, and the raw code is the visible
                               // text.
                               HTMLResult = HTMLResult + BuildHTMLPopup("[clause]~" + ct_value + "~" + CType + "~" + rel + "~" + rel1, CType + "\r\n" + rel1, ct_value, "");
                               HTMLResult = HTMLResult + "</p></td></tr>";
                               CellOpen = false;
                           }
                           if (featureName == "phrase_function")
                           {
                               pS = value;
                           }
                           // Phrase rows skip two empty cells to sit under the Phrase column. They
                           // leave the last cell open so that the word links written after them
                           // fill it.
                           if (featureName == "phrase_type")
                           {
                               if (CellOpen)
                               {
                                   HTMLResult = HTMLResult + "</p></td></tr>";
                                   CellOpen = false;
                               }

                               string pt_value = value;
                               string PType = GetPhraseType(pt_value);
                               string FType = GetFunctionType(pS);

                               HTMLResult = HTMLResult + "<tr><td width = 75><p></p></td>";
                               HTMLResult = HTMLResult + "<td width = 75><p></p></td>";
                               HTMLResult = HTMLResult + "<td><p>";
                               // The link target carries the raw type, expanded type, raw function
                               // and expanded function. The visible text is the phrase code with
                               // the function code on a second line.
                               HTMLResult = HTMLResult + BuildHTMLPopup("[phrase]~" + pt_value + "~" + PType + "~" + pS + "~" + FType + "~", PType + "\r\n" + pS + ":" + FType, pt_value + "\r\n" + pS, "");
                               HTMLResult = HTMLResult + "</p></td>";
                               HTMLResult = HTMLResult + "<td><p align=right>";
                               CellOpen = true;
                           }
                       }
                      
                       if (featureName == "suffix")
                       {
                           suffix = value;
                       }
                       if (featureName == "domain")
                       {
                           domain = value;
                       }
                       if (featureName == "part_of_speech")
                       {
                           part_of_speech = value;
                       }
                       if (featureName == "noun_type")
                       {
                           noun_type = value;
                       }
                       if (featureName == "pronoun_type")
                       {
                           pronoun_type = value;
                       }
                       if (featureName == "state")
                       {
                           state = value;
                       }
                       if (featureName == "stem")
                       {
                           stem = value;
                       }
                       if (featureName == "tense")
                       {
                           tense = value;
                       }
                       if (featureName == "person")
                       {
                           person = value;
                       }
                       if (featureName == "number")
                       {
                           number = value;
                       }
                       if (featureName == "gender")
                       {
                           gender = value;
                       }
                       if (featureName == "root")
                       {
                           // Root and vocalized lexeme are decoded into character references as
                           // soon as they are read. Text is decoded only after its suffix is
                           // attached.
                           root = ConvertToUnicode(value);
                       }
                       if (featureName == "vocalized_lexeme_utf8")
                       {
                           vocLex = ConvertToUnicode(value);
                       }
                       if (featureName == "text")
                       {
                           // Text completes a word: the stored suffix is appended, the result is
                           // decoded and the popup is written. Suffix is then cleared so it does
                           // not attach to the next word. The morphology values are not cleared
                           // and carry over to later words in this call.
                           text = value + suffix;
                           text = ConvertToUnicode(text);

                           // Nine features are joined by spaces and the "none" placeholders are
                           // removed. For example, "X none none none none none none Y none" loses
                           // every "none " to become "X Y none", then the bare "none" to give "X Y
                           // ".
                           string morph = part_of_speech + " " + noun_type + " " + pronoun_type + " " + stem + " " + tense + " " + person + " " + number + " " + gender + " " + state;
                           // This long form, "name=value" pairs joined by " and ", goes into the
                           // link target. The short morph string goes into the tooltip.
                           string expMorph = "part_of_speech=" + part_of_speech + " and noun_type=" + noun_type + " and pronoun_type=" + pronoun_type + " and stem=" + stem + " and tense=" + tense + " and person=" + person + " and number=" + number + " and gender=" + gender + " and state=" + state;
                           morph = morph.Replace("none ", "");
                           morph = morph.Replace("none", "");

                           HTMLResult = HTMLResult + BuildHTMLPopup("[word]~" + vocLex + "~" + expMorph + "~" + root + "~" + domain, vocLex + "\r\n Morphology: " + morph + "\r\n Root: " + root + "\r\n LexDomain: " + domain, text, "");
                           suffix = "";
                       }
                      

                       it_list.next();
                   }
                   // An object's nested sheaf is evaluated after its own features, so the
                   // enclosing verse, clause or phrase row is written before the words inside it.
                   Emdros.Sheaf shf = obj.getSheaf();
                   if (shf != null)
                       EvaluateSheaf(shf);
                   
                   it_straw.next();
               }
               it_shf.next();
           }
           conection.Close();
       }

       /// <summary>
       /// Builds word links from a flat sheaf, with no rows and no recursion, and returns them
       /// rather than writing HTMLResult, so the caller chooses the cell they fill. It also
       /// compares each feature with SearchTermlist to color matching words. The morphology locals
       /// live across all objects, and only suffix is cleared after each word.
       /// </summary>
       private string EvaluateFlatSheaf(Emdros.FlatSheaf fShf) 
       {
           string HTML = "";
           string value;

           string suffix = "";
           string domain = "";

           string part_of_speech = "";
           string noun_type = "";
           string pronoun_type = "";
           string state = "";
           string stem = "";
           string tense = "";
           string person = "";
           string number = "";
           string gender = "";
           string root = "";

           string vocLex = "";
           string text = "";

           Emdros.FlatSheafConstIterator it_shf = fShf.const_iterator();
           while (it_shf.hasNext())
           {
               Emdros.FlatStrawConstIterator it_straw = it_shf.current().const_iterator();
               while (it_straw.hasNext())
               {
                   Emdros.MatchedObject obj = it_straw.current();
                   string objTypeName = obj.getObjectTypeName();
                   Emdros.StringListConstIterator it_list = obj.getFeatureList().const_iterator();

                   // Highlight and match note are reset for each object, so a match colors only
                   // that object's word. The match must be seen before the object's text feature
                   // to take effect.
                   string wordBold = "";
                   string matchFeature = "";

                   while (it_list.hasNext())
                   {
                       string featureName = it_list.current();
                       Emdros.EMdFValue fValue = obj.getEMdFValue(featureName);
                       

                       // A null value becomes an empty string, so the feature still takes part in
                       // the matching and output below.
                       if (fValue == null)
                       {
                           value = "";
                       }
                       else
                       {
                           Emdros.eEVkind eKind = fValue.getKind();
                           value = "";
                           if (eKind == Emdros.eEVkind.kEVString)
                               value = fValue.getString();
                           if (eKind == Emdros.eEVkind.kEVInt)
                               value = Convert.ToString(fValue.getInt());
                           // Unlike EvaluateSheaf, book gets no special case here and is named
                           // through the ordinary "_e" enum.
                           if (eKind == Emdros.eEVkind.kEVEnum)
                           {
                               System.Boolean found = true;
                               int enumeration = fValue.getEnum();
                               value = env.getEnumConstNameFromValue(enumeration, featureName + "_e", ref found);
                           }
                       }

                       if (featureName == "suffix")
                       {
                           suffix = value;
                       }
                       if (featureName == "domain")
                       {
                           domain = value;
                       }
                       if (featureName == "part_of_speech")
                       {
                           part_of_speech = value;
                       }
                       if (featureName == "noun_type")
                       {
                           noun_type = value;
                       }
                       if (featureName == "pronoun_type")
                       {
                           pronoun_type = value;
                       }
                       if (featureName == "state")
                       {
                           state = value;
                       }
                       if (featureName == "stem")
                       {
                           stem = value;
                       }
                       if (featureName == "tense")
                       {
                           tense = value;
                       }
                       if (featureName == "person")
                       {
                           person = value;
                       }
                       if (featureName == "number")
                       {
                           number = value;
                       }
                       if (featureName == "gender")
                       {
                           gender = value;
                       }
                       if (featureName == "root")
                       {
                           root = ConvertToUnicode(value);
                       }
                       if (featureName == "vocalized_lexeme_utf8")
                       {
                           vocLex = ConvertToUnicode(value);
                       }

                       // Renders the feature in the same "name=value" form that search terms use.
                       // Domain, root and lexeme values are quoted. Root and lexeme are decoded
                       // into real characters by ConvertToUnicodeChars, so they compare equal to
                       // terms typed as plain text.
                       string tmpFeature = featureName + "=" + value;
                       if (featureName == "domain")
                       {
                           tmpFeature = featureName + "=" + '"' + value + '"';
                       }
                       if (featureName == "vocalized_lexeme_utf8")
                       {
                           tmpFeature = featureName + "=" + '"' + ConvertToUnicodeChars(value) + '"';
                       }
                       if (featureName == "root")
                       {
                           tmpFeature = featureName + "=" + '"' + ConvertToUnicodeChars(value) + '"';
                       }


                       // The first equal term's index picks the color from the parallel list. For
                       // example, a match on "stem=x" at index 1, with SearchHighlightlist[1] set
                       // to "red", yields " style='color:red'" and a tooltip line "MATCH:stem=x".
                       if (SearchTermlist.Contains(tmpFeature))
                       {
                           int featureIndex = SearchTermlist.IndexOf(tmpFeature);
                           string color = (string)SearchHighlightlist[featureIndex];
                           wordBold = " style='color:" + color + "'";
                           matchFeature = "\r\nMATCH:" + featureName + "=" + value;
                           // For root and lexeme the tooltip shows the character-reference form
                           // stored a few steps earlier, not the raw value.
                           if (featureName == "vocalized_lexeme_utf8")
                           {
                               matchFeature = "\r\nMATCH:" + featureName + "=" + vocLex;
                           }
                           if (featureName == "root")
                           {
                               matchFeature = "\r\nMATCH:" + featureName + "=" + root;
                           }
                       }

                       if (featureName == "text")
                       {
                           text = value + suffix;
                           text = ConvertToUnicode(text);

                           string morph = part_of_speech + " " + noun_type + " " + pronoun_type + " " + stem + " " + tense + " " + person + " " + number + " " + gender + " " + state;
                           string expMorph = "part_of_speech=" + part_of_speech + " and noun_type=" + noun_type + " and pronoun_type=" + pronoun_type + " and stem=" + stem + " and tense=" + tense + " and person=" + person + " and number=" + number + " and gender=" + gender + " and state=" + state;
                           morph = morph.Replace("none ", "");
                           morph = morph.Replace("none", "");

                           // The highlight style goes into the inner span, and matchFeature is
                           // appended to the end of the tooltip.
                           HTML = HTML + BuildHTMLPopup("[word]~" + vocLex + "~" + expMorph + "~" + root + "~" + domain, vocLex + "\r\n Morphology: " + morph + "\r\n Root: " + root + "\r\n LexDomain: " + domain + matchFeature, text, wordBold);

                           suffix = "";
                       }


                       it_list.next();
                   }

                   it_straw.next();
               }
               it_shf.next();
           }
           return HTML;
       }

       /// <summary>
       /// Wraps displaytext in a hover link. Href carries the "~"-joined data string, title becomes
       /// the tooltip, and highlight is pasted into the inner right-to-left span as is, so it must
       /// be empty or begin with a space. Displaytext is inserted unchanged, which lets callers
       /// pass ConvertToUnicode's character references. The link turns red on mouse-over and back
       /// to black on mouse-out.
       /// </summary>
       private string BuildHTMLPopup(string href, string title, string displaytext, string highlight)
       {
           string HTML = "";

           HTML = HTML + "<span lang=HE style='" + "font-family:\"" + "Ezra SIL" + "\";font-size:12.0pt;" + "mso-bidi-language:HE" + "'>";
           HTML = HTML + "<a href=\"" + href + "\"";
           HTML = HTML + " onmouseover=\" this.style.color='red'\"";
           HTML = HTML + " onmouseout=\" this.style.color='black'\"";
           HTML = HTML + " title=\"" + title + "\">";
           HTML = HTML + "<span dir=RTL" + highlight + ">" + displaytext + "</span></a></span>";

           return HTML;

       }

       /// <summary>
       /// Collects the "self" feature of every matched object, at every nesting depth, into idlist
       /// as a comma-separated list. ID_D values are written as decimal strings. For example,
       /// objects with self 10 and then 12 turn an empty idlist into "10" and then "10,12".
       /// </summary>
       private void EvaluateSheafToVerseList(Emdros.Sheaf Shf)
       {
           Emdros.SheafConstIterator it_shf = Shf.const_iterator();
           string value;
           string id_d = "";
           while (it_shf.hasNext())
           {
               Emdros.StrawConstIterator it_straw = it_shf.current().const_iterator();
               while (it_straw.hasNext())
               {
                   Emdros.MatchedObject obj = it_straw.current();

                   Emdros.StringListConstIterator it_list = obj.getFeatureList().const_iterator();
                   Emdros.EMdFValue fValue;

                   while (it_list.hasNext())
                   {
                       string featureName = it_list.current();
                       fValue = obj.getEMdFValue(featureName);
                       Emdros.eEVkind eKind = fValue.getKind();
                       value = "";
                       if (eKind == Emdros.eEVkind.kEVString)
                           value = fValue.getString();
                       if (eKind == Emdros.eEVkind.kEVInt)
                           value = Convert.ToString(fValue.getInt());
                       if (eKind == Emdros.eEVkind.kEVID_D)
                           value = Convert.ToString(fValue.getID_D());
                       if (eKind == Emdros.eEVkind.kEVEnum)
                       {
                           System.Boolean found = true;
                           int enumeration = fValue.getEnum();
                           value = env.getEnumConstNameFromValue(enumeration, featureName + "_e",ref found);
                           if (featureName == "book")
                           {
                               value = env.getEnumConstNameFromValue(enumeration, featureName + "_name_e",ref found);
                           }
                       }

                       // The "self" feature holds the object's id. Other features are converted
                       // but not kept.
                       if (featureName == "self")
                       {
                           
                           id_d = value;
                           if (idlist == "")
                           {
                               idlist = id_d;
                           }
                           else
                           {
                               idlist = idlist + "," + id_d;
                           }

                       }


   
                       it_list.next();
                   }

                   Emdros.Sheaf shf = obj.getSheaf();
                   // The recursion shares idlist, so ids of nested objects follow their parent's
                   // in the same list.
                   if (shf != null)
                       EvaluateSheafToVerseList(shf);

                   it_straw.next();
               }
               it_shf.next();
           }
       }

       /// <summary>
       /// Runs QueryString and returns a full HTML page. If the backend fails or the query does not
       /// compile, it returns a short error string instead. Mode picks the header row. A sheaf
       /// result goes through EvaluateSheaf, and a flat sheaf's links are appended straight after
       /// the header row.
       /// </summary>
       public string ExecuteQuery()
       {
           System.Boolean success = false;

           // A false return from executeString is reported as a backend error; a false success
           // flag is reported as a compile error, with the message from getCompilerError.
           if (!env.executeString(_QueryString, ref success, false, true))
           {
               System.Console.WriteLine("DB error!");
               return("DB error!");
           }
           if (!success)
           {
               System.Console.WriteLine("Compiler error!");
               System.Console.WriteLine(env.getCompilerError());
               return("Compiler error!" + env.getCompilerError());
           }

           // Cleared only here, after both checks pass, so an error return leaves the earlier page
           // in the field.
           HTMLResult = "";

           HTMLResult = HTMLResult + "<head><title></title><style>" +
           "<!--@font-face {font-family:\" Ezra SIL\"}" +
           " a:link, span.MsoHyperlink {color:black;text-decoration:none}" +
           " a:visited, span.MsoHyperlinkFollowed {color:black;text-decoration:none}" +
           " --> </style> </head>";


           if (Mode == "ClauseAndPhrase")
           {
               HTMLResult = HTMLResult + "<body> <table border=1 cellspacing=1 cellpadding=1> <tr> <td width=100> <p> Verse </p> </td> <td width=75> <p> Clause </p> </td> <td width=75> <p> Phrase </p> </td> <td> <p align=right> Masoretic Text </p></td></tr>";
           }
           if (Mode == "TextOnly")
           {
               HTMLResult = HTMLResult + "<body> <table border=1 cellspacing=1 cellpadding=1> <tr> <td width=100> <p> Verse </p> </td> <td> <p align=right> Masoretic Text </p></td></tr>";
           }
           if (Mode == "TextAndTranslation")
           {
               HTMLResult = HTMLResult + "<body> <table border=1 cellspacing=1 cellpadding=1> <tr> <td width=100> <p> Verse </p> </td> <td> <p> RSV </p></td><td> <p align=right> Masoretic Text </p></td></tr>"; 
           }
        
           
           // Only the nested-sheaf path tracks CellOpen, so its last open word cell is closed here
           // before the table ends.
           if (env.isSheaf())
           {
               System.Console.WriteLine("Sheaf");
               Emdros.Sheaf shf = env.takeOverSheaf();
               EvaluateSheaf(shf);
               if (CellOpen)
               {
                   HTMLResult = HTMLResult + "</p></td></tr>";
                   CellOpen = false;
               }
               HTMLResult = HTMLResult + "</table> </body> </html>";

           }
           if (env.isFlatSheaf())
           {
               System.Console.WriteLine("Flat Sheaf");
               Emdros.FlatSheaf flatshf = env.takeOverFlatSheaf();
               HTMLResult = HTMLResult + EvaluateFlatSheaf(flatshf);
               HTMLResult = HTMLResult + "</table> </body> </html>";
           }
           
           return (HTMLResult);
       }

       /// <summary>
       /// Runs QueryString and visits each object at the top level of the resulting sheaf. Every
       /// object with a verse_label feature adds its label to Verselist and its monad set string to
       /// Monadlist in one step, which keeps the two lists aligned. Nested sheafs are not visited.
       /// Existing entries are kept, so results add to those of earlier calls. Failures are
       /// reported only on the console.
       /// </summary>
       public void ExecuteVerseQuery()
       {
           System.Boolean success = false;

           idlist = "";

           if (!env.executeString(_QueryString, ref success, false, true))
           {
               System.Console.WriteLine("DB error!");
               return;
           }
           if (!success)
           {
               System.Console.WriteLine("Compiler error!");
               System.Console.WriteLine(env.getCompilerError());
               return;
           }

           System.Console.WriteLine("Query Complete");

           Emdros.Sheaf shf = env.takeOverSheaf();

           Emdros.SheafConstIterator it_shf = shf.const_iterator();
           Emdros.SetOfMonads set_of_monads = new Emdros.SetOfMonads();

           while (it_shf.hasNext())
           {
               Emdros.StrawConstIterator it_straw = it_shf.current().const_iterator();
               while (it_straw.hasNext())
               {
                   Emdros.MatchedObject obj = it_straw.current();
                   string objTypeName = obj.getObjectTypeName();
                   // The monads are read before the features, so the verse_label branch pairs each
                   // label with its own object's monads.
                   set_of_monads = obj.getMonads();

                   Emdros.StringListConstIterator it_list = obj.getFeatureList().const_iterator();
                   Emdros.EMdFValue fValue;

                   while (it_list.hasNext())
                   {
                       string featureName = it_list.current();
                       fValue = obj.getEMdFValue(featureName);
                       Emdros.eEVkind eKind = fValue.getKind();
                       string value = "";
                       if (eKind == Emdros.eEVkind.kEVString)
                           value = fValue.getString();
                       if (eKind == Emdros.eEVkind.kEVInt)
                           value = Convert.ToString(fValue.getInt());
                       if (eKind == Emdros.eEVkind.kEVID_D)
                           value = Convert.ToString(fValue.getID_D());
                       if (featureName == "verse_label")
                       {
                           _Verselist.Add(value);
                           _Monadlist.Add(set_of_monads.toString());
                       }
                       it_list.next();
                   }
                   it_straw.next();
               }

               it_shf.next();
           }
           System.Console.WriteLine("Results Extracted");
       }

       /// <summary>
       /// Builds a three-column page from the lists that ExecuteVerseQuery filled. For each index j
       /// it fetches the words inside Monadlist[j] as a flat sheaf and looks up the translation of
       /// the verse parsed from Verselist[j]. It then writes label, translation and highlighted
       /// word links as one row. Any backend or compile failure closes the connection and returns
       /// an empty string, discarding the rows built so far. The local HTMLResult hides the field,
       /// so ExecuteQuery's page is left untouched.
       /// </summary>
       public string BuildHTMLResultsPage()
       {
           System.Boolean success = false;

           string HTMLResult = "";
           Emdros.FlatSheaf fShf;
           OleDbConnection conection = new OleDbConnection(@"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=C:\Data\InsertBible\RSV.mdb");

           OleDbCommand oconnection = new OleDbCommand();
           string RSVText = "";

           oconnection.CommandType = CommandType.Text;
           oconnection.Connection = conection;

           conection.Open();

           HTMLResult = "<head><title></title><style>" +
           "<!--@font-face {font-family:\" Ezra SIL\"}" +
           " a:link, span.MsoHyperlink {color:black;text-decoration:none}" +
           " a:visited, span.MsoHyperlinkFollowed {color:black;text-decoration:none}" +
           " --> </style> </head>";

           HTMLResult = HTMLResult + "<body> <table border=1 cellspacing=1 cellpadding=1> <tr> <td width=100> <p> Verse </p> </td> <td><p>RSV</p></td><td> <p align=right> Masoretic Text </p></td></tr>";

           for (int j = 0; j < Monadlist.Count; j++)
           {

               // The monad set's string form is placed straight after "IN", and the word block
               // fetches every feature that EvaluateFlatSheaf reads.
               string queryString = "GET OBJECTS HAVING MONADS IN " + Monadlist[j];
               queryString = queryString + "  [word GET vocalized_lexeme_utf8, part_of_speech, noun_type, pronoun_type, state, stem, tense, person, number, gender, root, domain, suffix, text ]";

               if (!env.executeString(queryString, ref success, false, true))
               {
                   System.Console.WriteLine("DB error!");
                   conection.Close();
                   return ("");
               }
               if (!success)
               {
                   System.Console.WriteLine("Compiler error!");
                   System.Console.WriteLine(env.getCompilerError());
                   conection.Close();
                   return ("");
               }

               // An index whose result is not a flat sheaf writes no row.
               if (env.isFlatSheaf())
               {
                   // The label is split at its first digit. Letters before the digit form the book
                   // code, and the rest holds chapter and verse separated by "," or ".". For
                   // example, "EXO 20,3" gives "EXO", which is mapped below to "Exod", with
                   // chapter "20" and verse "3".
                   string verseid = (string)Verselist[j];
                   verseid = verseid.Trim();

                   char[] digit = new char[] { '1', '2', '3', '4', '5', '6', '7', '8', '9', '0' };
                   int DigitPos = verseid.IndexOfAny(digit);
                   string BookStr = verseid.Substring(0, DigitPos);
                   BookStr = BookStr.Trim();
                   verseid = verseid.Substring(DigitPos);
                   verseid = verseid.Trim();

                   string[] chapter_verse;
                   chapter_verse = verseid.Split(new char[] { ',', '.' });
                   // Codes not listed in this group are passed to the lookup unchanged.
                   if (BookStr == "EXO") { BookStr = "Exod"; }

                   if (BookStr == "JOZ") { BookStr = "Josh"; }
                   if (BookStr == "RICHT") { BookStr = "Judg"; }
                   if (BookStr == "ISAM") { BookStr = "1Sam"; }
                   if (BookStr == "IISA") { BookStr = "2Sam"; }
                   if (BookStr == "IKON") { BookStr = "1Kgs"; }
                   if (BookStr == "IIKON") { BookStr = "2Kgs"; }
                   if (BookStr == "IICHR") { BookStr = "2Chr"; }

                   if (BookStr == "JES") { BookStr = "Isa"; }
                   if (BookStr == "EZE") { BookStr = "Ezek"; }
                   if (BookStr == "JOE") { BookStr = "Joel"; }
                   if (BookStr == "MICH") { BookStr = "Mic"; }
                   if (BookStr == "JONA") { BookStr = "Jonah"; }
                   if (BookStr == "ZEP") { BookStr = "Zeph"; }
                   if (BookStr == "ZACH") { BookStr = "Zech"; }

                   if (BookStr == "PRO") { BookStr = "Prov"; }
                   if (BookStr == "IOB") { BookStr = "Job"; }
                   if (BookStr == "QOH") { BookStr = "Eccl"; }

                   
                   oconnection.CommandText = "SELECT Versetext FROM Bible WHERE book = ? and chapter = ? and verse = ?";
                   oconnection.Parameters.Clear();
                   oconnection.Parameters.AddWithValue("@book", BookStr);
                   oconnection.Parameters.AddWithValue("@chapter", chapter_verse[0]);
                   oconnection.Parameters.AddWithValue("@verse", chapter_verse[1]);
                   RSVText = (string)oconnection.ExecuteScalar();
                   // "@" characters are stripped as in EvaluateSheaf. A missing verse leaves the
                   // translation cell empty.
                   if (RSVText != null)
                   {
                       RSVText = RSVText.Replace("@", "");
                   }


                   HTMLResult = HTMLResult + "<tr> <td width = 100> <p> " + Verselist[j] + "</p> </td> ";
                   HTMLResult = HTMLResult + "<td><p>" + RSVText + "</p></td>";
                   HTMLResult = HTMLResult + "<td><p align=right>";

                   // The flat sheaf is taken only after the translation lookup. Its word links
                   // fill the right-aligned cell opened just above.
                   fShf = env.takeOverFlatSheaf();
                   HTMLResult = HTMLResult + EvaluateFlatSheaf(fShf);
                   HTMLResult = HTMLResult + "</p></td>";
               }
               
           }

           HTMLResult = HTMLResult + "</table> </body> </html>";
           conection.Close();

           return (HTMLResult);
       }

       /// <summary>
       /// Decodes a string whose characters each hold one byte of UTF-8 text and returns every
       /// decoded character as a decimal reference such as "&amp;#1488;". The first pass maps a
       /// fixed set of character codes back to values 128–159, so every character stands for one
       /// byte. The second pass treats values of 224 and up as three-byte leads, 192–223 as
       /// two-byte leads and values below 128 as single characters. ConvertToUnicodeChars repeats
       /// this logic but returns the characters.
       /// </summary>
       private string ConvertToUnicode(string source)
       {
           string result = "";
           string UnicodeEncodedVerse = "";
           string Value;
           IEnumerator myEnumerator = source.GetEnumerator();
           int k = 0;
           int[] word = new int[source.Length];

           while (myEnumerator.MoveNext())
           {
               k++;
               int value = (char)myEnumerator.Current;
               if (value == 8364) { value = 128; }
               if (value == 8218) { value = 130; }
               if (value == 402) { value = 131; }
               if (value == 8222) { value = 132; }
               if (value == 8230) { value = 133; }
               if (value == 8224) { value = 134; }
               if (value == 8225) { value = 135; }
               if (value == 710) { value = 136; }
               if (value == 8240) { value = 137; }
               if (value == 352) { value = 138; }
               if (value == 8249) { value = 139; }
               if (value == 338) { value = 140; }
               if (value == 8216) { value = 145; }
               if (value == 8217) { value = 146; }
               if (value == 8220) { value = 147; }
               if (value == 8221) { value = 148; }
               if (value == 8226) { value = 149; }
               if (value == 8211) { value = 150; }
               if (value == 8212) { value = 151; }
               if (value == 732) { value = 152; }
               if (value == 8482) { value = 153; }
               if (value == 353) { value = 154; }
               if (value == 8250) { value = 155; }
               if (value == 339) { value = 156; }
               if (value == 382) { value = 158; }
               if (value == 376) { value = 159; }

               // Word has one slot per input character, so its length always equals source.Length.
               word[k - 1] = value;
           }
           result = "";
           UnicodeEncodedVerse = "";
           Value = "";

           int i;
           int c = 0;
           int c2 = 0;
           int c3 = 0;
           int c4 = 0;
           int c5 = 0;
         
           for (i = 0; i < word.Length; i++)  
           {
               int j = word[i];
               // Values from 128 to 191 that are not consumed as continuation bytes match no
               // branch and add nothing to the output.
               if (j < 128)
               {
                   result += (char)j;
                   Value = Convert.ToString(j);
                   UnicodeEncodedVerse += "&#" + Value + ";";
               }
               else if (j >= 224)
               {
                   // Three-byte form: the low 4 bits of the lead and 6 bits from each of the next
                   // two bytes form the code, split into a high byte c5 and a low byte c4. For
                   // example, 224,160,128 gives c=0, c2=32 and c3=0, so c4=0, c5=8 and the code is
                   // 2048.
                   c = j ^ 224;
                   i++; j = word[i];
                   c2 = j ^ 128;
                   i++; j = word[i];
                   c3 = j ^ 128;
                   c4 = ((c2 & 2) / 2 * 128) + ((c2 & 1) * 64) + c3;
                   c5 = ((c&8)/8 * 128) + ((c & 4)/4 * 64) + ((c & 2)/2 * 32) + ((c & 1)*16) + ((c2 & 32)/32 * 8) + ((c2 & 16)/16 * 4) + ((c2 & 8)/8 * 2) + ((c2 & 4)/4);
                   result += (char)(c5 * 256 + c4); 
                   Value = Convert.ToString(c5 * 256 + c4);
                   UnicodeEncodedVerse += "&#" + Value + ";";
               }
               else if (j >= 192)
               {
                   // Two-byte form: 5 lead bits and 6 continuation bits. For example, 215,144
                   // gives c=23 and c3=16, so c4=128+64+16=208, c5=4+1=5 and the code is
                   // 5*256+208=1488.
                   c = j ^ 192; 
                   i++; j = word[i];
                   c3 = j ^ 128;
                   c4 = ((c & 2)/2 * 128) + ((c & 1) * 64) + c3;
                   c5 = ((c & 16) / 16 * 4) + ((c & 8) / 8 * 2) + ((c & 4)/4);
                   result += (char)(c5 * 256 + c4);
                   Value = Convert.ToString((c5 * 256 + c4));
                   UnicodeEncodedVerse += "&#" + Value + ";";
               }

           }


           // Only the reference form is returned, so callers can place it straight into HTML.
           return (UnicodeEncodedVerse);
       }

       /// <summary>
       /// Same decoding as ConvertToUnicode, but it returns the decoded characters themselves.
       /// EvaluateFlatSheaf uses it to compare root and lexeme values with search terms. For
       /// example, input bytes 215,144 give the single character with code 1488 instead of
       /// "&amp;#1488;".
       /// </summary>
       private string ConvertToUnicodeChars(string source)
       {
           string result = "";
           string UnicodeEncodedVerse = "";
           string Value;
           IEnumerator myEnumerator = source.GetEnumerator();
           int k = 0;
           int[] word = new int[source.Length];

           while (myEnumerator.MoveNext())
           {
               k++;
               int value = (char)myEnumerator.Current;
               if (value == 8364) { value = 128; }
               if (value == 8218) { value = 130; }
               if (value == 402) { value = 131; }
               if (value == 8222) { value = 132; }
               if (value == 8230) { value = 133; }
               if (value == 8224) { value = 134; }
               if (value == 8225) { value = 135; }
               if (value == 710) { value = 136; }
               if (value == 8240) { value = 137; }
               if (value == 352) { value = 138; }
               if (value == 8249) { value = 139; }
               if (value == 338) { value = 140; }
               if (value == 8216) { value = 145; }
               if (value == 8217) { value = 146; }
               if (value == 8220) { value = 147; }
               if (value == 8221) { value = 148; }
               if (value == 8226) { value = 149; }
               if (value == 8211) { value = 150; }
               if (value == 8212) { value = 151; }
               if (value == 732) { value = 152; }
               if (value == 8482) { value = 153; }
               if (value == 353) { value = 154; }
               if (value == 8250) { value = 155; }
               if (value == 339) { value = 156; }
               if (value == 382) { value = 158; }
               if (value == 376) { value = 159; }

               word[k - 1] = value;
           }
           result = "";
           UnicodeEncodedVerse = "";
           Value = "";

           int i;
           int c = 0;
           int c2 = 0;
           int c3 = 0;
           int c4 = 0;
           int c5 = 0;

           for (i = 0; i < word.Length; i++)
           {
               int j = word[i];
               if (j < 128)
               {
                   result += (char)j;
                   Value = Convert.ToString(j);
                   UnicodeEncodedVerse += "&#" + Value + ";";
               }
               else if (j >= 224)
               {
                   c = j ^ 224;
                   i++; j = word[i];
                   c2 = j ^ 128;
                   i++; j = word[i];
                   c3 = j ^ 128;
                   c4 = ((c2 & 2) / 2 * 128) + ((c2 & 1) * 64) + c3;
                   c5 = ((c & 8) / 8 * 128) + ((c & 4) / 4 * 64) + ((c & 2) / 2 * 32) + ((c & 1) * 16) + ((c2 & 32) / 32 * 8) + ((c2 & 16) / 16 * 4) + ((c2 & 8) / 8 * 2) + ((c2 & 4) / 4);
                   result += (char)(c5 * 256 + c4);
                   Value = Convert.ToString(c5 * 256 + c4);
                   UnicodeEncodedVerse += "&#" + Value + ";";
               }
               else if (j >= 192)
               {
                   c = j ^ 192;
                   i++; j = word[i];
                   c3 = j ^ 128;
                   c4 = ((c & 2) / 2 * 128) + ((c & 1) * 64) + c3;
                   c5 = ((c & 16) / 16 * 4) + ((c & 8) / 8 * 2) + ((c & 4) / 4);
                   result += (char)(c5 * 256 + c4);
                   Value = Convert.ToString((c5 * 256 + c4));
                   UnicodeEncodedVerse += "&#" + Value + ";";
               }

           }


           return (result);
       }

       /// <summary>
       /// Expands a phrase code to its label by exact, case-sensitive comparison. An unlisted code
       /// gives an empty string, which shows as an empty first line in the phrase tooltip.
       /// </summary>
       private string GetPhraseType(string PhraseCode)
       {
           string PhraseType = "";
           if (PhraseCode == "VP")
           {
               PhraseType = "Verbal phrase";
           }
           if (PhraseCode == "NP")
           {
               PhraseType = "Nominal phrase";
           }
           if (PhraseCode == "PrNP")
           {
               PhraseType = "Proper-noun phrase";
           }
           if (PhraseCode == "AdvP")
           {
               PhraseType = "Adverbial phrase";
           }
           if (PhraseCode == "PP")
           {
               PhraseType = "Prepositional phrase";
           }
           if (PhraseCode == "CP")
           {
               PhraseType = "Conjunctive phrase";
           }
           if (PhraseCode == "PPrP")
           {
               PhraseType = "Personal pronoun phrase";
           }
           if (PhraseCode == "DPrP")
           {
               PhraseType = "Demonstrative pronoun phrase";
           }
           if (PhraseCode == "IPrP")
           {
               PhraseType = "Interrogative pronoun phrase";
           }
           if (PhraseCode == "InjP")
           {
               PhraseType = "Interjectional phrase";
           }
           if (PhraseCode == "NegP")
           {
               PhraseType = "Negative phrase";
           }
           if (PhraseCode == "InrP")
           {
               PhraseType = "Interrogative phrase";
           }
           if (PhraseCode == "AdjP")
           {
               PhraseType = "Adjective phrase";
           }

           return PhraseType;
       }
       
       /// <summary>
       /// Expands a clause-type code. Comparison is case-sensitive, so "XQtl" and "xQtl" map to
       /// different labels, and unlisted codes give an empty string.
       /// </summary>
       private string GetClauseType(string Clausecode)
       {
           string ClauseType = "";
           if (Clausecode == "0Qtl")
           {
               ClauseType = "Null-qatal clause";
           }
           if (Clausecode == "0Yqt")
           {
               ClauseType = "Null-yiqtol clause";
           }
           if (Clausecode == "AjCl")
           {
               ClauseType = "Adjective clause";
           }
           if (Clausecode == "CPen")
           {
               ClauseType = "Casus pendens";
           }
           if (Clausecode == "Defc")
           {
               ClauseType = "Defective clause";
           }
           if (Clausecode == "Ellp")
           {
               ClauseType = "Ellipsis";
           }
           if (Clausecode == "Impv")
           {
               ClauseType = "Imperative clause";
           }
           if (Clausecode == "InfA")
           {
               ClauseType = "Infinitive absolute clause";
           }
           if (Clausecode == "InfC")
           {
               ClauseType = "Infinitive construct clause";
           }
           if (Clausecode == "MSyn")
           {
               ClauseType = "Macrosyntactic signal";
           }
           if (Clausecode == "NmCl")
           {
               ClauseType = "Nominal clause";
           }
           if (Clausecode == "PtcA")
           {
               ClauseType = "Active participle clause";
           }
           if (Clausecode == "PtcP")
           {
               ClauseType = "Passive participle clause";
           }
           if (Clausecode == "Unkn")
           {
               ClauseType = "Unknown";
           }
           if (Clausecode == "Voct")
           {
               ClauseType = "Vocative clause";
           }
           if (Clausecode == "Way0")
           {
               ClauseType = "Wayyiqtol-null clause";
           }
           if (Clausecode == "WayX")
           {
               ClauseType = "Wayyiqtol-X clause";
           }
           if (Clausecode == "Wey0")
           {
               ClauseType = "Weyiqtol-null clause";
           }
           if (Clausecode == "WeyX")
           {
               ClauseType = "Weyiqtol-X clause";
           }
           if (Clausecode == "WQtl")
           {
               ClauseType = "We-qatal clause";
           }
           if (Clausecode == "WXQt")
           {
               ClauseType = "We-X-qatal clause";
           }
           if (Clausecode == "WxQt")
           {
               ClauseType = "We-x-qatal clause";
           }
           if (Clausecode == "WXYq")
           {
               ClauseType = "We-X-yiqtol clause";
           }
           if (Clausecode == "WxYq")
           {
               ClauseType = "We-x-yiqtol clause";
           }
           if (Clausecode == "XQtl")
           {
               ClauseType = "X-qatal clause";
           }
           if (Clausecode == "xQtl")
           {
               ClauseType = "x-qatal clause";
           }
           if (Clausecode == "XxQt")
           {
               ClauseType = "X-x-qatal clause";
           }
           if (Clausecode == "XxYq")
           {
               ClauseType = "X-x-yiqtol clause";
           }
           if (Clausecode == "XYqt")
           {
               ClauseType = "X-yiqtol clause";
           }
           if (Clausecode == "xYqt")
           {
               ClauseType = "x-yiqtol clause";
           }
           if (Clausecode == "xYqt")
           {
               ClauseType = "x-yiqtol clause";
           }
        
           return ClauseType;
       }

       /// <summary>
       /// Expands a phrase function code. The result appears after "code:" in the phrase tooltip,
       /// and unlisted codes give an empty string.
       /// </summary>
       private string GetFunctionType(string Functioncode)
       {
           string FunctionType = "";
           if (Functioncode == "Adju")
           {
               FunctionType = "Adjunct";
           }
           if (Functioncode == "Cmpl")
           {
               FunctionType = "Complement";
           }
           if (Functioncode == "Conj")
           {
               FunctionType = "Conjunction";
           }
           if (Functioncode == "ExsS")
           {
               FunctionType = "Existence with SS";
           }
           if (Functioncode == "Exst")
           {
               FunctionType = "Existence";
           }
           if (Functioncode == "Frnt")
           {
               FunctionType = "Fronted element";
           }
           if (Functioncode == "Intj")
           {
               FunctionType = "Interjection";
           }
           if (Functioncode == "IntS")
           {
               FunctionType = "Interjection with SS";
           }
           if (Functioncode == "IrpC")
           {
               FunctionType = "IP as Cmpl";
           }
           if (Functioncode == "IrpO")
           {
               FunctionType = "IP as Objc";
           }
           if (Functioncode == "IrpP")
           {
               FunctionType = "IP as Pred";
           }
           if (Functioncode == "IrpS")
           {
               FunctionType = "IP as Subj";
           }
           if (Functioncode == "Loca")
           {
               FunctionType = "Locative";
           }
           if (Functioncode == "Modi")
           {
               FunctionType = "Modifier";
           }
           if (Functioncode == "ModS")
           {
               FunctionType = "Modifier with SS";
           }
           if (Functioncode == "Nega")
           {
               FunctionType = "Negation";
           }
           if (Functioncode == "NegS")
           {
               FunctionType = "Negation with SS";
           }
           if (Functioncode == "Objc")
           {
               FunctionType = "Object";
           }
           if (Functioncode == "PreC")
           {
               FunctionType = "Predicate complement";
           }
           if (Functioncode == "Pred")
           {
               FunctionType = "Predicate";
           }
           if (Functioncode == "PreO")
           {
               FunctionType = "Predicate with object suffix";
           }
           if (Functioncode == "PreS")
           {
               FunctionType = "Predicate with SS";
           }
           if (Functioncode == "PtcO")
           {
               FunctionType = "Participle with object suffix";
           }
           if (Functioncode == "PtSp")
           {
               FunctionType = "Participle with non-object suffix";
           }
           if (Functioncode == "Ques")
           {
               FunctionType = "Question";
           }
           if (Functioncode == "Rela")
           {
               FunctionType = "Relative";
           }
           if (Functioncode == "Subj")
           {
               FunctionType = "Subject";
           }
           if (Functioncode == "Supp")
           {
               FunctionType = "Supplementary constituent";
           }
           if (Functioncode == "Time")
           {
               FunctionType = "Time reference";
           }
           if (Functioncode == "Unkn")
           {
               FunctionType = "Unknown";
           }
           if (Functioncode == "Voct")
           {
               FunctionType = "Vocative";
           }

           return FunctionType;
       }

       /// <summary>
       /// Expands a clause constituent relation code for the clause tooltip. Unlisted codes give an
       /// empty string.
       /// </summary>
       private string GetClauseConstituentRelation(string code)
       {
           string Relation = "";

           if (code == "Adju")
           {
               Relation = "Adjunctive clause";
           }
           if (code == "Attr")
           {
               Relation = "Attributive clause";
           }
           if (code == "Cmpl")
           {
               Relation = "Complement clause";
           }
           if (code == "Coor")
           {
               Relation = "Coordinated clause";
           }
           if (code == "CoVo")
           {
               Relation = "Continuation of vocative";
           }
           if (code == "Objc")
           {
               Relation = "Object clause";
           }
           if (code == "Pred")
           {
               Relation = "Predicate clause";
           }
           if (code == "Resu")
           {
               Relation = "Resumptive clause";
           }
           if (code == "RgRc")
           {
               Relation = "Regens/rectum connection";
           }
           if (code == "Subj")
           {
               Relation = "Subject clause";
           }

           return Relation;
       }
    }
}
