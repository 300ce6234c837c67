/*
 * Rewrites a group header string that parses as a date in the current culture's general short date
 * and time ("g") format; any other value passes through unchanged.
 */
using System;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class GroupHeaderDisplayFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parsing uses the current culture, not the culture argument. A non-string value
            // becomes null and fails the parse.
            if (DateTime.TryParse(value as string, out DateTime result))
            {
                return result.ToString("g");
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported.
            throw new NotImplementedException();
        }
    }
}
