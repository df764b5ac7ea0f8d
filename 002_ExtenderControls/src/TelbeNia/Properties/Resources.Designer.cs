using System.Drawing;
using System.Globalization;
using System.Resources;

namespace TelbeNia.Properties {
  /// <summary>
  /// The library's own resources: the sort arrows and the licence texts.
  /// </summary>
  internal class Resources {
    private static ResourceManager resourceMan;

    internal static ResourceManager ResourceManager {
      get {
        if (resourceMan == null) {
          resourceMan = new ResourceManager("TelbeNia.Properties.Resources",
            typeof(Resources).Assembly);
        }
        return resourceMan;
      }
    }

    internal static Bitmap SortDown {
      get {
        return (Bitmap)ResourceManager.GetObject("SortDown", CultureInfo.CurrentUICulture);
      }
    }

    internal static Bitmap SortUp {
      get {
        return (Bitmap)ResourceManager.GetObject("SortUp", CultureInfo.CurrentUICulture);
      }
    }

    internal static string LicenseFoundText() {
      return ResourceManager.GetString("LicenseFoundText", CultureInfo.CurrentUICulture);
    }

    internal static string NoLicenseText() {
      return ResourceManager.GetString("NoLicenseText", CultureInfo.CurrentUICulture);
    }
  }
}
