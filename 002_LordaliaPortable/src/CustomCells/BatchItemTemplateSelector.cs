/*
 * Gives the SKU_batchLocal row that is the RadListView's current SelectedItem its
 * SelectedTemplate, and every other row DefaultTemplate.
 */
using Lordalia.Portable.SqliteModel;
using Telerik.XamarinForms.DataControls;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class BatchItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate SelectedTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // A container that is not a RadListView makes this cast throw. Rows are matched by
            // reference, not by value.
            var listView = (RadListView)container;
            var selectedItem = listView.SelectedItem as SKU_batchLocal;
            if (item == selectedItem)
            {
                return SelectedTemplate;
            }
            return DefaultTemplate;
        }
    }
}
