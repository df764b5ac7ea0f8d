using System;
using System.Reflection;
using System.Windows.Forms;

namespace LicenseRegistration {
  [System.Security.Permissions.StrongNameIdentityPermission(
      System.Security.Permissions.SecurityAction.LinkDemand,
      PublicKey = Crypto.AppHost.StrongNameKey)]
  public sealed class UsageForm: Form {
    /// <summary>
    /// Owns the image lists and the styler, so disposing it releases them together.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private PictureBox picIcon;
    private Crypto.ControlStyler styler;
    private Panel pnl;
    private PictureBox picStripe;
    private Label lblUsage;
    private ImageList il32;
    private Label lblCopyRight;
    private Label lblTitle;
    private Label lblVersion;
    private Button bnOK;
    private ImageList il16;

    protected override void Dispose (bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose ();
      }

      base.Dispose (disposing);
    }

    private void InitializeComponent () {
      this.components = new System.ComponentModel.Container ();
      // Reads the images and image-list streams from this form's own resources, separate from the
      // application resources used for the usage text.
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager (typeof (UsageForm));
      this.picIcon = new System.Windows.Forms.PictureBox ();
      this.picStripe = new System.Windows.Forms.PictureBox ();
      this.il32 = new System.Windows.Forms.ImageList (this.components);
      this.lblUsage = new System.Windows.Forms.Label ();
      this.pnl = new System.Windows.Forms.Panel ();
      this.lblCopyRight = new System.Windows.Forms.Label ();
      this.lblVersion = new System.Windows.Forms.Label ();
      this.lblTitle = new System.Windows.Forms.Label ();
      this.bnOK = new System.Windows.Forms.Button ();
      this.il16 = new System.Windows.Forms.ImageList (this.components);
      this.styler = new Crypto.ControlStyler (this.components);
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit ();
      ((System.ComponentModel.ISupportInitialize)(this.picStripe)).BeginInit ();
      // Layout is suspended while bounds and anchors are set, then resumed once at the end.
      this.pnl.SuspendLayout ();
      this.SuspendLayout ();
      this.picIcon.Location = new System.Drawing.Point (8, 8);
      this.picIcon.Name = "picIcon";
      this.picIcon.Size = new System.Drawing.Size (32, 32);
      this.picIcon.TabIndex = 16;
      this.picIcon.TabStop = false;
      // Every label, picture box, the panel and the form itself are registered with the styler;
      // the OK button is not.
      this.styler.SetStyled (this.picIcon, true);
      // Anchored bottom-left inside the panel, so the stripe stays at the panel's foot when the
      // panel stretches vertically.
      this.picStripe.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.picStripe.Image = ((System.Drawing.Image)(resources.GetObject ("picStripe.Image")));
      this.picStripe.Location = new System.Drawing.Point (0, 152);
      this.picStripe.Name = "picStripe";
      this.picStripe.Size = new System.Drawing.Size (48, 88);
      this.picStripe.TabIndex = 15;
      this.picStripe.TabStop = false;
      this.styler.SetStyled (this.picStripe, true);
      // il32 supplies the fallback icon used when the constructor is told not to load the parent's
      // icon.
      this.il32.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("il32.ImageStream")));
      this.il32.TransparentColor = System.Drawing.Color.White;
      this.il32.Images.SetKeyName (0, "");
      this.lblUsage.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
      // Anchored on all four sides, the usage text area grows and shrinks with the form.
      this.lblUsage.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
      this.lblUsage.Location = new System.Drawing.Point (80, 80);
      this.lblUsage.Name = "lblUsage";
      this.lblUsage.Size = new System.Drawing.Size (376, 184);
      this.lblUsage.TabIndex = 4;
      this.styler.SetStyled (this.lblUsage, true);
      // The 48-pixel side strip holds the icon at the top and the stripe at the bottom; the stripe
      // runs from y 152 to 240 inside the 256-pixel-high panel.
      this.pnl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left);
      this.pnl.BackColor = System.Drawing.Color.ForestGreen;
      this.pnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnl.Controls.Add (this.picIcon);
      this.pnl.Controls.Add (this.picStripe);
      this.pnl.Location = new System.Drawing.Point (8, 8);
      this.pnl.Name = "pnl";
      this.pnl.Size = new System.Drawing.Size (48, 256);
      this.pnl.TabIndex = 0;
      this.styler.SetStyled (this.pnl, true);
      this.lblCopyRight.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
      this.lblCopyRight.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.lblCopyRight.Location = new System.Drawing.Point (144, 48);
      this.lblCopyRight.Name = "lblCopyRight";
      this.lblCopyRight.Size = new System.Drawing.Size (240, 16);
      this.lblCopyRight.TabIndex = 3;
      this.lblCopyRight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.styler.SetStyled (this.lblCopyRight, true);
      this.lblVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
      this.lblVersion.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
      this.lblVersion.Location = new System.Drawing.Point (360, 0);
      this.lblVersion.Name = "lblVersion";
      this.lblVersion.Size = new System.Drawing.Size (108, 15);
      this.lblVersion.TabIndex = 1;
      this.lblVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.styler.SetStyled (this.lblVersion, true);
      this.lblTitle.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
      this.lblTitle.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
      this.lblTitle.Font = new System.Drawing.Font ("Arial", 15.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.lblTitle.Location = new System.Drawing.Point (64, 16);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new System.Drawing.Size (400, 24);
      this.lblTitle.TabIndex = 2;
      this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.styler.SetStyled (this.lblTitle, true);
      this.bnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.bnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
      // With DialogResult OK, the button ends a ShowDialog call by itself, and the Click handler
      // also closes a form opened with Show.
      this.bnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.bnOK.Location = new System.Drawing.Point (376, 272);
      this.bnOK.Name = "bnOK";
      this.bnOK.Size = new System.Drawing.Size (88, 24);
      this.bnOK.TabIndex = 5;
      this.bnOK.Text = "OK";
      this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
      this.il16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject ("il16.ImageStream")));
      this.il16.TransparentColor = System.Drawing.Color.White;
      this.il16.Images.SetKeyName (0, "");
      this.AcceptButton = this.bnOK;
      // Dpi scaling from a 96 dpi design grid resizes the layout on other display settings.
      this.AutoScaleDimensions = new System.Drawing.SizeF (96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      // Using the same button as the cancel button makes Esc close the dialog just as Enter does.
      this.CancelButton = this.bnOK;
      this.ClientSize = new System.Drawing.Size (474, 304);
      // The title bar has no control box, so the form is dismissed through the OK button or the
      // keys mapped to it.
      this.ControlBox = false;
      this.Controls.Add (this.pnl);
      this.Controls.Add (this.lblVersion);
      this.Controls.Add (this.lblTitle);
      this.Controls.Add (this.lblCopyRight);
      this.Controls.Add (this.lblUsage);
      this.Controls.Add (this.bnOK);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "frmUsage";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Usage";
      this.styler.SetStyled (this, true);
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit ();
      ((System.ComponentModel.ISupportInitialize)(this.picStripe)).EndInit ();
      this.pnl.ResumeLayout (false);
      this.ResumeLayout (false);
    }

    public UsageForm (Form parent, bool loadIcon) : base () {
      InitializeComponent ();
      lblTitle.Text = Application.ProductName;
      lblVersion.Text = string.Format (System.Globalization.CultureInfo.InvariantCulture,
        "v{0}", Application.ProductVersion);
      if (loadIcon) {
        picIcon.Image = parent.Icon.ToBitmap ();
      } else {
        picIcon.Image = il32.Images [0];
      }
      foreach (object attr in parent.GetType ().Assembly.GetCustomAttributes (true)) {
        AssemblyCopyrightAttribute cr = attr as AssemblyCopyrightAttribute;
        if (cr != null) {
          lblCopyRight.Text = cr.Copyright;
        }
      }

      // Reads the Usage string from the shared resource manager, and a missing entry gives null
      // and a blank label.
      lblUsage.Text = Crypto.AppHost.Os.GetString ("Usage");
    }

    private void bnOK_Click (object sender, EventArgs e) {
      // Close also covers the case where the form was shown modelessly rather than as a dialog.
      Close ();
    }
  }
}
