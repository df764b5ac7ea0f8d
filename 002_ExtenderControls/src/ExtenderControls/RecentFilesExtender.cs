/*
 * Keeps a most-recently-used list of file and folder paths as the items of a context menu strip,
 * which is shown as the drop-down of one menu item chosen through the AddRecentMenu extender
 * property. AddRecentFile filters each path by the add and verify flags, moves or inserts it at
 * the front, trims the list to the configured maximum and renumbers the captions. Clicking an item
 * moves it to the front and raises RecentItemClicked with its path. LoadRecentList fills the menu
 * from the registry and starts trimming on each settings save; SaveRecentList stops that trimming
 * and writes the list back. Both need the tracked menu to have been set first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ExtenderControls
{
    /// <summary>
    /// Keeps a menu of recently used files and folders.
    /// </summary>
    [LicenseProvider(typeof(Crypto.ComponentLicenseProvider))]
    [ToolboxBitmap(typeof(MenuStrip))]
    [ProvideProperty("AddRecentMenu", typeof(ToolStripMenuItem))]
    public class RecentFilesExtender : System.ComponentModel.Component, IExtenderProvider
	{
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The single menu item whose drop-down shows the list; its Name also names the registry
        /// subkey used by LoadRecentList and SaveRecentList.
        /// </summary>
        private ToolStripMenuItem recentMenu;
        /// <summary>
        /// Holds the list itself: each path item's Tag is its path string and its Text is the
        /// numbered caption built by RenumberMenus.
        /// </summary>
        private ContextMenuStrip mruContextMenu;
        /// <summary>
        /// Disabled "(None)" placeholder shown while nothing has been added or loaded;
        /// AddRecentFile and LoadRecentList remove it, and SaveRecentList removes it before
        /// writing.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem mnuNone;
        /// <summary>
        /// Backs AddRecentFiles and decides whether file paths are accepted into the list.
        /// </summary>
        private bool m_bAddFiles;
        /// <summary>
        /// When true, a path is accepted only if the file or directory exists at the moment it is
        /// added.
        /// </summary>
        private bool m_bVerifyPaths;
        /// <summary>
        /// Backs AddRecentFolders; paths ending in the directory separator count as folders.
        /// </summary>
        private bool m_bAddFolders;

        /// <summary>
        /// Raised after a clicked item has been moved to the front, with that item's path as the
        /// argument.
        /// </summary>
        public event PathFoundHandler RecentItemClicked;

        public bool AddRecentFiles
        {
            get { return m_bAddFiles; }
            set { m_bAddFiles = value; }
        }

        public bool VerifyPaths
        {
            get { return m_bVerifyPaths; }
            set { m_bVerifyPaths = value; }
        }

        public bool AddRecentFolders
        {
            get { return m_bAddFolders; }
            set { m_bAddFolders = value; }
        }


		#region Constructors
        /// <summary>
        /// LicenseManager.Validate runs before InitializeComponent, so when validation throws, no
        /// menu is built.
        /// </summary>
        public RecentFilesExtender()
		{
			// This call is required by the Windows.Forms Designer.
            LicenseManager.Validate(GetType());
			InitializeComponent();
		}

        /// <summary>
        /// Adding itself to the container lets the container's disposal also dispose this extender.
        /// </summary>
        public RecentFilesExtender(System.ComponentModel.IContainer container)
		{
            LicenseManager.Validate(GetType());

			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);

			//
			// This call is required by the Windows.Forms Designer.
			//
			InitializeComponent();
		}

		#endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // Also disposes mruContextMenu, which InitializeComponent created inside this
                // container.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.mruContextMenu = new ContextMenuStrip(this.components);
            this.mnuNone = new ToolStripMenuItem();
            this.mruContextMenu.SuspendLayout();
            this.mruContextMenu.Items.AddRange(new ToolStripItem[] { this.mnuNone });
            // 
            // contextMenuStrip
            // 
            this.mruContextMenu.Name = "contextMenuStrip";
            this.mruContextMenu.Size = new Size(116, 26);
            // 
            // mnuNone
            // 
            this.mnuNone.AccessibleRole = AccessibleRole.MenuItem;
            this.mnuNone.Enabled = false;
            this.mnuNone.Name = "mnuNone";
            this.mnuNone.Size = new Size(115, 22);
            this.mnuNone.Text = "(None)";
            this.mruContextMenu.ResumeLayout(false);
        }
		#endregion

		#region Other methods
		public void AddRecentFile(string strNewFile)
		{
            // A rejected path leaves the menu unchanged.
            if (!IsValidMRU(strNewFile)) return;
            ToolStripItemCollection items = mruContextMenu.Items;

            // is it already in the list?
            foreach (ToolStripMenuItem tsmiNext in items)
            {
                // Uses an exact, case-sensitive string comparison, so two paths differing only in
                // case become two entries.
                if ((string)tsmiNext.Tag == strNewFile)
                {
                    // just move it to the front
                    items.Insert(0, tsmiNext);
                    // Returning here stops the foreach from continuing over the collection that
                    // the Insert above has just changed.
                    RenumberMenus();
                    return;
                }
            }

            // add a new one
            items.Remove(mnuNone);
            {
                ToolStripMenuItem tsmiNext = new ToolStripMenuItem();
                tsmiNext.Tag = strNewFile;
                tsmiNext.Click += new System.EventHandler(this.item_Click);
                items.Insert(0, tsmiNext);
            }

            // Removes the oldest entries from the end: with a maximum of 5 and five items, adding
            // a sixth path drops the item now at index 5.
            while (Crypto.AppHost.Preferences.MaxRecentFiles < items.Count)
			    items.RemoveAt(items.Count-1);

			RenumberMenus();
		}

        private bool IsValidMRU(string strFile)
        {
            if (strFile[strFile.Length - 1] == System.IO.Path.DirectorySeparatorChar)
                return AddRecentFolders
                    && (!VerifyPaths || System.IO.Directory.Exists(strFile));

            return AddRecentFiles
                && (!VerifyPaths || System.IO.File.Exists(strFile));
        }

		private void RenumberMenus()
		{
            ToolStripItemCollection items=mruContextMenu.Items;

            // number the first 9 menus
            int i = 0;

            // Only the first nine captions get an accelerator: the third item with Tag report.txt
            // reads "&3 report.txt", while the tenth reads "10 " plus its path, with no ampersand.
            for (; i < items.Count && i < 9; i++)
            {
                items[i].Text = String.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "&{0:d} {1}", i + 1, (string)items[i].Tag);
            }

            // the rest don't get numbers attached
            for (; i < items.Count; i++)
            {
                items[i].Text = String.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "{0:d} {1}", i + 1, (string)items[i].Tag);
            }
        }

        [Description("Add MRU submenus to this control"), Category("Behavior"), DefaultValue(false)]
        public bool GetAddRecentMenu(ToolStripMenuItem mi)
        {
            return recentMenu==mi;
        }

        public void SetAddRecentMenu(ToolStripMenuItem mi, bool value)
        {
            // Only one menu is tracked; setting another replaces the previous one, and setting
            // the tracked one to false leaves none. False for any other menu changes nothing.
            if (!value && recentMenu != mi)
                return;
            recentMenu = value ? mi : null;

            if(!DesignMode ) {
                // A menu that is no longer tracked gets a fresh empty drop-down, so it stops
                // showing the shared list; in design mode the drop-down is not touched.
                mi.DropDown = value ? mruContextMenu : new ToolStripDropDownMenu();
            }
        }

        private void item_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;

            // Reinserting the clicked item at index 0 moves it to the front before the captions
            // are renumbered.
            mruContextMenu.Items.Insert(0, tsmi);
            RenumberMenus();

            if (RecentItemClicked!=null)
                    RecentItemClicked(this, tsmi.Tag.ToString());
        }

        /// <summary>
        /// LoadRecentList subscribes this to SettingsSaved, so a lowered maximum shortens the menu
        /// as soon as settings are saved; unlike AddRecentFile, it does not renumber.
        /// </summary>
        public void TrimRecentItems()
        {
            ToolStripItemCollection items = mruContextMenu.Items;
            while (Crypto.AppHost.Preferences.MaxRecentFiles < items.Count)
                items.RemoveAt(items.Count - 1);
        }

        public void LoadRecentList()
        {
            // Reads recentMenu.Name, so SetAddRecentMenu must have set a menu before this call.
            Microsoft.Win32.RegistryKey regKey = Crypto.AppHost.RkSetting.CreateSubKey(recentMenu.Name);

            string strFilename;
            int j = 0;
            // Stops at the first missing value name or at the maximum: with a maximum of 4 and
            // values "0" to "5" stored, items 0 to 3 load; with only "0", "1" and "3" stored, only
            // 0 and 1 load.
            while ((strFilename=(string)regKey.GetValue(j.ToString(
                System.Globalization.CultureInfo.InvariantCulture))) != null
                && j < Crypto.AppHost.Preferences.MaxRecentFiles)
            {
                ToolStripMenuItem tsmiNext = new ToolStripMenuItem();
                tsmiNext.Tag = strFilename;
                tsmiNext.Click += new System.EventHandler(this.item_Click);
                // Appending keeps the stored order, with value "0" at the top.
                mruContextMenu.Items.Add(tsmiNext);
                j++;
            }

            // When nothing was loaded, the "(None)" placeholder stays in the menu.
            if( j!=0 ) {
                mruContextMenu.Items.Remove(mnuNone);
                RenumberMenus();
			}

			// Trim the list whenever the settings are saved
            Crypto.AppHost.Preferences.SettingsSaved += new Crypto.SettingsSavedHandler(TrimRecentItems);
        }

        /// <summary>
        /// Unsubscribes first, so trimming stops even when SaveRecent is off and nothing is
        /// written.
        /// </summary>
        public void SaveRecentList()
        {
			// Stop trimming the list
            Crypto.AppHost.Preferences.SettingsSaved -= new Crypto.SettingsSavedHandler(TrimRecentItems);

            if (!Crypto.AppHost.Preferences.SaveRecent)
                return;

            Microsoft.Win32.RegistryKey regKey = Crypto.AppHost.RkSetting;
            // Deleting and recreating the subkey clears values left from a longer earlier list;
            // the false argument keeps DeleteSubKey from throwing when the subkey is absent.
            regKey.DeleteSubKey(recentMenu.Name, false);
            regKey = regKey.CreateSubKey(recentMenu.Name);

            mruContextMenu.Items.Remove(mnuNone);
            //values are the recent files and folders, named by their position
            int j = 0;
            foreach (ToolStripMenuItem mi in mruContextMenu.Items)
            {
                // Value names "0", "1", and so on follow menu order, matching what LoadRecentList
                // reads back.
                regKey.SetValue(j.ToString(System.Globalization.CultureInfo.InvariantCulture), mi.Tag);
                j++;
            }
            regKey.Close();
		}
        #endregion

        #region IExtenderProvider Members

        /// <summary>
        /// Accepts any object; the ToolStripMenuItem type in the ProvideProperty attribute limits
        /// where AddRecentMenu is offered.
        /// </summary>
        public bool CanExtend(object extendee)
        {
            return true;
        }

        #endregion
    }
}
