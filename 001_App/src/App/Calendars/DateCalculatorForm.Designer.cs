using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Calendars;

public class DateCalculatorForm : A.BaseForm
{
    private IContainer components;
    private GroupBox optionsGroupBox;
    private Button firstButton;
    private Button secondButton;
    private Label firstLabel;
    private NumericUpDown daysUpDown;
    private Label secondLabel;
    private MonthCalendar endCalendar;
    private MonthCalendar startCalendar;
    private Label thirdLabel;
    private Label fourthLabel;
    private Label fifthLabel;
    private TextBox differenceTextBox;
    private MenuStrip mainMenuStrip;
    private ToolStripMenuItem menuGroup1;
    private ToolStripMenuItem commandItem1;
    private ToolStripMenuItem menuGroup2;
    private ToolStripMenuItem commandItem2;
    private ToolStripMenuItem commandItem3;
    private ToolStripMenuItem commandItem4;
    private ToolStripSeparator separator1;
    private ToolStripMenuItem commandItem5;
    private ToolStripMenuItem menuGroup3;
    private ToolStripMenuItem commandItem6;
    private ToolStripMenuItem commandItem7;
    private ToolStripSeparator separator2;
    private ToolStripMenuItem listMenuItem;
    private ToolStripSeparator separator3;
    private ToolStripMenuItem commandItem8;
    private ToolStripMenuItem commandItem9;
    private TableLayoutPanel mainTableLayout;
    private Panel firstPanel;
    private Panel secondPanel;
    private Panel thirdPanel;
    private TableLayoutPanel secondTableLayout;
    private Panel fourthPanel;
    private Panel fifthPanel;
    private TableLayoutPanel thirdTableLayout;
    private TableLayoutPanel fourthTableLayout;

    public override void LoadDocument(string estiloTemaTotal)
    {
        base.LoadDocument(estiloTemaTotal);
        Activate();
    }

    private void OnSettingsCommand(object sender, EventArgs e)
    {
        global::b.f.SharedSettings.b();
    }

    private void StoreDayOffset()
    {
        OffsetSettings c2 = global::b.f.SharedSettings as OffsetSettings;
        c2.DayOffset = (int)daysUpDown.Value;
    }

    private void WireMenuHandlers()
    {
        commandItem1.Click += base.b;
        commandItem2.Click += base.E;
        commandItem3.Click += base.e;
        commandItem4.Click += base.F;
        commandItem5.Click += base.f;
        commandItem6.Click += base.C;
        commandItem7.Click += base.c;
        commandItem8.Click += base.D;
        commandItem9.Click += base.d;
        base.B(listMenuItem);
    }

    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        DateCalculatorForm form = new DateCalculatorForm();
        form.B();
    }

    private void DateRangeChanged(object sender, DateRangeEventArgs e)
    {
        var timeSpan = endCalendar.SelectionStart - startCalendar.SelectionStart;
        differenceTextBox.Text = timeSpan.TotalDays.ToString();
    }

    private void ShiftEndDate(object sender, EventArgs e)
    {
        DateTime dateTime;
        try
        {
            dateTime = startCalendar.SelectionStart.AddDays((int)daysUpDown.Value);
            if (dateTime > endCalendar.MaxDate)
            {
                throw new ApplicationException();
            }
        }
        catch (Exception)
        {
            System.Media.SystemSounds.Asterisk.Play();
            return;
        }
        endCalendar.SelectionStart = dateTime;
    }

    private void ShiftStartDate(object sender, EventArgs e)
    {
        DateTime dateTime;
        try
        {
            dateTime = endCalendar.SelectionStart.AddDays((int)(-daysUpDown.Value));
            if (dateTime < startCalendar.MinDate)
            {
                throw new ApplicationException();
            }
        }
        catch (Exception)
        {
            System.Media.SystemSounds.Asterisk.Play();
            return;
        }
        startCalendar.SelectionStart = dateTime;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
