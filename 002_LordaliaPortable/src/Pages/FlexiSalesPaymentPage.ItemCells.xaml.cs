/*
 * Builds, in code, the two list cell layouts the payment page can use for items: an image cell and
 * an icon cell. Each cell binds to the item it shows, putting Name in a bold white label in the
 * lower grid row and either a circular picture from ImageUrl or a glyph from FontIcon in the upper
 * row. Two helpers supply the per-platform font family strings those labels use. Every method is
 * static and builds new views on each call, so no state is shared between cells.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPaymentPage : ContentPage
    {
        private static string UbuntuBoldFontFamily()
        {
            // The OnPlatform value is returned as a string through its implicit conversion, which
            // picks the entry for the platform the app is running on.
            var fontFamily = new OnPlatform<string>();
            // Android and UWP name the font file and then, after the '#', the font family inside
            // it, while iOS uses the family name alone.
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = "Ubuntu_B" });
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = "Ubuntu_B.ttf#Ubuntu_B" });
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = "Assets/Ubuntu_B.ttf#Ubuntu_B" });
            return fontFamily;
        }

        private static string FontAwesomeFontFamily()
        {
#pragma warning disable 0618
            // These per-platform properties are marked obsolete, so warning 0618 is switched off
            // around them.
            var fontFamily = new OnPlatform<string>
            {
                Android = "FontAwesome.otf#FontAwesome",
                iOS = "FontAwesome",
                WinPhone = "Assets/FontAwesome.otf#FontAwesome"
            };
#pragma warning restore 0618
            return fontFamily;
        }

        private static ListViewTemplateCell CreateImageItemCell()
        {
            var grid = new Grid
            {
                ColumnSpacing = 5d,
                RowSpacing = 5d
            };
            // The item's ColorCode fills the grid, which sits inside the white border built below.
            grid.SetBinding(VisualElement.BackgroundColorProperty, "ColorCode");
            // Two star rows split the cell height evenly, with the image in row 0 and the name in
            // row 1.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = UbuntuBoldFontFamily()
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            Grid.SetRow(nameLabel, 1);
            grid.Children.Add(nameLabel);

            // The same placeholder shows while the image loads and when loading fails.
            // Downsampling to the 200 by 200 request keeps large source images from being decoded
            // at full size.
            var image = new CachedImage
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                LoadingPlaceholder = "plogo.png",
                ErrorPlaceholder = "plogo.png",
                DownsampleToViewSize = true,
                Aspect = Aspect.AspectFit,
                HeightRequest = 200d,
                WidthRequest = 200d
            };
            Grid.SetRow(image, 0);
            image.SetBinding(CachedImage.SourceProperty, "ImageUrl");
            // Crops the loaded image to a circle.
            image.Transformations.Add(new CircleTransformation());
            grid.Children.Add(image);

            // Wraps the grid in a light gray frame 4 units thick with rounded corners of radius
            // 10.
            var border = new RadBorder
            {
                BackgroundColor = Color.White,
                BorderColor = Color.LightGray,
                BorderThickness = new Thickness(4d),
                CornerRadius = new Thickness(10d),
                Content = grid
            };

            return new ListViewTemplateCell { View = border };
        }

        private static ListViewTemplateCell CreateIconItemCell()
        {
            var grid = new Grid
            {
                ColumnSpacing = 5d,
                RowSpacing = 5d,
                BackgroundColor = Color.Transparent
            };
            // Auto rows take only the height of their content, unlike the star rows of the image
            // cell.
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Spans both rows and is added first, so the green fill is drawn behind both labels.
            var background = new BoxView
            {
                BackgroundColor = Color.FromHex("#8ABB2B")
            };
            Grid.SetRowSpan(background, 2);
            grid.Children.Add(background);

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = UbuntuBoldFontFamily()
            };
            nameLabel.SetBinding(Label.TextProperty, "Name");
            Grid.SetRow(nameLabel, 1);
            grid.Children.Add(nameLabel);

            var iconLabel = new Label
            {
                FontSize = 50d,
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = FontAwesomeFontFamily()
            };
            // FontIcon is drawn with the FontAwesome family, so it should hold a glyph from that
            // font.
            iconLabel.SetBinding(Label.TextProperty, "FontIcon");
            Grid.SetRow(iconLabel, 0);
            grid.Children.Add(iconLabel);

            // The grid is used directly as the cell view, with no border around it.
            return new ListViewTemplateCell { View = grid };
        }
    }
}
