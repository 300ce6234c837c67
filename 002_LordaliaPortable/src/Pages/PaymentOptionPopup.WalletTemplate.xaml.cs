/*
 * Builds the item template for wallet entries in a Telerik list view in the payment-option popup.
 * Each item is a white rounded border around a two-row grid, with a circular logo above a bold
 * name. The grid colour, name and logo come from the ColorCode, Name and ImageUrl properties of
 * each item's binding context.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace Lordalia.Portable.Pages
{
    public partial class PaymentOptionPopup : PopupPage
    {
        /// <summary>
        /// Static, so one value is shared by every popup instance and any code in the assembly can
        /// read or replace it.
        /// </summary>
        public static string MerchantTransactionId = string.Empty;
        private static Random random = new Random();

        private static DataTemplate CreateWalletItemTemplate()
        {
            // The lambda runs for each cell the list creates, so every item gets its own grid,
            // label and image rather than sharing one view tree.
            return new DataTemplate(() =>
            {
                var itemGrid = new Grid
                {
                    ColumnSpacing = 5d,
                    RowSpacing = 5d
                };
                itemGrid.SetBinding(VisualElement.BackgroundColorProperty, "ColorCode");
                // Two auto-height rows: row 0 holds the logo and row 1 the name, each sized to its
                // content.
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                // Android and UWP address the font by file path plus family after '#', while iOS
                // uses the family name alone.
                var fontFamily = new OnPlatform<string>();
                fontFamily.Platforms.Add(new On { Platform = new[] { Device.iOS }, Value = "Ubuntu_B" });
                fontFamily.Platforms.Add(new On { Platform = new[] { Device.Android }, Value = "Ubuntu_B.ttf#Ubuntu_B" });
                fontFamily.Platforms.Add(new On { Platform = new[] { Device.UWP }, Value = "Assets/Ubuntu_B.ttf#Ubuntu_B" });

                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = new OnIdiom<double> { Phone = 10d, Tablet = 15d, Desktop = 20d },
                    FontFamily = fontFamily
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                Grid.SetRow(nameLabel, 1);
                itemGrid.Children.Add(nameLabel);

                // The same placeholder shows while loading and on failure. Downsampling decodes
                // the image at the 30 or 40 unit view size.
                var logoImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    LoadingPlaceholder = "plogo.png",
                    ErrorPlaceholder = "plogo.png",
                    DownsampleToViewSize = true,
                    Aspect = Aspect.AspectFit,
                    HeightRequest = new OnIdiom<double> { Phone = 30d, Tablet = 30d, Desktop = 40d },
                    WidthRequest = new OnIdiom<double> { Phone = 30d, Tablet = 30d, Desktop = 40d }
                };
                Grid.SetRow(logoImage, 0);
                logoImage.SetBinding(CachedImage.SourceProperty, "ImageUrl");
                // Crops the loaded image to a circle before display.
                logoImage.Transformations.Add(new CircleTransformation());
                itemGrid.Children.Add(logoImage);

                var itemBorder = new Telerik.XamarinForms.Primitives.RadBorder
                {
                    BackgroundColor = Color.White,
                    BorderColor = Color.LightGray,
                    BorderThickness = new Thickness(4d),
                    CornerRadius = new Thickness(10d),
                    Content = itemGrid
                };

                // The Telerik list view takes a ListViewTemplateCell wrapping the view, not a bare
                // view.
                return new Telerik.XamarinForms.DataControls.ListView.ListViewTemplateCell
                {
                    View = itemBorder
                };
            });
        }
    }
}
