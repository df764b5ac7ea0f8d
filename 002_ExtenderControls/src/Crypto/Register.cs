using System;
using System.IO;

namespace Crypto {
  /// <summary>
  /// The program's licence: a base64 signature of the registration code, checked with the
  /// vendor's key.
  /// </summary>
  public class Register {
    public string FilePath {
      get {
        return AppHost.AppDirectory + AppHost.AppName + ".lic";
      }
    }

    public bool Apply() {
      try {
        string code = (string)AppHost.AppRegistryKey.GetValue("RegCode", "");
        byte[] signature = Convert.FromBase64String(File.ReadAllText(FilePath));
        using (CryptoHelper helper = new CryptoHelper()) {
          helper.LoadDefaultKey(1);
          return helper.VerifyText(code, signature);
        }
      } catch (Exception) {
        return false;
      }
    }
  }
}
