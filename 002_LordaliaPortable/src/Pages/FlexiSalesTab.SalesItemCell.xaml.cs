/*
 * Builds, in code, the list cell for one sales item: a five-column grid with a header, count, unit
 * price, selected price, a detail arrow, a delete icon and a struck-through promo price, followed
 * by a combo section holding two sub-item lists. Every shown value and colour comes from bindings
 * against the row's binding context, so the cell keeps no state of its own, and the bound item
 * must expose each named property for its value to appear. The page's own handlers receive all
 * taps, and the same handlers are attached in every cell built here. A per-cell name scope
 * registers the combo label and the expander so that code holding the cell can find them by name.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Lordalia.Portable.Models;
using Lordalia.Portable.Helpers;
using ZXing.Net.Mobile.Forms;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms.Xaml;
using Telerik.XamarinForms.DataControls;
using System.Windows.Input;
using Newtonsoft.Json;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;
using Plugin.Connectivity;
using Lordalia.Portable.Behaviours;
using Xamarin.Forms.Internals;
using Telerik.XamarinForms.Primitives;
using Telerik.XamarinForms.Input;



namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// Each call returns a new cell whose binding context is supplied by the list that hosts
        /// it. The bindings resolve only once that context is set.
        /// </summary>
        private ViewCell CreateSalesItemCell()
        {
            var cell = new ViewCell();
            // Every cell registers the same two names, "BtnCombiItem" and "expander", so each cell
            // needs its own scope. Registering a name twice in one scope throws.
            INameScope nameScope = new NameScope();
            NameScope.SetNameScope(cell, nameScope);

            var itemLayout = new StackLayout { Spacing = 0 };

            var itemGrid = new Grid();
            // The whole grid takes the row's promo colour, so a promo item is tinted across all of
            // its columns.
            itemGrid.SetBinding(VisualElement.BackgroundColorProperty, "PromoItemColor");

            // Rows 0 and 1 split the remaining height equally. Row 0 holds the header and row 1
            // holds the count, prices and icons.
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            itemGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var promoRow = new RowDefinition();
            // The third row's height comes from the item, so a height of 0 collapses the promo
            // price row while the other two rows keep their share.
            promoRow.SetBinding(RowDefinition.HeightProperty, "PromoHeight");
            itemGrid.RowDefinitions.Add(promoRow);

            // The three star columns share the width left after the two fixed icon columns. On a
            // phone that is the cell width minus 40 and 50, less column spacing, with each star
            // column getting a third of it.
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new OnIdiom<GridLength> { Phone = 40, Tablet = 60, Desktop = 40 } });
            itemGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new OnIdiom<GridLength> { Phone = 50, Tablet = 70, Desktop = 50 } });

            var headerLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(5, 0, 0, 0),
                FontSize = new OnIdiom<double> { Phone = 18, Tablet = 18, Desktop = 16 }
            };
            headerLabel.SetBinding(Label.TextProperty, "Header");
            headerLabel.SetBinding(Label.TextColorProperty, "ItemFontColor");
            // The header sits alone in row 0 and spans all five columns, so it can run the full
            // width of the cell.
            Grid.SetColumn(headerLabel, 0);
            Grid.SetColumnSpan(headerLabel, 5);
            Grid.SetRow(headerLabel, 0);
            itemGrid.Children.Add(headerLabel);

            // The transparent, full-size button makes the whole count column a tap target across
            // all three rows without changing how the cell looks.
            var itemCountButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(itemCountButton, 0);
            Grid.SetRow(itemCountButton, 0);
            Grid.SetRowSpan(itemCountButton, 3);
            itemCountButton.Clicked += ItemCount_Clicked;
            // The button is added before the count label, so the label is drawn above it.
            itemGrid.Children.Add(itemCountButton);

            var itemCountLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = new OnIdiom<double> { Phone = 16, Tablet = 17, Desktop = 14 }
            };
            itemCountLabel.SetBinding(Label.TextProperty, "ItemCount");
            itemCountLabel.SetBinding(Label.TextColorProperty, "ItemFontColor");
            Grid.SetColumn(itemCountLabel, 0);
            Grid.SetRow(itemCountLabel, 1);
            itemGrid.Children.Add(itemCountLabel);

            var itemPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(itemPriceLabel, 1);
            Grid.SetRow(itemPriceLabel, 1);
            itemPriceLabel.SetBinding(Label.TextColorProperty, "ItemFontColor");
            // The two spans are joined with no separator, so a CurrencyType of "£" and an
            // ItemPrice of "2.50" display as "£2.50".
            var itemPriceText = new FormattedString();
            var itemCurrencySpan = new Span();
            itemCurrencySpan.SetBinding(Span.TextProperty, "CurrencyType");
            itemPriceText.Spans.Add(itemCurrencySpan);
            var itemPriceSpan = new Span();
            itemPriceSpan.SetBinding(Span.TextProperty, "ItemPrice");
            itemPriceText.Spans.Add(itemPriceSpan);
            itemPriceLabel.FormattedText = itemPriceText;
            itemPriceLabel.FontSize = new OnIdiom<double> { Phone = 16, Tablet = 17, Desktop = 14 };
            itemGrid.Children.Add(itemPriceLabel);

            var selectedPriceLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // The selected price mirrors the unit price layout one column to the right and uses
            // the same currency prefix.
            Grid.SetColumn(selectedPriceLabel, 2);
            Grid.SetRow(selectedPriceLabel, 1);
            selectedPriceLabel.SetBinding(Label.TextColorProperty, "ItemFontColor");
            var selectedPriceText = new FormattedString();
            var selectedCurrencySpan = new Span();
            selectedCurrencySpan.SetBinding(Span.TextProperty, "CurrencyType");
            selectedPriceText.Spans.Add(selectedCurrencySpan);
            var selectedPriceSpan = new Span();
            selectedPriceSpan.SetBinding(Span.TextProperty, "SelectedItemPrice");
            selectedPriceText.Spans.Add(selectedPriceSpan);
            selectedPriceLabel.FormattedText = selectedPriceText;
            selectedPriceLabel.FontSize = new OnIdiom<double> { Phone = 16, Tablet = 17, Desktop = 14 };
            itemGrid.Children.Add(selectedPriceLabel);

            // This transparent button covers column 3 across all rows. The arrow label in the same
            // column also raises DetailPopup_Tapped, so the handler is called with either a Button
            // and plain EventArgs or a Label and TappedEventArgs.
            var detailButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(detailButton, 0);
            Grid.SetRowSpan(detailButton, 3);
            Grid.SetColumn(detailButton, 3);
            detailButton.Clicked += DetailPopup_Tapped;
            itemGrid.Children.Add(detailButton);

            var deleteButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(deleteButton, 0);
            Grid.SetRowSpan(deleteButton, 3);
            Grid.SetColumn(deleteButton, 4);
            // The delete column follows the same pattern as the detail column. Both the button and
            // the icon label below raise OnDeleteButtonClicked, so the handler must accept either
            // sender type.
            deleteButton.Clicked += OnDeleteButtonClicked;
            itemGrid.Children.Add(deleteButton);

            var arrowLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = new OnPlatform<string>
                {
                    Android = "FontAwesome.otf#FontAwesome",
                    iOS = "FontAwesome",
                    WinPhone = "Assets/FontAwesome.otf#FontAwesome"
                },
                FontSize = new OnIdiom<double> { Phone = 23, Tablet = 30, Desktop = 19 }
            };
            arrowLabel.SetBinding(Label.TextProperty, "ArrowFontIcon");
            arrowLabel.SetBinding(Label.TextColorProperty, "ItemFontColor");
            Grid.SetRow(arrowLabel, 1);
            Grid.SetColumn(arrowLabel, 3);
            var arrowTap = new TapGestureRecognizer();
            // This recognizer gives the arrow label the same action as the detail button beneath
            // it.
            arrowTap.Tapped += DetailPopup_Tapped;
            arrowLabel.GestureRecognizers.Add(arrowTap);
            itemGrid.Children.Add(arrowLabel);

            var deleteLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = new OnPlatform<string>
                {
                    Android = "FontAwesome.otf#FontAwesome",
                    iOS = "FontAwesome",
                    WinPhone = "Assets/FontAwesome.otf#FontAwesome"
                },
                FontSize = new OnIdiom<double> { Phone = 23, Tablet = 30, Desktop = 19 }
            };
            deleteLabel.SetBinding(Label.TextProperty, "DeleteFontIcon");
            deleteLabel.SetBinding(Label.TextColorProperty, "ItemFontColor");
            Grid.SetRow(deleteLabel, 1);
            Grid.SetColumn(deleteLabel, 4);
            var deleteTap = new TapGestureRecognizer();
            // This recognizer gives the delete icon the same action as the delete button beneath
            // it.
            deleteTap.Tapped += OnDeleteButtonClicked;
            deleteLabel.GestureRecognizers.Add(deleteTap);
            itemGrid.Children.Add(deleteLabel);

            // The promo price is shown struck through in column 2 of row 2, directly below the
            // selected price. It is visible only while PromoHeight leaves that row some height.
            var promoPriceLabel = new Label
            {
                TextDecorations = TextDecorations.Strikethrough,
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                FontSize = new OnIdiom<double> { Phone = 12, Tablet = 15, Desktop = 11 }
            };
            Grid.SetColumn(promoPriceLabel, 2);
            Grid.SetRow(promoPriceLabel, 2);
            promoPriceLabel.SetBinding(Label.TextColorProperty, "ItemFontColor");
            promoPriceLabel.SetBinding(Label.TextProperty, "PromoPrice");
            itemGrid.Children.Add(promoPriceLabel);

            // The grid is the first child of a zero-spacing stack, so the combo section attaches
            // directly beneath it.
            itemLayout.Children.Add(itemGrid);

            var combiLayout = new StackLayout { VerticalOptions = LayoutOptions.Start };
            // The whole combo section is hidden unless IsCombiModifierCYO is true. It also takes
            // the promo colour so it matches the grid above it.
            combiLayout.SetBinding(VisualElement.IsVisibleProperty, "IsCombiModifierCYO");
            combiLayout.SetBinding(VisualElement.BackgroundColorProperty, "PromoItemColor");

            var combiFrame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(5, 0, 0, 0),
                BorderColor = Color.Green
            };
            var btnCombiItem = new Label
            {
                StyleId = "BtnCombiItem",
                VerticalTextAlignment = TextAlignment.Start,
                FontSize = new OnIdiom<double> { Phone = 13, Tablet = 20, Desktop = 11 }
            };
            // The name is registered in this cell's scope as well as set as the StyleId, so
            // lookups by name find this row's label.
            nameScope.RegisterName("BtnCombiItem", btnCombiItem);
            // The text is formatted from CmyType, so a CmyType of "Meal" shows "View Items Meal".
            // Taps on the label go to BtnCombiItem_Clicked.
            btnCombiItem.SetBinding(Label.TextProperty, "CmyType", stringFormat: "View Items {0}");
            var combiTap = new TapGestureRecognizer();
            combiTap.Tapped += BtnCombiItem_Clicked;
            btnCombiItem.GestureRecognizers.Add(combiTap);
            combiFrame.Content = btnCombiItem;
            combiLayout.Children.Add(combiFrame);

            // The plain sub-item list has a fixed height of 150, so it scrolls internally instead
            // of growing the outer cell.
            var subItemListView = new Xamarin.Forms.ListView
            {
                HeightRequest = 150,
                VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                Margin = new Thickness(10, 10, 10, 10)
            };
            subItemListView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "SubItemList");
            // This list has its own visibility binding, so it appears only when both
            // CombiVisibility and IsCombiModifierCYO are true.
            subItemListView.SetBinding(VisualElement.IsVisibleProperty, "CombiVisibility");
            subItemListView.ItemTapped += SubItemListView_ItemTapped;
            // This list uses CreateSubItemViewCell for its rows, which differs from the template
            // given to the Telerik list below.
            subItemListView.ItemTemplate = new DataTemplate(CreateSubItemViewCell);
            combiLayout.Children.Add(subItemListView);

            // The expander starts hidden, and nothing here binds its visibility. It stays hidden
            // unless code changes it, for example after finding it through the registered name
            // "expander".
            var expander = new RadExpander
            {
                StyleId = "expander",
                IsVisible = false,
                BorderColor = Color.FromRgb(138, 187, 43),
                BorderThickness = new Thickness(2)
            };
            nameScope.RegisterName("expander", expander);

            // The header indicator sits at the end of the header and animates over 1000 ms when
            // the expander opens or closes.
            var expanderHeader = new ExpanderHeader
            {
                IndicatorText = "›",
                IndicatorColor = Color.Blue,
                IndicatorFontFamily = "Arial",
                IndicatorFontSize = 16,
                IndicatorLocation = ExpandCollapseIndicatorLocation.End,
                IndicatorAnimationDuration = 1000,
                BorderColor = Color.FromRgb(138, 187, 43),
                BorderThickness = new Thickness(2)
            };
            var expanderHeaderLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
            // The header shows the same "View Items {0}" text as the combo label above it.
            expanderHeaderLabel.SetBinding(Label.TextProperty, "CmyType", stringFormat: "View Items {0}");
            expanderHeader.Content = expanderHeaderLabel;
            expander.Header = expanderHeader;

            // The second list binds the same SubItemList and uses the same tap handler as the
            // plain list, so SubItemListView_ItemTapped receives events from both list types.
            var subItemRadListView = new RadListView
            {
                HeightRequest = 100,
                Margin = new Thickness(10, 10, 10, 10)
            };
            subItemRadListView.SetBinding(RadListView.ItemsSourceProperty, "SubItemList");
            subItemRadListView.ItemTapped += SubItemListView_ItemTapped;
            subItemRadListView.LayoutDefinition = new ListViewLinearLayout
            {
                Orientation = Telerik.XamarinForms.Common.Orientation.Vertical,
                HorizontalItemSpacing = 0
            };
            // A transparent selected-item background keeps a tapped sub-item from being tinted.
            // Only a border marks the selection.
            subItemRadListView.SelectedItemStyle = new ListViewItemStyle
            {
                BackgroundColor = Color.Transparent,
                BorderLocation = Telerik.XamarinForms.Common.Location.All
            };
            subItemRadListView.ItemTemplate = new DataTemplate(CreateSubItemListCell);
            expander.Content = subItemRadListView;
            combiLayout.Children.Add(expander);

            itemLayout.Children.Add(combiLayout);

            // The view is attached only after the whole tree has been built, so the cell returned
            // is complete.
            cell.View = itemLayout;
            return cell;
        }
	}
}
