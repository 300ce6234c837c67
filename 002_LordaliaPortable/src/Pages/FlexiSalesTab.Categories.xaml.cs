/*
 * Builds the two looks of a category tile for a Telerik list view, one for unselected items and
 * one for the selected item. Both templates call one shared cell factory and differ only in four
 * colours, so a layout change made there applies to both states.
 */
using Lordalia.Portable.CustomCells;
using Rg.Plugins.Popup.Extensions;
using System.Timers;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        private static readonly Color CategoryGreen = Color.FromHex("#8ABB2B");
        private static readonly Color CategoryGrey = Color.FromHex("#646669");

        private Timer _timerForScanCheck;
        private int _retailerCount = 0;

        public FlexiSalesTab()
        {
            // Loads the XAML-defined layout, so it must run before any element declared there is
            // used.
            InitializeComponent();
        }

        private DataTemplate CreateCategoryItemTemplate()
        {
            // Unselected look: green outline around a white tile with green text, over a
            // transparent border fill.
            return new DataTemplate(() => CreateCategoryCell(Color.Transparent, CategoryGreen, Color.White, CategoryGreen));
        }

        private DataTemplate CreateSelectedCategoryItemTemplate()
        {
            // Selected look: white outline around a green tile with white text, over a grey border
            // fill.
            return new DataTemplate(() => CreateCategoryCell(CategoryGrey, Color.White, CategoryGreen, Color.White));
        }

        /// <summary>
        /// Nests the label in a one-cell grid, inside a sized tile grid, inside a 1-unit RadBorder;
        /// the arguments are border fill, outline, tile fill, then text colour.
        /// </summary>
        private static ListViewTemplateCell CreateCategoryCell(Color borderBackground, Color borderColor, Color tileBackground, Color textColor)
        {
            var categoryLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = textColor,
                FontAttributes = FontAttributes.Bold
            };
            // Binds by name, so each list item must expose a CategoryName property.
            categoryLabel.SetBinding(Label.TextProperty, "CategoryName");
            Grid.SetColumn(categoryLabel, 0);
            Grid.SetRow(categoryLabel, 0);

            var innerGrid = new Grid();
            innerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // A fixed 30-unit row keeps every tile's text area the same height on all devices.
            innerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            innerGrid.Children.Add(categoryLabel);

            var tileGrid = new Grid
            {
                BackgroundColor = tileBackground,
                WidthRequest = new OnIdiom<double> { Phone = 80, Tablet = 150, Desktop = 200 }
            };
            tileGrid.Children.Add(innerGrid);

            var border = new RadBorder
            {
                BackgroundColor = borderBackground,
                BorderColor = borderColor,
                BorderThickness = new Thickness(1),
                Content = tileGrid
            };

            return new ListViewTemplateCell { View = border };
        }
    }
}
