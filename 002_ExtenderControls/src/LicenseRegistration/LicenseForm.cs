/*
 * Shows a registration dialog in which the user can copy a license file into the application's
 * license path, type a registration code, and confirm. The constructor fills in the product name,
 * the icon and whether a license file already exists, and preloads the code stored in the
 * registry. OK writes the code back, applies the license and closes the dialog, while Purchase
 * opens the purchase link.
 */
using System;
using System.Security.Permissions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace LicenseRegistration
{
	/// <summary>
	/// Defines the registration screen and it's behavior
	/// </summary>
	///
	[StrongNameIdentityPermission(SecurityAction.LinkDemand, PublicKey = "0x00240000048000009400000006020000002400005253413100040000010001008F4D1F9AE60A998C0C4159904ED1A50BC2F407DF87703E96CBBCD7FD49503ED1ACEC1598AE8C4C6804A9D682C82B2B24EED89E361205A869ACF9C317C90EBAB7769149C594B0FE258F2CC73DC70A8831CF6F02ED7114F00154BC6A89F9F3D7F334A28086407DC0BE3B35F5AEFB5718D6BFE21F9E44BB8E0724E81ADA34A110A8")]
	public sealed class LicenseForm :System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bnBrowse;
		private Crypto.ControlStyler styler;
		private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lblCode;
		private System.Windows.Forms.Label lblLicFound;
		/// <summary>
		/// InitializeComponent caps this box at five characters and turns on auto-select, so
		/// tabbing in highlights the stored code for overwriting.
		/// </summary>
		private System.Windows.Forms.TextBox txtCode;
		private ExtenderControls.AutoSelectExtender autoSelect;
		private System.Windows.Forms.Button bnOK;
        private System.Windows.Forms.Button bnPurchase;
        private System.Windows.Forms.ImageList il32;
        private OpenFileDialog openFileDialog1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
		
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseForm));
            this.bnBrowse = new System.Windows.Forms.Button();
            this.styler = new Crypto.ControlStyler(this.components);
            this.lblTitle = new System.Windows.Forms.Label();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblCode = new System.Windows.Forms.Label();
            this.lblLicFound = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.autoSelect = new ExtenderControls.AutoSelectExtender(this.components);
            this.bnOK = new System.Windows.Forms.Button();
            this.bnPurchase = new System.Windows.Forms.Button();
            this.il32 = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // bnBrowse
            // 
            this.bnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bnBrowse.CausesValidation = false;
            this.bnBrowse.Location = new System.Drawing.Point(244, 73);
            this.bnBrowse.Name = "bnBrowse";
            this.bnBrowse.Size = new System.Drawing.Size(96, 23);
            this.bnBrowse.TabIndex = 2;
            this.bnBrowse.Text = "&Choose license";
            this.bnBrowse.Click += new System.EventHandler(this.bnBrowse_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitle.CausesValidation = false;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(50, 12);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(308, 24);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.styler.SetStyled(this.lblTitle, true);
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(12, 12);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.TabIndex = 25;
            this.picIcon.TabStop = false;
            this.styler.SetStyled(this.picIcon, true);
            // 
            // lblCode
            // 
            this.lblCode.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblCode.AutoSize = true;
            this.lblCode.CausesValidation = false;
            this.lblCode.Location = new System.Drawing.Point(56, 126);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(129, 12);
            this.lblCode.TabIndex = 3;
            this.lblCode.Text = "&Enter your License code";
            this.styler.SetStyled(this.lblCode, true);
            // 
            // lblLicFound
            // 
            this.lblLicFound.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.lblLicFound.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLicFound.CausesValidation = false;
            this.lblLicFound.Location = new System.Drawing.Point(30, 60);
            this.lblLicFound.Name = "lblLicFound";
            this.lblLicFound.Size = new System.Drawing.Size(208, 48);
            this.lblLicFound.TabIndex = 1;
            this.styler.SetStyled(this.lblLicFound, true);
            // 
            // txtCode
            // 
            this.txtCode.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.txtCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.autoSelect.SetAutoSelect(this.txtCode, true);
            this.txtCode.CausesValidation = false;
            this.txtCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtCode.Location = new System.Drawing.Point(210, 123);
            this.txtCode.MaxLength = 5;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(104, 19);
            this.txtCode.TabIndex = 4;
            // 
            // bnOK
            // 
            this.bnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnOK.CausesValidation = false;
            this.bnOK.Location = new System.Drawing.Point(270, 154);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(88, 23);
            this.bnOK.TabIndex = 6;
            this.bnOK.Text = "OK";
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // bnPurchase
            // 
            this.bnPurchase.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bnPurchase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bnPurchase.CausesValidation = false;
            this.bnPurchase.Location = new System.Drawing.Point(12, 154);
            this.bnPurchase.Name = "bnPurchase";
            this.bnPurchase.Size = new System.Drawing.Size(88, 23);
            this.bnPurchase.TabIndex = 5;
            this.bnPurchase.TabStop = false;
            this.bnPurchase.Text = "&Purchase";
            this.bnPurchase.Click += new System.EventHandler(this.bnPurchase_Click);
            // 
            // il32
            // 
            this.il32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il32.ImageStream")));
            this.il32.TransparentColor = System.Drawing.Color.White;
            this.il32.Images.SetKeyName(0, "");
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "lic";
            this.openFileDialog1.Filter = "License files|*.lic";
            this.openFileDialog1.Title = "Open license file";
            // 
            // LicenseForm
            // 
            this.AcceptButton = this.bnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(370, 189);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblLicFound);
            this.Controls.Add(this.bnBrowse);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.bnPurchase);
            this.Controls.Add(this.bnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Register ";
            this.styler.SetStyled(this, true);
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}


		/// <summary>
		/// Initialises the registration window with data
		/// </summary>
		/// <param name="parent">The form that opened this registration form</param>
		/// <param name="loadIcon">Whether the icon from the application should be loaded</param>
		public LicenseForm(Form parent, bool loadIcon)
		{
			// Must run first, because the following lines set properties on controls it creates.
			InitializeComponent();
			Text+=Application.ProductName;
			lblTitle.Text=Application.ProductName;

            if (loadIcon)
            {
                // This branch needs a non-null parent that has an icon; otherwise the first image
                // in il32 is shown.
                picIcon.Image = parent.Icon.ToBitmap();
            }
            else
            {
                picIcon.Image = il32.Images[0];
            }

            if (File.Exists(Crypto.AppHost.Helper.FilePath))
			{
                lblLicFound.Text = TelbeNia.Properties.Resources.LicenseFoundText();
			}
			else
			{
                lblLicFound.Text = TelbeNia.Properties.Resources.NoLicenseText();
			}			
            // The default of "" leaves the box empty when no code has been stored.
            txtCode.Text=(string)Crypto.AppHost.AppRegistryKey.GetValue("RegCode","");
		}

		private void bnBrowse_Click(System.Object sender,System.EventArgs e)
		{
            // Rebuilt on each click; the first filter entry matches only the file named after the
            // application, such as Notes.lic for an application named Notes, and the second
            // matches any .lic file.
            openFileDialog1.Filter = Application.ProductName + " License file|" + Crypto.AppHost.AppName + ".lic|License files|*.lic";
			if(openFileDialog1.ShowDialog()== DialogResult.OK)
			{
				//Try exchanging the license
				try
				{
                    // Passing true overwrites any existing license file; any failure is swallowed,
                    // and the label keeps its previous text.
                    File.Copy(openFileDialog1.FileName, Crypto.AppHost.Helper.FilePath, true);
                    lblLicFound.Text = TelbeNia.Properties.Resources.LicenseFoundText();
				}
				catch(Exception){}
			}
		}

		/// <summary>
		/// Writes whatever txtCode holds, empty included, over the stored RegCode before Apply
		/// runs.
		/// </summary>
		private void bnOK_Click(System.Object sender,System.EventArgs e)
		{
			//Save the new code
            Crypto.AppHost.AppRegistryKey.SetValue("RegCode", txtCode.Text);

			//Try to apply the license
            Crypto.AppHost.Helper.Apply();

            Close();
		}

		private void bnPurchase_Click(System.Object sender,System.EventArgs e)
		{
            // Opens the purchase link through the application host.
            Crypto.AppHost.OpenUrl(Crypto.TelbeNiaLinks.Purchase);
		}

	}
}
