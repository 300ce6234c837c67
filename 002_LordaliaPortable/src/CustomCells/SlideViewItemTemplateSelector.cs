/*
 * Gives string items the not-available template and every other item, including null, the in-stock
 * template.
 */
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class SlideViewItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate InStockTemplate { get; set; }

        public DataTemplate NotAvailableTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is string)
            {
                return NotAvailableTemplate;
            }

            return InStockTemplate;
        }
    }
}
