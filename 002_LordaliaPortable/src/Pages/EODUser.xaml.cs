/*
 * Shows an end-of-day summary popup for the signed-in user and POS, with one row per payment mode.
 * The EODViewModel passed to the constructor becomes the BindingContext, and LoadItems fills it
 * each time the page appears. LoadItems refreshes the start-of-day and end-of-day summaries, reads
 * the user's start-of-day record for its bill number range, and totals the non-cancelled bill
 * payments in that range by payment code. The popup cannot be dismissed by the back button or a
 * background tap, so only the two click handlers pop it. Two nested disposable scopes show a
 * loading indicator and hide it only after a two-second minimum.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EODUser : PopupPage
    {
        FlexiDBController manager;
        public INotifyPropertyChanged Model { get; set; }
        Popup_ViewModel pv = new Popup_ViewModel();
        public EODUser(EODViewModel model)
        {
            try
            {
                AuditController.AuditLog("EODUser", "Opened  EODUser popup ", manager);
                manager = FlexiDBController.DefaultManager;
                Model = model;               
                // InitializeComponent runs before BindingContext is set, so the XAML bindings
                // resolve against the view model once it is assigned. LoadItems later recovers the
                // view model by casting BindingContext back to EODViewModel.
                InitializeComponent();
                BindingContext = Model;
                // Together with OnBackButtonPressed, this leaves ClosePopUp and SaveItemPopUp as
                // the only ways to leave the popup.
                CloseWhenBackgroundIsClicked = false;
            }
            catch (Exception er)
            {
            }
        }
        /// <summary>
        /// Returning true consumes the hardware back press, so the popup stays open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }


        /// <summary>
        /// This runs on every appearance, so the summary is rebuilt each time the popup is shown
        /// again.
        /// </summary>
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                AuditController.AuditLog("EOD", "EOD page loading", manager);
                await LoadItems(true);

            }
            catch (Exception er)
            {
            }


        }

        /// <summary>
        /// Only pops the top popup from the navigation stack; nothing is written here.
        /// </summary>
        private void SaveItemPopUp(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }

        async Task LoadItems(bool showActivityIndicator)
        {
            var viewmodel = this.BindingContext as EODViewModel;
            try
            {
                await LoginViewModel.AuditSync();
                await manager.SODUserSummaryAsync(FlexiLocalDBController.UserInfo.LocCode);
                await manager.EODUserSummaryAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.POSNo);
                var varSODData = await manager.SODUserSummaryDetail(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.UserId, FlexiLocalDBController.UserInfo.POSNo);
                // A null result means there is no start-of-day record for this user, location and
                // POS. The method stops before touching the button and spinner state.
                if(varSODData==null)
                {
                    pv.PopupAlertMethod("Oops", "Start of day not yet started please re-login","Retutn");
                    return;
                }
                // The button is disabled while totals are built, and RunSpinnerED is always kept
                // as its inverse, so the spinner shows exactly while the button is off.
                viewmodel.ButtonEnDB = false;
                viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                var varPaymentModesItems = FlexiLocalDBController.PaymentModesList;
                var varTransactionPosCounter = await FlexiLocalDBController.Instance.GetTransactionPOSCounterAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.POSNo);
                var varGroupPayData = new List<PaymentWithData>();
                var varEodList = new ObservableCollection<EODValues>();
                // Only payments whose bill numbers fall between the start-of-day record's
                // BillNoStart and BillNoEnd are read.
                var varPaymentData = FlexiLocalDBController.Instance.GetBillPayNoCancelledBillsAsync(FlexiLocalDBController.UserInfo.POSNo, FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.UserId, varSODData.BillNoStart, varSODData.BillNoEnd);
                if (varPaymentData != null && varPaymentData.Any())
                {
                    // Net per payment code is received minus tendered change. For example, Cash
                    // payments of 100 with change 20 and 50 with change 0 give RecAmount 150,
                    // ChangeAmount 20 and ActAmount 130.
                    varGroupPayData = varPaymentData.GroupBy(a => a.PaymentCode).Select(cl => new PaymentWithData
                    {
                        PaymentCode = cl.Key,
                        ActAmount = Convert.ToDecimal(cl.Sum(x => x.Amount) - cl.Sum(x => Convert.ToDecimal(x.TenderedChange))),
                        ChangeAmount = cl.Sum(x => Convert.ToDecimal(x.TenderedChange)),
                        RecAmount = cl.Sum(x => Convert.ToDecimal(x.Amount))
                    }).ToList();

                    // Builds one row for each configured payment mode, not for each code that was
                    // paid, so modes with no payments get Sales 0. Codes are matched
                    // case-insensitively through ToLower. The display flags come from the first
                    // POS counter record, whose text values are compared against "true". CounterED
                    // is the opposite of DisplayDenomination, so the counter field is editable
                    // only when denominations are hidden.
                    varEodList = varPaymentModesItems.Select(varEOD => new EODValues
                    {
                        PaymentName = varEOD.Name,
                        PaymentCode = varEOD.Code,
                        Sales = varGroupPayData.Where(a => a.PaymentCode.ToLower() == varEOD.Code.ToLower()).Count() == 0 ? 0.0M : varGroupPayData.Where(a => a.PaymentCode.ToLower() == varEOD.Code.ToLower()).FirstOrDefault().ActAmount,
                        DisplaySales = varTransactionPosCounter.FirstOrDefault().SalesDisplay.ToLower() == "true" ? true : false,
                        Difference = 0.0M,
                        Counter = Convert.ToString(0),
                        DisplayDenomination = varTransactionPosCounter.FirstOrDefault().Denomination.ToLower() == "true" ? true : false,
                        CounterED = varTransactionPosCounter.FirstOrDefault().Denomination.ToLower() == "true" ? false : true
                    }).ToObservableCollection();
                    // The header visibility uses the same SalesDisplay flag as every row, so the
                    // column and its header appear together.
                    viewmodel.DisplaySalesHeader = varTransactionPosCounter.FirstOrDefault().SalesDisplay.ToLower() == "true" ? true : false;

                    viewmodel.EodList = varEodList;
                    viewmodel.ButtonEnDB = true;
                    viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                    // The credit line is turned on only for a non-zero start-of-day credit amount.
                    // When the amount is zero, CreditAmountVisisbility is left as it was.
                    if (varSODData.CreditAmount != 0.0M)
                    {
                        viewmodel.CreditAmountVisisbility = true;
                        viewmodel.CreditSales = varSODData.CreditAmount;
                    }
                    return;
                }
                // This point is reached when no payments exist in the bill range. The button is
                // restored, a message popup is awaited, and then this popup removes itself.
                AuditController.AuditLog("EOD Error", "Unable to read EOD details  no data available", manager);
                viewmodel.ButtonEnDB = true;
                viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
                var pages = new Popup_View(pv.ClearMethod("Oops", "Transaction Not At Started Can't Proceed for EOD", "Ok","Return"));
                await pages.Show();
                await PopupNavigation.Instance.RemovePageAsync(this);


            }
            catch (Exception er)
            {
                // The button state is restored after a failure so the page is not left with the
                // spinner running.
                AuditController.AuditLog("EOD Error", "Unable to read EOD details  due to "+er.Message+" ", manager);
                pv.PopupAlertMethod("Oops", "Error At EOD due to " + er.Message, "Return");

                viewmodel.ButtonEnDB = true;
                viewmodel.RunSpinnerED = !viewmodel.ButtonEnDB;
            }


        }

        private void ClosePopUp(object sender, EventArgs e)
        {
            // The close is logged before the pop.
            AuditController.AuditLog("EODUser", "Closed  EODUser popup ", manager);
            PopupNavigation.Instance.PopAsync();
        }
        /// <summary>
        /// Holds the per-payment-code totals: received, change, and net actual amount.
        /// </summary>
        public class PaymentWithData
        {
            public string PaymentCode { get; set; }
            public decimal ActAmount { get; set; }
            public decimal RecAmount { get; set; }
            public decimal ChangeAmount { get; set; }

        }



        /// <summary>
        /// Shows an ActivityIndicator on construction and hides it on Dispose, but never before the
        /// 2000 ms delay started in the constructor has elapsed. For example, disposing after 500
        /// ms keeps it visible until the 2000 ms mark, while disposing after 3 s hides it almost
        /// immediately. It is meant to wrap work in a using block.
        /// </summary>
        private class ActivityIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private ActivityIndicator indicator;
            private Task indicatorDelay;

            public ActivityIndicatorScope(ActivityIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;
                    if (showIndicator)
                    {
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        // A completed task stands in for the delay; Dispose does not use it when
                        // showIndicator is false.
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception er)
                {
                }
            }

            private void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    this.indicator.IsVisible = isActive;
                    this.indicator.IsRunning = isActive;
                }
                catch (Exception er)
                {
                }
            }

            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        // The scheduler is taken from the context that calls Dispose, so the hide
                        // runs back on that thread, typically the UI thread, which is needed to
                        // change control properties.
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception er)
                {
                }
            }
        }
        /// <summary>
        /// Same delayed show/hide pattern as ActivityIndicatorScope, applied to a RadBusyIndicator
        /// through IsBusy instead of IsRunning.
        /// </summary>
        private class BusyIndicatorScope : IDisposable
        {
            private bool showIndicator;
            private RadBusyIndicator indicator;
            private Task indicatorDelay;

            public BusyIndicatorScope(RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;
                    if (showIndicator)
                    {
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception er)
                {
                }

            }

            private void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    this.indicator.IsVisible = isActive;
                    this.indicator.IsBusy = isActive;
                }
                catch (Exception er)
                {
                }

            }

            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception er)
                {
                }

            }
        }
    }


}
