/*
 * Builds the two item templates a Telerik list view uses for department entries, one for normal
 * items and one for the selected item. Both produce the same view tree: a bold centred label bound
 * to DepartmentName, in a one-cell grid with a 30-unit row, inside a grid sized by device idiom,
 * wrapped in a one-unit RadBorder. Only the colours differ between them.
 */
using Plugin.Media;
using Telerik.XamarinForms.DataControls.ListView;
using Telerik.XamarinForms.Primitives;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
	public partial class FlexiSalesTab : ContentPage
	{
		/// <summary>
		/// Used as text and border colour for unselected items and as the fill for the selected
		/// item.
		/// </summary>
		private static readonly Color DepartmentAccentColor = Color.FromRgb (138, 187, 43);
		private static readonly Color DepartmentSelectedBorderBackground = Color.FromRgb (100, 102, 105);

		/// <summary>
		/// Desktop gets 200, Tablet 150, Phone 80; any other idiom returns -1, the Xamarin.Forms
		/// value for no explicit width request.
		/// </summary>
		private static double GetDepartmentCellWidth ()
		{
			if (Device.Idiom == TargetIdiom.Desktop)
				return 200;
			if (Device.Idiom == TargetIdiom.Tablet)
				return 150;
			if (Device.Idiom == TargetIdiom.Phone)
				return 80;
			return -1;
		}

		private static DataTemplate CreateDepartmentItemTemplate ()
		{
			// The lambda runs for each cell the list creates, so every cell gets its own view
			// instances.
			return new DataTemplate (() =>
			{
				var nameLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					TextColor = DepartmentAccentColor,
					FontAttributes = FontAttributes.Bold
				};
				Grid.SetColumn (nameLabel, 0);
				Grid.SetRow (nameLabel, 0);
				// Resolved against each item's binding context, so items need a DepartmentName
				// property for text to appear.
				nameLabel.SetBinding (Label.TextProperty, "DepartmentName");

				var contentGrid = new Grid ();
				contentGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				// The fixed 30-unit row sets each cell's height.
				contentGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (30) });
				contentGrid.Children.Add (nameLabel);

				var outerGrid = new Grid
				{
					BackgroundColor = Color.White,
					WidthRequest = GetDepartmentCellWidth ()
				};
				outerGrid.Children.Add (contentGrid);

				var border = new RadBorder
				{
					BackgroundColor = Color.Transparent,
					BorderColor = DepartmentAccentColor,
					BorderThickness = new Thickness (1),
					Content = outerGrid
				};

				return new ListViewTemplateCell { View = border };
			});
		}

		/// <summary>
		/// Same layout as the unselected template, with the colours inverted.
		/// </summary>
		private static DataTemplate CreateSelectedDepartmentItemTemplate ()
		{
			return new DataTemplate (() =>
			{
				var nameLabel = new Label
				{
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Bold,
					TextColor = Color.White
				};
				Grid.SetColumn (nameLabel, 0);
				Grid.SetRow (nameLabel, 0);
				nameLabel.SetBinding (Label.TextProperty, "DepartmentName");

				var contentGrid = new Grid ();
				contentGrid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				contentGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (30) });
				contentGrid.Children.Add (nameLabel);

				var outerGrid = new Grid
				{
					BackgroundColor = DepartmentAccentColor,
					WidthRequest = GetDepartmentCellWidth ()
				};
				outerGrid.Children.Add (contentGrid);

				var border = new RadBorder
				{
					BackgroundColor = DepartmentSelectedBorderBackground,
					BorderColor = Color.White,
					BorderThickness = new Thickness (1),
					Content = outerGrid
				};

				return new ListViewTemplateCell { View = border };
			});
		}
	}
}
