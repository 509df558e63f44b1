// Stand-in for the Emdros text-database engine (namespace Emdros), which has no served package.
// It holds only the members that src/BibleCrawler/EmdrosQuery.cs calls. EMdF objects (object type,
// monads, features) are read from one plain MySQL table, emdros_objects(id_d, object_type,
// first_monad, last_monad, features), where features holds one "name=value" pair per line.
// It answers two MQL forms:
//   GET OBJECTS HAVING MONADS IN { 1-14 } [word GET f1, f2]                      -> flat sheaf
//   SELECT ALL OBJECTS WHERE [verse GET f [word feature = "value" GET g]]        -> full sheaf
// Any other text is a compiler error. Values are strings, or integers when all digits; no enums.
// Strings come back as the engine's .NET binding hands them over, which EmdrosQuery decodes:
// their UTF-8 bytes, one character a byte (Windows-1252).
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using MySql.Data.MySqlClient;

namespace Emdros
{
    public enum eOutputKind { kOKConsole }
    public enum eCharsets { kCSUTF8 }
    public enum eBackendKind { kMySQL }
    public enum eEVkind { kEVString, kEVInt, kEVEnum, kEVID_D }

    public class ConstIterator<T>
    {
        private List<T> items;
        private int position = 0;

        public ConstIterator(List<T> items)
        {
            this.items = items;
        }

        public bool hasNext()
        {
            return position < items.Count;
        }

        public T current()
        {
            return items[position];
        }

        public T next()
        {
            return items[position++];
        }
    }

    public class StringListConstIterator : ConstIterator<string>
    {
        public StringListConstIterator(List<string> items) : base(items) { }
    }

    public class StrawConstIterator : ConstIterator<MatchedObject>
    {
        public StrawConstIterator(List<MatchedObject> items) : base(items) { }
    }

    public class FlatStrawConstIterator : ConstIterator<MatchedObject>
    {
        public FlatStrawConstIterator(List<MatchedObject> items) : base(items) { }
    }

    public class SheafConstIterator : ConstIterator<Straw>
    {
        public SheafConstIterator(List<Straw> items) : base(items) { }
    }

    public class FlatSheafConstIterator : ConstIterator<FlatStraw>
    {
        public FlatSheafConstIterator(List<FlatStraw> items) : base(items) { }
    }

    public class StringList
    {
        public List<string> Items = new List<string>();

        public StringListConstIterator const_iterator()
        {
            return new StringListConstIterator(Items);
        }
    }

    public class SetOfMonads
    {
        public int First;
        public int Last;

        public string toString()
        {
            return First == Last ? " { " + First + " } " : " { " + First + "-" + Last + " } ";
        }
    }

    public class EMdFValue
    {
        private string text;

        public EMdFValue(string text)
        {
            this.text = text;
        }

        /// <summary>
        /// A real Emdros value's kind follows the feature's declared type. Here the kind is read
        /// off the text, so a string feature that happens to be all digits comes back as kEVInt.
        /// </summary>
        public eEVkind getKind()
        {
            return Regex.IsMatch(text, "^[0-9]+$") ? eEVkind.kEVInt : eEVkind.kEVString;
        }

        public string getString()
        {
            return System.Text.Encoding.GetEncoding(1252).GetString(System.Text.Encoding.UTF8.GetBytes(text));
        }

        public int getInt()
        {
            return Convert.ToInt32(text);
        }

        /// <summary>
        /// getEnum and getID_D only parse the stored text as a number, whereas Emdros returns the
        /// stored enum value or id_d. Text that is not numeric makes Convert.ToInt32 throw a
        /// FormatException.
        /// </summary>
        public int getEnum()
        {
            return getInt();
        }

        public int getID_D()
        {
            return getInt();
        }
    }

    public class MatchedObject
    {
        public string ObjectType;
        public SetOfMonads Monads = new SetOfMonads();
        public Dictionary<string, string> Features = new Dictionary<string, string>();
        public StringList Wanted = new StringList();
        public Sheaf Inner;

