using System.IO;

namespace Framework {
  /// <summary>
  /// Reads back, in order, the values that a SettingsSnapshot stored.
  /// </summary>
  public class StreamSource {
    private readonly BinaryReader reader;

    public StreamSource(byte[] data) {
      reader = new BinaryReader(new MemoryStream(data));
    }

    public int ReadInt32() {
      return reader.ReadInt32();
    }
  }
}
