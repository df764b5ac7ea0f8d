using System;

namespace ExtenderControls
{
    /// <summary>
    /// The units of sizes written as "&lt;number&gt; &lt;unit&gt;", each 1024 times the one before.
    /// </summary>
    public static class SizeFormat
    {
        private static readonly string[] units = { "B", "KB", "MB", "GB", "TB" };

        public static long UnitMultiplier(string unit)
        {
            int power = Array.IndexOf(units, unit);
            if (power < 0)
            {
                throw new ArgumentException("Unknown size unit: " + unit, "unit");
            }
            return 1L << (10 * power);
        }
    }
}
