/*
 * Exercises the extender components and the framework classes with real WinForms controls, the
 * registry and temporary files. ExtenderTests installs fresh preferences for each test and owns a
 * form on which the test shows its controls. It reaches handlers such as OnEnter or OnColumnClick
 * by name through Reach.Call instead of real input. FrameworkTests checks the host's names and
 * keys, settings round trips, hashing and signing, the licence check and the dialogs. Several
 * tests write to the program's registry key and directory and then read back what they stored
 * there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Framework;
using CharacterCodes;
using Crypto;
using ExtenderControls;
using LicenseRegistration;
using Xunit;
using Column = ExtenderControls.ListViewExtender.ColumnDataType;

namespace Tests
{
    public class ExtenderTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own form, and Dispose
        /// closes it afterwards.
        /// </summary>
        private readonly Form form = new Form();

        public ExtenderTests()
        {
            // Installs a fresh AppSettings and reloads it, so that values a test changes, such as
            // SaveEnabled, don't carry over into the next test.
            AppHost.Preferences = new AppSettings();
            AppHost.Preferences.Reload();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Builds a three-column details list whose columns sort as text, size and date. The list's
        /// name keys its saved state; the registry test reads a subkey of that name.
        /// </summary>
        private static ListView SortableList(ListViewExtender extender, string name)
        {
            ListView list = new ListView { Name = name, View = View.Details, SmallImageList = new ImageList() };
            list.Columns.Add("Name");
            list.Columns.Add("Size");
            list.Columns.Add("Date");
            extender.SetColumnSortTypes(list, new[] { Column.Text, Column.Size, Column.Date });
            return list;
        }

        private static void AddRow(ListView list, string name, string size, DateTime date)
        {
            // The row's name becomes the item Text, which Names reads back to give the order.
            list.Items.Add(new ListViewItem(new[] { name, size, date.ToString() }));
        }

        private static string Names(ListView list)
        {
            // Joins the item texts with commas, so the current row order reads as a string such as
            // a,b,c.
            return string.Join(",", list.Items.Cast<ListViewItem>().Select(item => item.Text));
        }

        private static string[] Texts(ToolStripMenuItem menu)
        {
            return menu.DropDownItems.Cast<ToolStripItem>().Select(item => item.Text).ToArray();
        }

        private static string TempFolder()
        {
            // A new GUID-named folder under the temp path keeps runs from seeing each other's
            // files.
            string folder = Path.Combine(Path.GetTempPath(), "extender-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void AutoSelectSelectsAllOnlyWhereSet()
        {
            TextBox on = new TextBox { Text = "hello" };
            TextBox off = new TextBox { Text = "world" };
            form.Controls.AddRange(new Control[] { on, off });
            AutoSelectExtender extender = new AutoSelectExtender();
            extender.SetAutoSelect(on, true);
            extender.SetAutoSelect(off, false);
            form.Show();
            foreach (TextBox box in new[] { on, off })
            {
                // Clears any selection first, so only the enter handler can produce one; hello has
                // five characters, hence the length of 5.
                box.Select(0, 0);
                Reach.Call(box, "OnEnter", EventArgs.Empty);
            }
            Assert.Equal(5, on.SelectionLength);
            Assert.Equal(0, off.SelectionLength);
        }

        [Fact]
        public void AutoDropDownDropsTheListOnDownOnlyWhileSet()
        {
            ComboBox combo = new ComboBox();
            combo.Items.AddRange(new object[] { "one", "two" });
            form.Controls.Add(combo);
            AutoDropDownExtender extender = new AutoDropDownExtender();
            extender.SetAutoDropDown(combo, true);
            form.Show();
            // Down with auto drop-down set opens the list. After the setting is turned off, the
            // same key leaves the list closed.
            Reach.Call(combo, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.True(combo.DroppedDown);
            combo.DroppedDown = false;
            extender.SetAutoDropDown(combo, false);
            Reach.Call(combo, "OnKeyDown", new KeyEventArgs(Keys.Down));
            Assert.False(combo.DroppedDown);
        }

        [Fact]
        public void HeaderClicksSortByTheColumnTypeThenReverseThenStop()
        {
            ListView list = SortableList(new ListViewExtender(), "sortList");
            AddRow(list, "b", "2 KB", new DateTime(2020, 1, 2));
            AddRow(list, "a", "1 MB", new DateTime(2019, 3, 1));
            AddRow(list, "c", "900 B", new DateTime(2020, 12, 31));
            form.Controls.Add(list);
            form.Show();
            // By date the rows run a, b, c from earliest to latest, so the first click sorts
            // ascending.
            Reach.Call(list, "OnColumnClick", new ColumnClickEventArgs(2));
            Assert.Equal("a,b,c", Names(list));
            // Size sorts by bytes: 900 B is 900, 2 KB is 2048 and 1 MB is 1048576, so ascending
            // gives c,b,a. Only the clicked column keeps an arrow image; the Date column's image
            // is cleared.
            Reach.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal("c,b,a", Names(list));
            Assert.Equal("sortup", list.Columns[1].ImageKey);
            Assert.Equal("", list.Columns[2].ImageKey);
            // A second click on the same column reverses the order to descending, with the
            // sortdown image.
            Reach.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal("a,b,c", Names(list));
            Assert.Equal("sortdown", list.Columns[1].ImageKey);
            // A third click turns sorting off and clears the arrow image.
            Reach.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
            Assert.Equal(SortOrder.None, list.Sorting);
            Assert.Equal("", list.Columns[1].ImageKey);
        }

        [Fact]
        public void SortMenuPicksThePrimaryAndTheTieBreakingColumn()
        {
            ListView list = SortableList(new ListViewExtender(), "menuList");
            AddRow(list, "x", "1 KB", new DateTime(2020, 1, 1));
            AddRow(list, "z", "2 KB", new DateTime(2018, 1, 1));
            AddRow(list, "y", "1 KB", new DateTime(2019, 1, 1));
            form.Controls.Add(list);
            form.Show();
            // The list's context menu holds a primary-sort submenu at index 0 and a tie-breaking
            // submenu at index 1, each with one entry per column.
            ToolStripMenuItem primary = (ToolStripMenuItem)list.ContextMenuStrip.Items[0];
            ToolStripMenuItem secondary = (ToolStripMenuItem)list.ContextMenuStrip.Items[1];
            // Primary sort by Size: x and y tie at 1 KB ahead of z at 2 KB.
            primary.DropDownItems[1].PerformClick();
            Assert.Equal("x,y,z", Names(list));
            // Breaking the tie by Date puts y, the earlier year, before x; z stays last as the
            // only 2 KB row.
            secondary.DropDownItems[2].PerformClick();
            Assert.Equal("y,x,z", Names(list));
        }

        [Fact]
        public void UnknownSizeUnitCannotBeSorted()
        {
            ListView list = SortableList(new ListViewExtender(), "unitList");
            AddRow(list, "a", "1 KB", DateTime.Today);
            // XB is not one of SizeFormat's units, so UnitMultiplier throws ArgumentException. It
            // may arrive wrapped by the call, which is why the base exception is checked.
            AddRow(list, "b", "1 XB", DateTime.Today);
            form.Controls.Add(list);
            form.Show();
            Exception error = Assert.ThrowsAny<Exception>(() => Reach.Call(list, "OnColumnClick", new ColumnClickEventArgs(1)));
            Assert.IsType<ArgumentException>(error.GetBaseException());
        }

        [Fact]
        public void CtrlASelectsEveryItemButNotWithShiftOrWhenNotAllowed()
        {
            ListViewExtender extender = new ListViewExtender();
            ListView list = new ListView();
            list.Items.Add("one");
            list.Items.Add("two");
            extender.SetAllowSelectAll(list, true);
            extender.SetAllowSelectAll(list, true);
            form.Controls.Add(list);
            form.Show();
            KeyEventArgs shifted = new KeyEventArgs(Keys.Control | Keys.Shift | Keys.A);
            // Ctrl+Shift+A is ignored. Plain Ctrl+A then selects both items and marks the key as
            // handled.
            Reach.Call(list, "OnKeyDown", shifted);
            Assert.Equal(0, list.SelectedItems.Count);
            KeyEventArgs plain = new KeyEventArgs(Keys.Control | Keys.A);
            Reach.Call(list, "OnKeyDown", plain);
            Assert.Equal(2, list.SelectedItems.Count);
            Assert.True(plain.Handled);

            list.SelectedItems.Clear();
            // With select-all turned off, Ctrl+A selects nothing.
            extender.SetAllowSelectAll(list, false);
            Reach.Call(list, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.A));
            Assert.Equal(0, list.SelectedItems.Count);
        }

        [Fact]
        public void SavedColumnsAndSortComeBackThroughTheRegistry()
        {
            ListViewExtender extender = new ListViewExtender();
            ListView list = SortableList(extender, "savedList");
            extender.SetSaveColumns(list, true);
            extender.SetSaveSort(list, true);
            form.Controls.Add(list);
            form.Show();
            // The column width and a Date sort are changed on the first form, and that form is
            // disposed before the second list is built.
            list.Columns[0].Width = 123;
            Reach.Call(list, "OnColumnClick", new ColumnClickEventArgs(2));
            form.Dispose();

            using (Form second = new Form())
            {
                ListViewExtender again = new ListViewExtender();
                ListView restored = SortableList(again, "savedList");
                again.SetSaveColumns(restored, true);
                again.SetSaveSort(restored, true);
                // Adding the list to a form is enough to bring back the stored width, sort order,
                // primary column and arrow image, before the form is even shown.
                second.Controls.Add(restored);
                Assert.Equal(123, restored.Columns[0].Width);
                Assert.Equal(SortOrder.Ascending, restored.Sorting);
                Assert.Equal(2, again.GetPrimarySort(restored));
                Assert.Equal("sortup", restored.Columns[2].ImageKey);

                // With saving turned off, leaving changes nothing that is stored.
                AppHost.Preferences.SaveEnabled = false;
                restored.Columns[0].Width = 50;
                second.Show();
            }
            // The width is stored under the list's name as Width followed by the column index,
            // here Width0.
            Assert.Equal(123, (int)AppHost.RkSetting.OpenSubKey("savedList").GetValue("Width0"));
        }

        [Fact]
        public void DroppedFilesAndFoldersAreReported()
        {
            // Layout: folder holds a.txt and a subfolder dropped, which in turn holds inner.txt
            // and an empty subfolder deeper.
            string folder = TempFolder();
            string dropped = Directory.CreateDirectory(Path.Combine(folder, "dropped")).FullName;
            File.WriteAllText(Path.Combine(dropped, "inner.txt"), "x");
            Directory.CreateDirectory(Path.Combine(dropped, "deeper"));
            string file = Path.Combine(folder, "a.txt");
            File.WriteAllText(file, "x");

            ListViewExtender extender = new ListViewExtender();
            ListView list = new ListView();
            extender.SetAllowFileDrop(list, true);
            extender.SetAllowFolderDrop(list, true);
            extender.SetAllowFolderSubEntries(list, true);
            List<string> found = new List<string>();
            extender.AddFileFound((sender, path) => found.Add("file " + Path.GetFileName(path)));
            extender.AddDirectoryFound((sender, path) => found.Add("folder " + Path.GetFileName(path)));
            DataObject data = new DataObject(DataFormats.FileDrop, new[] { file, dropped });

            // With no keys held and Copy as the effect, the dropped folder is reported as one
            // folder, after the file.
            Reach.Call(list, "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
            Assert.Equal(new[] { "file a.txt", "folder dropped" }, found);

            found.Clear();
            // This drop has key state 4, the Shift bit, and Move as the effect. The folder is then
            // replaced by its direct entries, files before folders.
            Reach.Call(list, "OnDragDrop", new DragEventArgs(data, 4, 0, 0, DragDropEffects.All, DragDropEffects.Move));
            Assert.Equal(new[] { "file a.txt", "file inner.txt", "folder deeper" }, found);
        }

        [Fact]
        public void ItemIconsAreKeyedByTypeOrByPath()
        {
            string folder = TempFolder();
            string text = Path.Combine(folder, "note.txt");
            string other = Path.Combine(folder, "other.txt");
            string program = Path.Combine(folder, "Tool.EXE");
            foreach (string path in new[] { text, other, program })
            {
                File.WriteAllText(path, "x");
            }
            ListView list = new ListView { SmallImageList = new ImageList() };
            ListViewItem[] items = new[] { text, other, program, folder }.Select(path =>
            {
                ListViewItem item = list.Items.Add(path);
                ListViewExtender.SetItemIconFromPath(item, path);
                return item;
            }).ToArray();
            // Ordinary files are keyed by their type name, the .EXE by its lower-cased path, and
            // the folder as File Folder. The two TXT files share one image, so the list holds
            // three.
            Assert.Equal(new[] { "TXT File", "TXT File", program.ToLowerInvariant(), "File Folder" },
                items.Select(item => item.ImageKey));
            Assert.Equal(3, list.SmallImageList.Images.Count);
        }

        [Fact]
        public void RecentFilesMoveToTopTrimAndComeBackAfterASave()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem { Name = "recentTest" };
            RecentFilesExtender recent = new RecentFilesExtender { AddRecentFiles = true };
            recent.SetAddRecentMenu(menu, true);
            recent.LoadRecentList();
            // An empty recent list shows as a single (None) entry.
            Assert.Equal(new[] { "(None)" }, Texts(menu));
            // Re-adding a moves it to the top instead of duplicating it. The list keeps four
            // entries, so after e, d, a, c it drops b; each entry is numbered with an & mnemonic.
            foreach (string file in new[] { "a", "b", "c", "a", "d", "e" })
            {
                recent.AddRecentFile(file);
            }
            Assert.Equal(new[] { "&1 e", "&2 d", "&3 a", "&4 c" }, Texts(menu));

            string clicked = null;
            recent.RecentItemClicked += (sender, path) => clicked = path;
            // Clicking the third entry reports the bare path a and moves it to the top, which the
            // saved list then shows.
            menu.DropDownItems[2].PerformClick();
            Assert.Equal("a", clicked);
            recent.SaveRecentList();

            ToolStripMenuItem again = new ToolStripMenuItem { Name = "recentTest" };
            // This extender leaves AddRecentFiles unset, yet loading still shows the saved list.
            RecentFilesExtender loaded = new RecentFilesExtender();
            loaded.SetAddRecentMenu(again, true);
            loaded.LoadRecentList();
            Assert.Equal(new[] { "&1 a", "&2 e", "&3 d", "&4 c" }, Texts(again));
        }

        [Fact]
        public void RecentFilesTakeOnlyTheKindsTheyAccept()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem { Name = "kindsTest" };
            RecentFilesExtender recent = new RecentFilesExtender { VerifyPaths = true };
            recent.SetAddRecentMenu(menu, true);
            recent.LoadRecentList();
            // With VerifyPaths on and AddRecentFiles off, both a missing file and a folder path
            // are refused.
            recent.AddRecentFile(Path.GetTempPath() + "missing.txt");
            recent.AddRecentFile(TempFolder() + Path.DirectorySeparatorChar);
            Assert.Equal(new[] { "(None)" }, Texts(menu));
            recent.AddRecentFiles = true;
            // Turning AddRecentFiles on still does not admit the missing file while VerifyPaths is
            // set.
            recent.AddRecentFile(Path.GetTempPath() + "missing.txt");
            Assert.Equal(new[] { "(None)" }, Texts(menu));
        }
    }

    public class FrameworkTests
    {
        private static string LibraryText(string name)
        {
            // Reads the library's resource strings directly, so the assertions don't depend on
            // their wording.
            return new ResourceManager("TelbeNia.Properties.Resources", typeof(LicenseForm).Assembly).GetString(name);
        }

        [Fact]
        public void AppHostNamesTheProgramAndItsKeys()
        {
            // The names derive from the running test executable: its program name, a settings key
            // ending in that name, a Registration subkey, and the directory that holds Tests.exe,
            // ending in a separator.
            Assert.Equal("Tests", AppHost.AppName);
            Assert.EndsWith(@"Software\TelbeNia\Tests", AppHost.RkSetting.Name, StringComparison.OrdinalIgnoreCase);
            Assert.EndsWith(@"Tests\Registration", AppHost.AppRegistryKey.Name, StringComparison.OrdinalIgnoreCase);
            Assert.EndsWith(Path.DirectorySeparatorChar.ToString(), AppHost.AppDirectory);
            Assert.True(File.Exists(AppHost.AppDirectory + "Tests.exe"));
        }

        [Fact]
        public void SettingsComeBackUnlessTheStoredVersionDiffers()
        {
            ViewerSettings saved = new ViewerSettings();
            saved.Reload();
            saved.Mode = 2;
            bool raised = false;
            // SettingsSaved is raised only after Save has written the registry value.
            saved.SettingsSaved += () => raised = true;
            saved.Save();
            Assert.True(raised);

            ViewerSettings loaded = new ViewerSettings();
            loaded.Reload();
            Assert.Equal(2, loaded.Mode);

            // Reload resets the defaults before reading, so the Mode 1 set here is lost. The
            // stored version is not this class's own, so nothing is read, and Mode stays 0 with
            // four recent files.
            AppSettings otherVersion = new AppSettings { Mode = 1 };
            otherVersion.Reload();
            Assert.Equal(0, otherVersion.Mode);
            Assert.Equal(4, otherVersion.MaxRecentFiles);
        }

        [Fact]
        public void CryptoHelperHashesEncryptsAndSigns()
        {
            UnicodeEncoding unicode = new UnicodeEncoding();
            string keys = Path.Combine(Path.GetTempPath(), "extender-tests-keys");
            using (CryptoHelper signer = new CryptoHelper())
            using (CryptoHelper verifier = new CryptoHelper())
            {
                // HashSha256 returns the digest bytes decoded as UTF-16 text. The third assertion
                // turns each char back into two little-endian bytes with BitConverter and gets the
                // same digest.
                Assert.Equal(unicode.GetString(SHA256.Create().ComputeHash(unicode.GetBytes("text"))), signer.HashSha256("text"));
                Assert.NotEqual(signer.HashMd5("text"), signer.HashMd5("other"));
                Assert.Equal(SHA256.Create().ComputeHash(unicode.GetBytes("pass")),
                    signer.HashSha256("pass").SelectMany(BitConverter.GetBytes).ToArray());

                byte[] cipher = signer.AesEncrypt("secret", "pass");
                Assert.Equal("secret", signer.AesDecrypt(cipher, "pass"));
                // An empty plaintext gives null, and decrypting with an empty password gives an
                // empty string instead of throwing.
                Assert.Null(signer.AesEncrypt("", "pass"));
                Assert.Equal("", signer.AesDecrypt(cipher, ""));

                // The verifier loads the keys the signer saved to a temp path. The signature then
                // verifies for the same text only, and the signer decrypts what the verifier
                // encrypts.
                signer.SaveKeys(keys);
                byte[] signature = signer.SignText("code");
                verifier.LoadKeys(keys, false);
                Assert.True(verifier.VerifyText("code", signature));
                Assert.False(verifier.VerifyText("other", signature));
                Assert.Equal("hi", unicode.GetString(signer.RsaDecrypt(verifier.RsaEncryptText("hi"))));
            }
        }

        [Fact]
        public void LicenceIsRefusedWithoutTheVendorsKey()
        {
            // The licence file sits next to the executable as Tests.lic. Apply turns any failure,
            // such as a missing file or a signature that doesn't verify, into false.
            Assert.Equal(AppHost.AppDirectory + "Tests.lic", AppHost.Helper.FilePath);
            Assert.False(AppHost.Helper.Apply());
            File.WriteAllText(AppHost.Helper.FilePath, Convert.ToBase64String(new byte[128]));
            AppHost.AppRegistryKey.SetValue("RegCode", "12345");
            try
            {
                Assert.False(AppHost.Helper.Apply());
            }
            finally
            {
                File.Delete(AppHost.Helper.FilePath);
            }
        }

        [Fact]
        public void LicenseFormTellsWhetherALicenceIsThereAndStoresTheCode()
        {
            // With no licence file, the form shows NoLicenseText and prefills the code stored
            // under RegCode.
            AppHost.Preferences = new AppSettings();
            AppHost.AppRegistryKey.SetValue("RegCode", "abc");
            using (Form owner = new Form())
            {
                using (LicenseForm license = new LicenseForm(owner, false))
                {
                    license.Show();
                    Assert.Equal("Register TelbeNia Tests", license.Text);
                    Assert.Equal(LibraryText("NoLicenseText"), Reach.Field<Label>(license, "lblLicFound").Text);
                    Assert.Equal("abc", Reach.Field<TextBox>(license, "txtCode").Text);
                    Assert.NotNull(Reach.Field<PictureBox>(license, "picIcon").Image);

                    Reach.Field<TextBox>(license, "txtCode").Text = "xyz";
                    // OK stores the edited code under RegCode and disposes the form.
                    Reach.Field<Button>(license, "bnOK").PerformClick();
                    Assert.Equal("xyz", AppHost.AppRegistryKey.GetValue("RegCode"));
                    Assert.True(license.IsDisposed);
                }

                // Any existing file counts as a licence found here, even an empty one that holds
                // no valid signature.
                File.WriteAllText(AppHost.Helper.FilePath, "");
                try
                {
                    using (LicenseForm license = new LicenseForm(owner, false))
                    {
                        Assert.Equal(LibraryText("LicenseFoundText"), Reach.Field<Label>(license, "lblLicFound").Text);
                    }
                }
                finally
                {
                    File.Delete(AppHost.Helper.FilePath);
                }
            }
        }

        [Fact]
        public void UsageFormShowsTheProgramsTexts()
        {
            using (Form owner = new CharacterCodeForm())
            using (UsageForm usage = new UsageForm(owner, false))
            {
                usage.Show();
                Assert.Equal("Usage text of the tests.", Reach.Field<Label>(usage, "lblUsage").Text);
                Assert.Equal("v1.0.0", Reach.Field<Label>(usage, "lblVersion").Text);
                Assert.Equal("Copyright © 2026 TelbeNia", Reach.Field<Label>(usage, "lblCopyRight").Text);
                Assert.NotNull(Reach.Field<PictureBox>(usage, "picIcon").Image);
                Assert.NotNull(Reach.Field<PictureBox>(usage, "picStripe").Image);
            }
        }

        [Fact]
        public void DisplayModeIsAppliedAndKeptInTheSettings()
        {
            // The new window reloads ViewerSettings into the shared preferences. SetRecentMenu is
            // called before showing, since closing saves the recent list.
            using (BaseForm window = new BaseForm(new ViewerSettings()))
            {
                TextBox box = new TextBox();
                window.Controls.Add(box);
                window.SetRecentMenu(new ToolStripMenuItem { Name = "baseRecent" });
                window.Show();
                // Black mode makes the box white on black, and Normal resets it to the system
                // window colour.
                Reach.Call(window, "BlackMode_Click", window, EventArgs.Empty);
                Assert.Equal(Color.Black, box.BackColor);
                Assert.Equal(Color.White, box.ForeColor);
                Reach.Call(window, "NormalMode_Click", window, EventArgs.Empty);
                Assert.Equal(SystemColors.Window, box.BackColor);
                Reach.Call(window, "BlindMode_Click", window, EventArgs.Empty);
                // Blind mode colours the form itself as well as its child.
                Assert.Equal(Color.Yellow, window.BackColor);
                Assert.Equal(Color.Black, box.ForeColor);
                // Exit closes the window, whose closing saves the settings with Mode 2, so the
                // next BaseForm reloads that mode.
                Reach.Call(window, "Exit_Click", window, EventArgs.Empty);
            }
            using (new BaseForm(new ViewerSettings()))
            {
                Assert.Equal(2, AppHost.Preferences.Mode);
            }
        }
    }
}
