namespace Lordalia.Portable.Helpers
{
    /// <summary>
    /// Fixed-width text columns for receipt printers. A text longer than its column is cut to the
    /// column width, so the columns of a line stay in place.
    /// </summary>
    public class PrinterAlignments
    {
        public string AlignLeft(string text, int width)
        {
            return Fit(text, width).PadRight(width);
        }

        public string AlignRight(string text, int width)
        {
            return Fit(text, width).PadLeft(width);
        }

        public string AlignCentre(string text, int width)
        {
            var fitted = Fit(text, width);
            return fitted.PadLeft((width + fitted.Length) / 2).PadRight(width);
        }

        /// <summary>
        /// Right-aligns with the first character of fill in front, e.g. ("2117", 8, "0") gives
        /// "00002117".
        /// </summary>
        public string AlignRightWithchar(string text, int width, string fill)
        {
            return Fit(text, width).PadLeft(width, fill[0]);
        }

        static string Fit(string text, int width)
        {
            text = text ?? string.Empty;
            return text.Length > width ? text.Substring(0, width) : text;
        }
    }
}
