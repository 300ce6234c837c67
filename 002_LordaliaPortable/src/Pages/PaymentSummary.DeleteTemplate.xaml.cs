/*
 * Builds the list item template for the payment summary popup: a two-column grid whose fixed right
 * column holds a button with an icon label drawn over it. The label's text comes from each item's
 * DeleteFontIcon property and uses a platform-specific FontAwesome font.
 */
using System.Net.Http;
using Lordalia.Portable.CustomCells;
using Telerik.XamarinForms.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    #region Payment Summary Page
    /// <summary>
    /// This page displays the payment summary
    /// </summary>
    public partial class PaymentSummary : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Builds the item template with the delete icon shown in the right-hand column
        /// </summary>
        private DataTemplate CreateDeleteItemTemplate()
        {
            // The factory lambda runs once per realized item, so each item gets its own grid,
            // button and label.
            return new DataTemplate(() =>
            {
                var itemGrid = new Grid();
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The star column takes whatever width is left after the fixed 80-unit icon
                // column.
                itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

                var buttonGrid = new Grid();
                Grid.SetColumn(buttonGrid, 1);
                buttonGrid.Children.Add(new Button
                {
                    BorderRadius = 2,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                });
                // The button goes in before the icon label, so the label, added later to the same
                // cell, is drawn on top.
                itemGrid.Children.Add(buttonGrid);

                var fontFamily = new OnPlatform<string>
                {
                    Android = "FontAwesome.otf#FontAwesome",
                    iOS = "FontAwesome",
                    WinPhone = "Assets/FontAwesome.otf#FontAwesome"
                };

                var deleteIcon = new Label
                {
                    FontSize = 16,
                    TextColor = Color.FromRgb(138, 187, 43),
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontFamily = fontFamily
                };
                // The binding path is resolved against each item's binding context.
                deleteIcon.SetBinding(Label.TextProperty, "DeleteFontIcon");
                Grid.SetColumn(deleteIcon, 1);
                itemGrid.Children.Add(deleteIcon);

                return itemGrid;
            });
        }
    }
    #endregion
}
