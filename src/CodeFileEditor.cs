/*
 * A form that fills its list once, in the constructor, with the names of the folder's files that
 * match the pattern. Picking a name loads that file's whole text into the editor box. Save writes
 * the box back over the selected file and then calls the reload callback, so the caller can
 * refresh what it built from that folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace BibleCrawler
{
    // Lists the files of one data folder, shows the chosen one's text for editing, saves it and
    // lets the program reload what it read from that folder.
    public class CodeFileEditor : Form
    {
        private string Folder;
        private Action Reload;
        private ListBox FileList = new ListBox();
        private TextBox FileText = new TextBox();
        private Button SaveButton = new Button();

        public CodeFileEditor(string title, string folder, string pattern, Action reload)
        {
            Folder = folder;
            Reload = reload;
            Text = title;
            Size = new System.Drawing.Size(800, 500);
            FileList.Dock = DockStyle.Left;
            FileList.Width = 180;
            // The list is built only here, so files added or removed later show only in a newly
            // opened editor.
            foreach (string file in Directory.GetFiles(folder, pattern))
            {
                FileList.Items.Add(Path.GetFileName(file));
            }
            FileList.SelectedIndexChanged += new EventHandler(FileList_SelectedIndexChanged);
            FileText.Multiline = true;
            FileText.ScrollBars = ScrollBars.Both;
            FileText.WordWrap = false;
            FileText.Dock = DockStyle.Fill;
            SaveButton.Text = "Save";
            SaveButton.Dock = DockStyle.Bottom;
            SaveButton.Click += new EventHandler(SaveButton_Click);
            // Docking is laid out from the last added control to the first, so the list and the
            // button take their edges before the fill box takes what is left.
            Controls.Add(FileText);
            Controls.Add(FileList);
            Controls.Add(SaveButton);
        }

        private void FileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing another file replaces the box's text, and any unsaved edits are lost.
            FileText.Text = File.ReadAllText(Path.Combine(Folder, (string)FileList.SelectedItem));
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            // With nothing selected there is no file to write, so Reload is not called either.
            if (FileList.SelectedItem == null) { return; }
            File.WriteAllText(Path.Combine(Folder, (string)FileList.SelectedItem), FileText.Text);
            Reload();
        }
    }
}
