/*
 * Builds in code the row template for a sales item list: a three-column grid of labels bound to
 * Title, Qty and Price on each row's data. CreateSalesItemCell calls CreateSalesItemLabel once per
 * column, then binds the price label's visibility and strikes its text through.
 */
namespace Lordalia.Portable.Pages
{
    using Lordalia.Portable.Helpers;
    using Lordalia.Portable.CustomCells;
    using Telerik.XamarinForms.Primitives;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
#pragma warning disable 1591

    public partial class FlexiSalesTab : global::Xamarin.Forms.ContentPage
    {
        private static ViewCell CreateSalesItemCell()
        {
            var grid = new Grid();
            // Three equal star columns split the width evenly; a 300-unit-wide row gives each
            // label 100.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var titleLabel = CreateSalesItemLabel("Title", 0);
            grid.Children.Add(titleLabel);

            var qtyLabel = CreateSalesItemLabel("Qty", 1);
            grid.Children.Add(qtyLabel);

            var priceLabel = CreateSalesItemLabel("Price", 2);
            // Binds visibility to PriceEnableDisable on the row's data, so the price shows only
            // when that value is true.
            priceLabel.SetBinding(VisualElement.IsVisibleProperty, "PriceEnableDisable");
            priceLabel.TextDecorations = TextDecorations.Strikethrough;
            grid.Children.Add(priceLabel);

            return new ViewCell { View = grid };
        }

        private static Label CreateSalesItemLabel(string path, int column)
        {
            var label = new Label
            {
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                FontSize = new OnIdiom<double> { Phone = 13, Tablet = 20, Desktop = 11 }
            };
            // With no source given, this path resolves against the BindingContext the cell passes
            // down to the row.
            label.SetBinding(Label.TextProperty, path);
            Grid.SetColumn(label, column);
            return label;
        }
    }
}
