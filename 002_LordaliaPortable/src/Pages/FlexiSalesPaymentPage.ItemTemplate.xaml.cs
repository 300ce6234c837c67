using System;

using Telerik.XamarinForms.DataControls.ListView;
using Lordalia.Portable.Interface;
using Lordalia.Portable.CustomCells;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

using Lordalia.Portable.Helpers;
using System.Net.Http;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.Input.AutoComplete;

using Plugin.Media;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
#if __IPHONE__
using OutSystems.ObjCLibrary;
using RestSharp;
#endif

#if __ANDROID__
using Com.Betaout.Inapp;
using Com.Betaout.Android;
using Org.Json;
#endif

#if DELHIVERY
using Lordalia.Portable.Models.Delhivery;
using Newtonsoft.Json;
#endif
namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPaymentPage : ContentPage
    {
        private static readonly Color AccentColor = Color.FromHex("#8ABB2B");

        private DataTemplate CreatePaymentItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var grid = new Grid { RowSpacing = 4 };
                grid.RowDefinitions.Add(new RowDefinition { Height = 20 });
                grid.RowDefinitions.Add(new RowDefinition { Height = 20 });
                grid.RowDefinitions.Add(new RowDefinition());
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = 40 });

                var nameStack = new StackLayout { Orientation = StackOrientation.Horizontal };
                Grid.SetRow(nameStack, 0);
                Grid.SetColumn(nameStack, 0);
                var nameLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 16,
                    TextColor = Color.Black,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.Center,
                    FontFamily = GetBoldFontFamily()
                };
                nameLabel.SetBinding(Label.TextProperty, "BillName");
                nameStack.Children.Add(nameLabel);
                grid.Children.Add(nameStack);

                var currencySpan = new Span();
                currencySpan.SetBinding(Span.TextProperty, "CurrencyType");
                var amountSpan = new Span();
                amountSpan.SetBinding(Span.TextProperty, "Amount");
                var formattedAmount = new FormattedString();
                formattedAmount.Spans.Add(currencySpan);
                formattedAmount.Spans.Add(amountSpan);
                var amountLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.EndAndExpand,
                    FontSize = 16,
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.Center,
                    FormattedText = formattedAmount,
                    FontFamily = GetBoldFontFamily()
                };
                Grid.SetRow(amountLabel, 0);
                Grid.SetColumn(amountLabel, 1);
                grid.Children.Add(amountLabel);

                var deleteButton = new Button
                {
                    BackgroundColor = Color.Transparent,
                    IsVisible = false,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                Grid.SetColumn(deleteButton, 2);
                deleteButton.Clicked += OnButtonClicked;
                grid.Children.Add(deleteButton);

                var deleteImage = new Image
                {
                    IsVisible = false,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.End,
                    Margin = new Thickness(0, 0, 6, 0),
                    Source = GetDeleteIconSource(),
                    WidthRequest = Device.Idiom == TargetIdiom.Tablet ? 30 : 23
                };
                Grid.SetColumn(deleteImage, 2);
                var imageTap = new TapGestureRecognizer();
                imageTap.Tapped += OnButtonClicked;
                deleteImage.GestureRecognizers.Add(imageTap);
                grid.Children.Add(deleteImage);

                var deleteIconLabel = new Label
                {
                    FontSize = 16,
                    TextColor = AccentColor,
                    VerticalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    FontFamily = GetIconFontFamily()
                };
                deleteIconLabel.SetBinding(Label.TextProperty, "DeleteFontIcon");
                Grid.SetColumn(deleteIconLabel, 2);
                var iconTap = new TapGestureRecognizer();
                iconTap.Tapped += OnButtonClicked;
                deleteIconLabel.GestureRecognizers.Add(iconTap);
                grid.Children.Add(deleteIconLabel);

                var separatorStack = new StackLayout();
                Grid.SetRow(separatorStack, 1);
                Grid.SetColumn(separatorStack, 0);
                Grid.SetColumnSpan(separatorStack, 3);
                separatorStack.Children.Add(new BoxView
                {
                    BackgroundColor = AccentColor,
                    HeightRequest = 2,
                    WidthRequest = 100
                });
                grid.Children.Add(separatorStack);

                return new ViewCell { View = grid };
            });
        }

        private static string GetBoldFontFamily()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return "Ubuntu_B";
                case Device.Android:
                    return "Ubuntu_B.ttf#Ubuntu_B";
                case Device.UWP:
                    return "Assets/Ubuntu_B.ttf#Ubuntu_B";
                default:
                    return null;
            }
        }

        private static string GetIconFontFamily()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return "FontAwesome";
                case Device.Android:
                    return "FontAwesome.otf#FontAwesome";
                case Device.UWP:
                    return "Assets/FontAwesome.otf#FontAwesome";
                default:
                    return null;
            }
        }

        private static ImageSource GetDeleteIconSource()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                case Device.Android:
                    return ImageSource.FromFile("DeleteIcon.png");
                case Device.UWP:
                    return ImageSource.FromFile("Assets/DeleteIcon.png");
                default:
                    return null;
            }
        }
    }
}
