using Microsoft.Win32;

namespace Crypto {
  public delegate void SettingsSavedHandler();

  public class AppSettings {
    /// <summary>
    /// The layout version of the stored settings; a stored value of another version is ignored.
    /// </summary>
    protected int b;

    public int Mode { get; set; }
    public int MaxRecentFiles { get; set; }
    public bool SaveRecent { get; set; }
    public bool SaveEnabled { get; set; }

    public event SettingsSavedHandler SettingsSaved;

    public virtual void ResetDefaults() {
      Mode = 0;
      MaxRecentFiles = 4;
      SaveRecent = true;
      SaveEnabled = true;
    }

    protected virtual void ReadFrom(c.StreamSource source) {
      Mode = source.ReadInt32();
    }

    protected virtual void WriteTo(d.SettingsSnapshot snapshot) {
      d.SettingsSnapshot.A(snapshot, Mode);
    }

    public void Reload() {
      ResetDefaults();
      byte[] stored = AppHost.RkSetting.GetValue("Settings") as byte[];
      if (stored == null) {
        return;
      }
      c.StreamSource source = new c.StreamSource(stored);
      if (source.ReadInt32() == b) {
        ReadFrom(source);
      }
    }

    public void Save() {
      d.SettingsSnapshot snapshot = d.SettingsSnapshot.A(new d.SettingsSnapshot(), b);
      WriteTo(snapshot);
      AppHost.RkSetting.SetValue("Settings", snapshot.ToArray(),
        RegistryValueKind.Binary);
      if (SettingsSaved != null) {
        SettingsSaved();
      }
    }
  }
}
