/*
 * Sets up a popup that lists bill transactions, with one card look for ordinary rows and another
 * for the selected row. The constructor builds both looks from one factory, changing only the
 * border, background and text colours. Each card binds its text to the row item's BillNo property.
 * A helper picks the icon font per platform, and the dismiss handler pops the top page off the
 * shared popup stack.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Lordalia.Portable.CustomCells;
using Lordalia.Portable.Models;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
	public partial class PaymentSummary : PopupPage
	{
		static readonly Color AccentColor = Color.FromHex("#8ABB2B");
		static readonly Color SelectedBackgroundColor = Color.FromHex("#646669");

		public PaymentSummary()
		{
			InitializeComponent();
			// listBillTransactions only exists once InitializeComponent has loaded the XAML, so
			// the templates must be assigned after that call.
			listBillTransactions.ItemTemplate = CreateBillTemplate(AccentColor, Color.White, AccentColor);
			listBillTransactions.SelectedItemTemplate = CreateBillTemplate(Color.White, SelectedBackgroundColor, Color.White);
			// Tapping the backdrop does not close the popup.
			this.CloseWhenBackgroundIsClicked = false;
		}

		static DataTemplate CreateBillTemplate(Color borderColor, Color backgroundColor, Color textColor)
		{
			// The lambda runs for each cell the list creates, so every row gets its own view tree
			// instead of sharing one.
			return new DataTemplate(() =>
			{
				var content = new Grid
				{
					Margin = Device.RuntimePlatform == Device.iOS ? new Thickness(15) : new Thickness(16),
					ColumnDefinitions =
					{
						new ColumnDefinition { Width = GridLength.Auto },
						new ColumnDefinition { Width = GridLength.Star }
					},
					RowDefinitions =
					{
						new RowDefinition { Height = GridLength.Auto }
					}
				};

				var billIcon = new Label
				{
					Text = "\uF02F",
					FontSize = 30,
					TextColor = textColor,
					VerticalOptions = LayoutOptions.Start,
					FontAttributes = FontAttributes.Bold,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					FontFamily = IconFontFamily()
				};
				// Column 0 is Auto width, so the icon takes only its own width and the bill number
				// in the Star column fills the rest.
				content.Children.Add(billIcon, 0, 0);

				var billNo = new Label
				{
					TextColor = textColor,
					FontAttributes = FontAttributes.Bold,
					FontSize = Device.RuntimePlatform == Device.Android ? 16 : 15,
					FontFamily = Device.RuntimePlatform == Device.UWP ? "Segoe UI Semibold" : null
				};
				billNo.SetBinding(Label.TextProperty, "BillNo");
				content.Children.Add(billNo, 1, 0);

				// The outer grid fixes the row height at 70 and carries the state colour, while
				// the inner grid only adds the platform margin.
				var body = new Grid
				{
					HeightRequest = 70,
					BackgroundColor = backgroundColor
				};
				body.Children.Add(content);

				return new ListViewTemplateCell
				{
					View = new RadBorder
					{
						BackgroundColor = Color.Transparent,
						BorderColor = borderColor,
						BorderThickness = new Thickness(4),
						CornerRadius = new Thickness(10),
						Content = body
					}
				};
			});
		}

		static string IconFontFamily()
		{
			// Each platform names bundled fonts in its own format, and any platform not listed
			// falls through to the asset-path form.
			switch (Device.RuntimePlatform)
			{
				case Device.Android:
					return "fa-solid-900.ttf#Font Awesome 5 Free Solid";
				case Device.iOS:
					return "Font Awesome 5 Free";
				default:
					return "Assets/fa-solid-900.ttf#Font Awesome 5 Free";
			}
		}

		void OnDismissButtonTapped(object sender, EventArgs e)
		{
			PopupNavigation.Instance.PopAsync();
		}

		void OnTransactionTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs           e)
		{
		}
	}
}
