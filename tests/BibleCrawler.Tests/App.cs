using System;
using System.Collections.Concurrent;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BibleCrawler;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BibleCrawler.Tests
{
    // The program as a user starts it: a copy of data/ as the current directory, the real BCForm shown
    // (that runs Form1_Load), and its own handlers called as the controls call them. All WinForms work
    // runs on one thread.
    public sealed class App : IDisposable
    {
        /// <summary>
        /// Every test body runs on the one thread that drains this queue, because WinForms controls
        /// answer only on the thread that created them.
        /// </summary>
        private static readonly BlockingCollection<Action> Work = new BlockingCollection<Action>();
        private static readonly string Origin = Environment.CurrentDirectory;

        static App()
        {
            // The queue is never completed, so this thread runs for the whole test process.
            Thread thread = new Thread(() => { foreach (Action a in Work.GetConsumingEnumerable()) a(); });
            // A background thread, so a test still stuck on the form does not keep the test
            // process alive.
            thread.IsBackground = true;
            // STA is required by WinForms and its WebBrowser; it must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action<App> test)
        {
            Exception failure = null;
            ManualResetEvent done = new ManualResetEvent(false);
            Work.Add(() =>
            {
                Failing async = new Failing();
                // Without this, creating the form would install a
                // WindowsFormsSynchronizationContext over the Failing one, and async void handler
                // exceptions would no longer reach the test.
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(async);
                // Call goes through reflection, so the program's own exception arrives wrapped in
                // TargetInvocationException and is unwrapped here.
                try { using (App app = new App()) test(app); }
                catch (TargetInvocationException e) { failure = e.InnerException; }
                catch (Exception e) { failure = e; }
                // An exception thrown by the test itself wins over one from an async handler.
                failure = failure ?? async.Failure;
                done.Set();
            });
            // On timeout the form thread is still busy, and every later test queues behind it.
            Assert.True(done.WaitOne(TimeSpan.FromSeconds(120)), "the form did not answer in time");
            // The original stack trace from the form thread survives only as text in the message.
            if (failure != null) throw new Exception(failure.ToString());
        }

        // The program's async void handlers hand their exceptions to the thread's context: here they fail the test.
        private sealed class Failing : SynchronizationContext
        {
            public Exception Failure;

            public override void Post(SendOrPostCallback callback, object state)
            {
                // Runs the callback at once on whichever thread posts it instead of queuing it.
                // Only the first failure is kept.
                try { callback(state); }
                catch (Exception e) { Failure = Failure ?? e; }
            }
        }

        public readonly string Dir;
        public readonly BCForm Form;

        private App()
        {
            // A fresh folder per test, so writes to the ini, passage.htm or layouts never reach
            // another test or the repository's data/.
            Dir = Path.Combine(Path.GetTempPath(), "bc-" + Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(RepoRoot(), "data"), Dir);
            // Must come before the form is created and shown, so Form1_Load reads the copy.
            Environment.CurrentDirectory = Dir;
            Form = new BCForm();
            Form.Show();
        }

        public void Dispose()
        {
            Form.Dispose();
            // Leaves the folder before deleting it, since the current directory is the folder
            // being removed.
            Environment.CurrentDirectory = Origin;
            Directory.Delete(Dir, true);
        }

        public object Call(string method, params object[] args)
        {
            // Finds members of any access. An unknown name gives null and a
            // NullReferenceException; an overloaded name throws AmbiguousMatchException.
            return typeof(BCForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(BCForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(BCForm).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(Form, value);
        }

        // What the program wrote for the page it showed last.
        public string Page
        {
            // Normalized to NFC, so Hebrew and Greek comparisons do not depend on how the program
            // composed combining marks.
            get { return File.ReadAllText(Path.Combine(Dir, "passage.htm")).Normalize(); }
        }

        // How many verses the last shown page has (each verse row links its reference).
        public int Rows()
        {
            return System.Text.RegularExpressions.Regex.Matches(Page, "passage.aspx\\?passage=").Count;
        }

        public TabControl Tabs { get { return Get<TabControl>("tabControl1"); } }
        public TabControl Results { get { return Get<TabControl>("tabControlResults"); } }

        public void Type(string box, string text)
        {
            ToolStripTextBox textBox = Get<ToolStripTextBox>(box);
            textBox.Text = text;
            // The handlers act on Enter, which arrives as '\r'.
            Call(box + "_KeyPress", textBox, new KeyPressEventArgs('\r'));
        }

        public void Click(string menuItem)
        {
            Get<ToolStripItem>(menuItem).PerformClick();
        }

        // Runs a step that may open a message box, closes each box it opens, and counts them.
        public int Dismissing(Action step)
        {
            // A modal box blocks step() inside its own message loop. This WinForms timer still
            // ticks in that loop, closes the box, and lets step() return. Any modal form other
            // than the main one is counted, not only message boxes.
            int boxes = 0;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Modal).ToList())
                {
                    boxes++;
                    box.Close();
                }
            };
            timer.Start();
            try { step(); }
            finally { timer.Stop(); timer.Dispose(); }
            return boxes;
        }

        public Control Find(TabPage tab, string name)
        {
            return tab.Controls[name];
        }

        public Button Button(TabPage tab, string text)
        {
            // Matches on Text or Tag. First throws when no button matches.
            return tab.Controls.OfType<Button>().First(b => b.Text == text || (string)b.Tag == text);
        }

        // A click on a link of a shown page: the browser's Navigating event with the link's address.
        public void Navigate(string url)
        {
            Call("webBrowser1_Navigating", null, new WebBrowserNavigatingEventArgs(new Uri(url), ""));
        }

        // The first link of the last shown page whose address contains all the parts.
        public string Link(params string[] parts)
        {
            return System.Text.RegularExpressions.Regex.Matches(Page, "href=\"([^\"]*)\"").Cast<System.Text.RegularExpressions.Match>()
                .Select(m => m.Groups[1].Value).First(h => parts.All(p => h.Normalize().Contains(p.Normalize())));
        }

        // The word menu that a lookup= link opens at the cursor (Mono keeps the shown tool strips in ToolStripManager).
        public ContextMenuStrip WordMenu()
        {
            // Reads a private field of Mono's ToolStripManager, so this works only on Mono.
            // Collected entries have a null Target and are dropped by OfType.
            var strips = (System.Collections.Generic.List<WeakReference>)typeof(ToolStripManager)
                .GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // The last registered visible menu is taken. Throws when none is visible.
            return strips.Select(w => w.Target).OfType<ContextMenuStrip>().Last(m => m.Visible);
        }

        // Enter in a box of the LexiconSearch menu: the lexicon's box for a field, or its own where-clause box (field null).
        public void LexiconBox(string lexicon, string field, string text)
        {
            ToolStripMenuItem search = Item(Get<ToolStripMenuItem>("wordSearchToolStripMenuItem").DropDownItems, "Search " + lexicon);
            ToolStripTextBox box = field == null
                ? search.DropDownItems.OfType<ToolStripTextBox>().Single()
                : (ToolStripTextBox)Item(search.DropDownItems, "Search " + field).DropDownItems[0];
            box.Text = text;
            Call(field == null ? "wordSearchTextBoxCustom_KeyPress" : "wordSearchTextBox_KeyPress", box, new KeyPressEventArgs('\r'));
        }

        // A reference shown in the Original layout (the Bible, MT, LXX and GNT side by side).
        public void ShowOriginal(string reference)
        {
            Get<ToolStripDropDownItem>("LayouttoolStripDropDown").DropDownItems["Original"].PerformClick();
            Type("BibleRefTextBox", reference);
        }

        // The word menu that the lookup= link of a word of that page opens.
        public ToolStripItemCollection WordMenu(string reference, string code, string word)
        {
            ShowOriginal(reference);
            Navigate(Link("lookup=[" + code + "]", word));
            return WordMenu().Items;
        }

        public static ToolStripMenuItem Item(ToolStripItemCollection items, string textStart)
        {
            // Both sides are normalized, so a prefix typed in another composition form still
            // matches.
            return items.OfType<ToolStripMenuItem>().First(i => i.Text.Normalize().StartsWith(textStart.Normalize()));
        }

        public string Ini
        {
            get { return File.ReadAllText(Path.Combine(Dir, "BibleCrawler.ini")); }
        }

        private static string RepoRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "data", "BibleCrawler.ini"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }

        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // No overwrite is needed because the target folder is new.
            foreach (string file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (string dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
