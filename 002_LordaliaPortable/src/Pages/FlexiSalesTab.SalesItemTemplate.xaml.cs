/*
 * Builds the item template for a Telerik list view of sales items. Each item becomes a row of
 * three equal-width columns holding bold black labels for the item's Title, Qty and Price. The
 * price is struck through and shown only when the item's PriceEnableDisable value is true.
 */
#pragma warning disable 1591
using Xamarin.Forms;
namespace Lordalia.Portable.Pages {
    
    
    public partial class FlexiSalesTab : global::Xamarin.Forms.ContentPage {
        
        private global::Xamarin.Forms.DataTemplate CreateSalesItemTemplate()
        {
            // The factory lambda runs each time the template is instantiated, so every cell gets
            // its own grid and labels rather than sharing view instances.
            return new global::Xamarin.Forms.DataTemplate(() =>
            {
                var grid = new global::Xamarin.Forms.Grid()
                {
                    // Three star columns of weight 1 split the width equally; a 300-unit-wide row
                    // gives each column 100 units.
                    ColumnDefinitions =
                    {
                        new global::Xamarin.Forms.ColumnDefinition() { Width = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) },
                        new global::Xamarin.Forms.ColumnDefinition() { Width = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) },
                        new global::Xamarin.Forms.ColumnDefinition() { Width = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) },
                    }
                };

                var titleLabel = new global::Xamarin.Forms.Label()
                {
                    FontSize = 10,
                    FontAttributes = global::Xamarin.Forms.FontAttributes.Bold,
                    TextColor = global::Xamarin.Forms.Color.Black,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                };
                // The "Title" path is resolved against each cell's binding context, which is the
                // list item that cell displays.
                titleLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "Title");
                global::Xamarin.Forms.Grid.SetColumn(titleLabel, 0);
                grid.Children.Add(titleLabel);

                var qtyLabel = new global::Xamarin.Forms.Label()
                {
                    FontSize = 10,
                    FontAttributes = global::Xamarin.Forms.FontAttributes.Bold,
                    TextColor = global::Xamarin.Forms.Color.Black,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                };
                // Qty sits in the middle column; a non-string value is shown through its string
                // conversion.
                qtyLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "Qty");
                global::Xamarin.Forms.Grid.SetColumn(qtyLabel, 1);
                grid.Children.Add(qtyLabel);

                var priceLabel = new global::Xamarin.Forms.Label()
                {
                    // The strikethrough applies to every price this template shows, not only to
                    // some items.
                    TextDecorations = global::Xamarin.Forms.TextDecorations.Strikethrough,
                    FontSize = 10,
                    FontAttributes = global::Xamarin.Forms.FontAttributes.Bold,
                    TextColor = global::Xamarin.Forms.Color.Black,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                };
                // Hiding the price leaves its star column reserved, so title and quantity keep the
                // same positions on every row.
                priceLabel.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, "PriceEnableDisable");
                priceLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "Price");
                global::Xamarin.Forms.Grid.SetColumn(priceLabel, 2);
                grid.Children.Add(priceLabel);

                // The grid is wrapped in the Telerik cell type that the list view renders.
                return new global::Telerik.XamarinForms.DataControls.ListView.ListViewTemplateCell()
                {
                    View = grid
                };
            });
        }
    }
}
#pragma warning restore 1591
