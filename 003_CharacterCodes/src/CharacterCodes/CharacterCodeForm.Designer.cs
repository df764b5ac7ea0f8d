namespace CharacterCodes {
	using System;
	using System.Windows.Forms;
	public class CharacterCodeForm : A.b {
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
		private Label charLabel;
		private TextBox charTextBox;
		private TextBox codeTextBox;
		private Label hexLabel;
		private TextBox hexTextBox;
		private Label label1;
		private Panel cursorPanel;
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
			global::b.f.A.b();
		}
		private void EnsureInstance() {
			_ = global::b.f.A;
		}
		private void ConnectEvents() {
			fileReloadMenuItem.Click += base.b;
			fileExitMenuItem.Click += base.E;
			modeNormalMenuItem.Click += base.e;
			modeBlackMenuItem.Click += base.F;
			modeBlindMenuItem.Click += base.f;
			fontSelectMenuItem.Click += base.C;
			helpUsageMenuItem.Click += base.c;
			helpLicenseMenuItem.Click += base.D;
			helpAboutMenuItem.Click += base.d;
			base.B(this.fontSpecMenuItem);
		}
		#endregion

		#region Program entry point
		[STAThread]
		private static void Main() {
			Application.EnableVisualStyles();
			CharacterCodeForm thisForm = new CharacterCodeForm();
			thisForm.B();
		}
		#endregion

		#region BaseClass overrides
		public override void OpenDocument(string file) {
			base.OpenDocument(file);
			this.Activate();
		}
		#endregion

		#region Misc. event handlers
		private void CodeTextBoxTripleClick(object sender, System.EventArgs e) {
			if (codeTextBox.Text.Length == 0)
				return;

			int c = codeTextBox.Text[0];
			charTextBox.Text = c.ToString("0000");
			hexTextBox.Text = System.String.Format("{0:X}", c);

			codeTextBox.SelectAll();
		}
		#endregion
	}

}
