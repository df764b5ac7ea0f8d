using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Calendars;

public class DateCalculatorForm : Framework.BaseForm
{
    private IContainer components;
    private GroupBox optionsGroupBox;
    private Button shiftEndButton;
    private Button shiftStartButton;
    private Label offsetLabel;
    private NumericUpDown daysUpDown;
    private Label daysLabel;
    private MonthCalendar endCalendar;
    private MonthCalendar startCalendar;
    private Label startLabel;
    private Label endLabel;
    private Label differenceLabel;
    private TextBox differenceTextBox;
    private MenuStrip mainMenuStrip;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem reloadMenuItem;
    private ToolStripMenuItem viewMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private ToolStripMenuItem normalMenuItem;
    private ToolStripMenuItem blackMenuItem;
    private ToolStripSeparator separator1;
    private ToolStripMenuItem blindMenuItem;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem fontMenuItem;
    private ToolStripMenuItem usageMenuItem;
    private ToolStripSeparator separator2;
    private ToolStripMenuItem listMenuItem;
    private ToolStripSeparator separator3;
    private ToolStripMenuItem licenseMenuItem;
    private ToolStripMenuItem aboutMenuItem;
    private TableLayoutPanel mainTableLayout;
    private Panel firstPanel;
    private Panel secondPanel;
    private Panel thirdPanel;
    private TableLayoutPanel secondTableLayout;
    private Panel fourthPanel;
    private Panel fifthPanel;
    private TableLayoutPanel thirdTableLayout;
    private TableLayoutPanel fourthTableLayout;

    public DateCalculatorForm() : base(new OffsetSettings())
    {
        InitializeComponent();
        WireMenuHandlers();
        daysUpDown.Value = (Crypto.AppHost.Preferences as OffsetSettings).DayOffset;
        FormClosing += delegate { StoreDayOffset(); };
    }

