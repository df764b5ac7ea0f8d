using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Calendars;

public class DateCalculatorForm : Framework.BaseForm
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
        menuGroup1 = new ToolStripMenuItem();
        commandItem1 = new ToolStripMenuItem();
        separator1 = new ToolStripSeparator();
        listMenuItem = new ToolStripMenuItem();
        separator2 = new ToolStripSeparator();
        commandItem2 = new ToolStripMenuItem();
        menuGroup2 = new ToolStripMenuItem();
        commandItem3 = new ToolStripMenuItem();
        commandItem4 = new ToolStripMenuItem();
        commandItem5 = new ToolStripMenuItem();
        separator3 = new ToolStripSeparator();
        commandItem6 = new ToolStripMenuItem();
        menuGroup3 = new ToolStripMenuItem();
        commandItem7 = new ToolStripMenuItem();
        commandItem8 = new ToolStripMenuItem();
        commandItem9 = new ToolStripMenuItem();
        thirdLabel = new Label();
        startCalendar = new MonthCalendar();
        fourthLabel = new Label();
        endCalendar = new MonthCalendar();
        optionsGroupBox = new GroupBox();
        firstLabel = new Label();
        daysUpDown = new NumericUpDown();
        secondLabel = new Label();
        firstButton = new Button();
        secondButton = new Button();
        fifthLabel = new Label();
        differenceTextBox = new TextBox();
        mainMenuStrip.SuspendLayout();
        optionsGroupBox.SuspendLayout();
        ((ISupportInitialize)daysUpDown).BeginInit();
        SuspendLayout();
        // 
        // mainMenuStrip
        // 
        mainMenuStrip.Items.AddRange(new ToolStripItem[] { menuGroup1, menuGroup2, menuGroup3 });
        mainMenuStrip.Location = new System.Drawing.Point(0, 0);
        mainMenuStrip.Name = "mainMenuStrip";
        mainMenuStrip.Size = new System.Drawing.Size(424, 24);
        mainMenuStrip.TabIndex = 0;
        // 
        // menuGroup1
        // 
        menuGroup1.DropDownItems.AddRange(new ToolStripItem[] { commandItem1, separator1, listMenuItem, separator2, commandItem2 });
        menuGroup1.Name = "menuGroup1";
        menuGroup1.Text = "&File";
        // 
        // commandItem1
        // 
        commandItem1.Name = "commandItem1";
        commandItem1.Text = "&Reload";
        commandItem1.Click += new EventHandler(OnSettingsCommand);
        // 
        // listMenuItem
        // 
        listMenuItem.Name = "listMenuItem";
        listMenuItem.Text = "Recent &Documents";
        // 
        // commandItem2
        // 
        commandItem2.Name = "commandItem2";
        commandItem2.Text = "E&xit";
        // 
        // menuGroup2
        // 
        menuGroup2.DropDownItems.AddRange(new ToolStripItem[] { commandItem3, commandItem4, commandItem5, separator3, commandItem6 });
        menuGroup2.Name = "menuGroup2";
        menuGroup2.Text = "&View";
        // 
        // commandItem3
        // 
        commandItem3.Name = "commandItem3";
        commandItem3.Text = "&Normal";
        // 
        // commandItem4
        // 
        commandItem4.Name = "commandItem4";
        commandItem4.Text = "&Black";
        // 
        // commandItem5
        // 
        commandItem5.Name = "commandItem5";
        commandItem5.Text = "B&lind";
        // 
        // commandItem6
        // 
        commandItem6.Name = "commandItem6";
        commandItem6.Text = "&Font...";
        // 
        // menuGroup3
        // 
        menuGroup3.DropDownItems.AddRange(new ToolStripItem[] { commandItem7, commandItem8, commandItem9 });
        menuGroup3.Name = "menuGroup3";
        menuGroup3.Text = "&Help";
        // 
        // commandItem7
        // 
        commandItem7.Name = "commandItem7";
        commandItem7.Text = "&Usage";
        // 
        // commandItem8
        // 
        commandItem8.Name = "commandItem8";
        commandItem8.Text = "&License";
        // 
        // commandItem9
        // 
        commandItem9.Name = "commandItem9";
        commandItem9.Text = "&About";
        // 
        // thirdLabel
        // 
        thirdLabel.AutoSize = true;
        thirdLabel.Location = new System.Drawing.Point(12, 32);
        thirdLabel.Name = "thirdLabel";
        thirdLabel.Text = "&Start date";
        // 
        // startCalendar
        // 
        startCalendar.Location = new System.Drawing.Point(12, 50);
        startCalendar.MaxSelectionCount = 1;
        startCalendar.Name = "startCalendar";
        startCalendar.TabIndex = 1;
        startCalendar.DateChanged += new DateRangeEventHandler(DateRangeChanged);
        // 
        // fourthLabel
        // 
        fourthLabel.AutoSize = true;
        fourthLabel.Location = new System.Drawing.Point(220, 32);
        fourthLabel.Name = "fourthLabel";
        fourthLabel.Text = "&End date";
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
        optionsGroupBox.Controls.Add(firstLabel);
        optionsGroupBox.Controls.Add(daysUpDown);
        optionsGroupBox.Controls.Add(secondLabel);
        optionsGroupBox.Controls.Add(firstButton);
        optionsGroupBox.Controls.Add(secondButton);
        optionsGroupBox.Location = new System.Drawing.Point(12, 230);
        optionsGroupBox.Name = "optionsGroupBox";
        optionsGroupBox.Size = new System.Drawing.Size(400, 84);
        optionsGroupBox.TabIndex = 3;
        optionsGroupBox.TabStop = false;
        optionsGroupBox.Text = "Shift";
        // 
        // firstLabel
        // 
        firstLabel.AutoSize = true;
        firstLabel.Location = new System.Drawing.Point(10, 24);
        firstLabel.Name = "firstLabel";
        firstLabel.Text = "&Offset:";
        // 
        // daysUpDown
        // 
        daysUpDown.Location = new System.Drawing.Point(70, 22);
        daysUpDown.Maximum = new decimal(100000);
        daysUpDown.Name = "daysUpDown";
        daysUpDown.Size = new System.Drawing.Size(80, 20);
        daysUpDown.TabIndex = 0;
        // 
        // secondLabel
        // 
        secondLabel.AutoSize = true;
        secondLabel.Location = new System.Drawing.Point(156, 24);
        secondLabel.Name = "secondLabel";
        secondLabel.Text = "days";
        // 
        // firstButton
        // 
        firstButton.Location = new System.Drawing.Point(10, 50);
        firstButton.Name = "firstButton";
        firstButton.Size = new System.Drawing.Size(185, 24);
        firstButton.TabIndex = 1;
        firstButton.Text = "End = start &+ offset";
        firstButton.Click += new EventHandler(ShiftEndDate);
        // 
        // secondButton
        // 
        secondButton.Location = new System.Drawing.Point(205, 50);
        secondButton.Name = "secondButton";
        secondButton.Size = new System.Drawing.Size(185, 24);
        secondButton.TabIndex = 2;
        secondButton.Text = "Start = end &- offset";
        secondButton.Click += new EventHandler(ShiftStartDate);
        // 
        // fifthLabel
        // 
        fifthLabel.AutoSize = true;
        fifthLabel.Location = new System.Drawing.Point(12, 327);
        fifthLabel.Name = "fifthLabel";
        fifthLabel.Text = "Difference in days:";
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
        Controls.Add(thirdLabel);
        Controls.Add(startCalendar);
        Controls.Add(fourthLabel);
        Controls.Add(endCalendar);
        Controls.Add(optionsGroupBox);
        Controls.Add(fifthLabel);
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

    public override void OpenDocument(string estiloTemaTotal)
    {
        base.OpenDocument(estiloTemaTotal);
        Activate();
    }

    private void OnSettingsCommand(object sender, EventArgs e)
    {
        Crypto.AppHost.Preferences.Reload();
    }

    private void StoreDayOffset()
    {
        OffsetSettings c2 = Crypto.AppHost.Preferences as OffsetSettings;
        c2.DayOffset = (int)daysUpDown.Value;
    }

    private void WireMenuHandlers()
    {
        commandItem1.Click += base.Reload_Click;
        commandItem2.Click += base.Exit_Click;
        commandItem3.Click += base.NormalMode_Click;
        commandItem4.Click += base.BlackMode_Click;
        commandItem5.Click += base.BlindMode_Click;
        commandItem6.Click += base.Font_Click;
        commandItem7.Click += base.Usage_Click;
        commandItem8.Click += base.License_Click;
        commandItem9.Click += base.About_Click;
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
