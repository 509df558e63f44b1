using System;
using System.Data;
using System.Text.RegularExpressions;

namespace BibleCrawler
{
    // Splits one reference such as "Gen 1:1-3", "Genesis 1:31-2:2" or "John 1" into the book
    // abbreviation used in VerseIDs, its Versecode book number and the chapter and verse range.
    public class BibleReferenceReformatter
    {
        // Versecode book numbers run from 101 (Gen) in this order.
        private static readonly string[] Books = {
            "Gen", "Exod", "Lev", "Num", "Deut", "Josh", "Judg", "Ruth", "1Sam", "2Sam", "1Kgs", "2Kgs", "1Chr", "2Chr",
            "Ezra", "Neh", "Esth", "Job", "Ps", "Prov", "Eccl", "Song", "Isa", "Jer", "Lam", "Ezek", "Dan", "Hos", "Joel",
            "Amos", "Obad", "Jonah", "Mic", "Nah", "Hab", "Zeph", "Hag", "Zech", "Mal",
            "Matt", "Mark", "Luke", "John", "Acts", "Rom", "1Cor", "2Cor", "Gal", "Eph", "Phil", "Col", "1Thess", "2Thess",
            "1Tim", "2Tim", "Titus", "Phlm", "Heb", "Jas", "1Pet", "2Pet", "1John", "2John", "3John", "Jude", "Rev" };

        private DataTable AbbrevTable;

        public string Book;
        public string BookID;
        public string StartChapter;
        public string StartVerse;
        public string EndChapter;
        public string EndVerse;

        public BibleReferenceReformatter(DataTable abbrevTable)
        {
            AbbrevTable = abbrevTable;
        }

        public void Parse(string reference)
        {
            // An unknown reference has no book, and numbers that keep its callers' SQL valid.
            Book = ""; BookID = "0"; StartChapter = "0"; StartVerse = "0"; EndChapter = "0"; EndVerse = "0";
            Match m = Regex.Match(reference, @"^\s*([1-3]?\s*[A-Za-z][A-Za-z\s\.]*?)\.?\s*(\d+)(?:\s*:\s*(\d+))?(?:\s*-\s*(\d+)(?:\s*:\s*(\d+))?)?\s*$");
            if (!m.Success) { return; }

            int index = FindBook(m.Groups[1].Value.Trim());
            if (index < 0) { return; }
            Book = Books[index];
            BookID = Convert.ToString(101 + index);
            StartChapter = m.Groups[2].Value;
            StartVerse = m.Groups[3].Success ? m.Groups[3].Value : "1";
            EndChapter = StartChapter;
            EndVerse = m.Groups[3].Success ? StartVerse : "999";
            if (m.Groups[5].Success || (m.Groups[4].Success && !m.Groups[3].Success))
            {
                // "1:31-2:2" or a chapter range "1-2"
                EndChapter = m.Groups[4].Value;
                EndVerse = m.Groups[5].Success ? m.Groups[5].Value : "999";
            }
            else if (m.Groups[4].Success)
            {
                EndVerse = m.Groups[4].Value;
            }
        }

        // A canonical abbreviation, or any abbreviation or name in the Abbrev table (any case).
        private int FindBook(string typed)
        {
            for (int i = 0; i < Books.Length; i++)
            {
                if (String.Equals(Books[i], typed.Replace(" ", ""), StringComparison.OrdinalIgnoreCase)) { return i; }
            }
            foreach (DataRow row in AbbrevTable.Rows)
            {
                if (String.Equals(row["Abbrev"].ToString(), typed, StringComparison.OrdinalIgnoreCase)
                    || String.Equals(row["Bookname"].ToString(), typed, StringComparison.OrdinalIgnoreCase))
                {
                    foreach (DataRow same in AbbrevTable.Select("Bookname = '" + row["Bookname"].ToString().Replace("'", "''") + "'"))
                    {
                        int i = Array.IndexOf(Books, same["Abbrev"].ToString());
                        if (i >= 0) { return i; }
                    }
                }
            }
            return -1;
        }
    }
}
