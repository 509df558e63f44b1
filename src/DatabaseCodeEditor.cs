using System.IO;
using System.Linq;

namespace BibleCrawler
{
    // Config > Databases: edits the .bcd files of the data source named in BibleCrawler.ini
    // and reloads the database codes.
    public class DatabaseCodeEditor : CodeFileEditor
    {
        public DatabaseCodeEditor(BCForm bcForm)
            : base("Databases", bcForm.MyDataPath + "\\" + File.ReadAllLines(bcForm.MyDataPath + "\\BibleCrawler.ini")
                .First(l => l.StartsWith("DbEngine=")).Substring(9), "*.bcd", bcForm.LoadDBCodes)
        {
        }
    }
}
