/*
 * Builds the row template for a menu list: each item becomes a two-column grid with an icon glyph
 * on the left and a bold name on the right, bound to the item's MenuFont and MenuName. It also
 * declares an event-args type that carries a key as a string.
 */
using Lordalia.Portable.CustomCells;
using Lordalia.Portable.Helpers;
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Telerik.XamarinForms.DataControls.ListView;
using Lordalia.Portable.Behaviours;
using Telerik.XamarinForms.Input;

namespace Lordalia.Portable.Pages
{
	public partial class FlexiSalesTab : ContentPage
	{
		private DataTemplate CreateMenuItemTemplate()
		{
			// The factory lambda runs for each cell the list creates, so every row gets its own
			// grid and labels rather than sharing one view tree.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					Padding = new Thickness(16, 0, 16, 0),
					HorizontalOptions = LayoutOptions.Start,
					ColumnSpacing = 5,
					RowSpacing = 5
				};
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				// A fixed 50-unit icon column keeps the names aligned whatever glyph is shown, and
				// the star column gives the name the remaining width.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				// Each platform expects the font family in its own form: Android names the font
				// file inside its assets plus the family, iOS takes the bare family name, and
				// WinPhone and UWP take a path under Assets.
				var iconFont = new OnPlatform<string>
				{
					Platforms =
					{
						new On { Platform = new List<string> { "Android" }, Value = "FontAwesome.otf#FontAwesome" },
						new On { Platform = new List<string> { "iOS" }, Value = "FontAwesome" },
						new On { Platform = new List<string> { "WinPhone", "UWP" }, Value = "Assets/FontAwesome.otf#FontAwesome" }
					}
				};

				var iconLabel = new Label
				{
					FontSize = 20,
					TextColor = Color.FromRgb(138, 187, 43),
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					FontFamily = iconFont
				};
				// The bound MenuFont value is the glyph text, drawn through the icon font set
				// above.
				iconLabel.SetBinding(Label.TextProperty, "MenuFont", BindingMode.OneWay);
				Grid.SetRow(iconLabel, 0);
				Grid.SetColumn(iconLabel, 0);
				grid.Children.Add(iconLabel);

				var nameFontSize = new OnPlatform<double>
				{
					Platforms =
					{
						new On { Platform = new List<string> { "iOS" }, Value = 16d },
						new On { Platform = new List<string> { "Android", "UWP" }, Value = 18d }
					}
				};
				var nameFont = new OnPlatform<string>
				{
					Platforms =
					{
						new On { Platform = new List<string> { "iOS" }, Value = "Helvetica-light" },
						new On { Platform = new List<string> { "Android" }, Value = "sans-serif-light" }
					}
				};

				var nameLabel = new Label
				{
					FontAttributes = FontAttributes.Bold,
					HorizontalOptions = LayoutOptions.Start,
					VerticalOptions = LayoutOptions.Center,
					TextColor = Color.Black,
					FontSize = nameFontSize,
					FontFamily = nameFont
				};
				// No mode is given here, so Label.Text's default one-way binding applies, the same
				// as the icon label.
				nameLabel.SetBinding(Label.TextProperty, "MenuName");
				Grid.SetColumn(nameLabel, 1);
				Grid.SetRow(nameLabel, 0);
				grid.Children.Add(nameLabel);

				// The grid is wrapped in Telerik's ListViewTemplateCell so the list view can host
				// it as a cell.
				return new ListViewTemplateCell { View = grid };
			});
		}
	}
	/// <summary>
	/// Event data holding one key as a string.
	/// </summary>
	public class KeyEventArgs : EventArgs
	{
		public string Key { get; set; }
	}
}
