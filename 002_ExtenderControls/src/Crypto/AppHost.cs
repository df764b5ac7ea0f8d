/*
 * Static field initialisers, run in declaration order, set up process-wide state: the product name
 * minus its fixed prefix, a resource manager over the entry assembly, and per-user registry keys
 * under that name. The order matters because the settings subkey name is read from the resource
 * manager, so that manager has to be created first. AppDirectory works out the install folder once
 * and caches it, and OpenUrl picks an address from a fixed table.
 */
using System;
using System.IO;
using System.Resources;
using System.Reflection;

using Microsoft.Win32;

using System.Windows.Forms;

namespace Crypto {
  public static class AppHost {
    /// <summary>
    /// The prefix is removed by length, so a product name shorter than the prefix throws while the
    /// type initialises.
    /// </summary>
    public static readonly string AppName = Application.ProductName.Substring(
      "TelbeNia ".Length);

    private static ResourceManager os = 
      new ResourceManager("TelbeNia.Properties.Resources", 
      Assembly.GetEntryAssembly());

    private static RegistryKey rkMain = Registry.CurrentUser.CreateSubKey(
      "Software\\TelbeNia\\" + AppName);
    private static RegistryKey rkSetting = rkMain.CreateSubKey(
      os.GetString("registrykey"));

    private static string exePath;

    public static AppSettings Preferences;

    private static readonly string[] links = {
      "http://www.vendor.example",
      "http://www.vendor.example/contribution.html",
      "http://members.vendor.example",
      "http://www.vendor.example/faq.html",
      "http://www.vendor.example/feedback.html",
      "http://www.vendor.example/bugreport.html"
    };

    public static readonly Register Helper = new Register();

    internal const string StrongNameKey = 
      "0x00240000048000009400000006020000002400005253413100040000010001008F"+
      "4D1F9AE60A998C0C4159904ED1A50BC2F407DF87703E96CBBCD7FD49503ED1ACEC159"+
      "8AE8C4C6804A9D682C82B2B24EED89E361205A869ACF9C317C90EBAB7769149C594B"+
      "0FE258F2CC73DC70A8831CF6F02ED7114F00154BC6A89F9F3D7F334A28086407DC0B"+
      "E3B35F5AEFB5718D6BFE21F9E44BB8E0724E81ADA34A110A8";

    public static string AppDirectory {
      get {
        if (exePath == null) {
          // The path is cut just after the last folder named AppName; for example,
          // C:\Apps\Foo\bin\Foo.exe with AppName Foo gives C:\Apps\Foo\. Without such a folder it
          // falls back to the startup folder plus a separator.
          int results = Application.ExecutablePath.LastIndexOf(
            AppName + Path.DirectorySeparatorChar);
          if (results != -1) {
            exePath = Application.ExecutablePath.Substring(0, 
              results + AppName.Length + 1);
          } else {
            exePath = Application.StartupPath + Path.DirectorySeparatorChar;
          }
        }
        return exePath;
      }
    }

    public static ResourceManager Os {
      get {
        return os;
      }
    }

    public static RegistryKey RkSetting {
      get {
        return rkMain;
      }
    }

    public static RegistryKey AppRegistryKey {
      get {
        return rkSetting;
      }
    }

    public static void OpenUrl(TelbeNiaLinks mode) {
      // The enum value indexes links, so the enum must keep the array's order, and a value outside
      // 0 to 5 throws.
      System.Diagnostics.Process.Start(links[(int)mode]);
    }
  }
}
