using System.Drawing;
using System.Globalization;

namespace ManLoop
{
    /// <summary>
    /// Turns the values kept in the settings file into text and back. Every value read back
    /// equals the value that was written.
    /// </summary>
    internal static class ClassSystem
    {
        public static bool ToBoolean(string value)
        {
            return bool.Parse(value);
        }

        public static Point ToPoint(string value)
        {
            var parts = value.Split(',');
            return new Point(int.Parse(parts[0], CultureInfo.InvariantCulture), int.Parse(parts[1], CultureInfo.InvariantCulture));
        }

        public static Size ToSize(string value)
        {
            return new Size(ToPoint(value));
        }

        public static string ToString(Point value)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1}", value.X, value.Y);
        }

        public static string ToString(Size value)
        {
            return ToString(new Point(value));
        }

        public static string ToString(bool value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
