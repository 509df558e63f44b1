namespace BibleCrawler
{
    // Config > Layouts: edits Layouts\*.bcl of the data folder and reloads the layouts.
    public class LayoutEditor : CodeFileEditor
    {
        public LayoutEditor(BCForm bcForm)
            : base("Layouts", bcForm.MyDataPath + "\\Layouts", "*.bcl", bcForm.LoadLayoutCodes)
        {
        }
    }
}
