/*
 * Builds an "add customer" popup entirely in code and wires it to a CustomerMasterVM taken from
 * the BindingContext. Entries bind by property name, such as MobileNo, EmailId and Address1, and
 * each gets a length validator and, for numeric fields, a number validator. MoreClick flips the
 * extra-fields visibility flag and stores a character limit of "20" or "40" in the view model's
 * _charactersValue. The text-changed handlers hide the extra fields again once an entry's text
 * exceeds that limit. PropertyChangedLostFocus clears an EmailId that fails the email behaviour
 * and shows a toast.
 */
using Lordalia.Portable.Behaviours;
using Lordalia.Portable.Interface;
using Lordalia.Portable.Localization;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Microsoft.CognitiveServices.Speech;
using Telerik.XamarinForms.Input;
using RP = Xamarin.Forms.PlatformConfiguration.WindowsSpecific;

namespace Lordalia.Portable.Pages
{
    public partial class CustomerPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Controls
        private static readonly Color ThemeGreen = Color.FromHex("#8ABB2B");
        private static readonly Color LabelGrey = Color.FromHex("#414242");

        /// <summary>
        /// These controls are created by InitializeComponent and stay null until it has run.
        /// </summary>
        private Telerik.XamarinForms.Primitives.RadBusyIndicator syncIndicator;
        private MyEntry txtPhoneNum;
        private RadEntry txtEmail;
        private EmailValidatorBehavior emailValidator;
        private RadEntry txtFirstName;
        private RadEntry txtLastName;
        private RadEntry txtCardNumber;
        private Switch switchCustomerActive;
        private Switch switchLoyalty;
        private DatePicker dobCalendar;
        private RadButton btnMoreFields;
        private RadEntry txtAddress1;
        private RadEntry txtAddress2;
        private RadEntry txtCountry;
        private RadEntry txtState;
        private RadEntry txtCity;
        private RadEntry txtPostalCode;
        private RadEntry txtContactNo2;
        private RadEntry txtContactNo3;
        #endregion
        #region Constructor
        /// <summary>
        /// Layout errors are caught and shown only as a toast. If InitializeComponent throws,
        /// CloseWhenBackgroundIsClicked is not set either.
        /// </summary>
        public CustomerPage()
        {
            try
            {
                InitializeComponent();
                // Keeps the popup open when the dimmed background is tapped, so the Return button
                // is the way out.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (System.Exception ex)
            {
                DependencyService.Get<ToastMessage>().LongAlert("Something went wrong");
            }
        }
        #region Parameterized Constructor
        public CustomerPage(string mobile)
        {
            try
            {
                InitializeComponent();
                // txtPhoneNum exists only after InitializeComponent, so this assignment must
                // follow it.
                txtPhoneNum.Text = mobile;
                CloseWhenBackgroundIsClicked = false;
            }
            catch (System.Exception ex)
            {
                DependencyService.Get<ToastMessage>().LongAlert("Something went wrong");
            }
        }
        #endregion
        #endregion
        #region Methods
        #region RestrictTwentyDigit
        /// <summary>
        /// Collapses the additional fields when the text exceeds the current character limit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void Entry_TextChanged1(object sender, TextChangedEventArgs args)
        {
            // Senders that are not an Entry, and entries with null text, are ignored.
            var entry = (sender as Entry);
            if (entry != null && entry.Text != null)
            {
                var vm = (CustomerMasterVM)BindingContext;
                var val = entry.Text;//get the text from the entry
                //compare length here //limit is length
                if (val.Length > int.Parse(vm._charactersValue))
                {
                    vm.MoreLesstext = AppResources.More;
                    vm.MoreFiledsVisble = false;
                }
            }
        }
        #endregion
        #region RestrictForty
        /// <summary>
        /// Collapses the additional fields when the text exceeds the current character limit
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        public void Entry_TextChanged(object sender, TextChangedEventArgs args)
        {
            var entry = (sender as Entry);
            if (entry != null && entry.Text != null)
             {
                var vm = (CustomerMasterVM)BindingContext;
                var val = entry.Text;//get the text from the entry
                //compare length here //limit is length
                if (val.Length > int.Parse(vm._charactersValue))
                {
                    vm.MoreLesstext = AppResources.More;
                    vm.MoreFiledsVisble = false;
                }
             }
        }
        #endregion
        #region ClosePopUp
        #endregion
        #region EmailValidation
        /// <summary>
        /// Used to Validate The Email Id
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void PropertyChangedLostFocus(object sender, PropertyChangedEventArgs e)
        {
            #region try
            try
            {
                // Reacts only to EmailId changes; other property notifications pass through
                // untouched.
                if (e.PropertyName == "EmailId")
                {
                    var vm = (CustomerMasterVM)BindingContext;
                    // Reads the entry's own text rather than the view model value, so the check
                    // sees exactly what was typed.
                    var val = txtEmail.Text;//get the text from the entry
                    if (!string.IsNullOrEmpty(val))
                    {
                        // The check is delegated to the EmailValidatorBehavior instance that
                        // InitializeComponent attached to txtEmail.
                        if (!emailValidator.validate(val))
                        {
                            // Clearing EmailId runs this handler once more while the entry still
                            // holds the text (so the toast shows twice); EmailId, already null, then
                            // raises nothing, so the handler does not loop.
                            vm.EmailId = null;
                            DependencyService.Get<ToastMessage>().LongAlert("InValid Email ID");
                        }
                    }
                }
            }
            #endregion
            #region catch
            catch (System.Exception ex)
            {
                // Any failure, such as a BindingContext that is not a CustomerMasterVM, ends in a
                // generic error toast.
                DependencyService.Get<ToastMessage>().LongAlert(AppResources.errorMsg);
            }
            #endregion
        }
        #endregion
        #region MoreClick
        /// <summary>
        /// Toggles the additional customer fields
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoreClick(object sender, EventArgs e)
        {
            try
            {
                var vm = (CustomerMasterVM)BindingContext;
                // Each click flips MoreFiledsVisble. For example, starting from true, one click
                // sets it to false with text Less and limit "20", and the next click sets it back
                // to true with More and "40".
                if (vm.MoreFiledsVisble == true)
                {
                    vm.MoreLesstext = AppResources.Less;
                    vm.MoreFiledsVisble = false;
                    // This limit string is the one the text-changed handlers parse on every
                    // keystroke.
                    vm._charactersValue = "20";
                }
                else
                {
                    vm.MoreLesstext = AppResources.More;
                    vm.MoreFiledsVisble = true;
                    vm._charactersValue = "40";
                }
            }
            catch (System.Exception ex)
            {
                DependencyService.Get<ToastMessage>().LongAlert(AppResources.errorMsg);
            }
        }
        #endregion
        #endregion
        #region Layout
        /// <summary>
        /// Builds the add customer popup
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
                PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center,
                PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Center,
                ScaleIn = 1.2,
                ScaleOut = 0.8
            };

