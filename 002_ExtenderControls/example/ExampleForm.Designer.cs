namespace ExtenderExample
{
    partial class ExampleForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitMenuItem;
        private System.Windows.Forms.ListView fileListView;
        private System.Windows.Forms.ColumnHeader nameColumn;
        private System.Windows.Forms.ColumnHeader sizeColumn;
        private System.Windows.Forms.ColumnHeader modifiedColumn;
        private System.Windows.Forms.ImageList smallImageList;
        private System.Windows.Forms.ComboBox sampleComboBox;
        private System.Windows.Forms.TextBox sampleTextBox;
        private ExtenderControls.ListViewExtender listViewExtender;
        private ExtenderControls.AutoDropDownExtender autoDropDownExtender;
        private ExtenderControls.AutoSelectExtender autoSelectExtender;
        private ExtenderControls.RecentFilesExtender recentFilesExtender;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileListView = new System.Windows.Forms.ListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.sizeColumn = new System.Windows.Forms.ColumnHeader();
            this.modifiedColumn = new System.Windows.Forms.ColumnHeader();
            this.smallImageList = new System.Windows.Forms.ImageList(this.components);
            this.sampleComboBox = new System.Windows.Forms.ComboBox();
            this.sampleTextBox = new System.Windows.Forms.TextBox();
            this.listViewExtender = new ExtenderControls.ListViewExtender(this.components);
            this.autoDropDownExtender = new ExtenderControls.AutoDropDownExtender(this.components);
            this.autoSelectExtender = new ExtenderControls.AutoSelectExtender(this.components);
            this.recentFilesExtender = new ExtenderControls.RecentFilesExtender(this.components);
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.fileMenuItem });
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(464, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.recentMenuItem, this.exitMenuItem });
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "&File";
            // 
            // recentMenuItem
            // 
            this.recentFilesExtender.SetAddRecentMenu(this.recentMenuItem, true);
            this.recentMenuItem.Name = "recentMenuItem";
            this.recentMenuItem.Text = "&Recent Files";
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "exitMenuItem";
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new System.EventHandler(this.exitMenuItem_Click);
            // 
            // fileListView
            // 
            this.fileListView.AllowDrop = true;
            this.listViewExtender.SetAllowFileDrop(this.fileListView, true);
            this.listViewExtender.SetAllowFolderDrop(this.fileListView, true);
            this.listViewExtender.SetAllowFolderSubEntries(this.fileListView, true);
            this.listViewExtender.SetAllowSelectAll(this.fileListView, true);
            this.fileListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.nameColumn, this.sizeColumn, this.modifiedColumn });
            this.listViewExtender.SetColumnSortTypes(this.fileListView, new ExtenderControls.ListViewExtender.ColumnDataType[] {
                ExtenderControls.ListViewExtender.ColumnDataType.Text,
                ExtenderControls.ListViewExtender.ColumnDataType.Size,
                ExtenderControls.ListViewExtender.ColumnDataType.Date});
            this.fileListView.Location = new System.Drawing.Point(12, 62);
            this.fileListView.Name = "fileListView";
            this.listViewExtender.SetSaveColumns(this.fileListView, true);
            this.listViewExtender.SetSaveSort(this.fileListView, true);
            this.fileListView.Size = new System.Drawing.Size(440, 250);
            this.fileListView.SmallImageList = this.smallImageList;
            this.fileListView.TabIndex = 3;
            this.fileListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 200;
            // 
            // sizeColumn
            // 
            this.sizeColumn.Text = "Size";
            this.sizeColumn.Width = 80;
            // 
            // modifiedColumn
            // 
            this.modifiedColumn.Text = "Modified";
            this.modifiedColumn.Width = 140;
            // 
            // smallImageList
            // 
            this.smallImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.smallImageList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // sampleComboBox
            // 
            this.autoDropDownExtender.SetAutoDropDown(this.sampleComboBox, true);
            this.sampleComboBox.Items.AddRange(new object[] { "Red", "Green", "Blue" });
            this.sampleComboBox.Location = new System.Drawing.Point(12, 32);
            this.sampleComboBox.Name = "sampleComboBox";
            this.sampleComboBox.Size = new System.Drawing.Size(150, 21);
            this.sampleComboBox.TabIndex = 1;
            // 
            // sampleTextBox
            // 
            this.autoSelectExtender.SetAutoSelect(this.sampleTextBox, true);
            this.sampleTextBox.Location = new System.Drawing.Point(172, 32);
            this.sampleTextBox.Name = "sampleTextBox";
            this.sampleTextBox.Size = new System.Drawing.Size(150, 20);
            this.sampleTextBox.TabIndex = 2;
            this.sampleTextBox.Text = "Selected on entry";
            // 
            // recentFilesExtender
            // 
            this.recentFilesExtender.AddRecentFiles = true;
            this.recentFilesExtender.RecentItemClicked += new ExtenderControls.PathFoundHandler(this.AddPath);
            // 
            // ExampleForm
            // 
            this.ClientSize = new System.Drawing.Size(464, 324);
            this.Controls.Add(this.sampleComboBox);
            this.Controls.Add(this.sampleTextBox);
            this.Controls.Add(this.fileListView);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "ExampleForm";
            this.Text = "Extender Example";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ExampleForm_FormClosed);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
