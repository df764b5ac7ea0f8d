/*
 * Grants a license keyed by the requested type's full name when the running program qualifies,
 * otherwise either throws LicenseException or returns null, depending on allowExceptions.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Crypto {
  /// <summary>
  /// Licenses the extender components to the vendor's own programs only, those whose product
  /// name starts with "TelbeNia ".
  /// </summary>
  public class ComponentLicenseProvider : LicenseProvider {
    private class ComponentLicense : License {
      private readonly string key;

      public ComponentLicense(string key) {
        this.key = key;
      }

      public override string LicenseKey {
        get {
          return key;
        }
      }

      /// <summary>
      /// The license holds only a string, so there is nothing to release.
      /// </summary>
      public override void Dispose() {
      }
    }

    public override License GetLicense(LicenseContext context, Type type,
        object instance, bool allowExceptions) {
      // The comparison is ordinal, so case counts: "telbenia Suite" fails, and the trailing space
      // is required.
      if (Application.ProductName.StartsWith("TelbeNia ", StringComparison.Ordinal)) {
        return new ComponentLicense(type.FullName);
      }
      if (allowExceptions) {
        throw new LicenseException(type, instance,
          type.Name + " is licensed to TelbeNia programs only.");
      }
      return null;
    }
  }
}
