using System;
using System.Windows;
using System.ComponentModel;
using System.Collections.Generic;

namespace BibleCrawler
{
    public partial class BCForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCForm));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabControlResults = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.searchtabpanel = new System.Windows.Forms.Panel();
            this.button3 = new System.Windows.Forms.Button();
            this.dataGridViewSearchTable = new System.Windows.Forms.DataGridView();
            this.SearchClear = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.Bucket = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.BucketEmpty = new System.Windows.Forms.Button();
            this.BucketShow = new System.Windows.Forms.Button();
            this.lblCount = new System.Windows.Forms.Label();
            this.dataGridBucketView = new System.Windows.Forms.DataGridView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbChapter = new System.Windows.Forms.RadioButton();
            this.rbVerse = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbAllInstances = new System.Windows.Forms.RadioButton();
            this.rbUnique = new System.Windows.Forms.RadioButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.BibleRefTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.VersificationToolStripDropdown = new System.Windows.Forms.ToolStripDropDownButton();
            this.bibleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bibleORGToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bibleLXXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bibleVULToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LayouttoolStripDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.LayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PhraseSearchlbl = new System.Windows.Forms.ToolStripLabel();
            this.PhraseSearchTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.BibleToolStripDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.BibleToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Bible2ToolStripDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.Bible2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.Bible3ToolStripDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.Bible3ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.wordSearchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.comparePassagesHebMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ComparePassagesGrkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadLXXVARToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wIVUEmdrossOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bibleGatewayLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.searchBuilderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadFromXMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runSingleUpdatetempToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadMGNTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createParallelTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadBrentonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.configToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataSourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.JETToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mySQLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SQLiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.databasesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CheckUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpinBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutBibleCrawlerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ConMenuWeb1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PhraseSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControlResults.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.searchtabpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearchTable)).BeginInit();
            this.Bucket.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBucketView)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.ConMenuWeb1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Margin = new System.Windows.Forms.Padding(6);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(150, 44);
            this.button1.TabIndex = 18;
            // 
            // button2
            // 
            this.button2.Image = global::BibleCrawler.Properties.Resources.Close;
            this.button2.Location = new System.Drawing.Point(1940, 0);
            this.button2.Margin = new System.Windows.Forms.Padding(6);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(48, 46);
            this.button2.TabIndex = 19;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Visible = false;
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 42);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(6);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControlResults);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitContainer1.Size = new System.Drawing.Size(1936, 850);
            this.splitContainer1.SplitterDistance = 477;
            this.splitContainer1.SplitterWidth = 8;
            this.splitContainer1.TabIndex = 20;
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(6);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1932, 473);
            this.tabControl1.TabIndex = 7;
            // 
            // tabControlResults
            // 
            this.tabControlResults.AllowDrop = true;
            this.tabControlResults.Controls.Add(this.tabPage1);
            this.tabControlResults.Controls.Add(this.Bucket);
            this.tabControlResults.Location = new System.Drawing.Point(0, 0);
            this.tabControlResults.Margin = new System.Windows.Forms.Padding(6);
            this.tabControlResults.Name = "tabControlResults";
            this.tabControlResults.SelectedIndex = 0;
            this.tabControlResults.Size = new System.Drawing.Size(2200, 533);
            this.tabControlResults.TabIndex = 11;
            this.tabControlResults.DragEnter += new System.Windows.Forms.DragEventHandler(this.tabControlResults_DragEnter);
            this.tabControlResults.DragOver += new System.Windows.Forms.DragEventHandler(this.tabControlResults_DragOver);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.searchtabpanel);
            this.tabPage1.Location = new System.Drawing.Point(8, 39);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(6);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(6);
            this.tabPage1.Size = new System.Drawing.Size(2184, 486);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Search Table";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // searchtabpanel
            // 
            this.searchtabpanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.searchtabpanel.Controls.Add(this.button3);
            this.searchtabpanel.Controls.Add(this.dataGridViewSearchTable);
            this.searchtabpanel.Controls.Add(this.SearchClear);
            this.searchtabpanel.Controls.Add(this.label2);
            this.searchtabpanel.Location = new System.Drawing.Point(4, 6);
            this.searchtabpanel.Margin = new System.Windows.Forms.Padding(6, 6, 100, 100);
            this.searchtabpanel.Name = "searchtabpanel";
            this.searchtabpanel.Size = new System.Drawing.Size(2172, 481);
            this.searchtabpanel.TabIndex = 9;
            // 
            // button3
            // 
            this.button3.Enabled = false;
            this.button3.Location = new System.Drawing.Point(1414, 304);
            this.button3.Margin = new System.Windows.Forms.Padding(4);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(170, 65);
            this.button3.TabIndex = 11;
            this.button3.Text = "Upload MGNT";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // dataGridViewSearchTable
            // 
            this.dataGridViewSearchTable.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridViewSearchTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSearchTable.Location = new System.Drawing.Point(6, 6);
            this.dataGridViewSearchTable.Margin = new System.Windows.Forms.Padding(6);
            this.dataGridViewSearchTable.Name = "dataGridViewSearchTable";
            this.dataGridViewSearchTable.RowHeadersWidth = 82;
            this.dataGridViewSearchTable.Size = new System.Drawing.Size(1328, 469);
            this.dataGridViewSearchTable.TabIndex = 8;
            // 
            // SearchClear
            // 
            this.SearchClear.Location = new System.Drawing.Point(1428, 79);
            this.SearchClear.Margin = new System.Windows.Forms.Padding(6);
            this.SearchClear.Name = "SearchClear";
            this.SearchClear.Size = new System.Drawing.Size(294, 40);
            this.SearchClear.TabIndex = 10;
            this.SearchClear.Text = "Clear Search Table";
            this.SearchClear.UseVisualStyleBackColor = true;
            this.SearchClear.Click += new System.EventHandler(this.SearchClear_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(1424, 33);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(418, 25);
            this.label2.TabIndex = 9;
            this.label2.Text = "These \'search patterns\' will be highlighted ";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Bucket
            // 
            this.Bucket.AllowDrop = true;
            this.Bucket.Controls.Add(this.panel1);
            this.Bucket.Location = new System.Drawing.Point(8, 39);
            this.Bucket.Margin = new System.Windows.Forms.Padding(6);
            this.Bucket.Name = "Bucket";
            this.Bucket.Padding = new System.Windows.Forms.Padding(6);
            this.Bucket.Size = new System.Drawing.Size(2184, 486);
            this.Bucket.TabIndex = 1;
            this.Bucket.Text = "Bucket";
            this.Bucket.UseVisualStyleBackColor = true;
            this.Bucket.DragDrop += new System.Windows.Forms.DragEventHandler(this.Bucket_DragDrop);
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.BucketEmpty);
            this.panel1.Controls.Add(this.BucketShow);
            this.panel1.Controls.Add(this.lblCount);
            this.panel1.Controls.Add(this.dataGridBucketView);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(6, 6);
            this.panel1.Margin = new System.Windows.Forms.Padding(6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(2172, 474);
            this.panel1.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(1278, 96);
            this.label1.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(179, 26);
            this.label1.TabIndex = 20;
            this.label1.Text = "Bucket Settings";
            // 
            // BucketEmpty
            // 
            this.BucketEmpty.Location = new System.Drawing.Point(1524, 31);
            this.BucketEmpty.Margin = new System.Windows.Forms.Padding(6);
            this.BucketEmpty.Name = "BucketEmpty";
            this.BucketEmpty.Size = new System.Drawing.Size(240, 44);
            this.BucketEmpty.TabIndex = 19;
            this.BucketEmpty.Text = "Empty Bucket";
            this.BucketEmpty.UseVisualStyleBackColor = true;
            this.BucketEmpty.Click += new System.EventHandler(this.BucketEmpty_Click);
            // 
            // BucketShow
            // 
            this.BucketShow.Location = new System.Drawing.Point(1270, 31);
            this.BucketShow.Margin = new System.Windows.Forms.Padding(6);
            this.BucketShow.Name = "BucketShow";
            this.BucketShow.Size = new System.Drawing.Size(240, 44);
            this.BucketShow.TabIndex = 18;
            this.BucketShow.Text = "Show All/Selected";
            this.BucketShow.UseVisualStyleBackColor = true;
            this.BucketShow.Click += new System.EventHandler(this.BucketShow_Click);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(1346, 260);
            this.lblCount.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(105, 25);
            this.lblCount.TabIndex = 17;
            this.lblCount.Text = "Count = 0";
            // 
            // dataGridBucketView
            // 
            this.dataGridBucketView.AllowDrop = true;
            this.dataGridBucketView.AllowUserToAddRows = false;
            this.dataGridBucketView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridBucketView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridBucketView.Location = new System.Drawing.Point(12, 6);
            this.dataGridBucketView.Margin = new System.Windows.Forms.Padding(6);
            this.dataGridBucketView.Name = "dataGridBucketView";
            this.dataGridBucketView.RowHeadersWidth = 82;
            this.dataGridBucketView.Size = new System.Drawing.Size(1200, 461);
            this.dataGridBucketView.TabIndex = 7;
            this.dataGridBucketView.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridBucketView_DragEnter);
            this.dataGridBucketView.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridBucketView_DragDrop);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbChapter);
            this.groupBox2.Controls.Add(this.rbVerse);
            this.groupBox2.Location = new System.Drawing.Point(1342, 129);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox2.Size = new System.Drawing.Size(290, 60);
            this.groupBox2.TabIndex = 13;
            this.groupBox2.TabStop = false;
            // 
            // rbChapter
            // 
            this.rbChapter.AutoSize = true;
            this.rbChapter.Location = new System.Drawing.Point(134, 17);
            this.rbChapter.Margin = new System.Windows.Forms.Padding(6);
            this.rbChapter.Name = "rbChapter";
            this.rbChapter.Size = new System.Drawing.Size(119, 29);
            this.rbChapter.TabIndex = 13;
            this.rbChapter.Text = "Chapter";
            this.rbChapter.UseVisualStyleBackColor = true;
            this.rbChapter.CheckedChanged += new System.EventHandler(this.rbChapter_CheckedChanged);
            // 
            // rbVerse
            // 
            this.rbVerse.AutoSize = true;
            this.rbVerse.Checked = true;
            this.rbVerse.Location = new System.Drawing.Point(20, 17);
            this.rbVerse.Margin = new System.Windows.Forms.Padding(6);
            this.rbVerse.Name = "rbVerse";
            this.rbVerse.Size = new System.Drawing.Size(99, 29);
            this.rbVerse.TabIndex = 0;
            this.rbVerse.TabStop = true;
            this.rbVerse.Text = "Verse";
            this.rbVerse.UseVisualStyleBackColor = true;
            this.rbVerse.CheckedChanged += new System.EventHandler(this.rbVerse_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbAllInstances);
            this.groupBox1.Controls.Add(this.rbUnique);
            this.groupBox1.Location = new System.Drawing.Point(1340, 187);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6);
            this.groupBox1.Size = new System.Drawing.Size(328, 60);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            // 
            // rbAllInstances
            // 
            this.rbAllInstances.AutoSize = true;
            this.rbAllInstances.Location = new System.Drawing.Point(146, 15);
            this.rbAllInstances.Margin = new System.Windows.Forms.Padding(6);
            this.rbAllInstances.Name = "rbAllInstances";
            this.rbAllInstances.Size = new System.Drawing.Size(165, 29);
            this.rbAllInstances.TabIndex = 13;
            this.rbAllInstances.Text = "All Instances";
            this.rbAllInstances.UseVisualStyleBackColor = true;
            // 
            // rbUnique
            // 
            this.rbUnique.AutoSize = true;
            this.rbUnique.Checked = true;
            this.rbUnique.Location = new System.Drawing.Point(22, 17);
            this.rbUnique.Margin = new System.Windows.Forms.Padding(6);
            this.rbUnique.Name = "rbUnique";
            this.rbUnique.Size = new System.Drawing.Size(111, 29);
            this.rbUnique.TabIndex = 0;
            this.rbUnique.TabStop = true;
            this.rbUnique.Text = "Unique";
            this.rbUnique.UseVisualStyleBackColor = true;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripLabel1.Size = new System.Drawing.Size(102, 36);
            this.toolStripLabel1.Text = "BibleRef";
            // 
            // BibleRefTextBox
            // 
            this.BibleRefTextBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.BibleRefTextBox.Name = "BibleRefTextBox";
            this.BibleRefTextBox.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.BibleRefTextBox.Size = new System.Drawing.Size(200, 42);
            this.BibleRefTextBox.TextBox.MinimumSize = new System.Drawing.Size(200, 0);
            this.BibleRefTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BibleRefTextBox_KeyPress);
            // 
            // VersificationToolStripDropdown
            // 
            this.VersificationToolStripDropdown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VersificationToolStripDropdown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bibleToolStripMenuItem,
            this.bibleORGToolStripMenuItem,
            this.bibleLXXToolStripMenuItem,
            this.bibleVULToolStripMenuItem});
            this.VersificationToolStripDropdown.Image = ((System.Drawing.Image)(resources.GetObject("VersificationToolStripDropdown.Image")));
            this.VersificationToolStripDropdown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.VersificationToolStripDropdown.Name = "VersificationToolStripDropdown";
            this.VersificationToolStripDropdown.Size = new System.Drawing.Size(54, 36);
            this.VersificationToolStripDropdown.Text = "Versification";
            this.VersificationToolStripDropdown.ToolTipText = "Choose Versification Scheme";
            // 
            // bibleToolStripMenuItem
            // 
            this.bibleToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("bibleToolStripMenuItem.Image")));
            this.bibleToolStripMenuItem.Name = "bibleToolStripMenuItem";
            this.bibleToolStripMenuItem.Size = new System.Drawing.Size(255, 44);
            this.bibleToolStripMenuItem.Text = "Bible";
            this.bibleToolStripMenuItem.Click += new System.EventHandler(this.bibleToolStripMenuItem_Click);
            // 
            // bibleORGToolStripMenuItem
            // 
            this.bibleORGToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("bibleORGToolStripMenuItem.Image")));
            this.bibleORGToolStripMenuItem.Name = "bibleORGToolStripMenuItem";
            this.bibleORGToolStripMenuItem.Size = new System.Drawing.Size(255, 44);
            this.bibleORGToolStripMenuItem.Text = "Bible.ORG";
            this.bibleORGToolStripMenuItem.Click += new System.EventHandler(this.bibleORGToolStripMenuItem_Click);
            // 
            // bibleLXXToolStripMenuItem
            // 
            this.bibleLXXToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("bibleLXXToolStripMenuItem.Image")));
            this.bibleLXXToolStripMenuItem.Name = "bibleLXXToolStripMenuItem";
            this.bibleLXXToolStripMenuItem.Size = new System.Drawing.Size(255, 44);
            this.bibleLXXToolStripMenuItem.Text = "Bible.LXX";
            this.bibleLXXToolStripMenuItem.Click += new System.EventHandler(this.bibleLXXToolStripMenuItem_Click);
            // 
            // bibleVULToolStripMenuItem
            // 
            this.bibleVULToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("bibleVULToolStripMenuItem.Image")));
            this.bibleVULToolStripMenuItem.Name = "bibleVULToolStripMenuItem";
            this.bibleVULToolStripMenuItem.Size = new System.Drawing.Size(255, 44);
            this.bibleVULToolStripMenuItem.Text = "Bible.VUL";
            this.bibleVULToolStripMenuItem.Click += new System.EventHandler(this.bibleVULToolStripMenuItem_Click);
            // 
            // LayouttoolStripDropDown
            // 
            this.LayouttoolStripDropDown.BackColor = System.Drawing.SystemColors.Control;
            this.LayouttoolStripDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LayouttoolStripDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LayoutToolStripMenuItem});
            this.LayouttoolStripDropDown.Image = ((System.Drawing.Image)(resources.GetObject("LayouttoolStripDropDown.Image")));
            this.LayouttoolStripDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LayouttoolStripDropDown.Name = "LayouttoolStripDropDown";
            this.LayouttoolStripDropDown.Size = new System.Drawing.Size(54, 36);
            this.LayouttoolStripDropDown.Tag = "Default";
            this.LayouttoolStripDropDown.ToolTipText = "Layout";
            // 
            // LayoutToolStripMenuItem
            // 
            this.LayoutToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.LayoutToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("LayoutToolStripMenuItem.Image")));
            this.LayoutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LayoutToolStripMenuItem.Name = "LayoutToolStripMenuItem";
            this.LayoutToolStripMenuItem.Size = new System.Drawing.Size(227, 44);
            this.LayoutToolStripMenuItem.Tag = "Default";
            this.LayoutToolStripMenuItem.Text = "Default";
            this.LayoutToolStripMenuItem.Click += new System.EventHandler(this.LayoutToolStripMenuItem_Click);
            // 
            // PhraseSearchlbl
            // 
            this.PhraseSearchlbl.Name = "PhraseSearchlbl";
            this.PhraseSearchlbl.Size = new System.Drawing.Size(156, 36);
            this.PhraseSearchlbl.Text = "PhraseSearch";
            // 
            // PhraseSearchTextBox
            // 
            this.PhraseSearchTextBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.PhraseSearchTextBox.Name = "PhraseSearchTextBox";
            this.PhraseSearchTextBox.Size = new System.Drawing.Size(200, 42);
            this.PhraseSearchTextBox.TextBox.MinimumSize = new System.Drawing.Size(200, 0);
            this.PhraseSearchTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PhraseSearchTextBox_KeyPress);
            // 
            // BibleToolStripDropDown
            // 
            this.BibleToolStripDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.BibleToolStripDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BibleToolStripMenuItem1});
            this.BibleToolStripDropDown.Image = ((System.Drawing.Image)(resources.GetObject("BibleToolStripDropDown.Image")));
            this.BibleToolStripDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BibleToolStripDropDown.Name = "BibleToolStripDropDown";
            this.BibleToolStripDropDown.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.BibleToolStripDropDown.Size = new System.Drawing.Size(90, 36);
            this.BibleToolStripDropDown.Text = "Bible";
            // 
            // BibleToolStripMenuItem1
            // 
            this.BibleToolStripMenuItem1.Name = "BibleToolStripMenuItem1";
            this.BibleToolStripMenuItem1.Size = new System.Drawing.Size(202, 44);
            this.BibleToolStripMenuItem1.Text = "Bible";
            // 
            // Bible2ToolStripDropDown
            // 
            this.Bible2ToolStripDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Bible2ToolStripDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Bible2ToolStripMenuItem1});
            this.Bible2ToolStripDropDown.Image = ((System.Drawing.Image)(resources.GetObject("Bible2ToolStripDropDown.Image")));
            this.Bible2ToolStripDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Bible2ToolStripDropDown.Name = "Bible2ToolStripDropDown";
            this.Bible2ToolStripDropDown.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.Bible2ToolStripDropDown.Size = new System.Drawing.Size(103, 36);
            this.Bible2ToolStripDropDown.Text = "Bible2";
            // 
            // Bible2ToolStripMenuItem1
            // 
            this.Bible2ToolStripMenuItem1.Name = "Bible2ToolStripMenuItem1";
            this.Bible2ToolStripMenuItem1.Size = new System.Drawing.Size(202, 44);
            this.Bible2ToolStripMenuItem1.Text = "Bible";
            // 
            // Bible3ToolStripDropDown
            // 
            this.Bible3ToolStripDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Bible3ToolStripDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Bible3ToolStripMenuItem1});
            this.Bible3ToolStripDropDown.Image = ((System.Drawing.Image)(resources.GetObject("Bible3ToolStripDropDown.Image")));
            this.Bible3ToolStripDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Bible3ToolStripDropDown.Name = "Bible3ToolStripDropDown";
            this.Bible3ToolStripDropDown.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.Bible3ToolStripDropDown.Size = new System.Drawing.Size(103, 36);
            this.Bible3ToolStripDropDown.Text = "Bible3";
            // 
            // Bible3ToolStripMenuItem1
            // 
            this.Bible3ToolStripMenuItem1.Name = "Bible3ToolStripMenuItem1";
            this.Bible3ToolStripMenuItem1.Size = new System.Drawing.Size(202, 44);
            this.Bible3ToolStripMenuItem1.Text = "Bible";
            // 
            // wordSearchToolStripMenuItem
            // 
            this.wordSearchToolStripMenuItem.Name = "wordSearchToolStripMenuItem";
            this.wordSearchToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.wordSearchToolStripMenuItem.Padding = new System.Windows.Forms.Padding(0);
            this.wordSearchToolStripMenuItem.Size = new System.Drawing.Size(170, 42);
            this.wordSearchToolStripMenuItem.Text = "LexiconSearch";
            this.wordSearchToolStripMenuItem.Click += new System.EventHandler(this.wordSearchToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.comparePassagesHebMenuItem,
            this.ComparePassagesGrkMenuItem,
            this.uploadLXXVARToolStripMenuItem,
            this.wIVUEmdrossOnlineToolStripMenuItem,
            this.bibleGatewayLinkToolStripMenuItem,
            this.searchBuilderToolStripMenuItem,
            this.uploadFromXMLToolStripMenuItem,
            this.runSingleUpdatetempToolStripMenuItem,
            this.uploadMGNTToolStripMenuItem,
            this.createParallelTableToolStripMenuItem,
            this.uploadBrentonToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(161, 42);
            this.toolsToolStripMenuItem.Text = "SearchTools";
            // 
            // comparePassagesHebMenuItem
            // 
            this.comparePassagesHebMenuItem.Name = "comparePassagesHebMenuItem";
            this.comparePassagesHebMenuItem.Size = new System.Drawing.Size(452, 44);
            this.comparePassagesHebMenuItem.Text = "Compare Passages (Heb)";
            this.comparePassagesHebMenuItem.Click += new System.EventHandler(this.comparePassagesToolStripMenuItem_Click_1);
            // 
            // ComparePassagesGrkMenuItem
            // 
            this.ComparePassagesGrkMenuItem.Name = "ComparePassagesGrkMenuItem";
            this.ComparePassagesGrkMenuItem.Size = new System.Drawing.Size(452, 44);
            this.ComparePassagesGrkMenuItem.Text = "Compare Passages (Grk)";
            this.ComparePassagesGrkMenuItem.Click += new System.EventHandler(this.ComparePassagesGrkMenuItem_Click_1);
            // 
            // uploadLXXVARToolStripMenuItem
            // 
            this.uploadLXXVARToolStripMenuItem.Enabled = false;
            this.uploadLXXVARToolStripMenuItem.Name = "uploadLXXVARToolStripMenuItem";
            this.uploadLXXVARToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.uploadLXXVARToolStripMenuItem.Text = "Upload LXXVAR";
            this.uploadLXXVARToolStripMenuItem.Visible = false;
            // 
            // wIVUEmdrossOnlineToolStripMenuItem
            // 
            this.wIVUEmdrossOnlineToolStripMenuItem.Enabled = false;
            this.wIVUEmdrossOnlineToolStripMenuItem.Name = "wIVUEmdrossOnlineToolStripMenuItem";
            this.wIVUEmdrossOnlineToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.wIVUEmdrossOnlineToolStripMenuItem.Text = "WIVUEmdrossOnline";
            this.wIVUEmdrossOnlineToolStripMenuItem.Visible = false;
            // 
            // bibleGatewayLinkToolStripMenuItem
            // 
            this.bibleGatewayLinkToolStripMenuItem.Enabled = false;
            this.bibleGatewayLinkToolStripMenuItem.Name = "bibleGatewayLinkToolStripMenuItem";
            this.bibleGatewayLinkToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.bibleGatewayLinkToolStripMenuItem.Text = "BibleGatewayLink";
            this.bibleGatewayLinkToolStripMenuItem.Visible = false;
            // 
            // searchBuilderToolStripMenuItem
            // 
            this.searchBuilderToolStripMenuItem.Name = "searchBuilderToolStripMenuItem";
            this.searchBuilderToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.searchBuilderToolStripMenuItem.Text = "Search Builder (MySQL only)";
            this.searchBuilderToolStripMenuItem.Visible = false;
            this.searchBuilderToolStripMenuItem.Click += new System.EventHandler(this.searchBuilderToolStripMenuItem_Click);
            // 
            // uploadFromXMLToolStripMenuItem
            // 
            this.uploadFromXMLToolStripMenuItem.Name = "uploadFromXMLToolStripMenuItem";
            this.uploadFromXMLToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.uploadFromXMLToolStripMenuItem.Text = "Upload from XML";
            this.uploadFromXMLToolStripMenuItem.Visible = false;
            // 
            // runSingleUpdatetempToolStripMenuItem
            // 
            this.runSingleUpdatetempToolStripMenuItem.Name = "runSingleUpdatetempToolStripMenuItem";
            this.runSingleUpdatetempToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.runSingleUpdatetempToolStripMenuItem.Text = "Run single update (temp)";
            this.runSingleUpdatetempToolStripMenuItem.Visible = false;
            // 
            // uploadMGNTToolStripMenuItem
            // 
            this.uploadMGNTToolStripMenuItem.Name = "uploadMGNTToolStripMenuItem";
            this.uploadMGNTToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.uploadMGNTToolStripMenuItem.Text = "Upload from MGNT";
            this.uploadMGNTToolStripMenuItem.Visible = false;
            // 
            // createParallelTableToolStripMenuItem
            // 
            this.createParallelTableToolStripMenuItem.Name = "createParallelTableToolStripMenuItem";
            this.createParallelTableToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.createParallelTableToolStripMenuItem.Text = "Create Parallel Table";
            this.createParallelTableToolStripMenuItem.Visible = false;
            // 
            // uploadBrentonToolStripMenuItem
            // 
            this.uploadBrentonToolStripMenuItem.Name = "uploadBrentonToolStripMenuItem";
            this.uploadBrentonToolStripMenuItem.Size = new System.Drawing.Size(452, 44);
            this.uploadBrentonToolStripMenuItem.Text = "Upload Brenton";
            this.uploadBrentonToolStripMenuItem.Visible = false;
            // 
            // configToolStripMenuItem
            // 
            this.configToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dataSourceToolStripMenuItem,
            this.layoutsToolStripMenuItem,
            this.databasesToolStripMenuItem,
            this.CheckUpdateToolStripMenuItem,
            this.preferencesToolStripMenuItem});
            this.configToolStripMenuItem.Name = "configToolStripMenuItem";
            this.configToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.configToolStripMenuItem.Size = new System.Drawing.Size(106, 42);
            this.configToolStripMenuItem.Text = "Config";
            // 
            // dataSourceToolStripMenuItem
            // 
            this.dataSourceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.JETToolStripMenuItem,
            this.mySQLToolStripMenuItem,
            this.SQLiteToolStripMenuItem});
            this.dataSourceToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.dataSourceToolStripMenuItem.Name = "dataSourceToolStripMenuItem";
            this.dataSourceToolStripMenuItem.Size = new System.Drawing.Size(444, 44);
            this.dataSourceToolStripMenuItem.Text = "Data Source";
            // 
            // JETToolStripMenuItem
            // 
            this.JETToolStripMenuItem.Enabled = false;
            this.JETToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.JETToolStripMenuItem.Name = "JETToolStripMenuItem";
            this.JETToolStripMenuItem.Size = new System.Drawing.Size(225, 44);
            this.JETToolStripMenuItem.Text = "JET";
            this.JETToolStripMenuItem.Visible = false;
            this.JETToolStripMenuItem.Click += new System.EventHandler(this.JETToolStripMenuItem_Click_1);
            // 
            // mySQLToolStripMenuItem
            // 
            this.mySQLToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mySQLToolStripMenuItem.Name = "mySQLToolStripMenuItem";
            this.mySQLToolStripMenuItem.Size = new System.Drawing.Size(225, 44);
            this.mySQLToolStripMenuItem.Text = "MySQL";
            this.mySQLToolStripMenuItem.Click += new System.EventHandler(this.mySQLToolStripMenuItem_Click_1);
            // 
            // SQLiteToolStripMenuItem
            // 
            this.SQLiteToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.SQLiteToolStripMenuItem.Name = "SQLiteToolStripMenuItem";
            this.SQLiteToolStripMenuItem.Size = new System.Drawing.Size(225, 44);
            this.SQLiteToolStripMenuItem.Text = "SQLite";
            this.SQLiteToolStripMenuItem.Click += new System.EventHandler(this.SQLiteToolStripMenuItem_Click);
            // 
            // layoutsToolStripMenuItem
            // 
            this.layoutsToolStripMenuItem.Name = "layoutsToolStripMenuItem";
            this.layoutsToolStripMenuItem.Size = new System.Drawing.Size(444, 44);
            this.layoutsToolStripMenuItem.Text = "Layouts";
            this.layoutsToolStripMenuItem.Click += new System.EventHandler(this.layoutsToolStripMenuItem_Click_1);
            // 
            // databasesToolStripMenuItem
            // 
            this.databasesToolStripMenuItem.Name = "databasesToolStripMenuItem";
            this.databasesToolStripMenuItem.Size = new System.Drawing.Size(444, 44);
            this.databasesToolStripMenuItem.Text = "Databases";
            this.databasesToolStripMenuItem.Click += new System.EventHandler(this.databasesToolStripMenuItem_Click);
            // 
            // CheckUpdateToolStripMenuItem
            // 
            this.CheckUpdateToolStripMenuItem.Enabled = false;
            this.CheckUpdateToolStripMenuItem.Name = "CheckUpdateToolStripMenuItem";
            this.CheckUpdateToolStripMenuItem.Size = new System.Drawing.Size(444, 44);
            this.CheckUpdateToolStripMenuItem.Text = "Check and Update Datafiles";
            this.CheckUpdateToolStripMenuItem.Visible = false;
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(444, 44);
            this.preferencesToolStripMenuItem.Text = "Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click_1);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.helpinBrowserToolStripMenuItem,
            this.aboutBibleCrawlerToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Overflow = System.Windows.Forms.ToolStripItemOverflow.AsNeeded;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(69, 40);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(353, 44);
            this.helpToolStripMenuItem1.Text = "Help (in tab)";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click_1);
            // 
            // helpinBrowserToolStripMenuItem
            // 
            this.helpinBrowserToolStripMenuItem.Name = "helpinBrowserToolStripMenuItem";
            this.helpinBrowserToolStripMenuItem.Size = new System.Drawing.Size(353, 44);
            this.helpinBrowserToolStripMenuItem.Text = "Help (in Browser)";
            this.helpinBrowserToolStripMenuItem.Click += new System.EventHandler(this.helpinBrowserToolStripMenuItem_Click_1);
            // 
            // aboutBibleCrawlerToolStripMenuItem
            // 
            this.aboutBibleCrawlerToolStripMenuItem.Name = "aboutBibleCrawlerToolStripMenuItem";
            this.aboutBibleCrawlerToolStripMenuItem.Size = new System.Drawing.Size(353, 44);
            this.aboutBibleCrawlerToolStripMenuItem.Text = "About BibleCrawler";
            this.aboutBibleCrawlerToolStripMenuItem.Click += new System.EventHandler(this.aboutBibleCrawlerToolStripMenuItem_Click_1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AllowItemReorder = true;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.BibleRefTextBox,
            this.PhraseSearchlbl,
            this.PhraseSearchTextBox,
            this.BibleToolStripDropDown,
            this.Bible2ToolStripDropDown,
            this.Bible3ToolStripDropDown,
            this.VersificationToolStripDropdown,
            this.LayouttoolStripDropDown,
            this.wordSearchToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.configToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.Size = new System.Drawing.Size(1936, 42);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
            // 
            // ConMenuWeb1
            // 
            this.ConMenuWeb1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ConMenuWeb1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PhraseSearch,
            this.copyToolStripMenuItem});
            this.ConMenuWeb1.Name = "ConMenuWeb1";
            this.ConMenuWeb1.Size = new System.Drawing.Size(239, 80);
            // 
            // PhraseSearch
            // 
            this.PhraseSearch.Name = "PhraseSearch";
            this.PhraseSearch.Size = new System.Drawing.Size(238, 38);
            this.PhraseSearch.Text = "Phrase Search";
            this.PhraseSearch.Click += new System.EventHandler(this.PhraseSearch_Click_1);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(238, 38);
            this.copyToolStripMenuItem.Text = "copy";
            // 
            // BCForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1936, 892);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "BCForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
            this.Text = "BibleCrawler";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.BCForm_Load);
            this.ResizeBegin += new System.EventHandler(this.BCForm_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.BCForm_ResizeEnd);
            this.Resize += new System.EventHandler(this.BCForm_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tabControlResults.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.searchtabpanel.ResumeLayout(false);
            this.searchtabpanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSearchTable)).EndInit();
            this.Bucket.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBucketView)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ConMenuWeb1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