        public string getObjectTypeName()
        {
            return ObjectType;
        }

        public StringList getFeatureList()
        {
            return Wanted;
        }

        public EMdFValue getEMdFValue(string featureName)
        {
            return new EMdFValue(Feature(featureName));
        }

        public string Feature(string featureName)
        {
            string value;
            Features.TryGetValue(featureName, out value);
            return value ?? "";
        }

        public Sheaf getSheaf()
        {
            return Inner;
        }

        public SetOfMonads getMonads()
        {
            return Monads;
        }

        public MatchedObject Select(string features)
        {
            MatchedObject copy = new MatchedObject();
            copy.ObjectType = ObjectType;
            copy.Monads = Monads;
            copy.Features = Features;
            foreach (string f in (features ?? "").Split(','))
            {
                if (f.Trim() != "")
                {
                    copy.Wanted.Items.Add(f.Trim());
                }
            }
            return copy;
        }
    }

    public class Straw
    {
        public List<MatchedObject> Objects = new List<MatchedObject>();

        public StrawConstIterator const_iterator()
        {
            return new StrawConstIterator(Objects);
        }
    }

    public class FlatStraw
    {
        public List<MatchedObject> Objects = new List<MatchedObject>();

        public FlatStrawConstIterator const_iterator()
        {
            return new FlatStrawConstIterator(Objects);
        }
    }

    public class Sheaf
    {
        public List<Straw> Straws = new List<Straw>();

        public SheafConstIterator const_iterator()
        {
            return new SheafConstIterator(Straws);
        }
    }

    public class FlatSheaf
    {
        public List<FlatStraw> Straws = new List<FlatStraw>();

        public FlatSheafConstIterator const_iterator()
        {
            return new FlatSheafConstIterator(Straws);
        }
    }

    public class EmdrosEnv
    {
        private string connectString;
        private string compilerError = "";
        private Sheaf sheaf;
        private FlatSheaf flatSheaf;

        /// <summary>
        /// Emdros connects when the environment is created. This stub ignores the output, charset
        /// and backend arguments and opens no connection here, so a bad host or login only shows
        /// when executeString reads the table.
        /// </summary>
        public EmdrosEnv(eOutputKind output, eCharsets charset, string host, string user, string password, string database, eBackendKind backend)
        {
            connectString = "Server=" + host + ";User Id=" + user + ";Password=" + password + ";Database=" + database + ";";
        }

