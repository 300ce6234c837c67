/*
 * Builds the row template for a list of payment types. Each row is a ViewCell wrapping a
 * five-column grid with three controls: a button showing the item's Name, a numeric entry bound
 * two-way-capable to PaymentTypeTotal, and an image button whose visibility follows CashDisable.
 * Every control's events are wired to handler methods of this same page class, so taps and edits
 * in any row reach those page-level handlers.
 */
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Renderer;

using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesPayment : ContentPage
    {
        internal DataTemplate CreatePaymentItemTemplate()
        {
            // The factory lambda runs for each realized row, so every row gets its own controls
            // and its own event subscriptions, with bindings resolved against that row's list
            // item.
            return new DataTemplate(() =>
            {
                var gridLayout = new Grid();
                // Columns 0 and 4 are fixed 5- and 20-unit spacers that hold no child. Column 1 is
                // 100 wide on phone and tablet and 200 on desktop, column 2 takes the remaining
                // width, and column 3 is 50 wide for the image button.
                gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = 5 });
                gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new OnIdiom<GridLength> { Phone = 100, Tablet = 100, Desktop = 200 } });
                gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
                gridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = 20 });

                Button paymentButton = new Button();
                paymentButton.SetBinding(Button.TextProperty, new Binding("Name"));
                Grid.SetColumn(paymentButton, 1);
                paymentButton.Clicked += PaymentTypeButton_Clicked;
                paymentButton.BackgroundColor = Color.FromRgb(0, 166, 81);
                paymentButton.TextColor = Color.White;
                paymentButton.HorizontalOptions = LayoutOptions.FillAndExpand;
                paymentButton.FontAttributes = FontAttributes.Bold;
                paymentButton.FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Button));

                PaymentCustomEntry entry = new PaymentCustomEntry();
                entry.Keyboard = Keyboard.Numeric;
                entry.Completed += PaymentCustomEntry_Completed;
                entry.Focused += PaymentCustomEntry_Focused;
                entry.Unfocused += PaymentCustomEntry_UnFocused;
                // Limits typed input to 10 characters, so an amount like 1234567.89 fits exactly.
                entry.MaxLength = 10;
                Grid.SetColumn(entry, 2);
                entry.SetBinding(Entry.TextProperty, new Binding("PaymentTypeTotal"));
                entry.TextColor = Color.Black;
                entry.Placeholder = "Enter Amount";
                entry.HorizontalTextAlignment = TextAlignment.Center;
                // Whether the amount can be edited is driven per item by its
                // PaymentCustEntryEnable_r_Disable value.
                entry.SetBinding(VisualElement.IsEnabledProperty, new Binding("PaymentCustEntryEnable_r_Disable"));

                ImageButton imageButton = new ImageButton();
                imageButton.Source = "indiancash.png";
                Grid.SetColumn(imageButton, 3);
                imageButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("CashDisable"));
                imageButton.BackgroundColor = Color.LightYellow;
                imageButton.HorizontalOptions = LayoutOptions.CenterAndExpand;
                imageButton.VerticalOptions = LayoutOptions.CenterAndExpand;
                imageButton.Clicked += ViewItem;

                // No row index is set, so all three controls sit in row 0 of the grid.
                gridLayout.Children.Add(paymentButton);
                gridLayout.Children.Add(entry);
                gridLayout.Children.Add(imageButton);

                return new ViewCell
                {
                    View = gridLayout
                };
            });
        }
    }
}
