/*
 * Binding converter that chooses the list an autocomplete view shows, reading the control from the
 * converter parameter rather than the bound value.
 */
using System;
using System.Globalization;
using Telerik.XamarinForms.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public class FilteredItemsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // If the parameter is not a RadAutoCompleteView, this is null, so the access below
            // throws and the catch returns null.
            var that = parameter as RadAutoCompleteView;
            try 
            {
                // Before any filtering has run, the full source list is shown.
                if (that.FilteredItems == null)
                {
                    return that.ItemsSource;
                } 
                else 
                {
                    return that.FilteredItems;
                }
                
            } 
            catch (Exception) 
            {
                return that?.FilteredItems;
            }
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try 
            {
                // Values are passed back unchanged.
                return value;
            }
            catch (Exception) 
            {
                return value;
            }
        }
    }
}
