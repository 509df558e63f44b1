namespace BibleCrawler.Properties
{
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("BibleCrawler.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap Close
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Close"); }
        }

        internal static System.Drawing.Bitmap Move
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Move"); }
        }

        internal static System.Drawing.Bitmap Refresh
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Refresh"); }
        }
    }
}
