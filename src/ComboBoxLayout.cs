using System.Data;
using System.Windows.Forms;

namespace BibleCrawler
{
    // The layout chooser of a passage tab: lists the LayoutCode of every loaded layout.
    public class ComboBoxLayout : ComboBox
    {
        public ComboBoxLayout(DataSet layoutDataSet)
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (DataRow row in layoutDataSet.Tables["DbLayoutTable"].Rows)
            {
                Items.Add(row["LayoutCode"]);
            }
        }
    }
}
