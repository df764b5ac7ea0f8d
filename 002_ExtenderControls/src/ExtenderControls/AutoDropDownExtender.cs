/*
 * Adds an AutoDropDown property to ComboBoxes and, at run time, opens a combo's list when Up or
 * Down is pressed in it. Per-combo state lives in a dictionary keyed by the control.
 * SetAutoDropDown records the value and hooks KeyDown, and the handler reads it back through
 * GetAutoDropDown. Both constructors validate the license before anything else.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;

namespace ExtenderControls {
  [ProvideProperty("AutoDropDown", typeof(ComboBox))]
  [ToolboxBitmap(typeof(ComboBox))]
  [LicenseProvider(typeof (Crypto.ComponentLicenseProvider))]
  public sealed class AutoDropDownExtender : Component, IExtenderProvider {
    class AutoDropState {
      public bool enabled;
      public AutoDropState(bool autoDropDown) {
        this.enabled = autoDropDown;
      }
    }

    private System.ComponentModel.IContainer components;

    protected override void Dispose (bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose ();
      }

      base.Dispose (disposing);
    }

    private void InitializeComponent () {
      components = new System.ComponentModel.Container ();
    }

    /// <summary>
    /// Entries are never removed, so a combo keeps its state and handler for the extender's
    /// lifetime. A combo that was never set reads as false.
    /// </summary>
    private Dictionary<ComboBox, AutoDropState> data = new Dictionary<ComboBox, AutoDropState>();

    public AutoDropDownExtender() {
      LicenseManager.Validate (this.GetType ());
      
      InitializeComponent();
    }
    public AutoDropDownExtender(IContainer container) {
      LicenseManager.Validate (this.GetType ());

      container.Add(this);
      InitializeComponent();
    }

    [DefaultValue(false)]
    [Category("Behavior")]
    [Description("Use AutoDropDown on this control")]
    public bool GetAutoDropDown(ComboBox cb) {
      return data.ContainsKey(cb) && data[cb].enabled;
    }
    public void SetAutoDropDown(ComboBox cb, bool autoDropDown) {
      data[cb] = new AutoDropState(autoDropDown);
      if (!DesignMode) {
        // Removing the handler before adding it keeps repeated set calls from attaching it more
        // than once.
        cb.KeyDown -= this.ComboBox_KeyDown;
        cb.KeyDown += this.ComboBox_KeyDown;
      }
    }
    
    [SuppressMessage ("Microsoft.Performance", 
      "CA1811:AvoidUncalledPrivateCode", Justification = 
      "Event Handler"), SuppressMessage (
      "Microsoft.Style", "CA1811:AvoidUncalledPrivateCode", 
      Justification = "Event Handler")]
    private void ComboBox_KeyDown(object sender, KeyEventArgs e) {
      ComboBox cb = sender as ComboBox;
      // Setting the property to false leaves the handler attached, and this check then makes it do
      // nothing.
      if (GetAutoDropDown(cb) && (e.KeyCode == Keys.Down || e.KeyCode == Keys.Up)) {
        cb.DroppedDown = true;
      }
    }
    public bool CanExtend(object target) {
      // Accepts any object; the ProvideProperty attribute is what limits the property to ComboBox.
      return true;
    }
  }
}
