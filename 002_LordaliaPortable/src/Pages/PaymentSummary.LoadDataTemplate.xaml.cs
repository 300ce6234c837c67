/*
 * Builds the item template for the payment summary list: each row is a three-column grid showing a
 * bill name, a currency-and-amount label and a tappable remove icon, with a thin green divider
 * beneath. The template binds BillName, CurrencyType, Amount and DeleteFontIcon on each item, and
 * each row's icon tap goes to the page's SUmmaryOnDeleteButtonClicked handler.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
	/// <summary>
	/// Code Behind For Payment Summary.
	/// </summary>
	public partial class PaymentSummary : PopupPage
	{

		# region Define Templates
		DataTemplate LoadDataTemplate()
		{
			// The factory runs for each cell the list creates, so every row gets its own grid,
			// labels and gesture recognizer, while all rows share one tap handler.
			return new DataTemplate(() =>
			{
				Grid grid = new Grid();
				grid.RowSpacing = 4;
				// Row 0 holds the content at 30 units on phone and tablet and 25 on desktop, row 1
				// is a fixed 20-unit band for the divider, and row 2 takes any remaining height
				// with nothing placed in it.
				grid.RowDefinitions.Add(new RowDefinition { Height = new OnIdiom<GridLength>() { Phone = 30, Tablet = 30, Desktop = 25 } });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
				grid.RowDefinitions.Add(new RowDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				// The two star columns split whatever width the fixed 40-unit icon column leaves,
				// so a 340-wide row gives 150, 150 and 40.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(40) });
				var stackLayout = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
				};
				stackLayout.SetValue(Grid.RowProperty, 0);
				stackLayout.SetValue(Grid.ColumnProperty, 0);
				var label = new Label
				{
					FontSize = 16,
					FontAttributes = FontAttributes.Bold,
					HorizontalOptions = LayoutOptions.StartAndExpand,
					VerticalOptions = LayoutOptions.Center,

				};
				label.FontFamily = Device.RuntimePlatform == Device.Android ? Device.OnPlatform<string>(iOS: "Ubuntu_B", Android: "Ubuntu_B.ttf#Ubuntu_B", WinPhone: "Assets/Ubuntu_B.ttf#Ubuntu_B") : Device.OnPlatform<string>(iOS: "Ubuntu_B", Android: "Ubuntu_B.ttf#Ubuntu_B", WinPhone: "Assets/Ubuntu_B.ttf#Ubuntu_B");

				label.SetBinding(Label.TextProperty, "BillName");
				label.TextColor = Color.Black;
				stackLayout.Children.Add(label);
				grid.Children.Add(stackLayout);
				Label collectaView = new Label
				{
					FontAttributes = FontAttributes.Bold,
					FontSize = 16,
					HorizontalOptions = LayoutOptions.EndAndExpand,
					VerticalOptions = LayoutOptions.Center,
					TextColor = Color.Black,
				};
				collectaView.SetValue(Grid.RowProperty, 0);
				collectaView.SetValue(Grid.ColumnProperty, 1);
				// Two spans let one label show currency and amount side by side; with CurrencyType
				// "$" and Amount 25 the label reads "$25". They are added empty first so they can
				// be indexed for binding below.
				var buySellFormatted = new FormattedString();

				buySellFormatted.Spans.Add(new Span { });
				buySellFormatted.Spans.Add(new Span { });
				collectaView.FormattedText = buySellFormatted;
				collectaView.FontFamily = Device.RuntimePlatform == Device.Android ? Device.OnPlatform<string>(iOS: "Ubuntu_B", Android: "Ubuntu_B.ttf#Ubuntu_B", WinPhone: "Assets/Ubuntu_B.ttf#Ubuntu_B") : Device.OnPlatform<string>(iOS: "Ubuntu_B", Android: "Ubuntu_B.ttf#Ubuntu_B", WinPhone: "Assets/Ubuntu_B.ttf#Ubuntu_B");
				buySellFormatted.Spans[0].SetBinding(Span.TextProperty, "CurrencyType");
				buySellFormatted.Spans[1].SetBinding(Span.TextProperty, "Amount");
				grid.Children.Add(collectaView);
				#region Remove Image
				Label removeIcon = new Label
				{
					TextColor = Color.FromRgb(138, 187, 43),
					FontSize = 25,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					HorizontalOptions = LayoutOptions.CenterAndExpand,
					FontFamily = Device.RuntimePlatform == Device.Android ? Device.OnPlatform<string>(iOS: "FontAwesome", Android: "FontAwesome.otf#FontAwesome", WinPhone: "Assets/FontAwesome.otf#FontAwesome") : Device.OnPlatform<string>(iOS: "FontAwesome", Android: "FontAwesome.otf#FontAwesome", WinPhone: "Assets/FontAwesome.otf#FontAwesome"),
				};
				// The glyph is the item's DeleteFontIcon text drawn in FontAwesome, so each bound
				// item decides which symbol appears.
				removeIcon.SetBinding(Label.TextProperty, "DeleteFontIcon");
				var gestureRecongizer = new TapGestureRecognizer
				{
					NumberOfTapsRequired = 1
				};
				// With one tap required, a single tap on the icon raises the shared handler for
				// that row.
				gestureRecongizer.Tapped += SUmmaryOnDeleteButtonClicked;

				removeIcon.GestureRecognizers.Add(gestureRecongizer);
				removeIcon.SetValue(Grid.RowProperty, 0);
				removeIcon.SetValue(Grid.ColumnProperty, 2);

				grid.Children.Add(removeIcon);

				#endregion
				StackLayout line = new StackLayout
				{
					Children =
					{
						new BoxView
						{
							BackgroundColor = Color.FromRgb(138, 187, 43),
							HeightRequest = 2,
							WidthRequest = 100,
						}
					}
				};
				line.SetValue(Grid.RowProperty, 1);
				line.SetValue(Grid.ColumnProperty, 0);
				// Spanning all three columns lets the divider's container stretch across the whole
				// row, though the BoxView itself requests only 100 units of width.
				line.SetValue(Grid.ColumnSpanProperty, 3);
				grid.Children.Add(line);
				// The grid is wrapped in a Telerik ListViewTemplateCell so it can serve as the
				// view of one list item.
				return new ListViewTemplateCell { View = grid };
			});
		}
		#endregion
	}
}
