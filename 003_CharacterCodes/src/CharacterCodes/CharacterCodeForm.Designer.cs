namespace CharacterCodes {
	using System;
	using System.Windows.Forms;
	public class CharacterCodeForm : Framework.BaseForm {
		#region Private members
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileExitMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileReloadMenuItem;
		private System.Windows.Forms.ToolStripMenuItem modeMenuItem;
		private System.Windows.Forms.ToolStripMenuItem modeNormalMenuItem;
		private System.Windows.Forms.ToolStripMenuItem modeBlindMenuItem;
		private System.Windows.Forms.ToolStripMenuItem modeBlackMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpAboutMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpUsageMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fontMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fontSelectMenuItem;
		private System.Windows.Forms.ToolStripSeparator fileToolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem fontSpecMenuItem;
		private System.Windows.Forms.ToolStripSeparator modeToolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem helpLicenseMenuItem;
		private System.Windows.Forms.ToolStripSeparator helpToolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator fontToolStripSeparator1;
		private System.Windows.Forms.FontDialog fontDialog;
		private Label decimalLabel;
		private TextBox decimalTextBox;
		private TextBox charTextBox;
		private Label hexLabel;
		private TextBox hexTextBox;
		private Label charLabel;
		private Panel mainPanel;
		#endregion

		#region Constructor
		public CharacterCodeForm() : base(new ViewerSettings()) {
			InitializeComponent();
			EnsureInstance();
			ConnectEvents();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileReloadMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.fileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modeNormalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modeToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.modeBlindMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.modeBlackMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fontMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fontSelectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fontToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.fontSpecMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpUsageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpLicenseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.helpAboutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mainPanel = new System.Windows.Forms.Panel();
			this.charLabel = new System.Windows.Forms.Label();
			this.charTextBox = new System.Windows.Forms.TextBox();
			this.decimalLabel = new System.Windows.Forms.Label();
			this.decimalTextBox = new System.Windows.Forms.TextBox();
			this.hexLabel = new System.Windows.Forms.Label();
			this.hexTextBox = new System.Windows.Forms.TextBox();
			this.menuStrip1.SuspendLayout();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileMenuItem,
			this.modeMenuItem,
			this.fontMenuItem,
			this.helpMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(284, 24);
			this.menuStrip1.TabIndex = 0;
			// 
			// fileMenuItem
			// 
			this.fileMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileReloadMenuItem,
			this.fileToolStripSeparator1,
			this.fileExitMenuItem});
			this.fileMenuItem.Name = "fileMenuItem";
			this.fileMenuItem.Text = "&File";
			// 
			// fileReloadMenuItem
			// 
			this.fileReloadMenuItem.Name = "fileReloadMenuItem";
			this.fileReloadMenuItem.Text = "&Reload";
			this.fileReloadMenuItem.Click += new System.EventHandler(this.fileReloadMenuItem_Click);
			// 
			// fileExitMenuItem
			// 
			this.fileExitMenuItem.Name = "fileExitMenuItem";
			this.fileExitMenuItem.Text = "E&xit";
			// 
			// modeMenuItem
			// 
			this.modeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.modeNormalMenuItem,
			this.modeToolStripSeparator1,
			this.modeBlindMenuItem,
			this.modeBlackMenuItem});
			this.modeMenuItem.Name = "modeMenuItem";
			this.modeMenuItem.Text = "&Mode";
			// 
			// modeNormalMenuItem
			// 
			this.modeNormalMenuItem.Name = "modeNormalMenuItem";
			this.modeNormalMenuItem.Text = "&Normal";
			// 
			// modeBlindMenuItem
			// 
			this.modeBlindMenuItem.Name = "modeBlindMenuItem";
			this.modeBlindMenuItem.Text = "B&lind";
			// 
			// modeBlackMenuItem
			// 
			this.modeBlackMenuItem.Name = "modeBlackMenuItem";
			this.modeBlackMenuItem.Text = "&Black";
			// 
			// fontMenuItem
			// 
			this.fontMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fontSelectMenuItem,
			this.fontToolStripSeparator1,
			this.fontSpecMenuItem});
			this.fontMenuItem.Name = "fontMenuItem";
			this.fontMenuItem.Text = "F&ont";
			// 
			// fontSelectMenuItem
			// 
			this.fontSelectMenuItem.Name = "fontSelectMenuItem";
			this.fontSelectMenuItem.Text = "&Select...";
			// 
			// fontSpecMenuItem
			// 
			this.fontSpecMenuItem.Name = "fontSpecMenuItem";
			this.fontSpecMenuItem.Text = "&Recent";
			// 
			// helpMenuItem
			// 
			this.helpMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.helpUsageMenuItem,
			this.helpLicenseMenuItem,
			this.helpToolStripSeparator1,
			this.helpAboutMenuItem});
			this.helpMenuItem.Name = "helpMenuItem";
			this.helpMenuItem.Text = "&Help";
			// 
			// helpUsageMenuItem
			// 
			this.helpUsageMenuItem.Name = "helpUsageMenuItem";
			this.helpUsageMenuItem.Text = "&Usage";
			// 
			// helpLicenseMenuItem
			// 
			this.helpLicenseMenuItem.Name = "helpLicenseMenuItem";
			this.helpLicenseMenuItem.Text = "&License";
			// 
			// helpAboutMenuItem
			// 
			this.helpAboutMenuItem.Name = "helpAboutMenuItem";
			this.helpAboutMenuItem.Text = "&About";
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.charLabel);
			this.mainPanel.Controls.Add(this.charTextBox);
			this.mainPanel.Controls.Add(this.decimalLabel);
			this.mainPanel.Controls.Add(this.decimalTextBox);
			this.mainPanel.Controls.Add(this.hexLabel);
			this.mainPanel.Controls.Add(this.hexTextBox);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Name = "mainPanel";
			this.mainPanel.TabIndex = 1;
			// 
			// charLabel
			// 
			this.charLabel.AutoSize = true;
			this.charLabel.Location = new System.Drawing.Point(12, 15);
			this.charLabel.Name = "charLabel";
			this.charLabel.Text = "&Character:";
			// 
			// charTextBox
			// 
			this.charTextBox.Location = new System.Drawing.Point(100, 12);
			this.charTextBox.Name = "charTextBox";
			this.charTextBox.Size = new System.Drawing.Size(160, 20);
			this.charTextBox.TabIndex = 0;
			this.charTextBox.TextChanged += new System.EventHandler(this.charTextBox_TextChanged);
			// 
			// decimalLabel
			// 
			this.decimalLabel.AutoSize = true;
			this.decimalLabel.Location = new System.Drawing.Point(12, 45);
			this.decimalLabel.Name = "decimalLabel";
			this.decimalLabel.Text = "&Decimal:";
			// 
			// decimalTextBox
			// 
			this.decimalTextBox.Location = new System.Drawing.Point(100, 42);
			this.decimalTextBox.Name = "decimalTextBox";
			this.decimalTextBox.ReadOnly = true;
			this.decimalTextBox.Size = new System.Drawing.Size(160, 20);
			this.decimalTextBox.TabIndex = 1;
			// 
			// hexLabel
			// 
			this.hexLabel.AutoSize = true;
			this.hexLabel.Location = new System.Drawing.Point(12, 75);
			this.hexLabel.Name = "hexLabel";
			this.hexLabel.Text = "&Hex:";
			// 
			// hexTextBox
			// 
			this.hexTextBox.Location = new System.Drawing.Point(100, 72);
			this.hexTextBox.Name = "hexTextBox";
			this.hexTextBox.ReadOnly = true;
			this.hexTextBox.Size = new System.Drawing.Size(160, 20);
			this.hexTextBox.TabIndex = 2;
			// 
			// CharacterCodeForm
			// 
			this.ClientSize = new System.Drawing.Size(284, 134);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MainMenuStrip = this.menuStrip1;
			this.MaximizeBox = false;
			this.Name = "CharacterCodeForm";
			this.Text = "Character Codes";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Form overrides
		// Cleanup any resources being used.
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Event handlers
		private void fileReloadMenuItem_Click(object sender, System.EventArgs e) {
			Crypto.AppHost.Preferences.Reload();
		}
		private void EnsureInstance() {
			_ = Crypto.AppHost.Preferences;
		}
		private void ConnectEvents() {
			fileReloadMenuItem.Click += base.Reload_Click;
			fileExitMenuItem.Click += base.Exit_Click;
			modeNormalMenuItem.Click += base.NormalMode_Click;
			modeBlackMenuItem.Click += base.BlackMode_Click;
			modeBlindMenuItem.Click += base.BlindMode_Click;
			fontSelectMenuItem.Click += base.Font_Click;
			helpUsageMenuItem.Click += base.Usage_Click;
			helpLicenseMenuItem.Click += base.License_Click;
			helpAboutMenuItem.Click += base.About_Click;
			base.SetRecentMenu(this.fontSpecMenuItem);
		}
		#endregion

		#region Program entry point
		[STAThread]
		private static void Main() {
			Application.EnableVisualStyles();
			CharacterCodeForm thisForm = new CharacterCodeForm();
			thisForm.Run();
		}
		#endregion

		#region BaseClass overrides
		public override void OpenDocument(string file) {
			base.OpenDocument(file);
			this.Activate();
		}
		#endregion

		#region Misc. event handlers
		private void charTextBox_TextChanged(object sender, System.EventArgs e) {
			if (charTextBox.Text.Length == 0)
				return;

			int code = charTextBox.Text[0];
			decimalTextBox.Text = code.ToString("0000");
			hexTextBox.Text = System.String.Format("{0:X}", code);

			charTextBox.SelectAll();
		}
		#endregion
	}

}
