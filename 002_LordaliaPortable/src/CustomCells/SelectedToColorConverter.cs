/*
 * Maps a bool to a color: true gives green and false gives gray.
 */
using System;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    internal class SelectedToColorConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed directly, so null or a non-bool throws. ConvertBack is
            // unsupported, so this converter works only in one-way bindings.
            if ((bool)value == true)
            {
                return Color.Green;
            }
            return Color.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
