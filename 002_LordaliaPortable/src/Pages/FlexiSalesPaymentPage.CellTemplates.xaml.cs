/*
 * Builds the payment page's list-view cell templates in code. Each factory returns a DataTemplate
 * whose lambda makes a new visual tree for every cell, so no control is shared between cells. The
 * image template registers its picture and caption under names on the cell. The icon template
 * binds its labels to the item's Name and FontIcon. PlatformValue picks fonts and sizes by runtime
 * platform for both templates.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using FFImageLoading.Cache;
using FFImageLoading.Forms;
using Telerik.XamarinForms.Primitives;
using Telerik.XamarinForms.DataControls.ListView;
using Lordalia.Portable.CustomCells;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPaymentPage : ContentPage
    {
        // Rounded tile with a cached picture and a caption underneath
        private static DataTemplate CreateImageCellTemplate()
        {
            // The lambda runs once per created cell, so every control below belongs to exactly one
            // cell.
            return new DataTemplate(() =>
            {
                // A failing load is retried 10 times with 250 ms between tries, at least 2.5 s of
                // waiting, before plogo.png is shown; loaded pictures are cached in memory and on
                // disk for 30 days.
                var screenCachedImage = new CachedImage
                {
                    ErrorPlaceholder = "plogo.png",
                    RetryCount = 10,
                    CacheDuration = TimeSpan.FromDays(30),
                    CacheType = CacheType.All,
                    LoadingPlaceholder = "loading_placeholder.png",
                    DownsampleToViewSize = true,
                    RetryDelay = 250,
                    Aspect = Aspect.AspectFit,
                    StyleId = "ScreenCachedImage"
                };
                Grid.SetRow(screenCachedImage, 0);

                // Font size resolves to 11 on iOS and Android and 12 on UWP; on any other platform
                // PlatformValue yields 0 and null.
                var nameLabel = new Label
                {
                    LineBreakMode = LineBreakMode.WordWrap,
                    TextColor = new Color(1, 1, 1, 1),
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    FontSize = PlatformValue(11d, 11d, 12d),
                    FontFamily = PlatformValue("Ubuntu_B", "Ubuntu_B.ttf#Ubuntu_B", "Assets/Ubuntu_B.ttf#Ubuntu_B"),
                    StyleId = "NameLabel"
                };
                Grid.SetRow(nameLabel, 1);

                var background = new BoxView
                {
                    BackgroundColor = Color.FromRgb(138, 187, 43)
                };
                // The background spans both rows the grid defines, so it covers the picture and
                // the caption alike.
                Grid.SetRowSpan(background, 2);

                // The star row takes all height left after the fixed 20-unit caption row, so a
                // 120-high tile gives the picture 100. The background is added first so it draws
                // behind the picture and the caption.
                var content = new Grid
                {
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(20) }
                    },
                    Children =
                    {
                        background,
                        screenCachedImage,
                        nameLabel
                    }
                };

                // ContentView for a round corner border
                var borderView = new RadBorder
                {
                    BackgroundColor = Color.White,
                    BorderColor = Color.LightGray,
                    BorderThickness = new Thickness(4, 4, 4, 4),
                    CornerRadius = new Thickness(10, 10, 10, 10),
                    Content = content
                };

                // The rounded border becomes the cell's view, so the border, not the grid, is the
                // cell's outermost element.
                var cell = new CustomListViewTemplateCellForPay
                {
                    View = borderView
                };

                // The scope is attached to the cell itself, so both names are registered
                // separately for every cell. Because each cell has its own scope, the same names
                // do not clash between cells.
                var nameScope = new NameScope();
                NameScope.SetNameScope(cell, nameScope);
                ((INameScope)nameScope).RegisterName("ScreenCachedImage", screenCachedImage);
                ((INameScope)nameScope).RegisterName("NameLabel", nameLabel);

                return cell;
            });
        }

        // Green tile with an icon glyph above the name
        private static DataTemplate CreateIconCellTemplate()
        {
            return new DataTemplate(() =>
            {
                var background = new BoxView
                {
                    BackgroundColor = Color.FromRgb(138, 187, 43)
                };
                // Spanning both rows puts one green block behind the icon and the name.
                Grid.SetRowSpan(background, 2);

                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = PlatformValue("Ubuntu_B", "Ubuntu_B.ttf#Ubuntu_B", "Assets/Ubuntu_B.ttf#Ubuntu_B")
                };
                // The path is resolved against the cell's binding context, which is the list item.
                nameLabel.SetBinding(Label.TextProperty, "Name");
                Grid.SetRow(nameLabel, 1);

                // This font is chosen with Device.OnPlatform directly rather than through
                // PlatformValue.
                var iconLabel = new Label
                {
                    FontSize = 50,
                    TextColor = Color.White,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.Center,
                    FontFamily = Device.OnPlatform<string>("FontAwesome", "FontAwesome.otf#FontAwesome",
                                 "Assets/FontAwesome.otf#FontAwesome")
                };
                iconLabel.SetBinding(Label.TextProperty, "FontIcon");
                Grid.SetRow(iconLabel, 0);

                // Both rows are Auto, so the tile's height follows its content: the 50-size glyph,
                // the name and the 5-unit row gap.
                var imageView = new Grid
                {
                    ColumnSpacing = 5,
                    RowSpacing = 5,
                    BackgroundColor = Color.Transparent,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                    Children =
                    {
                        background,
                        nameLabel,
                        iconLabel
                    }
                };

                // No name scope is set here; the labels get their text only through the bindings
                // above.
                return new ListViewTemplateCell
                {
                    View = imageView
                };
            });
        }

        /// <summary>
        /// Returns the argument that matches Device.RuntimePlatform; on Android, PlatformValue(11d,
        /// 11d, 12d) returns 11.
        /// </summary>
        private static T PlatformValue<T>(T iOS, T android, T uwp)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return iOS;
                case Device.Android:
                    return android;
                case Device.UWP:
                    return uwp;
                default:
                    // Any other platform gets the type's default value: 0 for double and null for
                    // string.
                    return default(T);
            }
        }
    }
}
