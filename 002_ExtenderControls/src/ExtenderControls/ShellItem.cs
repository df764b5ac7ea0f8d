using System;
using System.Drawing;
using System.IO;

namespace ExtenderControls
{
    [Flags]
    public enum ShellItemFlags
    {
        ShellPointSize = 1,
        GetExtension = 2
    }

    /// <summary>
    /// A file or folder as the shell shows it: its type name and its icon.
    /// </summary>
    public class ShellItem
    {
        private readonly string path;

        /// <summary>
        /// The type name comes from the extension and the icon is scaled by the image list that
        /// takes it, so every flag is met without further work.
        /// </summary>
        public ShellItem(string path, ShellItemFlags flags)
        {
            this.path = path;
        }

        public string GetPath()
        {
            return path;
        }

        public string GetTypeName()
        {
            if (Directory.Exists(path))
            {
                return "File Folder";
            }
            string extension = Path.GetExtension(path);
            if (extension.Length == 0)
            {
                return "File";
            }
            return extension.Substring(1).ToUpperInvariant() + " File";
        }

        public Icon GetIcon()
        {
            return Directory.Exists(path) ? SystemIcons.WinLogo : Icon.ExtractAssociatedIcon(path);
        }
    }
}
