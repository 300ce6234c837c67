/*
 * Builds the item template for a Telerik list view of payment options. Each item becomes a white,
 * rounded, bordered card holding a two-row grid, with a circular logo above a bold name label. The
 * bindings read each item's ColorCode, Name and ImageUrl properties. The template's factory lambda
 * runs once per realized cell, so every item gets its own new set of views.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Newtonsoft.Json;
using Lordalia.Portable.Helpers;
using Rg.Plugins.Popup.Pages;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    public partial class PaymentOptionPopup : PopupPage
    {
        /// <summary>
        /// Returns the template rather than a built view, so the list view can call the lambda to
        /// make a separate view tree for each cell it shows.
        /// </summary>
        private DataTemplate CreatePaymentOptionTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    ColumnSpacing = 5,
                    RowSpacing = 5
                };
                // The grid background is bound to the item's ColorCode, so each card is tinted on
                // its own inside the shared white border.
                grid.SetBinding(VisualElement.BackgroundColorProperty, "ColorCode");
                // Both rows are Auto-sized, so each row's height follows its content: row 0 holds
                // the logo and row 1 holds the name.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = new OnIdiom<double> { Phone = 10, Tablet = 15, Desktop = 20 },
                    FontFamily = new OnPlatform<string>
                    {
                        Platforms =
                        {
                            new On { Platform = new[] { "iOS" }, Value = "Ubuntu_B" },
                            new On { Platform = new[] { "Android" }, Value = "Ubuntu_B.ttf#Ubuntu_B" },
                            new On { Platform = new[] { "UWP" }, Value = "Assets/Ubuntu_B.ttf#Ubuntu_B" }
                        }
                    }
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");
                Grid.SetRow(nameLabel, 1);
                grid.Children.Add(nameLabel);

                // The same local logo is shown while loading and on failure. Downsampling decodes
                // the image at the 30 or 40 unit view size rather than full size.
                var logoImage = new CachedImage
                {
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    LoadingPlaceholder = ImageSource.FromFile("plogo.png"),
                    ErrorPlaceholder = ImageSource.FromFile("plogo.png"),
                    DownsampleToViewSize = true,
                    Aspect = Aspect.AspectFit,
                    HeightRequest = new OnIdiom<double> { Phone = 30, Tablet = 30, Desktop = 40 },
                    WidthRequest = new OnIdiom<double> { Phone = 30, Tablet = 30, Desktop = 40 }
                };
                Grid.SetRow(logoImage, 0);
                logoImage.SetBinding(CachedImage.SourceProperty, "ImageUrl");
                // Crops the loaded image to a circle.
                logoImage.Transformations.Add(new CircleTransformation());
                grid.Children.Add(logoImage);

                var border = new RadBorder
                {
                    BackgroundColor = Color.White,
                    BorderColor = Color.LightGray,
                    BorderThickness = new Thickness(4),
                    CornerRadius = new Thickness(10),
                    Content = grid
                };

                // Wraps the bordered card in a template cell.
                return new ListViewTemplateCell { View = border };
            });
        }
    }
}
