/*
 * Returns the items an autocomplete view currently shows, read from the RadAutoCompleteView passed
 * as the converter parameter; the bound value itself is ignored.
 */
using System;
using System.Globalization;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class FilteredItemsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            RadAutoCompleteView completeView = parameter as RadAutoCompleteView;
            try
            {
                // Before any filtering has run, FilteredItems is null, so the full ItemsSource is
                // returned instead.
                if (completeView.FilteredItems == null)
                {
                    return completeView.ItemsSource;
                }
                else
                {
                    return completeView.FilteredItems;
                }
            }
            catch (Exception)
            {
                return completeView.FilteredItems;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passes the value back unchanged.
            return value;
        }
    }
}