    private void InitializeComponent()
    {
        components = new Container();
        mainMenuStrip = new MenuStrip();
        fileMenuItem = new ToolStripMenuItem();
        reloadMenuItem = new ToolStripMenuItem();
        separator1 = new ToolStripSeparator();
        listMenuItem = new ToolStripMenuItem();
        separator2 = new ToolStripSeparator();
        exitMenuItem = new ToolStripMenuItem();
        viewMenuItem = new ToolStripMenuItem();
        normalMenuItem = new ToolStripMenuItem();
        blackMenuItem = new ToolStripMenuItem();
        blindMenuItem = new ToolStripMenuItem();
        separator3 = new ToolStripSeparator();
        fontMenuItem = new ToolStripMenuItem();
        helpMenuItem = new ToolStripMenuItem();
        usageMenuItem = new ToolStripMenuItem();
        licenseMenuItem = new ToolStripMenuItem();
        aboutMenuItem = new ToolStripMenuItem();
        startLabel = new Label();
        startCalendar = new MonthCalendar();
        endLabel = new Label();
        endCalendar = new MonthCalendar();
        optionsGroupBox = new GroupBox();
        offsetLabel = new Label();
        daysUpDown = new NumericUpDown();
        daysLabel = new Label();
        shiftEndButton = new Button();
        shiftStartButton = new Button();
        differenceLabel = new Label();
        differenceTextBox = new TextBox();
        mainMenuStrip.SuspendLayout();
        optionsGroupBox.SuspendLayout();
        ((ISupportInitialize)daysUpDown).BeginInit();
        SuspendLayout();
        // 
        // mainMenuStrip
        // 
        mainMenuStrip.Items.AddRange(new ToolStripItem[] { fileMenuItem, viewMenuItem, helpMenuItem });
        mainMenuStrip.Location = new System.Drawing.Point(0, 0);
        mainMenuStrip.Name = "mainMenuStrip";
        mainMenuStrip.Size = new System.Drawing.Size(424, 24);
        mainMenuStrip.TabIndex = 0;
        // 
        // fileMenuItem
        // 
        fileMenuItem.DropDownItems.AddRange(new ToolStripItem[] { reloadMenuItem, separator1, listMenuItem, separator2, exitMenuItem });
        fileMenuItem.Name = "fileMenuItem";
        fileMenuItem.Text = "&File";
        // 
        // reloadMenuItem
        // 
        reloadMenuItem.Name = "reloadMenuItem";
        reloadMenuItem.Text = "&Reload";
        reloadMenuItem.Click += new EventHandler(ReloadSettings);
        // 
        // listMenuItem
        // 
        listMenuItem.Name = "listMenuItem";
        listMenuItem.Text = "Recent &Documents";
        // 
        // exitMenuItem
        // 
        exitMenuItem.Name = "exitMenuItem";
        exitMenuItem.Text = "E&xit";
        // 
        // viewMenuItem
        // 
        viewMenuItem.DropDownItems.AddRange(new ToolStripItem[] { normalMenuItem, blackMenuItem, blindMenuItem, separator3, fontMenuItem });
        viewMenuItem.Name = "viewMenuItem";
        viewMenuItem.Text = "&View";
        // 
        // normalMenuItem
        // 
        normalMenuItem.Name = "normalMenuItem";
        normalMenuItem.Text = "&Normal";
        // 
        // blackMenuItem
        // 
        blackMenuItem.Name = "blackMenuItem";
        blackMenuItem.Text = "&Black";
        // 
        // blindMenuItem
        // 
        blindMenuItem.Name = "blindMenuItem";
        blindMenuItem.Text = "B&lind";
        // 
        // fontMenuItem
        // 
        fontMenuItem.Name = "fontMenuItem";
        fontMenuItem.Text = "&Font...";
        // 
        // helpMenuItem
        // 
        helpMenuItem.DropDownItems.AddRange(new ToolStripItem[] { usageMenuItem, licenseMenuItem, aboutMenuItem });
        helpMenuItem.Name = "helpMenuItem";
        helpMenuItem.Text = "&Help";
        // 
        // usageMenuItem
        // 
        usageMenuItem.Name = "usageMenuItem";
        usageMenuItem.Text = "&Usage";
        // 
        // licenseMenuItem
        // 
        licenseMenuItem.Name = "licenseMenuItem";
        licenseMenuItem.Text = "&License";
        // 
        // aboutMenuItem
        // 
        aboutMenuItem.Name = "aboutMenuItem";
        aboutMenuItem.Text = "&About";
        // 
        // startLabel
        // 
        startLabel.AutoSize = true;
        startLabel.Location = new System.Drawing.Point(12, 32);
        startLabel.Name = "startLabel";
        startLabel.Text = "&Start date";
        // 
        // startCalendar
        // 
        startCalendar.Location = new System.Drawing.Point(12, 50);
        startCalendar.MaxSelectionCount = 1;
        startCalendar.Name = "startCalendar";
        startCalendar.TabIndex = 1;
        startCalendar.DateChanged += new DateRangeEventHandler(DateRangeChanged);
        // 
        // endLabel
        // 
        endLabel.AutoSize = true;
        endLabel.Location = new System.Drawing.Point(220, 32);
        endLabel.Name = "endLabel";
        endLabel.Text = "&End date";
        // 
        // endCalendar
        // 
        endCalendar.Location = new System.Drawing.Point(220, 50);
        endCalendar.MaxSelectionCount = 1;
        endCalendar.Name = "endCalendar";
        endCalendar.TabIndex = 2;
        endCalendar.DateChanged += new DateRangeEventHandler(DateRangeChanged);
        // 
        // optionsGroupBox
        // 
        optionsGroupBox.Controls.Add(offsetLabel);
        optionsGroupBox.Controls.Add(daysUpDown);
        optionsGroupBox.Controls.Add(daysLabel);
        optionsGroupBox.Controls.Add(shiftEndButton);
        optionsGroupBox.Controls.Add(shiftStartButton);
        optionsGroupBox.Location = new System.Drawing.Point(12, 230);
        optionsGroupBox.Name = "optionsGroupBox";
        optionsGroupBox.Size = new System.Drawing.Size(400, 84);
        optionsGroupBox.TabIndex = 3;
        optionsGroupBox.TabStop = false;
        optionsGroupBox.Text = "Shift";
        // 
        // offsetLabel
        // 
        offsetLabel.AutoSize = true;
        offsetLabel.Location = new System.Drawing.Point(10, 24);
        offsetLabel.Name = "offsetLabel";
        offsetLabel.Text = "&Offset:";
        // 
        // daysUpDown
        // 
        daysUpDown.Location = new System.Drawing.Point(70, 22);
        daysUpDown.Maximum = new decimal(100000);
        daysUpDown.Name = "daysUpDown";
        daysUpDown.Size = new System.Drawing.Size(80, 20);
        daysUpDown.TabIndex = 0;
        // 
        // daysLabel
        // 
        daysLabel.AutoSize = true;
        daysLabel.Location = new System.Drawing.Point(156, 24);
        daysLabel.Name = "daysLabel";
        daysLabel.Text = "days";
        // 
        // shiftEndButton
        // 
        shiftEndButton.Location = new System.Drawing.Point(10, 50);
        shiftEndButton.Name = "shiftEndButton";
        shiftEndButton.Size = new System.Drawing.Size(185, 24);
        shiftEndButton.TabIndex = 1;
        shiftEndButton.Text = "End = start &+ offset";
        shiftEndButton.Click += new EventHandler(ShiftEndDate);
        // 
        // shiftStartButton
        // 
        shiftStartButton.Location = new System.Drawing.Point(205, 50);
        shiftStartButton.Name = "shiftStartButton";
        shiftStartButton.Size = new System.Drawing.Size(185, 24);
        shiftStartButton.TabIndex = 2;
        shiftStartButton.Text = "Start = end &- offset";
        shiftStartButton.Click += new EventHandler(ShiftStartDate);
        // 
        // differenceLabel
        // 
        differenceLabel.AutoSize = true;
        differenceLabel.Location = new System.Drawing.Point(12, 327);
        differenceLabel.Name = "differenceLabel";
        differenceLabel.Text = "Difference in days:";
        // 
        // differenceTextBox
        // 
        differenceTextBox.Location = new System.Drawing.Point(130, 324);
        differenceTextBox.Name = "differenceTextBox";
        differenceTextBox.ReadOnly = true;
        differenceTextBox.Size = new System.Drawing.Size(100, 20);
        differenceTextBox.TabIndex = 4;
        differenceTextBox.Text = "0";
        // 
        // DateCalculatorForm
        // 
        ClientSize = new System.Drawing.Size(424, 356);
        Controls.Add(mainMenuStrip);
        Controls.Add(startLabel);
        Controls.Add(startCalendar);
        Controls.Add(endLabel);
        Controls.Add(endCalendar);
        Controls.Add(optionsGroupBox);
        Controls.Add(differenceLabel);
        Controls.Add(differenceTextBox);
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MainMenuStrip = mainMenuStrip;
        MaximizeBox = false;
        Name = "DateCalculatorForm";
        Text = "Date Calculator";
        mainMenuStrip.ResumeLayout(false);
        mainMenuStrip.PerformLayout();
        optionsGroupBox.ResumeLayout(false);
        optionsGroupBox.PerformLayout();
        ((ISupportInitialize)daysUpDown).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }

    public override void OpenDocument(string file)
    {
        base.OpenDocument(file);
        Activate();
    }

    private void ReloadSettings(object sender, EventArgs e)
    {
        Crypto.AppHost.Preferences.Reload();
    }

    private void StoreDayOffset()
    {
        OffsetSettings settings = Crypto.AppHost.Preferences as OffsetSettings;
        settings.DayOffset = (int)daysUpDown.Value;
    }

    private void WireMenuHandlers()
    {
        reloadMenuItem.Click += base.Reload_Click;
        exitMenuItem.Click += base.Exit_Click;
        normalMenuItem.Click += base.NormalMode_Click;
        blackMenuItem.Click += base.BlackMode_Click;
        blindMenuItem.Click += base.BlindMode_Click;
        fontMenuItem.Click += base.Font_Click;
        usageMenuItem.Click += base.Usage_Click;
        licenseMenuItem.Click += base.License_Click;
        aboutMenuItem.Click += base.About_Click;
        base.SetRecentMenu(listMenuItem);
    }

    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        DateCalculatorForm form = new DateCalculatorForm();
        form.Run();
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
