/*
 * Defines a popup page and a static builder for the list view cells that present payment options.
 * The private constructor loads the page's XAML layout through InitializeComponent.
 * CreatePaymentOptionCell builds each cell as a white, rounded, bordered frame around a two-row
 * grid, with a circular logo above a bold name. The row item supplies the cell's text, logo source
 * and background color through bindings.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Lordalia.Portable.Pages;
using Rg.Plugins.Popup.Extensions;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    public partial class PaymentOptionPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Because the constructor is private, only code inside this class can create an instance.
        /// </summary>
        private PaymentOptionPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a new cell on each call, and the cell's bindings resolve against each row's item,
        /// which is expected to expose Name, ImageUrl and ColorCode properties.
        /// </summary>
        private static ListViewTemplateCell CreatePaymentOptionCell()
        {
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
                        new On { Platform = new List<string> { "iOS" }, Value = "Ubuntu_B" },
                        new On { Platform = new List<string> { "Android" }, Value = "Ubuntu_B.ttf#Ubuntu_B" },
                        new On { Platform = new List<string> { "UWP" }, Value = "Assets/Ubuntu_B.ttf#Ubuntu_B" }
                    }
                }
            };
            // Rows are set explicitly, so the name sits in row 1 under the logo in row 0 whatever
            // order the children are added in.
            Grid.SetRow(nameLabel, 1);
            nameLabel.SetBinding(Label.TextProperty, "Name");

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
            // Crops the aspect-fitted logo into a circle.
            logoImage.Transformations.Add(new CircleTransformation());

            var contentGrid = new Grid
            {
                ColumnSpacing = 5,
                RowSpacing = 5,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            // Each option's own ColorCode colors the grid, which sits inside the white bordered
            // frame.
            contentGrid.SetBinding(VisualElement.BackgroundColorProperty, "ColorCode");
            contentGrid.Children.Add(nameLabel);
            contentGrid.Children.Add(logoImage);

            // Wraps the grid in a light gray border 4 units thick with a corner radius of 10.
            var border = new RadBorder
            {
                BackgroundColor = Color.White,
                BorderColor = Color.LightGray,
                BorderThickness = new Thickness(4),
                CornerRadius = new Thickness(10),
                Content = contentGrid
            };

            return new ListViewTemplateCell { View = border };
        }
    }
}
