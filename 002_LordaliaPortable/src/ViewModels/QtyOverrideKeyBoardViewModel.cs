/*
 * Drives a numeric keypad popup that edits the quantity of one cart line. Digit and dot keys build
 * the text in QtyentryStr, and Count records whether a key has been pressed yet, so the first key
 * replaces the shown value instead of appending to it. The OK commands parse the text with
 * invariant culture, copy the old count into OldItemCount and write the new quantity into
 * StaticCartItem. They then broadcast that item through MessagingCenter and close the popup.
 * Empty, lone-dot or zero input only raises an alert, while the clear, backspace and back keys
 * reset or trim the text or close without sending anything.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Pages;
using Lordalia.Portable.SqliteModel;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
    public class QtyOverrideKeyBoardViewModel : ViewModelBase
    {
        Popup_ViewModel pv = new Popup_ViewModel();

        /// <summary>
        /// Gets or sets the ok command.
        /// </summary>
        /// <value>The ok command.</value>
        public ICommand OkCommand { get; set; }

        string itemName;
        /// <summary>
        /// Raises PropertyChanged only when the value actually changes, unlike the other properties
        /// here.
        /// </summary>
        public string ItemName
        {
            get
            {
                return itemName;
            }
            set
            {
                if (itemName != value)
                {
                    itemName = value;
                    OnPropertyChanged("ItemName");
                }
            }
        }
        public decimal qtyentry;
        public decimal QtyEntry
        {
            get
            {
                return qtyentry;
            }
            set
            {
                qtyentry = value;
                OnPropertyChanged("QtyEntry");
            }
        }
        public string qtyentryStr;
        /// <summary>
        /// Text the keypad builds, which OK parses as the new quantity. It can be null before
        /// anything sets it, which changes how the first key behaves.
        /// </summary>
        public string QtyentryStr
        {
            get
            {
                return qtyentryStr;
            }
            set
            {
                qtyentryStr = value;
                OnPropertyChanged("QtyentryStr");
            }
        }
        

        /// <summary>
        /// Each read of this property returns a new Command. On the first key press (Count 0) an
        /// existing entry is discarded and replaced by the digit, so a pre-filled "5" becomes "1"
        /// rather than "51". Count then becomes 1 and later digits append, giving "1" then "12". If
        /// the entry is still null, the digit is appended to null, leaving just the digit, and
        /// Count stays 0, so the next key replaces it again. Keys 0 and 2 to 9 follow the same
        /// pattern.
        /// </summary>
        public Command BTN1Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (1).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (1).ToString();
                    }

                });

            }
        }

        public bool isdotenable;
        public bool IsDotEnable
        {
            get
            {
                return isdotenable;
            }
            set
            {
                isdotenable = value;
                OnPropertyChanged("IsDotEnable");
            }
        }
        private int count = 0;
        /// <summary>
        /// Works as a first-keypress flag: 0 means the next digit or dot replaces the entry, and
        /// any other value means it appends. OK, Clear and Back reset it to 0, and its setter
        /// raises no change notification.
        /// </summary>
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }
        public Command BTN2Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (2).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (2).ToString();
                    }
                });

            }
        }
        public Command BTN3Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (3).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (3).ToString();
                    }
                });

            }
        }
        public Command BTN4Command
        {
            get
            {
                return new Command(() =>
                {

                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (4).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (4).ToString();
                    }
                });

            }
        }
        public Command BTN5Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (5).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (5).ToString();
                    }
                });

            }
        }

        public Command BTN6Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (6).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (6).ToString();
                    }
                });

            }
        }
        public Command BTN7Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (7).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (7).ToString();
                    }
                });

            }
        }

        public Command BTN8Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (8).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (8).ToString();
                    }
                });

            }
        }

        public Command BTN9Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + (9).ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + (9).ToString();
                    }
                });

            }
        }

        /// <summary>
        /// On the first press the entry becomes just ".". Later presses append a dot only if the
        /// entry has none, so "2" becomes "2." and a second press leaves "2." unchanged. Whichever
        /// branch ran, the command leaves IsDotEnable true.
        /// </summary>
        public Command BTNDotCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + ".";

                    }
                    else
                    {
                        if (QtyentryStr != null && QtyentryStr.Contains('.'))
                        {
                            IsDotEnable = false;
                        }
                        else
                        {
                            QtyentryStr = QtyentryStr + ".";
                        }
                    }
                    IsDotEnable = true;

                });

            }
        }

        public Command BTN0Command
        {
            get
            {
                return new Command(() =>
                {
                    if (QtyentryStr != null && Count == 0)
                    {
                        QtyentryStr = "";
                        Count = Count + 1;
                        QtyentryStr = QtyentryStr + 0.ToString();
                    }
                    else
                    {
                        QtyentryStr = QtyentryStr + 0.ToString();
                    }
                });

            }
        }



        bool checkQuantity;
        /// <summary>
        /// Set true when OK accepts a quantity; nothing here sets it back to false.
        /// </summary>
        public bool CheckQuantity
        {
            get
            {
                return checkQuantity;
            }
            set
            {
                checkQuantity = value;
                OnPropertyChanged("CheckQuantity");
            }
        }

        /// <summary>
        /// Does the same work as OkCommand, but it always sends under the fixed message name and
        /// writes no audit entry.
        /// </summary>
        public Command OkKeyCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Starts at 1 so the multiplication below leaves the parsed value unchanged;
                    // for example, "2.5" gives 2.5.
                    double dvarQtyKeypadEntry = 1;
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(QtyentryStr))
                        {
                            // A lone dot would not parse as a number, so it is rejected with its
                            // own alert.
                            if (QtyentryStr == ".")
                            {
                                pv.PopupAlertMethod("Alert", "Dot Only Not Allowed", "Ok");
                                return;
                            }
                            // Invariant culture makes "." the decimal separator whatever the
                            // device locale. Text that does not parse throws into the empty catch,
                            // leaving the popup open with no message.
                            dvarQtyKeypadEntry = Convert.ToDouble(QtyentryStr, CultureInfo.InvariantCulture) * dvarQtyKeypadEntry;
                            // Any non-zero value is accepted. Zero, such as "0" or "0.00", takes
                            // the branch below; the keypad has no minus key, so that branch is
                            // reached only by zero.
                            if (dvarQtyKeypadEntry != 0)
                            {
                                Count = 0;
                                // Keeps the previous count on the same CartItem before overwriting
                                // it, so the old value travels with the item in the message.
                                staticCartItem.OldItemCount = staticCartItem.ItemCount;
                                // Parsed again as decimal for the cart; the double above serves
                                // only the zero check.
                                staticCartItem.ItemCount = Convert.ToDecimal(QtyentryStr, CultureInfo.InvariantCulture);
                                CheckQuantity = true;
                                string message = "LORDALIA";
                                // Subscribers must register with sender type string and argument
                                // type CartItem under this message name, and the sender is this
                                // literal string.
                                MessagingCenter.Send<string, CartItem>(message, "UpdateCartItemFromPopupNew", staticCartItem);
                                await PopupNavigation.Instance.PopAsync(true);
                            }
                            else if (dvarQtyKeypadEntry <= 0)
                            {
                                pv.PopupAlertMethod("Alert", "Please Enter Minimum  Quantity", "Ok");
                            }
                        }
                        else
                        {
                            pv.PopupAlertMethod("Alert", "Entry is Empty.Please Enter Quantity", "Ok");
                        }

                    }
                    catch (Exception ex)
                    {

                    }

                });
            }
        }


        CartItem staticCartItem;
        /// <summary>
        /// Cart line being edited. OK mutates this same object in place before sending it. If it is
        /// null, OK throws into its catch and the popup stays open.
        /// </summary>
        public CartItem StaticCartItem
        {
            get
            {
                return staticCartItem;
            }
            set
            {
                staticCartItem = value;
                OnPropertyChanged("StaticCartItem");
            }
        }
        /// <summary>
        /// Resets the entry to "1" with Count 0, so the next key replaces that 1 instead of
        /// appending to it.
        /// </summary>
        public Command ClearKeyCommand
        {
            get
            {
                return new Command(() =>
                {
                    Count = 0;
                    QtyentryStr = "1";
                });
            }
        }

        /// <summary>
        /// Drops the last character, so "2.5" becomes "2.". An empty or whitespace-only entry shows
        /// an alert instead.
        /// </summary>
        public Command ClearCharKeyCommand
        {
            get
            {
                return new Command(() =>
                {
                    if (!string.IsNullOrWhiteSpace(QtyentryStr))
                    {
                        QtyentryStr = QtyentryStr.Substring(0, QtyentryStr.Length - 1);
                    }
                    else
                    {
                        pv.PopupAlertMethod("Alert", "Entry is Empty", "Ok");
                    }
                });
            }
        }

        /// <summary>
        /// Closes the popup without sending anything, so the cart item keeps its count. The pop is
        /// not awaited.
        /// </summary>
        public Command BackKeyCommand
        {
            get
            {
                return new Command(() =>
                {
                    Count = 0;
                    PopupNavigation.Instance.PopAsync(true);
                });
            }
        }
        /// <summary>
        /// The message OkCommand sends the line with: an edited cart line here, a new weighed line
        /// from WeighnKeyboardModel.
        /// </summary>
        protected string OkMessage = "UpdateCartItemFromPopupNew";
        /// <summary>
        /// Builds OkCommand. It differs from OkKeyCommand in two ways: it writes an audit entry
        /// with the new count and SKU, and it sends under OkMessage, which a derived keypad can
        /// reassign.
        /// </summary>
        public QtyOverrideKeyBoardViewModel()
        {
            try
            {
                OkCommand = new Command(async () =>
                {
                    double dvarQtyKeypadEntry = 1;
                    try
                    {
                        if (!string.IsNullOrWhiteSpace(QtyentryStr))
                        {
                            if (QtyentryStr == ".")
                            {
                                pv.PopupAlertMethod("Alert", "Dot Only Not Allowed", "Ok");
                                return;
                            }
                            dvarQtyKeypadEntry = Convert.ToDouble(QtyentryStr, CultureInfo.InvariantCulture) * dvarQtyKeypadEntry;
                            if (dvarQtyKeypadEntry != 0)
                            {
                                Count = 0;
                                staticCartItem.OldItemCount = staticCartItem.ItemCount;
                                staticCartItem.ItemCount = Convert.ToDecimal(QtyentryStr, CultureInfo.InvariantCulture);
                                CheckQuantity = true;
                                // Passes null as the business model to the audit call.
                                AuditController.AuditLog("Lordalia Sale", "Item Count " + staticCartItem.ItemCount.ToString() + " Selected for " + staticCartItem.SkuCode + " ", null);
                                string message = "LORDALIA";
                                MessagingCenter.Send<string, CartItem>(message, OkMessage, staticCartItem);
                                await PopupNavigation.Instance.PopAsync(true);
                            }
                            else if (dvarQtyKeypadEntry <= 0)
                            {
                                pv.PopupAlertMethod("Alert", "Please Enter Minimum  Quantity", "Ok");
                            }
                        }
                        else
                        {
                            pv.PopupAlertMethod("Alert", "Entry is Empty.Please Enter Quantity", "Ok");
                        }

                    }
                    catch (Exception ex)
                    {

                    }

                });
            }
            catch (Exception ex)
            {
            }
        }


    }
}
