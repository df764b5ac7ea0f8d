using System.IO;

namespace Framework {
  /// <summary>
  /// Collects, in order, the values of the settings to be stored.
  /// </summary>
  public class SettingsSnapshot {
    private readonly MemoryStream stream = new MemoryStream();

    public static SettingsSnapshot Append(SettingsSnapshot snapshot, int value) {
      new BinaryWriter(snapshot.stream).Write(value);
      return snapshot;
    }

    public byte[] ToArray() {
      return stream.ToArray();
    }
  }
}
