/*
 * Holds the display and recent-files settings and stores them as one binary registry value named
 * Settings: a version int, then the fields that WriteTo appends. Reload first resets the defaults,
 * then reads the stored value only when its leading int equals version. A value of any other
 * layout therefore leaves the defaults in place. Subclasses extend ReadFrom and WriteTo, which
 * must read and write the same fields in the same order.
 */
using Microsoft.Win32;

using Framework;

namespace Crypto {
  public delegate void SettingsSavedHandler();

  public class AppSettings {
    /// <summary>
    /// The layout version of the stored settings; a stored value of another version is ignored.
    /// </summary>
    protected int version;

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

    protected virtual void ReadFrom(StreamSource source) {
      Mode = source.ReadInt32();
    }

    protected virtual void WriteTo(SettingsSnapshot snapshot) {
      SettingsSnapshot.Append(snapshot, Mode);
    }

    public void Reload() {
      ResetDefaults();
      // A missing value, or one of a kind other than binary, gives null here and keeps the
      // defaults.
      byte[] stored = AppHost.RkSetting.GetValue("Settings") as byte[];
      if (stored == null) {
        return;
      }
      StreamSource source = new StreamSource(stored);
      if (source.ReadInt32() == version) {
        ReadFrom(source);
      }
    }

    public void Save() {
      SettingsSnapshot snapshot = SettingsSnapshot.Append(new SettingsSnapshot(), version);
      WriteTo(snapshot);
      AppHost.RkSetting.SetValue("Settings", snapshot.ToArray(),
        RegistryValueKind.Binary);
      if (SettingsSaved != null) {
        SettingsSaved();
      }
    }
  }
}
