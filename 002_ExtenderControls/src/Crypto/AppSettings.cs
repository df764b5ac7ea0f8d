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

    protected virtual void ReadFrom(Framework.StreamSource source) {
      Mode = source.ReadInt32();
    }

    protected virtual void WriteTo(Framework.SettingsSnapshot snapshot) {
      Framework.SettingsSnapshot.A(snapshot, Mode);
    }

    public void Reload() {
      ResetDefaults();
      byte[] stored = AppHost.RkSetting.GetValue("Settings") as byte[];
      if (stored == null) {
        return;
      }
      Framework.StreamSource source = new Framework.StreamSource(stored);
      if (source.ReadInt32() == b) {
        ReadFrom(source);
      }
    }

    public void Save() {
      Framework.SettingsSnapshot snapshot = Framework.SettingsSnapshot.A(new Framework.SettingsSnapshot(), b);
      WriteTo(snapshot);
      AppHost.RkSetting.SetValue("Settings", snapshot.ToArray(),
        RegistryValueKind.Binary);
      if (SettingsSaved != null) {
        SettingsSaved();
      }
    }
  }
}
