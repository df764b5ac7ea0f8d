/*
 * Drives three Windows Forms programs the way a user would. Each test builds a form, shows it,
 * sets private controls that Reach finds by field name, and checks the text, dates, colours or
 * list order that follow. Tests that close one form and then build another check what the programs
 * keep in the shared settings key between runs. The date tests get their form from the constructor
 * and dispose it in Dispose, while the other classes make their forms inside using blocks.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Calendars;
using CharacterCodes;
using Crypto;
using ExtenderExample;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each test gets a fresh form because xUnit builds a new instance of the class for every test,
    /// and Program turns parallel runs off, so only one form touches the settings key at a time.
    /// </summary>
    public class DateCalculatorTests : IDisposable
    {
        private readonly DateCalculatorForm form;

        public DateCalculatorTests()
        {
            // The test programs share one settings key, where the other program's settings do not fit.
            AppHost.RkSetting.DeleteValue("Settings", false);
            // Showing the form raises its Load event, so any code that runs at load has run before
            // a test touches the controls.
            form = new DateCalculatorForm();
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
        }

        /// <summary>
        /// Fetches a control by its private field name; Reach.Field searches the whole class chain
        /// and throws MissingFieldException on a wrong name.
        /// </summary>
        private static T Part<T>(Form owner, string name)
        {
            return Reach.Field<T>(owner, name);
        }

        private MonthCalendar Start => Part<MonthCalendar>(form, "startCalendar");
        private MonthCalendar End => Part<MonthCalendar>(form, "endCalendar");

        [Fact]
        public void DifferenceIsTheDaysBetweenThePickedDates()
        {
            // 2024 is a leap year, so 31 days of January plus 29 of February give the expected 60.
            Start.SetDate(new DateTime(2024, 1, 1));
            End.SetDate(new DateTime(2024, 3, 1));
            Assert.Equal("60", Part<TextBox>(form, "differenceTextBox").Text);
        }

        [Fact]
        public void ShiftsMoveOneDateByTheOffsetFromTheOther()
        {
            Part<NumericUpDown>(form, "daysUpDown").Value = 10;
            Start.SetDate(new DateTime(2024, 1, 1));
            // With an offset of 10, shifting the end from 1 January gives 11 January, and shifting
            // the start back from 30 June gives 20 June, after which the difference box again
            // reads 10.
            Part<Button>(form, "shiftEndButton").PerformClick();
            Assert.Equal(new DateTime(2024, 1, 11), End.SelectionStart);
            End.SetDate(new DateTime(2024, 6, 30));
            Part<Button>(form, "shiftStartButton").PerformClick();
            Assert.Equal(new DateTime(2024, 6, 20), Start.SelectionStart);
            Assert.Equal("10", Part<TextBox>(form, "differenceTextBox").Text);
        }

        [Fact]
        public void ShiftsPastTheCalendarsLimitsChangeNothing()
        {
            Part<NumericUpDown>(form, "daysUpDown").Value = 5;
            End.SetDate(new DateTime(2024, 1, 1));
            // The start sits one day before the calendar's MaxDate, so adding 5 days would pass it
            // and the end must stay at 1 January.
            Start.SetDate(End.MaxDate.AddDays(-1));
            Part<Button>(form, "shiftEndButton").PerformClick();
            Assert.Equal(new DateTime(2024, 1, 1), End.SelectionStart);

            Start.SetDate(new DateTime(2024, 1, 1));
            // In the mirror case, the end is one day after MinDate, which leaves no room to move
            // the start 5 days earlier.
            End.SetDate(Start.MinDate.AddDays(1));
            Part<Button>(form, "shiftStartButton").PerformClick();
            Assert.Equal(new DateTime(2024, 1, 1), Start.SelectionStart);
        }

        [Fact]
        public void DayOffsetIsOneAtFirstAndRememberedBetweenRuns()
        {
            // The fixture's form is disposed first, so that the creation and closing of the two
            // forms below decide what is stored.
            form.Dispose();
            using (DateCalculatorForm first = new DateCalculatorForm())
            {
                first.Show();
                // The constructor deleted the Settings value, so this 1 is the default.
                Assert.Equal(1, Part<NumericUpDown>(first, "daysUpDown").Value);
                Part<NumericUpDown>(first, "daysUpDown").Value = 7;
                // Closing after setting 7 stores the offset; the next form is never shown, so the
                // test expects the value to be in place once the constructor returns.
                first.Close();
            }
            using (DateCalculatorForm again = new DateCalculatorForm())
            {
                Assert.Equal(7, Part<NumericUpDown>(again, "daysUpDown").Value);
            }
        }
    }

    public class CharacterCodesTests
    {
        [Fact]
        public void TypedCharacterShowsItsCodesAndAnEmptyBoxChangesNothing()
        {
            using (CharacterCodeForm form = new CharacterCodeForm())
            {
                form.Show();
                TextBox character = Reach.Field<TextBox>(form, "charTextBox");
                // é is code point 233, shown as four decimal digits and as hex E9; setting the
                // text to empty afterwards must keep the last codes rather than clear them.
                character.Text = "é";
                Assert.Equal("0233", Reach.Field<TextBox>(form, "decimalTextBox").Text);
                Assert.Equal("E9", Reach.Field<TextBox>(form, "hexTextBox").Text);
                character.Text = "";
                Assert.Equal("0233", Reach.Field<TextBox>(form, "decimalTextBox").Text);
                Assert.Equal("E9", Reach.Field<TextBox>(form, "hexTextBox").Text);
            }
        }

        [Fact]
        public void ReloadBringsBackTheStoredDisplayMode()
        {
            using (CharacterCodeForm first = new CharacterCodeForm())
            {
                first.Show();
                // Choosing blind mode and then closing stores the mode, which the next form shows
                // as a yellow background.
                Reach.Field<ToolStripMenuItem>(first, "modeBlindMenuItem").PerformClick();
                first.Close();
            }
            using (CharacterCodeForm form = new CharacterCodeForm())
            {
                form.Show();
                TextBox character = Reach.Field<TextBox>(form, "charTextBox");
                Assert.Equal(Color.Yellow, character.BackColor);
                Reach.Field<ToolStripMenuItem>(form, "modeBlackMenuItem").PerformClick();
                Assert.Equal(Color.Black, character.BackColor);
                // Reload drops the unsaved switch to black and goes back to the stored blind mode;
                // normal mode then uses the system window colour.
                Reach.Field<ToolStripMenuItem>(form, "fileReloadMenuItem").PerformClick();
                Assert.Equal(Color.Yellow, character.BackColor);
                Reach.Field<ToolStripMenuItem>(form, "modeNormalMenuItem").PerformClick();
                Assert.Equal(SystemColors.Window, character.BackColor);
            }
        }

        [Fact]
        public void OpenedDocumentsEnterTheRecentListAndReopenFromIt()
        {
            using (CharacterCodeForm form = new CharacterCodeForm())
            {
                form.Show();
                form.OpenDocument("first.txt");
                form.OpenDocument("second.txt");
                // The recent-documents list lives under the menu item named fontSpecMenuItem, with
                // the newest entry first and a numbered accelerator prefix on each entry.
                ToolStripMenuItem recent = Reach.Field<ToolStripMenuItem>(form, "fontSpecMenuItem");
                Assert.Equal("&1 second.txt", recent.DropDownItems[0].Text);
                // Clicking the second entry reopens first.txt, which moves it to the top and
                // renumbers second.txt to 2.
                recent.DropDownItems[1].PerformClick();
                Assert.Equal("&1 first.txt", recent.DropDownItems[0].Text);
                Assert.Equal("&2 second.txt", recent.DropDownItems[1].Text);
            }
        }
    }

    public class ExampleTests
    {
        [Fact]
        public void ExampleListsItsPathsAndSortsThemBySize()
        {
            // A new GUID folder keeps each run's files apart from those of earlier runs.
            string folder = Path.Combine(Path.GetTempPath(), "extender-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string[] paths = new[] { "big.bin", "small.txt", "mid.dat" }.Select(name => Path.Combine(folder, name)).ToArray();
            // Sizes of 20000, 100 and 3000 bytes give an ascending order of small, mid, big, which
            // differs from the order the paths are passed in.
            File.WriteAllBytes(paths[0], new byte[20000]);
            File.WriteAllBytes(paths[1], new byte[100]);
            File.WriteAllBytes(paths[2], new byte[3000]);
            using (ExampleForm form = new ExampleForm(paths))
            {
                form.Show();
                ListView list = Reach.Field<ListView>(form, "fileListView");
                Assert.Equal(new[] { "big.bin", "small.txt", "mid.dat" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
                // OnColumnClick is protected, so Reach.Call raises the column-1 click that a
                // user's header click would; the expected order shows that column 1 sorts by size,
                // smallest first.
                Reach.Call(list, "OnColumnClick", new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "small.txt", "mid.dat", "big.bin" }, list.Items.Cast<ListViewItem>().Select(item => item.Text));
            }
        }
    }
}
