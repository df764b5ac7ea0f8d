/*
 * Adds extra behaviour to WinForms ListView controls through the designer's extender-provider
 * mechanism: Ctrl+A select-all, accepting files and folders dropped from Explorer, column-click
 * sorting with typed comparisons, a context menu for choosing primary and secondary sort columns,
 * and saving column layout and sort state in the registry. Each Set method stores its value in a
 * ListViewOptions entry kept per control and, outside design mode, hooks the control's events; the
 * handlers later read that same entry. Sorting works by building a ColumnSorter from the options
 * and the current SortOrder and assigning it as the ListViewItemSorter. Dropped paths reach
 * callers through the fileFound and directoryFound delegates, which are managed by the Add and
 * Remove methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ExtenderControls
{
	/// <summary>
	/// Each ProvideProperty attribute makes the designer show the matching Get/Set pair below as a
	/// property on ListView controls.
	/// </summary>
	[ProvideProperty("AllowFileDrop", typeof(ListView))]
	[ProvideProperty("AllowFolderDrop", typeof(ListView))]
	[ProvideProperty("AllowFolderSubEntries", typeof(ListView))]
	[ProvideProperty("AllowSelectAll", typeof(ListView))]
	[ProvideProperty("ColumnSortTypes", typeof(ListView))]
	[ProvideProperty("PrimarySort", typeof(ListView))]
	[ProvideProperty("SaveColumns", typeof(ListView))]
	[ProvideProperty("SaveSort", typeof(ListView))]
	[ProvideProperty("SecondarySort", typeof(ListView))]
	[LicenseProvider(typeof(Crypto.ComponentLicenseProvider))]
	public sealed class ListViewExtender : Component, IExtenderProvider
	{
		/// <summary>
		/// Holds one options entry per ListView, created by whichever setter runs first for that
		/// control. Getters return false, 0 or null for controls with no entry, while the event
		/// handlers index the dictionary directly.
		/// </summary>
		private Dictionary<ListView, ListViewOptions> dictBListViewStates = new Dictionary<ListView, ListViewOptions>();
		/// <summary>
		/// Plain holder of one ListView's extended property values. A ColumnSorter keeps a
		/// reference to the same instance and reads the column indices from it on every comparison.
		/// </summary>
		private class ListViewOptions
		{
			public bool AllowSelectAll;
			public bool AllowFileDrop;
			public bool AllowFolderDrop;
			public bool AllowFolderSubEntries;
			/// <summary>
			/// Has one entry per column, indexed by column position; sorting looks up PrimarySort,
			/// SecondarySort and column 0 in it.
			/// </summary>
			public ColumnDataType[] ColumnSortTypes;
			/// <summary>
			/// Column index of the main sort key; it is also the only column that shows a sort
			/// arrow.
			/// </summary>
			public int PrimarySort;
			public int SecondarySort;
			public bool SaveColumns;
			public bool SaveSort;
			public ListViewOptions()
			{
			}
		}

		/// <summary>
		/// Chooses how a column's cell text is interpreted when two items are compared.
		/// </summary>
		public enum ColumnDataType
		{
			Text = 0,
			Integer = 1,
			Double = 2,
			Date = 3,
			Size = 4
		}

		/// <summary>
		/// Comparer assigned to ListView.ListViewItemSorter. It orders items by the primary column,
		/// breaks ties with the secondary column and then column 0, and flips the sign for
		/// descending order.
		/// </summary>
		private class ColumnSorter : System.Collections.IComparer
		{
			private delegate int CompareFunc(string first, string second);

			private ListViewOptions options;
			private SortOrder sortOrder;
			private CompareFunc primaryCompare;
			private CompareFunc secondaryCompare;

			/// <summary>
			/// Picks both comparison functions once, so ColumnSortTypes must have an entry at both
			/// sort indices when a sorter is built.
			/// </summary>
			public ColumnSorter(ListViewOptions options, SortOrder sortOrder)
			{
				this.options = options;
				this.sortOrder = sortOrder;
				primaryCompare = this.Translate(options.ColumnSortTypes[options.PrimarySort]);
				secondaryCompare = this.Translate(options.ColumnSortTypes[options.SecondarySort]);
			}

			/// <summary>
			/// Integer, Double, Date and Size map to the parsing comparers below; Text and any
			/// other value use culture-sensitive string.Compare.
			/// </summary>
			private CompareFunc Translate(ColumnDataType columnType)
			{
				switch (columnType)
				{
				case ColumnDataType.Integer:
					return new CompareFunc(this.IntegerSort);
				case ColumnDataType.Double:
					return new CompareFunc(this.DoubleSort);
				case ColumnDataType.Date:
					return new CompareFunc(this.DateSort);
				case ColumnDataType.Size:
					return new CompareFunc(this.SizeSort);
				default:
					return new CompareFunc(string.Compare);
				}
			}

			public int Compare(object x, object y)
			{
				// With SortOrder.None every pair of items is reported as equal, so no column
				// decides the order.
				if (sortOrder == SortOrder.None)
				{
					return 0;
				}
				ListViewItem first = x as ListViewItem;
				ListViewItem second = y as ListViewItem;
				// Example: with primary 2 and secondary 1, items equal in column 2 are ordered by
				// column 1, and if still equal by column 0.
				int result = primaryCompare(first.SubItems[options.PrimarySort].Text, second.SubItems[options.PrimarySort].Text);
				// When both indices are the same, this step is skipped so the same column is not
				// compared twice.
				if (result == 0 && options.PrimarySort != options.SecondarySort)
				{
					result = secondaryCompare(first.SubItems[options.SecondarySort].Text, second.SubItems[options.SecondarySort].Text);
				}
				// Column 0 is the last tie-breaker, used only when neither sort key is already
				// column 0. It is compared using column 0's own data type.
				if (result == 0 && options.PrimarySort != 0 && options.SecondarySort != 0)
				{
					result = this.Translate(options.ColumnSortTypes[0]).Invoke(first.SubItems[0].Text, second.SubItems[0].Text);
				}
				// None returned early, so only Descending reaches the negation; for example a
				// result of 1 becomes -1, and larger values come first.
				if (sortOrder != SortOrder.Ascending)
				{
					return -result;
				}
				return result;
			}

			/// <summary>
			/// If int.TryParse fails, the value stays 0, so blank or non-numeric cells sort as
			/// zero; for example "abc" against "5" compares 0 with 5.
			/// </summary>
			private int IntegerSort(string first, string second)
			{
				int firstValue;
				int.TryParse(first, out firstValue);
				int secondValue;
				int.TryParse(second, out secondValue);
				return firstValue.CompareTo(secondValue);
			}

			/// <summary>
			/// Same approach as IntegerSort, but double.TryParse uses the current culture; text it
			/// cannot parse counts as 0.
			/// </summary>
			private int DoubleSort(string first, string second)
			{
				double firstValue;
				double.TryParse(first, out firstValue);
				double secondValue;
				double.TryParse(second, out secondValue);
				return firstValue.CompareTo(secondValue);
			}

			/// <summary>
			/// Empty cells sort before any date and equal to each other. Non-empty text is parsed
			/// in the current culture, and text that is not a valid date there makes DateTime.Parse
			/// throw FormatException.
			/// </summary>
			private int DateSort(string first, string second)
			{
				if (first.Length == 0)
				{
					if (second.Length != 0)
					{
						return -1;
					}
					return 0;
				}
				else
				{
					if (second.Length == 0)
					{
						return 1;
					}
					DateTime firstDate = DateTime.Parse(first, System.Globalization.CultureInfo.CurrentCulture);
					DateTime secondDate = DateTime.Parse(second, System.Globalization.CultureInfo.CurrentCulture);
					return firstDate.CompareTo(secondDate);
				}
			}

			/// <summary>
			/// Expects cells in the form "number unit", split at the last space. For example, "1.5
			/// KB" splits into "1.5" and "KB" and becomes 1.5 times UnitMultiplier("KB"). Empty
			/// cells sort first, as in DateSort.
			/// </summary>
			private int SizeSort(string first, string second)
			{
				if (first.Length == 0)
				{
					if (second.Length != 0)
					{
						return -1;
					}
					return 0;
				}
				else
				{
					if (second.Length == 0)
					{
						return 1;
					}
					long firstUnit = SizeFormat.UnitMultiplier(first.Substring(first.LastIndexOf(" ") + 1));
					long secondUnit = SizeFormat.UnitMultiplier(second.Substring(second.LastIndexOf(" ") + 1));
					// If a cell has no space, LastIndexOf returns -1, and Remove throws
					// ArgumentOutOfRangeException for that index; double.Parse uses the current
					// culture.
					double firstSize = double.Parse(first.Remove(first.LastIndexOf(" "))) * firstUnit;
					double secondSize = double.Parse(second.Remove(second.LastIndexOf(" "))) * secondUnit;
					return firstSize.CompareTo(secondSize);
				}
			}
		}

		/// <summary>
		/// Owns sortMenu, so disposing this container also releases the menu.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// A single menu, holding the Primary Sort and Secondary Sort entries, that
		/// SortMenu_ParentChanged attaches to a ListView.
		/// </summary>
		private ContextMenuStrip sortMenu;
		private ToolStripMenuItem mnuPrimarySort;
		private ToolStripMenuItem mnuSecondarySort;
		/// <summary>
		/// Multicast callbacks called with the sender ListView and one path for each file
		/// (fileFound) or folder (directoryFound) reported by a drop.
		/// </summary>
		private PathFoundHandler fileFound;
		private PathFoundHandler directoryFound;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds only the empty shared menu; its submenus are filled later from a ListView's
		/// columns in SortMenu_ParentChanged.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			sortMenu = new ContextMenuStrip(components);
			mnuPrimarySort = new ToolStripMenuItem();
			mnuSecondarySort = new ToolStripMenuItem();
			sortMenu.SuspendLayout();
			sortMenu.AccessibleRole = AccessibleRole.MenuPopup;
			sortMenu.Items.AddRange(new ToolStripItem[] { mnuPrimarySort, mnuSecondarySort });
			sortMenu.Name = "contextMenuStrip";
			sortMenu.Size = new System.Drawing.Size(165, 48);
			mnuPrimarySort.AccessibleRole = AccessibleRole.MenuItem;
			mnuPrimarySort.Name = "mnuPrimarySort";
			mnuPrimarySort.Size = new System.Drawing.Size(164, 22);
			mnuPrimarySort.Text = "&Primary Sort";
			mnuSecondarySort.AccessibleRole = AccessibleRole.MenuItem;
			mnuSecondarySort.Name = "mnuSecondarySort";
			mnuSecondarySort.Size = new System.Drawing.Size(164, 22);
			mnuSecondarySort.Text = "&Secondary Sort";
			sortMenu.ResumeLayout(false);
		}

		public ListViewExtender()
		{
			// License validation runs before any menu objects are created, so a failed check stops
			// construction.
			System.ComponentModel.LicenseManager.Validate(base.GetType());
			InitializeComponent();
		}

		/// <summary>
		/// Used when the component is placed on a form; adding itself to the container means it is
		/// disposed along with the form's other components.
		/// </summary>
		public ListViewExtender(IContainer container)
		{
			System.ComponentModel.LicenseManager.Validate(base.GetType());
			container.Add(this);
			InitializeComponent();
		}

		[Category("ListViewHelper"), Description("Select all with Ctrl+A"), DefaultValue(false)]
		public bool GetAllowSelectAll(ListView control)
		{
			return dictBListViewStates.ContainsKey(control) && dictBListViewStates[control].AllowSelectAll;
		}

		/// <summary>
		/// Every setter follows the same pattern: create the options entry if it is missing, store
		/// the value, and outside design mode hook the needed events. Removing a handler before
		/// adding it keeps a single subscription, even when the setter runs more than once.
		/// </summary>
		public void SetAllowSelectAll(ListView control, bool bValue)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].AllowSelectAll = bValue;
			// On the design surface only the value is stored, so no runtime behaviour is attached
			// there.
			if (!base.DesignMode)
			{
				control.KeyDown -= new KeyEventHandler(ListView_KeyDown);
				control.KeyDown += new KeyEventHandler(ListView_KeyDown);
			}
		}

		private void ListView_KeyDown(object sender, KeyEventArgs e)
		{
			// Requires Control to be the only modifier, so Ctrl+Shift+A does not match. Marking
			// the key handled stops the ListView from processing it further.
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A && GetAllowSelectAll((ListView)sender))
			{
				ListView listView = sender as ListView;
				foreach (ListViewItem listViewItem in listView.Items)
				{
					listViewItem.Selected = true;
				}
				e.Handled = true;
			}
		}

		[Category("ListViewHelper"), Description("Accept dropped files from Explorer"), DefaultValue(false)]
		public bool GetAllowFileDrop(ListView control)
		{
			return dictBListViewStates.ContainsKey(control) && dictBListViewStates[control].AllowFileDrop;
		}

		/// <summary>
		/// File drop and folder drop share the same two handlers; the flags in the options decide
		/// which paths are reported.
		/// </summary>
		public void SetAllowFileDrop(ListView control, bool bValue)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].AllowFileDrop = bValue;
			if (!base.DesignMode)
			{
				control.DragOver -= new DragEventHandler(ListView_DragOver);
				control.DragOver += new DragEventHandler(ListView_DragOver);
				control.DragDrop -= new DragEventHandler(ListView_DragDrop);
				control.DragDrop += new DragEventHandler(ListView_DragDrop);
			}
		}

		[Category("ListViewHelper"), Description("Accept dropped folders from Explorer"), DefaultValue(false)]
		public bool GetAllowFolderDrop(ListView control)
		{
			return dictBListViewStates.ContainsKey(control) && dictBListViewStates[control].AllowFolderDrop;
		}

		public void SetAllowFolderDrop(ListView control, bool bValue)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].AllowFolderDrop = bValue;
			if (!base.DesignMode)
			{
				control.DragOver -= new DragEventHandler(ListView_DragOver);
				control.DragOver += new DragEventHandler(ListView_DragOver);
				control.DragDrop -= new DragEventHandler(ListView_DragDrop);
				control.DragDrop += new DragEventHandler(ListView_DragDrop);
			}
		}

		[Category("ListViewHelper"), Description("Search sub-entries of folders dropped from Explorer with Shift held"), DefaultValue(false)]
		public bool GetAllowFolderSubEntries(ListView control)
		{
			return dictBListViewStates.ContainsKey(control) && dictBListViewStates[control].AllowFolderSubEntries;
		}

		/// <summary>
		/// Only stores the flag; it takes effect through the drag handlers hooked by the file-drop
		/// and folder-drop setters.
		/// </summary>
		public void SetAllowFolderSubEntries(ListView control, bool bValue)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].AllowFolderSubEntries = bValue;
		}

		/// <summary>
		/// Reacts only to Explorer-style file lists and leaves Effect unchanged for other data. Bit
		/// 4 of KeyState is the Shift key: when Shift is held and sub-entries are allowed, the
		/// cursor shows Move to signal a recursive drop, and otherwise it shows Copy.
		/// </summary>
		private void ListView_DragOver(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
			{
				ListView listView = sender as ListView;
				ListViewOptions options = dictBListViewStates[listView];
				if ((e.KeyState & 4) != 0 && options.AllowFolderSubEntries)
				{
					e.Effect = DragDropEffects.Move;
					return;
				}
				e.Effect = DragDropEffects.Copy;
			}
		}

		/// <summary>
		/// Handles each dropped path in turn. A path that is an existing directory is handled by
		/// the folder rules below; any other path is treated as a file.
		/// </summary>
		private void ListView_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop, false))
			{
				return;
			}
			ListViewOptions options = this.dictBListViewStates[(ListView)sender];
			string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop, false);
			for (int i = 0; i < paths.Length; i++)
			{
				string path = paths[i];
				if (System.IO.Directory.Exists(path))
				{
					// With Shift held and sub-entries allowed, a folder is expanded recursively:
					// every file under it is reported if file drop is on, and every subfolder if
					// folder drop is on. The dropped folder itself is not reported in this case.
					if ((e.KeyState & 4) != 0 && options.AllowFolderSubEntries)
					{
						System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(path);
						if (options.AllowFileDrop)
						{
							// AllDirectories lists the whole tree in one call on the UI thread, so
							// a large folder holds up the drop until enumeration finishes.
							System.IO.FileInfo[] files = directoryInfo.GetFiles("*", System.IO.SearchOption.AllDirectories);
							for (int j = 0; j < files.Length; j++)
							{
								System.IO.FileInfo fileInfo = files[j];
								this.fileFound(sender, fileInfo.FullName);
							}
						}
						if (options.AllowFolderDrop)
						{
							System.IO.DirectoryInfo[] directories = directoryInfo.GetDirectories("*", System.IO.SearchOption.AllDirectories);
							for (int j = 0; j < directories.Length; j++)
							{
								System.IO.DirectoryInfo subdirectory = directories[j];
								this.directoryFound(sender, subdirectory.FullName);
							}
						}
					}
					else if (options.AllowFolderDrop)
					{
						// Without Shift, a folder is reported as one path, and only when folder
						// drop is allowed.
						this.directoryFound(sender, path);
					}
				}
				else if (options.AllowFileDrop)
				{
					// If only folder drop is enabled, plain files are ignored.
					this.fileFound(sender, path);
				}
			}
		}

		[Category("ListViewHelper"), Description("The type of data in each column used for sorting")]
		public ColumnDataType[] GetColumnSortTypes(ListView control)
		{
			// Returns the stored array instance itself, or null when this control has no options
			// entry.
			if (dictBListViewStates.ContainsKey(control))
			{
				return dictBListViewStates[control].ColumnSortTypes;
			}
			return null;
		}

		/// <summary>
		/// Setting sort types is what turns sorting on: it hooks header clicks and, through
		/// ParentChanged, the sort context menu.
		/// </summary>
		public void SetColumnSortTypes(ListView control, ColumnDataType[] value)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].ColumnSortTypes = value;
			if (!base.DesignMode)
			{
				control.ParentChanged -= new EventHandler(SortMenu_ParentChanged);
				control.ParentChanged += new EventHandler(SortMenu_ParentChanged);
				control.ColumnClick -= new ColumnClickEventHandler(ListView_ColumnClick);
				control.ColumnClick += new ColumnClickEventHandler(ListView_ColumnClick);
			}
		}

		[Category("ListViewHelper"), Description("The primary sort order on this control"), DefaultValue(0)]
		public int GetPrimarySort(ListView control)
		{
			if (dictBListViewStates.ContainsKey(control))
			{
				return dictBListViewStates[control].PrimarySort;
			}
			return 0;
		}

		/// <summary>
		/// Only stores the index; it takes effect when the next ColumnSorter is built, and saved
		/// registry state can overwrite it in Settings_ParentChanged.
		/// </summary>
		public void SetPrimarySort(ListView control, int value)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].PrimarySort = value;
		}

		[Category("ListViewHelper"), Description("The secondary sort order on this control"), DefaultValue(0)]
		public int GetSecondarySort(ListView control)
		{
			if (dictBListViewStates.ContainsKey(control))
			{
				return dictBListViewStates[control].SecondarySort;
			}
			return 0;
		}

		public void SetSecondarySort(ListView control, int value)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].SecondarySort = value;
		}

		/// <summary>
		/// Runs when the ListView gets a parent. It adds the two arrow images to the control's
		/// small image list once, then rebuilds both submenus with one entry per column, each
		/// tagged with its ColumnHeader. Because the submenus hang off the single shared sortMenu,
		/// they reflect whichever ListView ran this last.
		/// </summary>
		private void SortMenu_ParentChanged(object sender, EventArgs e)
		{
			ListView listView = sender as ListView;
			ImageList.ImageCollection images = listView.SmallImageList.Images;
			if (!images.ContainsKey("sortdown"))
			{
				images.Add("sortdown", TelbeNia.Properties.Resources.SortDown);
				images.Add("sortup", TelbeNia.Properties.Resources.SortUp);
			}
			ContextMenuStrip primaryMenu = new ContextMenuStrip();
			ContextMenuStrip secondaryMenu = new ContextMenuStrip();
			foreach (ColumnHeader columnHeader in listView.Columns)
			{
				primaryMenu.Items.Add(columnHeader.Text, null, this.PrimarySortMenu_Click).Tag = columnHeader;
				secondaryMenu.Items.Add(columnHeader.Text, null, this.SecondarySortMenu_Click).Tag = columnHeader;
			}
			mnuPrimarySort.DropDown = primaryMenu;
			mnuSecondarySort.DropDown = secondaryMenu;
			// A ListView without a menu of its own gets the shared one; otherwise the sort entries
			// are appended to its existing menu.
			if (listView.ContextMenuStrip == null)
			{
				listView.ContextMenuStrip = sortMenu;
				return;
			}
			listView.ContextMenuStrip.Items.AddRange(sortMenu.Items);
		}

		/// <summary>
		/// Keys match the images added in SortMenu_ParentChanged; an empty key removes the arrow
		/// from the header.
		/// </summary>
		private static void SetSortIcon(ColumnHeader column, SortOrder order)
		{
			switch (order)
			{
			case SortOrder.Ascending:
				column.ImageKey = "sortup";
				return;
			case SortOrder.Descending:
				column.ImageKey = "sortdown";
				return;
			case SortOrder.None:
				column.ImageKey = "";
				return;
			}
		}

		/// <summary>
		/// Choosing a column under Primary Sort behaves exactly like clicking that column's header,
		/// including cycling the order.
		/// </summary>
		private void PrimarySortMenu_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
			ColumnHeader columnHeader = toolStripMenuItem.Tag as ColumnHeader;
			ListView_ColumnClick(columnHeader.ListView, new ColumnClickEventArgs(columnHeader.Index));
		}

		/// <summary>
		/// Changes only the secondary key, keeps the current order, and assigns a new sorter, which
		/// makes the ListView re-sort its items.
		/// </summary>
		private void SecondarySortMenu_Click(object sender, EventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = sender as ToolStripMenuItem;
			ColumnHeader columnHeader = toolStripMenuItem.Tag as ColumnHeader;
			ListView listView = columnHeader.ListView;
			ListViewOptions options = dictBListViewStates[listView];
			options.SecondarySort = columnHeader.Index;
			listView.ListViewItemSorter = new ColumnSorter(options, listView.Sorting);
		}

		/// <summary>
		/// Clicking the current primary column cycles Ascending, Descending, None and back to
		/// Ascending, while clicking any other column starts at Ascending. Example: with column 1
		/// sorted Descending, clicking column 1 gives None, and clicking column 3 gives Ascending
		/// on column 3.
		/// </summary>
		private void ListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ListView listView = sender as ListView;
			ListViewOptions options = dictBListViewStates[listView];
			// The old primary column's arrow is cleared before the index changes, because only the
			// primary column carries an arrow.
			listView.Columns[options.PrimarySort].ImageKey = "";
			SortOrder sortOrder;
			if (options.PrimarySort == e.Column)
			{
				sortOrder = listView.Sorting;
			}
			else
			{
				sortOrder = SortOrder.None;
			}
			switch (sortOrder)
			{
			case SortOrder.Ascending:
				sortOrder = SortOrder.Descending;
				break;
			case SortOrder.Descending:
				sortOrder = SortOrder.None;
				break;
			case SortOrder.None:
				sortOrder = SortOrder.Ascending;
				break;
			}
			// The order is kept on the ListView itself, so the next click, the secondary menu and
			// the saved state all read it from there.
			listView.Sorting = sortOrder;
			options.PrimarySort = e.Column;
			SetSortIcon(listView.Columns[options.PrimarySort], sortOrder);
			listView.ListViewItemSorter = new ColumnSorter(options, sortOrder);
		}

		[Category("ListViewHelper"), Description("Save Column sizes/order on this control"), DefaultValue(false)]
		public bool GetSaveColumns(ListView control)
		{
			return dictBListViewStates.ContainsKey(control) && dictBListViewStates[control].SaveColumns;
		}

		/// <summary>
		/// Column saving and sort saving share two handlers: saved values are loaded when the
		/// control gets a parent, and written when its window handle is destroyed.
		/// </summary>
		public void SetSaveColumns(ListView control, bool value)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].SaveColumns = value;
			if (!base.DesignMode)
			{
				control.ParentChanged -= new EventHandler(Settings_ParentChanged);
				control.ParentChanged += new EventHandler(Settings_ParentChanged);
				control.HandleDestroyed -= new EventHandler(Settings_HandleDestroyed);
				control.HandleDestroyed += new EventHandler(Settings_HandleDestroyed);
			}
		}

		[Category("ListViewHelper"), Description("Save sort order on this control"), DefaultValue(false)]
		public bool GetSaveSort(ListView control)
		{
			return dictBListViewStates.ContainsKey(control) && dictBListViewStates[control].SaveSort;
		}

		public void SetSaveSort(ListView control, bool value)
		{
			if (!dictBListViewStates.ContainsKey(control))
			{
				dictBListViewStates[control] = new ListViewOptions();
			}
			dictBListViewStates[control].SaveSort = value;
			if (!base.DesignMode)
			{
				control.ParentChanged -= new EventHandler(Settings_ParentChanged);
				control.ParentChanged += new EventHandler(Settings_ParentChanged);
				control.HandleDestroyed -= new EventHandler(Settings_HandleDestroyed);
				control.HandleDestroyed += new EventHandler(Settings_HandleDestroyed);
			}
		}

		private void Settings_ParentChanged(object sender, EventArgs e)
		{
			ListView listView = sender as ListView;
			ListViewOptions options = dictBListViewStates[listView];
			// Settings live in a subkey named after the ListView under the application's settings
			// key; CreateSubKey opens that subkey or creates it if it does not exist.
			Microsoft.Win32.RegistryKey registryKey = Crypto.AppHost.RkSetting.CreateSubKey(listView.Name);
			if (options.SaveColumns)
			{
				foreach (ColumnHeader columnHeader in listView.Columns)
				{
					// Order and width are stored per column index. A missing value falls back to
					// the current one, so on a first run the designer layout is kept.
					columnHeader.DisplayIndex = (int)registryKey.GetValue("Order" + columnHeader.Index, columnHeader.Index);
					columnHeader.Width = (int)registryKey.GetValue("Width" + columnHeader.Index, columnHeader.Width);
				}
			}
			if (options.SaveSort)
			{
				options.PrimarySort = (int)registryKey.GetValue("PrimarySort", options.PrimarySort);
				options.SecondarySort = (int)registryKey.GetValue("SecondarySort", options.SecondarySort);
				// SortOrder is stored as its int value; a missing value means None.
				listView.Sorting = (SortOrder)registryKey.GetValue("SortOrder", SortOrder.None);
				SetSortIcon(listView.Columns[options.PrimarySort], listView.Sorting);
			}
			// The sorter is rebuilt even when nothing was loaded, so ColumnSortTypes needs entries
			// at both sort indices for this control.
			listView.ListViewItemSorter = new ColumnSorter(options, listView.Sorting);
		}

		private void Settings_HandleDestroyed(object sender, EventArgs e)
		{
			// Writes only when the application's save preference is on; otherwise the registry
			// keeps what was stored before.
			if (!Crypto.AppHost.Preferences.SaveEnabled)
			{
				return;
			}
			ListView listView = sender as ListView;
			ListViewOptions options = dictBListViewStates[listView];
			// Uses the same subkey name and value names that Settings_ParentChanged reads, so
			// renaming the ListView or a value name makes earlier settings unreachable.
			Microsoft.Win32.RegistryKey registryKey = Crypto.AppHost.RkSetting.CreateSubKey(listView.Name);
			if (options.SaveColumns)
			{
				foreach (ColumnHeader columnHeader in listView.Columns)
				{
					registryKey.SetValue("Order" + columnHeader.Index, columnHeader.DisplayIndex);
					registryKey.SetValue("Width" + columnHeader.Index, columnHeader.Width);
				}
			}
			if (options.SaveSort)
			{
				registryKey.SetValue("PrimarySort", options.PrimarySort);
				registryKey.SetValue("SecondarySort", options.SecondarySort);
				registryKey.SetValue("SortOrder", (int)listView.Sorting);
			}
		}

		public static void SetItemIconFromPath(ListViewItem item, string path)
		{
			// Asks the shell for the item's icon and extension information, then hands the result
			// to SetItemIcon.
			ShellItem shellItem = new ShellItem(path, ShellItemFlags.ShellPointSize | ShellItemFlags.GetExtension);
			SetItemIcon(item, shellItem);
		}

		/// <summary>
		/// Caches icons in the list's small image list. For .ani, .exe, .cur, .ico and .lnk the key
		/// is the lowercased full path, since each such file can have its own icon; all other files
		/// share one entry per shell type name. For example, two .txt files reuse one image, while
		/// two .exe files get two.
		/// </summary>
		public static void SetItemIcon(ListViewItem item, ShellItem shellItem)
		{
			string extension = System.IO.Path.GetExtension(shellItem.GetPath()).ToLowerInvariant();
			string key;
			if (extension != null && (extension == ".ani" || extension == ".exe" || extension == ".cur" || extension == ".ico" || extension == ".lnk"))
			{
				key = shellItem.GetPath().ToLowerInvariant();
			}
			else
			{
				key = shellItem.GetTypeName();
			}
			if (!item.ListView.SmallImageList.Images.ContainsKey(key))
			{
				item.ListView.SmallImageList.Images.Add(key, shellItem.GetIcon());
			}
			item.ImageKey = key;
		}

		/// <summary>
		/// Synchronized locks on this instance, so concurrent add and remove calls cannot lose each
		/// other's delegates; Combine and Remove each return a new delegate instead of changing the
		/// old one.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddFileFound(PathFoundHandler value)
		{
			fileFound = (PathFoundHandler)Delegate.Combine(fileFound, value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveFileFound(PathFoundHandler value)
		{
			fileFound = (PathFoundHandler)Delegate.Remove(fileFound, value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void AddDirectoryFound(PathFoundHandler value)
		{
			directoryFound = (PathFoundHandler)Delegate.Combine(directoryFound, value);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		public void RemoveDirectoryFound(PathFoundHandler value)
		{
			directoryFound = (PathFoundHandler)Delegate.Remove(directoryFound, value);
		}

		/// <summary>
		/// Accepts every object, so the ListView type in the ProvideProperty attributes is what
		/// limits where the properties appear.
		/// </summary>
		public bool CanExtend(object target)
		{
			return true;
		}
	}
}
