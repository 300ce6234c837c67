/*
 * Lists locally held bills in a popup so that one can be chosen and resumed. When the popup
 * appears it focuses the search box, reads the held rows from the local database, groups them into
 * one entry per hold type and Guid, and shows them; when there are none it shows an alert and
 * closes itself. Tapping an entry stores it on the bound ResumeBillViewModel and runs that view
 * model's resume command, so the page and the view model share the selection through the binding
 * context. Two nested scope classes show an indicator for the life of a using block and keep it
 * visible for a minimum time.
 */
using Plugin.Connectivity;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Models;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Telerik.XamarinForms.DataControls.ListView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Application = Xamarin.Forms.Application;

namespace Lordalia.Portable.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BillResume : PopupPage
    {
        /// <summary>
        /// Holds the view model passed to the constructor. It also becomes the BindingContext,
        /// which LoadItems and SelectedBillItem later cast back to ResumeBillViewModel.
        /// </summary>
        public INotifyPropertyChanged Model { get; set; }
        Popup_ViewModel pv = new Popup_ViewModel();
        FlexiDBController manager;


        /// <summary>
        /// The full, unfiltered list from the last successful LoadItems run. The search handlers
        /// restore it when the text is cleared. It stays null until LoadItems completes.
        /// </summary>
        public ObservableCollection<ResumeBillViewModel.BillResumeModel> ResumeBillList;


        public BillResume(ResumeBillViewModel model)
        {
            try
            {
                // manager is still null at this point because it is assigned on the next line, so
                // the audit call receives null as its controller argument.
                AuditController.AuditLog(" BillResume", "Opened   BillResume popup ", manager);
                manager = FlexiDBController.DefaultManager;
                Model = model;
                InitializeComponent();
                BindingContext = Model;
                // With this false, tapping outside does not dismiss the popup. Together with
                // OnBackButtonPressed returning true, this means the popup closes only through a
                // PopupNavigation pop.
                CloseWhenBackgroundIsClicked = false;

            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Sales", "Exception at BillResume constructor method  with error Msg : " + ex.Message, null);
            }
        }

        private void RadListView_ChildAdded(object sender, ElementEventArgs e)
        {
        }

        protected override bool OnBackButtonPressed()
        {
            // Disable Back button.
            return true;
        }
        protected override async void OnAppearing()
        {
            try
            {
                base.OnAppearing();
                await Task.Delay(100);
                txtSearchResumeBill.Focus();

                await LoadItems(true);
                // An empty result shows a "No Data Found" alert on the main page and then pops
                // this popup, so an empty list is never left on screen.
                if (ResumeBillList.Count() > 0)
                {
                    list.ItemsSource = ResumeBillList;
                    if (this.BindingContext is FlexiSalesMainNewModel mainModel)
                        mainModel.ResumeBillList = ResumeBillList;
                }
                else
                {
                    await Application.Current.MainPage.DisplayAlert("Info", "No Data Found", "Return");
                    await PopupNavigation.Instance.PopAsync();
                }

            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Sales", "Exception at BillResume OnAppearing method  with error Msg : " + ex.Message, null);
            }

        }


        async Task LoadItems(bool showActivityIndicator)
        {
            try
            {
                // If the BindingContext is not a ResumeBillViewModel, ct is null and the next line
                // throws. The catch audits the error, and ResumeBillList keeps its previous value.
                var ct = this.BindingContext as ResumeBillViewModel; ;
                ct.ButtonEnDB = false;
                // RunSpinnerED is always set to the opposite of ButtonEnDB, so the spinner runs
                // exactly while the buttons are disabled.
                ct.RunSpinnerED = !ct.ButtonEnDB;
                List<HoldResumeMainLocal> varBillItems = FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalAll();

                // Hides the resume button when the local hold table returns no rows.
                ct.ResumeButtonVisibility = varBillItems.Count == 0 ? false : true;

                ObservableCollection<ResumeBillViewModel.BillResumeModel> modelCollection = new ObservableCollection<ResumeBillViewModel.BillResumeModel>();

                // Rows are grouped by the (HoldType, Guid) pair. For example, rows (A, g1, t1),
                // (A, g1, t2) and (B, g2, t3) become two entries: A/g1 dated t1 and B/g2 dated t3.
                modelCollection = (from c in varBillItems
                                   group c by new {c.HoldType, c.Guid} into gcs
                                   select new ResumeBillViewModel.BillResumeModel
                                   {
                                       BillNo = gcs.Key.HoldType,
                                       Guid = gcs.Key.Guid,
                                       BillDate = varBillItems.Where(A => A.Guid.ToString().ToLower() == gcs.Key.Guid.ToString().ToLower()).FirstOrDefault().Datetime.ToString(),
                                       FontAsm = "\uf044",
                                   }).ToObservableCollection();
                // The view model's BillItems is built from modelCollection through
                // ToObservableCollection, while ResumeBillList keeps modelCollection itself, and
                // that is what the page's list displays.
                ct.BillItems = modelCollection.ToObservableCollection();
                // Reached only on success. If anything above throws, ButtonEnDB stays false and
                // the spinner keeps running.
                ct.ButtonEnDB = true;
                ct.RunSpinnerED = !ct.ButtonEnDB;
                ResumeBillList = modelCollection;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Sales", "Exception at BillResume LoadItems method  with error Msg : " + ex.Message, null);
            }
        }

        void SearchBillHold_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Only clearing the text is handled: an empty or null value restores the full
                // list, and any other text leaves ItemsSource unchanged.
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    list.ItemsSource = ResumeBillList;
                }
            }
            catch (Exception ex)
            {
            }
        }

        async void ClosePopUp(object sender, EventArgs e)
        {
            try
            {
                AuditController.AuditLog(" BillResume", "Opened   BillResume popup ", manager);
                // The pop is awaited, so a failure while closing lands in this method's catch.
                await PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
            }
        }
        void CancelBillTransaction(object sender, EventArgs e)
        {
            var buttonTapped = BindingContext;
            // The pop is not awaited, so the handler returns before the popup has closed.
            PopupNavigation.Instance.PopAsync(true);
        }

        async void BillCancel_ItemTapped(object sender, ItemTapEventArgs e)
        {
            var cancelInvoice = BindingContext;

        }

        void SearchResumeBill_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(e.NewTextValue))
                {
                    list.ItemsSource = ResumeBillList;
                }
            }
            catch (Exception ex)
            {
            }
        }

        //Selected an item from the autocomplete suggestions
        async void SelectedBillItem(object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
                var item = e.Item as ResumeBillViewModel.BillResumeModel;
                var ct = this.BindingContext as ResumeBillViewModel;
                // The command is executed with a null parameter, so the chosen bill reaches it
                // only through SelectedBillItem. That is why SelectedBillItem is set first.
                ct.SelectedBillItem = item;
                ct.ResumeBillCommand.Execute(null);
                AuditController.AuditLog("BillReprint Select", "Selected an " + item.BillDate + " item from auto complete", null);
                // The pop is not awaited, and the audit line above runs before the popup starts
                // closing.
                PopupNavigation.Instance.PopAsync(true);


            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Lordalia Sales", "Exception at BillResume SelectedBillItem Event  with error Msg : " + ex.Message, null);
            }
        }

        #region Activity indicator helper

        /// <summary>
        /// Shows an ActivityIndicator while a using block runs. On Dispose it hides the indicator,
        /// but no earlier than one second after the scope was created.
        /// </summary>
        class ActivityIndicatorScope : IDisposable
        {
            bool showIndicator;
            ActivityIndicator indicator;
            Task indicatorDelay;

            public ActivityIndicatorScope(ActivityIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;
                    if (showIndicator)
                    {
                        // The delay starts at construction. If the scope is disposed after 300 ms,
                        // the indicator hides at about 1000 ms. If it is disposed after 1500 ms,
                        // the delay has already finished and the indicator hides on the next turn
                        // of the captured context.
                        indicatorDelay = Task.Delay(1000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        // Uses an already completed task so that the field is never null, although
                        // Dispose only reads it when showIndicator is true.
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {
                }
            }

            void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    indicator.IsVisible = isActive;
                    indicator.IsRunning = isActive;
                }
                catch (Exception ex)
                {
                }
            }

            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        // FromCurrentSynchronizationContext captures the context of the thread
                        // calling Dispose, and hiding runs there. If that thread has no context,
                        // the call throws InvalidOperationException, the catch swallows it, and
                        // the indicator stays visible.
                        indicatorDelay.ContinueWith(t => { SetIndicatorActivity(false); },
                            TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as ActivityIndicatorScope, but drives a RadBusyIndicator
        /// through IsBusy and keeps it shown for at least two seconds.
        /// </summary>
        class BusyIndicatorScope : IDisposable
        {
            bool showIndicator;
            Telerik.XamarinForms.Primitives.RadBusyIndicator indicator;
            Task indicatorDelay;

            public BusyIndicatorScope(Telerik.XamarinForms.Primitives.RadBusyIndicator indicator, bool showIndicator)
            {
                try
                {
                    this.indicator = indicator;
                    this.showIndicator = showIndicator;
                    if (showIndicator)
                    {
                        // If the scope is disposed after 500 ms, the busy indicator still shows
                        // until about 2000 ms after creation.
                        indicatorDelay = Task.Delay(2000);
                        SetIndicatorActivity(true);
                    }
                    else
                    {
                        indicatorDelay = Task.FromResult(0);
                    }
                }
                catch (Exception ex)
                {
                }
            }

            void SetIndicatorActivity(bool isActive)
            {
                try
                {
                    indicator.IsVisible = isActive;
                    indicator.IsBusy = isActive;
                }
                catch (Exception ex)
                {
                }
            }

            public void Dispose()
            {
                try
                {
                    if (showIndicator)
                    {
                        // Hides the indicator on the disposing thread's context once the
                        // two-second delay completes. If that thread has no synchronization
                        // context, the exception is swallowed and the indicator stays shown.
                        indicatorDelay.ContinueWith(t => { SetIndicatorActivity(false); },
                            TaskScheduler.FromCurrentSynchronizationContext());
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        #endregion
    }
}
