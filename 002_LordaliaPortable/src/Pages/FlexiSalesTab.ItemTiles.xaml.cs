/*
 * Builds in code the list cell that shows a sales item as a tile: a white bordered frame stacking
 * an image grid (spacer, cached picture, name) above a label grid (spacer, second name).
 * CreateItemTemplateCell assembles the tree, CreateNameLabel styles both name labels alike, and
 * CreateBoldFontFamily supplies the per-platform bold font. Each named child is registered in a
 * name scope attached to the cell, so the parts can be found by name through that cell's scope.
 */
using Lordalia.Portable.CustomCells;
using Lordalia.Portable.Helpers;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Telerik.XamarinForms.Input;
using FFImageLoading.Cache;
using FFImageLoading.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        private static CustomListViewTemplateCell CreateItemTemplateCell()
        {
            var cell = new CustomListViewTemplateCell();
            // Each cell gets its own scope, so the five names stay unique within one cell even
            // though every tile reuses the same names.
            var nameScope = new NameScope();
            NameScope.SetNameScope(cell, nameScope);

            var gridImage = new Grid { StyleId = "gridImage" };
            // Three rows: a fixed 6-unit spacer, the image taking the remaining height, and a
            // bottom row for the name.
            gridImage.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });
            gridImage.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            // The name row's height follows the device idiom: 25 on phone and desktop, 30 on
            // tablet, in step with the larger tablet font set in CreateNameLabel.
            gridImage.RowDefinitions.Add(new RowDefinition
            {
                Height = new OnIdiom<GridLength>
                {
                    Phone = new GridLength(25),
                    Tablet = new GridLength(30),
                    Desktop = new GridLength(25)
                }
            });

            var topImageSpacer = new BoxView { BackgroundColor = Color.White };
            Grid.SetRow(topImageSpacer, 0);
            gridImage.Children.Add(topImageSpacer);

            // The image is retried up to 10 times, 250 ms apart, before plogo.png is shown. It is
            // cached in memory and on disk for 30 days, and it is decoded at its 50×50 view size
            // rather than at full resolution.
            var screenCachedImage = new CachedImage
            {
                StyleId = "ScreenCachedImage",
                ErrorPlaceholder = ImageSource.FromFile("plogo.png"),
                HeightRequest = 50,
                WidthRequest = 50,
                RetryCount = 10,
                CacheDuration = TimeSpan.FromDays(30),
                CacheType = CacheType.All,
                LoadingPlaceholder = ImageSource.FromFile("loading_placeholder.png"),
                DownsampleToViewSize = true,
                RetryDelay = 250,
                Aspect = Aspect.AspectFit
            };
            Grid.SetRow(screenCachedImage, 1);
            gridImage.Children.Add(screenCachedImage);

            var nameLabel = CreateNameLabel("NameLabel");
            Grid.SetRow(nameLabel, 2);
            gridImage.Children.Add(nameLabel);

            // A second grid with the same 6-unit spacer carries NameLabel2 below the image block.
            var gridLabel = new Grid { StyleId = "gridLabel" };
            gridLabel.RowDefinitions.Add(new RowDefinition { Height = new GridLength(6) });
            gridLabel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var topLabelSpacer = new BoxView { BackgroundColor = Color.White };
            Grid.SetRow(topLabelSpacer, 0);
            gridLabel.Children.Add(topLabelSpacer);

            var nameLabel2 = CreateNameLabel("NameLabel2");
            Grid.SetRow(nameLabel2, 1);
            gridLabel.Children.Add(nameLabel2);

            var stack = new StackLayout();
            stack.Children.Add(gridImage);
            stack.Children.Add(gridLabel);

            // The frame has no padding or margin, so the grids fill it edge to edge inside the
            // grey border.
            var frame = new Frame
            {
                BackgroundColor = Color.White,
                BorderColor = Color.FromRgb(179, 177, 173),
                CornerRadius = 2f,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                Content = stack
            };

            ((INameScope)nameScope).RegisterName("gridImage", gridImage);
            ((INameScope)nameScope).RegisterName("ScreenCachedImage", screenCachedImage);
            ((INameScope)nameScope).RegisterName("NameLabel", nameLabel);
            ((INameScope)nameScope).RegisterName("gridLabel", gridLabel);
            ((INameScope)nameScope).RegisterName("NameLabel2", nameLabel2);

            // The frame becomes the cell's whole view. The names registered above match each
            // view's StyleId.
            cell.View = frame;
            return cell;
        }

        private static Label CreateNameLabel(string styleId)
        {
            // Text wraps by word and is centred. Its size is 10 on phone, 15 on tablet and 13 on
            // desktop.
            return new Label
            {
                StyleId = styleId,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                FontSize = new OnIdiom<double> { Phone = 10, Tablet = 15, Desktop = 13 },
                FontFamily = CreateBoldFontFamily()
            };
        }

        private static OnPlatform<string> CreateBoldFontFamily()
        {
            // iOS takes the plain font name, while Android and UWP take a font file path with a
            // #family suffix.
            var fontFamily = new OnPlatform<string>();
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "iOS" }, Value = "Ubuntu_B" });
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = "Ubuntu_B.ttf#Ubuntu_B" });
            fontFamily.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = "Assets/Ubuntu_B.ttf#Ubuntu_B" });
            return fontFamily;
        }
    }
}
