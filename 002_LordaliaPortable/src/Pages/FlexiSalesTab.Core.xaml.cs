using Lordalia.Portable.CustomCells;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        FlexiDBController manager;
        public INotifyPropertyChanged Model { get; set; }

        protected override void OnAppearing()
        {
            // The lists' templates are the ones the other pieces build in code.
            if (list.ItemTemplate == null)
            {
                list.ItemTemplate = new DataTemplate(CreateSalesItemCell);
                lstFulleItems.ItemTemplate = new DataTemplate(CreateItemTemplateCell);
                radListViewCategory.ItemTemplateSelector = new ItemTemplateSelectorCategory { DefaultTemplate = CreateCategoryItemTemplate(), SelectedTemplate = CreateSelectedCategoryItemTemplate() };
                radListViewDepartment.ItemTemplateSelector = new ItemTemplateSelectorDepartment { DefaultTemplate = CreateDepartmentItemTemplate(), SelectedTemplate = CreateSelectedDepartmentItemTemplate() };
                lstMenu.ItemTemplate = CreateMenuItemTemplate();
                radListViewCategory.ItemsSource = FlexiLocalDBController.Instance.GetCategory().Select(a => new Categorie { CategoryName = a }).ToList();
            }
            OnAppearingSale(BindingContext as FlexiSalesMainNewModel);
        }

        // A category tile lists its departments, a department tile its items (CartViewModel); an
        // item tapped there is added (OnSelectednItemTappedTelerik).
        void RadListViewCategory_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var category = (Categorie)e.Item;
            radListViewDepartment.ItemsSource = FlexiLocalDBController.Instance.GetDepartments().Where(a => a.CategoryName == category.CategoryName).ToList();
        }

        void RadListViewDepartment_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var department = (Department)e.Item;
            lstFulleItems.ItemsSource = new CartViewModel(department.CategoryName, department.DepartmentName).Items;
        }

        // The camera scanner (ZXing) hands its code to Scan_Text.
        void ScannerImg_Tapped(object sender, EventArgs e) => OpenScanner();

        void Menu_Tapped(object sender, EventArgs e)
        {
            drawer.IsOpen = !drawer.IsOpen;
        }

        /// <summary>
        /// While a saved bill is shown for cancellation or refund, item search, the item lists, the
        /// customer and payment are off; true brings them back and hides the cancel button.
        /// </summary>
        void BillCancellationVisibleProperiets(bool visible)
        {
            lblSearchIcon.IsEnabled = EditKeyboardicon.IsEnabled = ItemSearchImg.IsEnabled = CustomerSelectionLabel.IsEnabled = visible;
            lstFulleItems.IsVisible = radListViewCategory.IsVisible = radListViewDepartment.IsVisible = visible;
            btnPay.IsVisible = visible;
            if (visible)
                btnCancel.IsVisible = false;
        }

        void BillRefundVisibleProperiets(bool visible) => BillCancellationVisibleProperiets(visible);

        // Crash rows are hold rows, so they are read back as a held bill is.
        CartItem GenerateCartItem(HoldResumeMainLocal row, List<HoldResumeMainLocal> bill) => new ResumeBillViewModel().GenerateCartItem(row);

        CMYSUBItemDisplay GenerateCMYSUBItem(HoldResumeSubLocal row) => new ResumeBillViewModel().GenerateCMYSUBItem(row);

        /// <summary>
        /// The active promotions of one type ("mark down", "discount", "bogo") valid today.
        /// </summary>
        List<PromosLocal> GetAdvancedPromosDataFromLocalDB(string promosType)
        {
            return FlexiLocalDBController.Instance.GetPromosLocalWithoutAsync().Where(a => a.IsActive && a.PromosType?.ToLower() == promosType && a.FromDate <= DateTime.Now && (a.ToDate >= DateTime.Now || a.NoEndDate)).ToList();
        }

        // A combo line's sub-items (title, quantity, price) in its RadListView and in its ListView.
        object CreateSubItemListCell() => CreateSalesItemTemplate().CreateContent();

        ViewCell CreateSubItemViewCell() => new ViewCell { View = ((ListViewTemplateCell)CreateSubItemListCell()).View };

        void SubItemListView_ItemTapped(object sender, ItemTappedEventArgs e) => SubItemListView_ItemTapped(sender, new ItemTapEventArgs(e.Item));
    }
}