            #region Header
            var popupGrid = new Grid();
            AddRows(popupGrid, 40, GridLength.Star);
            popupGrid.Children.Add(new BoxView
            {
                BackgroundColor = ThemeGreen,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            }, 0, 0);
            popupGrid.Children.Add(new Label
            {
                Text = "ADD CUSTOMER",
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center
            }, 0, 0);
            #endregion

            var bodyGrid = new Grid { Padding = new Thickness(20), BackgroundColor = Color.WhiteSmoke };
            AddRows(bodyGrid, GridLength.Star, 50);

            #region Form
            var formGrid = new Grid { ColumnSpacing = 20 };
            AddRows(formGrid, GridLength.Star, 24, GridLength.Star, GridLength.Star, 24, GridLength.Star, GridLength.Star, GridLength.Star, GridLength.Auto);
            AddColumns(formGrid, GridLength.Star, GridLength.Star);

            syncIndicator = new Telerik.XamarinForms.Primitives.RadBusyIndicator
            {
                AnimationContentHeightRequest = 100,
                AnimationContentWidthRequest = 100,
                AnimationType = Telerik.XamarinForms.Primitives.AnimationType.Animation6,
                AnimationContentColor = ThemeGreen,
                InputTransparent = true
            };
            syncIndicator.SetBinding(VisualElement.IsVisibleProperty, "RunSpinnerED");
            syncIndicator.IsBusy = true;
            syncIndicator.BusyContent = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                Text = "Please wait...",
                VerticalOptions = LayoutOptions.Center,
                TextColor = ThemeGreen
            };
            formGrid.Children.Add(syncIndicator, 0, 0);

            var titleLabel = CreateSectionLabel("Create New Customer", 20);
            formGrid.Children.Add(titleLabel, 0, 0);
            Grid.SetColumnSpan(titleLabel, 2);

            var contactLabel = CreateSectionLabel("Contact Information", 14);
            formGrid.Children.Add(contactLabel, 0, 1);
            Grid.SetColumnSpan(contactLabel, 2);

            txtPhoneNum = new MyEntry();
            SetUpEntry(txtPhoneNum, "Enter Phone Number", "MobileNo", 45, -1, 12, true);
            txtPhoneNum.SetValue(RP.VisualElement.AccessKeyProperty, "1P");
            formGrid.Children.Add(CreateFieldGrid("Phone Number", LayoutOptions.StartAndExpand, txtPhoneNum, false), 0, 2);

            txtEmail = new RadEntry();
            emailValidator = new EmailValidatorBehavior();
            SetUpEntry(txtEmail, "Enter Email", "EmailId", 45, -1, 50);
            txtEmail.Behaviors.Add(emailValidator);
            formGrid.Children.Add(CreateFieldGrid("Email", LayoutOptions.StartAndExpand, txtEmail, false), 1, 2);

            txtFirstName = new RadEntry();
            SetUpEntry(txtFirstName, "Enter FirstName", "FirstName", 45, -1, 60);
            formGrid.Children.Add(CreateFieldGrid("First Name", LayoutOptions.StartAndExpand, txtFirstName, false), 0, 3);

            txtLastName = new RadEntry();
            SetUpEntry(txtLastName, "Enter LastName", "LastName", 45, -1, 60);
            formGrid.Children.Add(CreateFieldGrid("Last Name", LayoutOptions.StartAndExpand, txtLastName, false), 1, 3);

            var otherLabel = CreateSectionLabel("Other Details", 14);
            formGrid.Children.Add(otherLabel, 0, 4);
            Grid.SetColumnSpan(otherLabel, 2);

            txtCardNumber = new RadEntry();
            SetUpEntry(txtCardNumber, "Enter Card Number", "CardNo", 45, -1, 25);
            formGrid.Children.Add(CreateFieldGrid("Card Number", LayoutOptions.StartAndExpand, txtCardNumber, false), 1, 5);

            switchCustomerActive = new Switch();
            switchCustomerActive.SetBinding(Switch.IsToggledProperty, "BoolCustomerActive");
            switchCustomerActive.HorizontalOptions = LayoutOptions.Start;
            formGrid.Children.Add(CreateFieldGrid("Customer Active", LayoutOptions.StartAndExpand, switchCustomerActive, false), 0, 6);

            var loyaltyGrid = new Grid { RowSpacing = 2 };
            AddRows(loyaltyGrid, 24, GridLength.Auto);
            AddColumns(loyaltyGrid, 50, GridLength.Auto);
            var loyaltyLabel = new Label { Text = "Loyalty", TextColor = LabelGrey, HorizontalOptions = LayoutOptions.Start };
            loyaltyGrid.Children.Add(loyaltyLabel, 0, 0);
            Grid.SetColumnSpan(loyaltyLabel, 2);
            switchLoyalty = new Switch();
            switchLoyalty.SetBinding(Switch.IsToggledProperty, "LoyaltyStatus");
            switchLoyalty.HorizontalOptions = LayoutOptions.Start;
            loyaltyGrid.Children.Add(switchLoyalty, 0, 1);
            formGrid.Children.Add(loyaltyGrid, 1, 6);

            dobCalendar = new DatePicker();
            dobCalendar.SetBinding(DatePicker.DateProperty, "DOB");
            dobCalendar.Format = "dd/MMM/yyyy";
            dobCalendar.MinimumDate = new DateTime(1940, 1, 1);
            formGrid.Children.Add(CreateFieldGrid("Date Of Birth", LayoutOptions.Start, dobCalendar, false), 0, 7);

            var moreButtonGrid = new Grid { IsVisible = false };
            AddColumns(moreButtonGrid, GridLength.Star, GridLength.Star, GridLength.Star);
            btnMoreFields = new RadButton
            {
                WidthRequest = 20,
                HeightRequest = 20,
                BackgroundColor = Color.FromHex("#4A6E04"),
                FontSize = 15,
                CornerRadius = 10,
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold
            };
            btnMoreFields.SetBinding(Button.TextProperty, "MoreLesstext");
            btnMoreFields.SetBinding(Button.CommandProperty, "MoreCommand");
            btnMoreFields.Clicked += MoreClick;
            btnMoreFields.SetValue(RadButton.BorderThicknessProperty, new Thickness(4));
            moreButtonGrid.Children.Add(btnMoreFields, 0, 0);
            formGrid.Children.Add(moreButtonGrid, 1, 7);
            #endregion

            #region MoreFields
            var moreFieldsLayout = new StackLayout();
            moreFieldsLayout.SetBinding(VisualElement.IsVisibleProperty, "MoreFiledsVisble");
            var moreFieldsGrid = new Grid { ColumnSpacing = 20, RowSpacing = 0 };
            AddRows(moreFieldsGrid, 24, GridLength.Star, GridLength.Star, GridLength.Star, GridLength.Star);
            AddColumns(moreFieldsGrid, GridLength.Star, GridLength.Star);

            var addressLabel = CreateSectionLabel("Address", 12);
            addressLabel.SetBinding(VisualElement.IsVisibleProperty, "MoreFiledsVisble");
            moreFieldsGrid.Children.Add(addressLabel, 0, 0);
            Grid.SetColumnSpan(addressLabel, 2);

            txtAddress1 = new RadEntry { HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Start };
            SetUpEntry(txtAddress1, "Enter Address 1", "Address1", 80, 80, 100);
            moreFieldsGrid.Children.Add(CreateFieldGrid("Address 1", LayoutOptions.Start, txtAddress1, true), 0, 1);

            txtAddress2 = new RadEntry { HorizontalTextAlignment = TextAlignment.Start, VerticalTextAlignment = TextAlignment.Start };
            SetUpEntry(txtAddress2, "Enter Address 2", "Address2", 80, 80, 100);
            moreFieldsGrid.Children.Add(CreateFieldGrid("Address 2", LayoutOptions.Start, txtAddress2, true), 1, 1);

            txtCountry = new RadEntry();
            SetUpEntry(txtCountry, "Enter Country", "Country", 45, -1, 50);
            moreFieldsGrid.Children.Add(CreateFieldGrid("Country", LayoutOptions.Start, txtCountry, true), 0, 2);

            txtState = new RadEntry();
            SetUpEntry(txtState, "Enter State", "State", 45, -1, 50);
            moreFieldsGrid.Children.Add(CreateFieldGrid("State", LayoutOptions.Start, txtState, true), 1, 2);

            txtCity = new RadEntry();
            SetUpEntry(txtCity, "Enter City", "City", 45, -1, 50);
            moreFieldsGrid.Children.Add(CreateFieldGrid("City", LayoutOptions.Start, txtCity, true), 0, 3);

            txtPostalCode = new RadEntry();
            SetUpEntry(txtPostalCode, "Enter Postal Code", "PostalCode", 45, -1, 10, true);
            moreFieldsGrid.Children.Add(CreateFieldGrid("Postal Code", LayoutOptions.Start, txtPostalCode, true), 1, 3);

            txtContactNo2 = new RadEntry();
            SetUpEntry(txtContactNo2, "Enter ContactNo2", "ContactNo2", 45, -1, 12, true);
            moreFieldsGrid.Children.Add(CreateFieldGrid("Contact No 2", LayoutOptions.Start, txtContactNo2, true), 0, 4);

            txtContactNo3 = new RadEntry();
            SetUpEntry(txtContactNo3, "Enter ContactNo3", "ContactNo3", 45, -1, 12, true);
            moreFieldsGrid.Children.Add(CreateFieldGrid("Contact No 3", LayoutOptions.Start, txtContactNo3, true), 1, 4);

            moreFieldsLayout.Children.Add(moreFieldsGrid);
            formGrid.Children.Add(moreFieldsLayout, 0, 8);
            Grid.SetColumnSpan(moreFieldsLayout, 2);
            #endregion

            bodyGrid.Children.Add(new ScrollView { Content = formGrid }, 0, 0);

            #region Buttons
            var buttonGrid = new Grid();
            AddColumns(buttonGrid, GridLength.Star, GridLength.Star);

            var createButton = new Button
            {
                BackgroundColor = ThemeGreen,
                CornerRadius = 5,
                FontSize = 10,
                HeightRequest = 50,
                FontAttributes = FontAttributes.Bold,
                Text = "Create",
                TextColor = Color.White
            };
            createButton.SetBinding(Button.CommandProperty, "CreateCustomerCommand");
            createButton.SetBinding(VisualElement.IsEnabledProperty, "BoolCreateButtoon");
            buttonGrid.Children.Add(createButton, 0, 0);

            var returnButton = new Button
            {
                BackgroundColor = Color.FromHex("#2BB6BB"),
                CornerRadius = 5,
                FontSize = 10,
                HeightRequest = 50,
                FontAttributes = FontAttributes.Bold,
                Text = "Return",
                TextColor = Color.White
            };
            returnButton.SetBinding(VisualElement.IsEnabledProperty, "BoolCreateButtoon");
            returnButton.Clicked += ClosePopUp;
            buttonGrid.Children.Add(returnButton, 1, 0);

            bodyGrid.Children.Add(buttonGrid, 0, 1);
            #endregion

            popupGrid.Children.Add(bodyGrid, 0, 1);

            var contentLayout = new StackLayout();
            contentLayout.Children.Add(popupGrid);

            var border = new Telerik.XamarinForms.Primitives.RadBorder
            {
                BackgroundColor = Color.White,
                BorderColor = ThemeGreen,
                BorderThickness = new Thickness(4),
                CornerRadius = new Thickness(10),
                Content = contentLayout
            };

            var rootLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Padding = PlatformPadding()
            };
            rootLayout.Children.Add(border);
            Content = rootLayout;
        }

        /// <summary>
        /// Adds one row per argument, in order. Plain numbers convert to absolute heights, so
        /// AddRows(g, 40, GridLength.Star) gives a fixed 40-unit row followed by one that takes the
        /// remaining space.
        /// </summary>
        private static void AddRows(Grid grid, params GridLength[] heights)
        {
            foreach (var height in heights)
                grid.RowDefinitions.Add(new RowDefinition { Height = height });
        }

        /// <summary>
        /// Same pattern as AddRows, applied to columns.
        /// </summary>
        private static void AddColumns(Grid grid, params GridLength[] widths)
        {
            foreach (var width in widths)
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width });
        }

        /// <summary>
        /// Bold grey heading used for the form's title and section captions; callers set the column
        /// span themselves.
        /// </summary>
        private static Label CreateSectionLabel(string text, double fontSize)
        {
            return new Label
            {
                Text = text,
                TextColor = LabelGrey,
                FontAttributes = FontAttributes.Bold,
                FontSize = fontSize,
                HorizontalTextAlignment = TextAlignment.Start
            };
        }

        /// <summary>
        /// Caption above an input, both in a two row grid
        /// </summary>
        private static Grid CreateFieldGrid(string caption, LayoutOptions captionOptions, View input, bool bindToMoreFields)
        {
            var grid = new Grid { RowSpacing = 2 };
            // When set, the whole caption-and-input pair shows and hides with MoreFiledsVisble,
            // together with the extra-fields layout.
            if (bindToMoreFields)
                grid.SetBinding(VisualElement.IsVisibleProperty, "MoreFiledsVisble");
            // The caption gets a fixed 24-unit row, and the input row sizes to its content.
            AddRows(grid, 24, GridLength.Auto);
            grid.Children.Add(new Label { Text = caption, TextColor = LabelGrey, HorizontalOptions = captionOptions }, 0, 0);
            grid.Children.Add(input, 0, 1);
            return grid;
        }

        /// <summary>
        /// Applies the shared entry setup. StyleId is set to the binding path, Text binds to that
        /// view model property, and the height is chosen per platform. A MaxLengthValidator is
        /// always added, for example 12 for the phone number and 10 for the postal code.
        /// </summary>
        private static void SetUpEntry(RadEntry entry, string watermark, string bindingPath, double mobileHeight, double uwpHeight, int maxLength, bool numeric = false)
        {
            entry.WatermarkText = watermark;
            entry.StyleId = bindingPath;
            // The numeric flag controls both the numeric keyboard here and the NumberValidator
            // added further down.
            if (numeric)
                entry.Keyboard = Keyboard.Numeric;
            entry.SetBinding(RadEntry.TextProperty, bindingPath);
            entry.BackgroundColor = Color.White;
            entry.TextColor = Color.Black;
            entry.BorderStyle = new BorderStyle
            {
                CornerRadius = 4,
                BorderColor = LabelGrey,
                BorderThickness = new Thickness(1)
            };
            // Most callers pass -1 for UWP, which is Xamarin.Forms' "no explicit request", so UWP
            // entries keep their natural height there.
            entry.HeightRequest = PlatformHeight(mobileHeight, uwpHeight);
            if (numeric)
                entry.Behaviors.Add(new NumberValidator());
            var maxLengthValidator = new MaxLengthValidator();
            // The limit is set through the bindable property before the behaviour is attached to
            // the entry.
            maxLengthValidator.SetValue(MaxLengthValidator.MaxLengthProperty, maxLength);
            entry.Behaviors.Add(maxLengthValidator);
        }

        /// <summary>
        /// Android and iOS share the mobile height. Any other platform gets 0.
        /// </summary>
        private static double PlatformHeight(double mobileHeight, double uwpHeight)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                case Device.iOS:
                    return mobileHeight;
                case Device.UWP:
                    return uwpHeight;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// On UWP, 250 units of side padding narrow the centred popup on wide screens. Android gets
        /// an even 20-unit margin. iOS and all other platforms get no padding.
        /// </summary>
        private static Thickness PlatformPadding()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.UWP:
                    return new Thickness(250, 20, 250, 20);
                case Device.Android:
                    return new Thickness(20, 20, 20, 20);
                default:
                    return new Thickness(0);
            }
        }
        #endregion
    }
}
