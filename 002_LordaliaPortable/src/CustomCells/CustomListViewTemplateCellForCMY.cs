/*
 * Binds a CMYSUBItemDisplay to a list cell. It looks up the image, label and checkbox by their
 * x:Name and copies the item's image path, title and selected flag onto them.
 */
using System;
using FFImageLoading.Forms;
using Lordalia.Portable.ViewModels;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace Lordalia.Portable.CustomCells
{
    public class CustomListViewTemplateCellForCMY : ListViewTemplateCell
    {
        CachedImage cachedImage;
        Label nameLabel;
        RadCheckBox chkBox;
        public CustomListViewTemplateCellForCMY()
        {

        }

        protected override void OnBindingContextChanged()
        {

            try
            {
                if (BindingContext is CMYSUBItemDisplay item)
                {
                    // Each name must exist in the template's name scope. A missing one gives null,
                    // which throws on the next assignment, and the catch then skips the base call.
                    cachedImage = this.View.FindByName<CachedImage>("CMYCachedImage");
                    nameLabel = this.View.FindByName<Label>("NameLabel");
                    chkBox = this.View.FindByName<RadCheckBox>("chkSelectItem");
                    cachedImage.Source = item.ImagePath;

                    nameLabel.Text = item.Title;
                    chkBox.IsChecked = item.Selected;
                }
                base.OnBindingContextChanged();
            }
            catch (Exception)
            {
            }
        }
    }
}
