/*
 * Builds the credit-receipt popup entirely in code. It has a green header, a loading overlay, a
 * customer search bar with a result list, and a read-only customer panel with credit figures.
 * Below those sit a payment-type picker, cash, card and wallet input sections, Update/Cancel
 * buttons bound to commands, and a Close button. Nearly every view binds by path to the page's own
 * notifying properties of the same names, so setting a property such as CustomerInfoVisibility or
 * Amount updates the matching view. The constructor must build the tree before it sets the picker
 * index and section flags. PaymentTypes_SelectedIndexChanged then shows one of the three payment
 * sections that overlay the same grid row and clears the entries of the others.
 */
using System;
using Newtonsoft.Json;
using Lordalia.Portable.Behaviours;
using Lordalia.Portable.Helpers;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.Primitives;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
    public partial class CreditReceiptPage : PopupPage
    {
        string selectedCustId; //selected customer details
        string phoneno;//entered mobileno
        string CustomerCompleteDetails;
        bool istempstockslist = false;
        bool cashloading = false;
        bool cardloading = false;
        bool walletloading = false;

        /// <summary>
        /// Accent colour shared by the border, header bar, spinner, loading label and action
        /// buttons, so changing it here restyles all of them together.
        /// </summary>
        static readonly Color ThemeGreen = Color.FromRgb(138, 187, 43);
        /// <summary>
        /// Border colour used only by the read-only info entries that AddInfoRow builds.
        /// </summary>
        static readonly Color EntryBorderColor = Color.FromRgb(65, 66, 66);

        /// <summary>
        /// Created hidden and spanning both rows of the content grid, so when shown it sits over
        /// the search bar and list. Only its children bind to RunSpinnerED; the frame itself shows
        /// only when code sets IsVisible.
        /// </summary>
        Frame syncIndicator;
        Label LabelLoading;
        /// <summary>
        /// Typing here raises SearchBar_TextChanged, which drives the customer search.
        /// </summary>
        SearchBar AddCustmerSearchTxt;
        /// <summary>
        /// Tapping a row raises CustomerSelect; rows come from LoadCustomerTemplate.
        /// </summary>
        ListView list;
        /// <summary>
        /// Items and selection bind to PaymentTyeList and SelectedPayment, and the constructor
        /// forces index 0 after the layout exists.
        /// </summary>
        Picker PaymentTypes;
        /// <summary>
        /// The payment entries are kept in fields so the payment-type handler can clear those of
        /// the hidden sections.
        /// </summary>
        CustomEntry TxtCashAmt;
        CustomEntry txtCardNo;
        CustomEntry txtCardAmount;
        CustomEntry txtWalletPhno;
        CustomEntry txtWalletOTP;
        CustomEntry txtWalletAmount;

        public CreditReceiptPage()
        {
            // This must run first, because it creates PaymentTypes and the entries that the next
            // lines use.
            InitializeComponent();
            //Picker selection
            PaymentTypes.SelectedIndex = 0;
            // Starts on the cash section to match index 0; card and wallet stay hidden.
            CashDivVisibility = true;
            CardDivVisibility = false;
            WalletDivVisibility = false;
        }

        /// <summary>
        /// builds the popup layout
        /// </summary>
        private void InitializeComponent()
        {
            Animation = new ScaleAnimation
            {
                DurationIn = 400,
                DurationOut = 300,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn,
                HasBackgroundAnimation = true,
                PositionIn = MoveAnimationOptions.Center,
                PositionOut = MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8
            };

            var root = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = Device.RuntimePlatform == Device.UWP ? new Thickness(450, 20, 450, 20) : new Thickness(20)
            };
            var border = new RadBorder
            {
                BackgroundColor = Color.White,
                BorderColor = ThemeGreen,
                BorderThickness = new Thickness(4),
                CornerRadius = new Thickness(10)
            };

            var frameGrid = new Grid();
            frameGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            frameGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            var headerBar = new BoxView
            {
                BackgroundColor = ThemeGreen,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            frameGrid.Children.Add(headerBar, 0, 0);
            var title = new Label
            {
                Text = "Credit Receipts",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            };
            frameGrid.Children.Add(title, 0, 0);

            var body = new Grid
            {
                Padding = 20,
                BackgroundColor = Color.White
            };
            body.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            body.RowDefinitions.Add(new RowDefinition { Height = 40 });

            var content = new Grid();
            content.RowDefinitions.Add(new RowDefinition { Height = 40 });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            //loading indicator
            var spinner = new ActivityIndicator { Color = ThemeGreen };
            spinner.SetBinding(ActivityIndicator.IsRunningProperty, "RunSpinnerED");
            spinner.SetBinding(VisualElement.IsVisibleProperty, "RunSpinnerED");
            LabelLoading = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = ThemeGreen,
                Text = "Loading,Please Wait...",
                FontFamily = "Droid Sans Mono"
            };
            LabelLoading.SetBinding(VisualElement.IsVisibleProperty, "RunSpinnerED");
            var loadingStack = new StackLayout { Children = { spinner, LabelLoading } };
            loadingStack.SetBinding(VisualElement.IsVisibleProperty, "RunSpinnerED");
            syncIndicator = new Frame
            {
                IsVisible = false,
                WidthRequest = 200,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = Device.Idiom == TargetIdiom.Phone ? Color.Transparent : Color.LightGray,
                Content = loadingStack
            };
            Grid.SetRowSpan(syncIndicator, 2);
            content.Children.Add(syncIndicator);

            //customer search
            var searchGrid = new Grid();
            searchGrid.SetBinding(VisualElement.IsVisibleProperty, "CustomersListVisibility");
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 50 });
            AddCustmerSearchTxt = new SearchBar
            {
                StyleId = "AddCustmerSearchTxt",
                Placeholder = "Search Customer with mobileno",
                FontSize = Device.Idiom == TargetIdiom.Phone ? 12 : 20
            };
            AddCustmerSearchTxt.TextChanged += SearchBar_TextChanged;
            var searchFrame = new Frame
            {
                Padding = 0,
                Margin = 0,
                BackgroundColor = Color.White,
                HasShadow = false,
                BorderColor = Color.Black,
                CornerRadius = 15,
                HeightRequest = 30,
                Content = AddCustmerSearchTxt
            };
            Grid.SetColumnSpan(searchFrame, 2);
            searchGrid.Children.Add(searchFrame, 0, 0);
            content.Children.Add(searchGrid, 0, 0);

            //customers list
            list = new ListView
            {
                StyleId = "list",
                HasUnevenRows = true,
                SeparatorVisibility = SeparatorVisibility.None,
                ItemTemplate = new DataTemplate(LoadCustomerTemplate)
            };
            list.SetBinding(VisualElement.IsVisibleProperty, "CustomersListVisibility");
            list.ItemTapped += CustomerSelect;
            content.Children.Add(list, 0, 1);

            //customer information
            var info = new Grid();
            for (int i = 0; i < 9; i++)
            {
                info.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }
            info.RowDefinitions.Add(new RowDefinition { Height = 35 });
            info.ColumnDefinitions.Add(new ColumnDefinition());
            info.ColumnDefinitions.Add(new ColumnDefinition());

            AddInfoRow(info, 0, "Name :", "CustomerName", null, false);
            AddInfoRow(info, 1, "Mobile No:", "MobileNo", null, false);
            AddInfoRow(info, 2, "Email :", "Email", null, false);
            AddInfoRow(info, 3, "Credit Amount :", "CreditAmount", "Credit Amount", true);
            AddInfoRow(info, 4, "Utilised Amount :", "UtilisedAmount", "Utilised Amount", true);
            AddInfoRow(info, 5, "Available Balance :", "AvailableBalance", "Available Balance", true);

            PaymentTypes = new Picker
            {
                StyleId = "PaymentTypes",
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Picker)),
                Title = "Select Payment Type"
            };
            PaymentTypes.SetBinding(Picker.ItemsSourceProperty, "PaymentTyeList");
            PaymentTypes.SetBinding(Picker.SelectedItemProperty, "SelectedPayment");
            Grid.SetColumnSpan(PaymentTypes, 2);
            info.Children.Add(PaymentTypes, 0, 6);

            //cash payment
            var cashFields = new Grid();
            cashFields.ColumnDefinitions.Add(new ColumnDefinition());
            cashFields.ColumnDefinitions.Add(new ColumnDefinition());
            cashFields.Children.Add(FieldLabel("Amount"), 0, 0);
            TxtCashAmt = InputEntry("Enter Amount", "Amount", 10);
            TxtCashAmt.TextChanged += TxtCashAmt_TextChanged;
            cashFields.Children.Add(TxtCashAmt, 1, 0);
            info.Children.Add(PaymentSection(cashFields, "CashDivVisibility"), 0, 8);

            //card payment
            var cardFields = new Grid();
            cardFields.RowDefinitions.Add(new RowDefinition());
            cardFields.RowDefinitions.Add(new RowDefinition());
            cardFields.ColumnDefinitions.Add(new ColumnDefinition());
            cardFields.ColumnDefinitions.Add(new ColumnDefinition());
            cardFields.Children.Add(FieldLabel("Card No :"), 0, 0);
            txtCardNo = InputEntry("Enter CardNo", "CardNo", 20);
            txtCardNo.TextChanged += txtCardNo_TextChanged;
            cardFields.Children.Add(txtCardNo, 1, 0);
            cardFields.Children.Add(FieldLabel("Amount"), 0, 1);
            txtCardAmount = InputEntry("Enter Amount", "Amount", 10);
            txtCardAmount.TextChanged += txtCardAmount_TextChanged;
            cardFields.Children.Add(txtCardAmount, 1, 1);
            info.Children.Add(PaymentSection(cardFields, "CardDivVisibility"), 0, 8);

            //wallet payment
            var walletFields = new Grid();
            walletFields.RowDefinitions.Add(new RowDefinition());
            walletFields.RowDefinitions.Add(new RowDefinition());
            walletFields.RowDefinitions.Add(new RowDefinition());
            walletFields.ColumnDefinitions.Add(new ColumnDefinition());
            walletFields.ColumnDefinitions.Add(new ColumnDefinition());
            walletFields.Children.Add(FieldLabel("Phone No :"), 0, 0);
            txtWalletPhno = InputEntry("Enter PhoneNo", "PhoneNo", 15);
            txtWalletPhno.TextChanged += txtWalletPhno_TextChanged;
            walletFields.Children.Add(txtWalletPhno, 1, 0);
            walletFields.Children.Add(FieldLabel("OTP"), 0, 1);
            txtWalletOTP = InputEntry("Enter OTP", "WalletOTP", 8);
            txtWalletOTP.TextChanged += txtWalletOTP_TextChanged;
            walletFields.Children.Add(txtWalletOTP, 1, 1);
            walletFields.Children.Add(FieldLabel("Amount"), 0, 2);
            txtWalletAmount = InputEntry("Enter Amount", "Amount", 10);
            txtWalletAmount.TextChanged += txtWalletAmount_TextChanged;
            walletFields.Children.Add(txtWalletAmount, 1, 2);
            info.Children.Add(PaymentSection(walletFields, "WalletDivVisibility"), 0, 8);

            //update / cancel
            var actions = new Grid { VerticalOptions = LayoutOptions.FillAndExpand };
            actions.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            actions.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actions.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            actions.Children.Add(ActionButton("Update", "UpdateCommand"), 0, 0);
            actions.Children.Add(ActionButton("Cancel", "CancelCommand"), 1, 0);
            Grid.SetColumnSpan(actions, 2);
            info.Children.Add(actions, 0, 9);

            var infoScroll = new ScrollView { Content = info };
            infoScroll.SetBinding(VisualElement.IsVisibleProperty, "CustomerInfoVisibility");
            Grid.SetRowSpan(infoScroll, 2);
            content.Children.Add(infoScroll, 0, 0);

            body.Children.Add(content, 0, 0);

            //close
            var closeGrid = new Grid { ColumnSpacing = 10 };
            closeGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            closeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            closeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var closeButton = new Button
            {
                BackgroundColor = Color.FromRgb(43, 182, 187),
                CornerRadius = 5,
                HeightRequest = 50,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Text = "Close",
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                TextColor = Color.White
            };
            closeButton.Clicked += ClosePopUp;
            closeButton.SetBinding(VisualElement.IsEnabledProperty, "ButtonEnDB");
            Grid.SetColumnSpan(closeButton, 2);
            closeGrid.Children.Add(closeButton, 0, 0);
            var closeStack = new StackLayout { Children = { closeGrid } };
            body.Children.Add(closeStack, 0, 1);

            frameGrid.Children.Add(body, 0, 1);

            border.Content = new StackLayout { Children = { frameGrid } };
            root.Children.Add(border);
            Content = root;
        }

        /// <summary>
        /// caption label of a field
        /// </summary>
        Label FieldLabel(string text)
        {
            // Bold, small caption shared by the info rows and the payment fields.
            return new Label
            {
                Text = text,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            };
        }

        /// <summary>
        /// read only customer information row
        /// </summary>
        void AddInfoRow(Grid grid, int row, string caption, string path, string watermark, bool alignEnd)
        {
            var label = FieldLabel(caption);
            // The credit figure rows pass true, so their caption sits at the bottom of its
            // Auto-height row beside the entry.
            if (alignEnd)
            {
                label.VerticalOptions = LayoutOptions.End;
            }
            grid.Children.Add(label, 0, row);

            // Each row gets its own BorderStyle: 4-unit corners and a 1-unit border in
            // EntryBorderColor.
            var entryBorder = new Telerik.XamarinForms.Input.BorderStyle();
            entryBorder.SetValue(Telerik.XamarinForms.Input.BorderStyle.CornerRadiusProperty, 4d);
            entryBorder.SetValue(Telerik.XamarinForms.Input.BorderStyle.BorderColorProperty, EntryBorderColor);
            entryBorder.SetValue(Telerik.XamarinForms.Input.BorderStyle.BorderThicknessProperty, new Thickness(1));

            // On UWP, a height of -1 lets the entry size itself. Other platforms use a fixed 45.
            var entry = new RadEntry
            {
                FontAttributes = FontAttributes.Bold,
                IsEnabled = false,
                BackgroundColor = Color.White,
                TextColor = Color.Black,
                BorderStyle = entryBorder,
                HeightRequest = Device.RuntimePlatform == Device.UWP ? -1 : 45
            };
            // Only the three credit figure rows pass a watermark; name, mobile and email pass null
            // and keep none.
            if (watermark != null)
            {
                entry.WatermarkText = watermark;
            }
            // StyleId mirrors the binding path, for example "CreditAmount".
            entry.StyleId = path;
            entry.SetBinding(RadEntry.TextProperty, path);
            // These read-only fields display at most 60 characters.
            var maxLength = new MaxLengthValidator();
            maxLength.SetValue(MaxLengthValidator.MaxLengthProperty, 60);
            entry.Behaviors.Add(maxLength);
            // The caption goes in column 0 and the disabled entry in column 1 of the given row.
            grid.Children.Add(entry, 1, row);
        }

        /// <summary>
        /// editable payment entry
        /// </summary>
        CustomEntry InputEntry(string placeholder, string path, int maxLength)
        {
            // MaxLength caps the typed characters per field: 10 for amounts, 20 for the card
            // number, 15 for the phone number and 8 for the OTP.
            var entry = new CustomEntry
            {
                Placeholder = placeholder,
                FontAttributes = FontAttributes.Bold,
                BackgroundColor = Color.White,
                TextColor = Color.Black,
                MaxLength = maxLength
            };
            // All three amount entries bind to the same Amount path, so typing in one changes the
            // others.
            entry.StyleId = path;
            // Entry text binds two-way by default, so typing writes straight into the page
            // property named by path.
            entry.SetBinding(Entry.TextProperty, path);
            return entry;
        }

        /// <summary>
        /// container of one payment type's fields
        /// </summary>
        Grid PaymentSection(Grid fields, string visibilityPath)
        {
            var section = new Grid();
            // Spans both columns of the info grid so the fields get the full width.
            Grid.SetColumnSpan(section, 2);
            // Each payment section's visibility follows its own bound flag, and all three sections
            // share row 8 of the grid.
            section.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            section.Children.Add(fields);
            return section;
        }

        /// <summary>
        /// command button
        /// </summary>
        Button ActionButton(string text, string commandPath)
        {
            // One factory styles both Update and Cancel so they stay identical apart from text and
            // command.
            var button = new Button
            {
                Text = text,
                CornerRadius = 10,
                BackgroundColor = ThemeGreen,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };
            // The button's command comes from the binding context, not from this class.
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        /// <summary>
        /// customer row of the list
        /// </summary>
        TextCell LoadCustomerTemplate()
        {
            // Each row shows the customer's mobile number as its main text and the first name as
            // detail, matching the search by mobile number.
            var cell = new TextCell();
            cell.SetBinding(TextCell.TextProperty, "MobileNo");
            cell.SetBinding(TextCell.DetailProperty, "FirstName");
            return cell;
        }

        /// <summary>
        /// Tap change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PaymentTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picker indexes are 0 for cash, 1 for card and 2 for wallet. Fields of the hidden
            // types are cleared so stale values are not picked up when the payment is saved.
            if (PaymentTypes.SelectedIndex == 0)
            {
                CashDivVisibility = true;
                CardDivVisibility = false;
                WalletDivVisibility = false;
                txtCardAmount.Text = "";
                txtCardNo.Text = "";
                txtWalletAmount.Text = "";
                txtWalletPhno.Text = "";
                txtWalletOTP.Text = "";
            }
            else if (PaymentTypes.SelectedIndex == 1)
            {
                // Card keeps its number and amount and clears cash and every wallet field.
                CashDivVisibility = false;
                CardDivVisibility = true;
                WalletDivVisibility = false;
                TxtCashAmt.Text = "";
                txtWalletAmount.Text = "";
                txtWalletPhno.Text = "";
                txtWalletOTP.Text = "";
            }
            else if (PaymentTypes.SelectedIndex == 2)
            {
                // Wallet keeps phone, OTP and amount and clears cash and both card fields.
                CashDivVisibility = false;
                CardDivVisibility = false;
                WalletDivVisibility = true;
                TxtCashAmt.Text = "";
                txtCardAmount.Text = "";
                txtCardNo.Text = "";
            }
            else
            {
                // With no valid selection, every section is hidden and every field is cleared.
                CashDivVisibility = false;
                CardDivVisibility = false;
                WalletDivVisibility = false;
                TxtCashAmt.Text = "";
                txtCardNo.Text = "";
                txtCardAmount.Text = "";
                txtWalletAmount.Text = "";
                txtWalletPhno.Text = "";
                txtWalletOTP.Text = "";
            }
        }

        /// <summary>
        /// method to close 
        /// </summary>
        async void Close(){
            // Pops the top popup off the popup stack; as async void, its caller cannot await it or
            // observe a failure.
            await Navigation.PopPopupAsync();
        }




        /// <summary>
        /// Each setter raises PropertyChanged so that bound views update. The name of the caller is
        /// used as the property name.
        /// </summary>
        public bool CustomersListVisibility { get { return customersListVisibility; } set { customersListVisibility = value; OnPropertyChanged(); } }
        /// <summary>
        /// The search grid and list share this flag, while the info scroll uses
        /// CustomerInfoVisibility, so the two views can be switched independently.
        /// </summary>
        bool customersListVisibility = false;

        public bool CustomerInfoVisibility { get { return customerInfoVisibility; } set { customerInfoVisibility = value; OnPropertyChanged(); } }
        bool customerInfoVisibility = false;

        /// <summary>
        /// The initialiser gives false, but the constructor sets this to true once the layout
        /// exists.
        /// </summary>
        public bool CashDivVisibility { get { return cashDivVisibility; } set { cashDivVisibility = value; OnPropertyChanged(); } }
        bool cashDivVisibility = false;

        public bool CardDivVisibility { get { return cardDivVisibility; } set { cardDivVisibility = value; OnPropertyChanged(); } }
        bool cardDivVisibility = false;

        public bool WalletDivVisibility { get { return walletDivVisibility; } set { walletDivVisibility = value; OnPropertyChanged(); } }
        bool walletDivVisibility = false;

        public string CustomerName { get { return customerName; } set { customerName = value; OnPropertyChanged(); } }
        string customerName;
        public string MobileNo { get { return mobileNo; } set { mobileNo = value; OnPropertyChanged(); } }
        string mobileNo;
        public string Email { get { return email; } set { email = value; OnPropertyChanged(); } }
        string email;
        public string Amount { get { return amount; } set { amount = value; OnPropertyChanged(); } }
        string amount;
        /// <summary>
        /// Bound from txtCardNo.
        /// </summary>
        public string CardNo { get { return cardNo; } set { cardNo = value; OnPropertyChanged(); } }
        string cardNo;
        /// <summary>
        /// Bound from txtWalletOTP.
        /// </summary>
        public string WalletOTP { get { return walletOTP; } set { walletOTP = value; OnPropertyChanged(); } }
        string walletOTP;
        public string WalletAmount { get { return walletAmount; } set { walletAmount = value; OnPropertyChanged(); } }
        string walletAmount;
        /// <summary>
        /// Bound from txtWalletPhno. This field differs only in case from phoneno above, and the
        /// two are separate fields.
        /// </summary>
        public string PhoneNo { get { return phoneNo; } set { phoneNo = value; OnPropertyChanged(); } }
        string phoneNo;
        /// <summary>
        /// The credit figures are strings shown as given in disabled entries; this class does no
        /// number formatting.
        /// </summary>
        public string CreditAmount { get { return creditAmount; } set { creditAmount = value; OnPropertyChanged(); } }
        string creditAmount;
        public string UtilisedAmount { get { return utilisedAmount; } set { utilisedAmount = value; OnPropertyChanged(); } }
        string utilisedAmount;
        public string AvailableBalance { get { return availableBalance; } set { availableBalance = value; OnPropertyChanged(); } }
        string availableBalance;
        /// <summary>
        /// Bound to the Close button's IsEnabled and starts true, so Close works before anything
        /// loads.
        /// </summary>
        public bool ButtonEnDB { get { return buttonEnabled; } set { buttonEnabled = value; OnPropertyChanged(); } }
        bool buttonEnabled = true;
    }
}
