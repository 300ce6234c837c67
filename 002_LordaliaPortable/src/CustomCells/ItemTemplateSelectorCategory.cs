/*
 * Gives the Categorie row currently selected in the RadListView its SelectedTemplate, and every
 * other row DefaultTemplate.
 */
using Lordalia.Portable.ViewModels;
using Telerik.XamarinForms.DataControls;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class ItemTemplateSelectorCategory : DataTemplateSelector
    {
        public DataTemplate DefaultTemplate { get; set; }
        public DataTemplate SelectedTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The cast throws for any container other than a RadListView. Matching is by
            // reference.
            var listView = (RadListView)container;
            var selectedItem = listView.SelectedItem as Categorie;
            if (item == selectedItem)
            {
                return SelectedTemplate;
            }
            return DefaultTemplate;
        }
    }
}
