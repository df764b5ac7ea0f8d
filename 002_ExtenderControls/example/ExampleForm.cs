/*
 * Runs a demonstration window that lists files and folders in a details view, whether they are
 * dropped on the list, named on the command line or picked from the recent files menu. Each of
 * these paths goes through AddPath, which adds a row with name, size and modification time, sets
 * the row's icon and records the path as recent. The constructor installs and reloads the shared
 * preferences before building the controls, wires the list extender's found events, and loads the
 * recent list before it replays the arguments. The recent list is saved when the form closes.
 */
using System;
using System.IO;
using System.Windows.Forms;

using ExtenderControls;

namespace ExtenderExample
{
    /// <summary>
    /// Shows the extender components at work: drop files or folders on the list, or name them on
    /// the command line.
    /// </summary>
    public partial class ExampleForm : Form
    {
        public ExampleForm(string[] paths)
        {
            Crypto.AppHost.Preferences = new Crypto.AppSettings();
            Crypto.AppHost.Preferences.Reload();
            InitializeComponent();
            listViewExtender.AddFileFound(AddPath);
            listViewExtender.AddDirectoryFound(AddPath);
            recentFilesExtender.LoadRecentList();
            foreach (string path in paths)
            {
                AddPath(this, path);
            }
        }

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm(args));
        }

        private void AddPath(object sender, string path)
        {
            FileSystemInfo info = Directory.Exists(path) ? new DirectoryInfo(path) : (FileSystemInfo)new FileInfo(path);
            // Folders get an empty size; a file of 1536 bytes shows as 1.5 KB.
            string size = info is FileInfo file ? (file.Length / 1024.0).ToString("0.##") + " KB" : "";
            ListViewItem item = fileListView.Items.Add(info.Name);
            item.SubItems.Add(size);
            item.SubItems.Add(info.LastWriteTime.ToString());
            ListViewExtender.SetItemIconFromPath(item, path);
            recentFilesExtender.AddRecentFile(path);
        }

        private void ExampleForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            recentFilesExtender.SaveRecentList();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
