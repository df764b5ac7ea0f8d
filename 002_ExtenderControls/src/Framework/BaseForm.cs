/*
 * Serves as the programs' base window. The constructor installs the given settings as the shared
 * preferences and reloads them, Run opens the command-line documents and starts the message loop,
 * and the protected click handlers switch display mode, change the font and show dialogs. The
 * display mode is applied to the form and all its nested controls on load and on each change: mode
 * 0 resets the colours, and the other modes go through the ControlStyler. The recent documents
 * list exists only after SetRecentMenu, which OpenDocument and closing rely on. Closing saves that
 * list and then the settings.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using Crypto;
using ExtenderControls;
using LicenseRegistration;

namespace Framework {
  /// <summary>
  /// The programs' main window: settings, display modes, font, the usage, licence and about
  /// dialogs, and the recent documents list.
  /// </summary>
  public class BaseForm : Form {
    private readonly IContainer parts = new Container();
    private readonly ControlStyler styler;
    private RecentFilesExtender recentFiles;

    public BaseForm(AppSettings settings) {
      styler = new ControlStyler(parts);
      AppHost.Preferences = settings;
      settings.Reload();
    }

    /// <summary>
    /// Opens the documents named on the command line, then runs this window.
    /// </summary>
    public void Run() {
      string[] args = Environment.GetCommandLineArgs();
      // Index 0 of GetCommandLineArgs is the program itself, so documents start at index 1.
      for (int i = 1; i < args.Length; i++) {
        OpenDocument(args[i]);
      }
      Application.Run(this);
    }

    /// <summary>
    /// Puts the recent documents list, kept under the item's Name, on the item.
    /// </summary>
    public void SetRecentMenu(ToolStripMenuItem item) {
      // The extender is added to parts, so it is disposed together with the form.
      recentFiles = new RecentFilesExtender(parts);
      recentFiles.AddRecentFiles = true;
      recentFiles.SetAddRecentMenu(item, true);
      recentFiles.LoadRecentList();
      // Clicking a recent entry goes back through OpenDocument, which records the path again as
      // the most recent one.
      recentFiles.RecentItemClicked += delegate (object sender, string path) {
        OpenDocument(path);
      };
    }

    /// <summary>
    /// Overrides that skip this base call leave the opened file out of the recent list.
    /// </summary>
    public virtual void OpenDocument(string file) {
      recentFiles.AddRecentFile(file);
    }

    protected void Reload_Click(object sender, EventArgs e) {
      ApplyMode(this);
    }

    protected void Exit_Click(object sender, EventArgs e) {
      Close();
    }

    protected void NormalMode_Click(object sender, EventArgs e) {
      SetMode(0);
    }

    protected void BlackMode_Click(object sender, EventArgs e) {
      SetMode(1);
    }

    protected void BlindMode_Click(object sender, EventArgs e) {
      SetMode(2);
    }

    protected void Font_Click(object sender, EventArgs e) {
      using (FontDialog dialog = new FontDialog()) {
        dialog.Font = Font;
        if (dialog.ShowDialog(this) == DialogResult.OK) {
          Font = dialog.Font;
        }
      }
    }

    protected void Usage_Click(object sender, EventArgs e) {
      using (UsageForm usage = new UsageForm(this, true)) {
        usage.ShowDialog(this);
      }
    }

    protected void License_Click(object sender, EventArgs e) {
      using (LicenseForm license = new LicenseForm(this, true)) {
        license.ShowDialog(this);
      }
    }

    protected void About_Click(object sender, EventArgs e) {
      AssemblyCopyrightAttribute copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(
        GetType().Assembly, typeof(AssemblyCopyrightAttribute));
      MessageBox.Show(this, Application.ProductName + Environment.NewLine + "Version " +
        Application.ProductVersion + Environment.NewLine + copyright.Copyright,
        "About " + Application.ProductName);
    }

    protected override void OnLoad(EventArgs e) {
      ApplyMode(this);
      base.OnLoad(e);
    }

    /// <summary>
    /// Relies on SetRecentMenu having been called, since recentFiles is assigned only there; the
    /// settings are written after the list.
    /// </summary>
    protected override void OnFormClosed(FormClosedEventArgs e) {
      base.OnFormClosed(e);
      recentFiles.SaveRecentList();
      AppHost.Preferences.Save();
    }

    protected override void Dispose(bool disposing) {
      if (disposing) {
        parts.Dispose();
      }
      base.Dispose(disposing);
    }

    private void SetMode(int mode) {
      AppHost.Preferences.Mode = mode;
      ApplyMode(this);
    }

    /// <summary>
    /// Recurses depth first, so in mode 1 the form and every nested control become white on black,
    /// and in mode 0 each returns to its default colours.
    /// </summary>
    private void ApplyMode(Control control) {
      if (AppHost.Preferences.Mode == 0) {
        control.ResetBackColor();
        control.ResetForeColor();
      } else {
        styler.SetStyled(control, true);
      }
      foreach (Control child in control.Controls) {
        ApplyMode(child);
      }
    }
  }
}