        /// <summary>
        /// bPrintResult and bReportError are ignored, so nothing is printed, unlike Emdros, which
        /// writes results and errors to its console output when asked. Each call reads the whole
        /// emdros_objects table again.
        /// </summary>
        public bool executeString(string query, ref bool bResult, bool bPrintResult, bool bReportError)
        {
            sheaf = null;
            flatSheaf = null;
            compilerError = "";
            Match get = Regex.Match(query, @"^\s*GET\s+OBJECTS\s+HAVING\s+MONADS\s+IN\s*\{([\d\s,-]+)\}\s*\[\s*(\w+)(?:\s+GET\s+([\w\s,]+?))?\s*\]\s*(GO)?\s*$", RegexOptions.IgnoreCase);
            Match select = Regex.Match(query, @"^\s*SELECT\s+ALL\s+OBJECTS\s+WHERE\s*\[\s*(\w+)(?:\s+GET\s+([\w\s,]+?))?\s*\[\s*(\w+)(?:\s+(\w+)\s*=\s*""([^""]*)"")?(?:\s+GET\s+([\w\s,]+?))?\s*\]\s*\]\s*(GO)?\s*$", RegexOptions.IgnoreCase);
            if (!get.Success && !select.Success)
            {
                compilerError = "MQL not understood by the Emdros stand-in: " + query;
                bResult = false;
                return true;
            }
            List<MatchedObject> objects;
            try
            {
                objects = ReadObjects();
            }
            catch (MySqlException e)
            {
                compilerError = e.Message;
                return false;
            }
            if (get.Success)
            {
                FlatStraw straw = new FlatStraw();
                foreach (MatchedObject obj in objects)
                {
                    if (obj.ObjectType.Equals(get.Groups[2].Value, StringComparison.OrdinalIgnoreCase) && InMonadSet(obj.Monads, get.Groups[1].Value))
                    {
                        straw.Objects.Add(obj.Select(get.Groups[3].Value));
                    }
                }
                flatSheaf = new FlatSheaf();
                flatSheaf.Straws.Add(straw);
            }
            else
            {
                sheaf = new Sheaf();
                foreach (MatchedObject outer in objects)
                {
                    if (!outer.ObjectType.Equals(select.Groups[1].Value, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    Sheaf inner = new Sheaf();
                    foreach (MatchedObject obj in objects)
                    {
                        if (obj.ObjectType.Equals(select.Groups[3].Value, StringComparison.OrdinalIgnoreCase)
                            && obj.Monads.First >= outer.Monads.First && obj.Monads.Last <= outer.Monads.Last
                            && (select.Groups[4].Value == "" || obj.Feature(select.Groups[4].Value) == select.Groups[5].Value))
                        {
                            Straw innerStraw = new Straw();
                            innerStraw.Objects.Add(obj.Select(select.Groups[6].Value));
                            inner.Straws.Add(innerStraw);
                        }
                    }
                    if (inner.Straws.Count > 0)
                    {
                        MatchedObject matched = outer.Select(select.Groups[2].Value);
                        matched.Inner = inner;
                        Straw straw = new Straw();
                        straw.Objects.Add(matched);
                        sheaf.Straws.Add(straw);
                    }
                }
            }
            bResult = true;
            return true;
        }

        private List<MatchedObject> ReadObjects()
        {
            List<MatchedObject> objects = new List<MatchedObject>();
            using (MySqlConnection conn = new MySqlConnection(connectString))
            {
                conn.Open();
                MySqlCommand command = new MySqlCommand("SELECT object_type, first_monad, last_monad, features FROM emdros_objects ORDER BY first_monad, id_d", conn);
                using (MySqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        MatchedObject obj = new MatchedObject();
                        obj.ObjectType = reader.GetString(0);
                        obj.Monads.First = reader.GetInt32(1);
                        obj.Monads.Last = reader.GetInt32(2);
                        foreach (string pair in reader.GetString(3).Split('\n'))
                        {
                            if (pair.Contains("="))
                            {
                                obj.Features[pair.Substring(0, pair.IndexOf("=")).Trim()] = pair.Substring(pair.IndexOf("=") + 1);
                            }
                        }
                        objects.Add(obj);
                    }
                }
            }
            return objects;
        }

        private static bool InMonadSet(SetOfMonads monads, string set)
        {
            foreach (string part in set.Split(','))
            {
                string[] range = part.Trim().Split('-');
                if (range[0] == "")
                {
                    continue;
                }
                int first = Convert.ToInt32(range[0].Trim());
                int last = Convert.ToInt32(range[range.Length - 1].Trim());
                if (monads.First >= first && monads.Last <= last)
                {
                    return true;
                }
            }
            return false;
        }

        public string getCompilerError()
        {
            return compilerError;
        }

        public bool isSheaf()
        {
            return sheaf != null;
        }

        public bool isFlatSheaf()
        {
            return flatSheaf != null;
        }

        public Sheaf takeOverSheaf()
        {
            Sheaf taken = sheaf;
            sheaf = null;
            return taken;
        }

        public FlatSheaf takeOverFlatSheaf()
        {
            FlatSheaf taken = flatSheaf;
            flatSheaf = null;
            return taken;
        }

        /// <summary>
        /// Emdros looks the value up among the named enum's constants. This stub always returns the
        /// number as text and sets bDBOK to false, so a caller that checks the flag sees a failed
        /// lookup.
        /// </summary>
        public string getEnumConstNameFromValue(int value, string enumName, ref bool bDBOK)
        {
            bDBOK = false;
            return Convert.ToString(value);
        }
    }
}
