/*
 * Runs the BCForm window as the application's main form.
 */
using System;
using System.Windows.Forms;

namespace BibleCrawler
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new BCForm());
        }
    }
}
