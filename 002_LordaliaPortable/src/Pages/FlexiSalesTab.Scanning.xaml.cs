#pragma warning disable 1591

using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.Pages
{
	public partial class FlexiSalesTab : global::Xamarin.Forms.ContentPage
	{
		
		
		/// <summary>
		/// The beep stream is opened once, when the type is first used, and is shared by every
		/// instance of the page.
		/// </summary>
		public static System.IO.Stream stream = GetStreamFromFile("mbeep.mp3");

        /// <summary>
        /// leaving the sales screen
        /// </summary>
        protected override async void OnDisappearing()
        {
            try
            {
                base.OnDisappearing();
            }
            catch (Exception ex)
            {
                Portable.Controller.AuditController.AuditLog("Exception at Lordalia Sales", "Exception at OnDisappearing Method   with error Msg" + ex.Message);
            }
        }

        /// <summary>
        /// clicking on X button delay will be 20milliseconds.
        /// </summary>
        async private void ProcessScanEntryText()
        {
            // Waits 20 ms before reading the entry, so the text is read after the Completed event
            // has finished rather than during it.
            await Task.Delay(20);
            string strScanText = scanEntry.Text;
            (this.BindingContext as Portable.ViewModels.FlexiSalesMainNewModel).ScannedText = strScanText;
            // The entry is cleared and focused again so the next scan goes straight into an empty
            // field.
            scanEntry.Text = "";
            scanEntry.Focus();
        }

        /// <summary>
		/// Tab Class for Custom Tab Icons
		/// </summary>
        public class TabHeaderTemplate : Grid
        {
            /// <summary>
            /// Constructor
            /// </summary>
            public TabHeaderTemplate()
            {

                try
                {
                    var tabTitle = new Label
                    {
                        TextColor = Color.Green,
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 10,
                        HorizontalTextAlignment = TextAlignment.Center,
                        Margin = new Thickness(0, 0, 0, 8)
                    };
                    // The label's text comes from the Text property of the templated tab through
                    // TemplateBinding.
                    tabTitle.SetBinding(Label.TextProperty, new TemplateBinding("Text"));
                    this.Children.Add(tabTitle, 0, 0);


                }
                catch (Exception ex)
                {
                    // The log entry includes the POS number of the device, so the failure can be
                    // traced to a terminal.
                    Portable.Controller.AuditController.AuditLog("Exception at Lordalia Sales", "Exception at TabHeaderTemplate  with " + ex.Message + " & device " + DB.FlexiLocalDBController.UserInfo.POSNo);
                }
            }
        }

        /// <summary>
        /// Created for Promotions
        /// </summary>
        public class PromoCalculationsQty
        {
            public decimal Qty { get; set; }
            public decimal FreeQty { get; set; }
            public decimal ItemPrice { get; set; }
            public decimal PromoPrice { get; set; }
        }

        /// <summary>
        /// Created for Promotions
        /// </summary>
        public class PromoCalculationsOtherQty
        {
            public decimal Qty { get; set; }
            public decimal OtherQty { get; set; }
            public decimal ItemPrice { get; set; }
            public decimal PromoPrice { get; set; }
        }
        /// <summary>
        /// Created for Promotions
        /// </summary>
        public class PromoCalculationsDiscount
        {
            public decimal Qty { get; set; }

            /// <summary>
            /// The discount value for the quantity a promotion applies to.
            /// </summary>
            public decimal DiscountValue { get; set; }
        }

        /// <summary>
        /// checking to Resume the crashed bill it will be used instead of crashed bill
        /// </summary>
        /// <returns></returns>
        async Task ResumeCrashedItems()
        {
            try
            {
                // Restores the bill saved under the "crash" key. When no rows come back nothing is
                // sent and nothing is deleted, so an empty store is left as it is.
                var SingleHoldResumeList = Portable.DB.FlexiLocalDBController.Instance.GetSingleHoldResumeMainLocalCrash("crash");
                if (SingleHoldResumeList.Count > 0)
                {
                    var ItemChangesHoldResumeList = new System.Collections.ObjectModel.ObservableCollection<Portable.ViewModels.CartItem>();
                    foreach (var holdResumeItemsLocal in SingleHoldResumeList)
                    {
                        Portable.ViewModels.CartItem ChangesCartItem = new Portable.ViewModels.CartItem();
                        // The whole crash list is passed with the current row, so each cart item
                        // can be built with the other rows of the same bill in view.
                        ChangesCartItem = GenerateCartItem(holdResumeItemsLocal, SingleHoldResumeList);

                        System.Collections.ObjectModel.ObservableCollection<Portable.ViewModels.CMYSUBItemDisplay> cmy = new System.Collections.ObjectModel.ObservableCollection<Portable.ViewModels.CMYSUBItemDisplay>();
                        var subitem = Portable.DB.FlexiLocalDBController.Instance.GetSingleHoldResumeSubLocalCrash("crash", holdResumeItemsLocal.skuCode);
                        // When the lookup returns null, SubItemList is left as GenerateCartItem
                        // set it. An empty result still replaces it with an empty collection.
                        if (subitem != null)
                        {
                            foreach (var item in subitem)
                            {
                                Portable.ViewModels.CMYSUBItemDisplay subcmy = GenerateCMYSUBItem(item);
                                cmy.Add(subcmy);
                            }
                            ChangesCartItem.SubItemList = cmy;
                        }
                        ItemChangesHoldResumeList.Add(ChangesCartItem);
                    }
                    // The restored cart goes out as one collection through MessagingCenter with
                    // sender "LORDALIA" and message "BillResume". A subscriber must use the same
                    // string sender type and message name to receive it.
                    Xamarin.Forms.MessagingCenter.Send("LORDALIA", "BillResume", ItemChangesHoldResumeList);
                    // Deletion comes only after the restored items are sent. If anything above
                    // throws, the crash rows stay in the store and the resume is tried again the
                    // next time the screen appears.
                    Portable.DB.FlexiLocalDBController.Instance.DeleteCrashed("crash");
                }
            }
            catch (System.Exception ex)
            {
                Portable.Controller.AuditController.AuditLog("Exception at Lordalia Sales", "Exception at  ResumeCrashItems Method  with " + ex.Message + " & device " + DB.FlexiLocalDBController.UserInfo.POSNo);
            }
        }

        /// <summary>
        /// loading the sales screen
        /// </summary>
        async private void OnAppearingSale(ViewModels.FlexiSalesMainNewModel vm)
        {
            // The "d2" layout hides the selected-items list when the screen loads.
            if (vm.DesignType == "d2")
            {
                vm.BoolSelectedMainListVisible = false;
            }

            // The busy indicator stays up while the crash resume is awaited and is cleared after
            // the focus work has been queued.
            bzIndicator.IsBusy = true; bzIndicator.IsVisible = true;
            base.OnAppearing();
            // Crash recovery is skipped when the screen is reached through the back button, so a
            // bill that is already open is not restored a second time.
            if (Portable.DB.FlexiLocalDBController.BackButton != true)
            {
                await ResumeCrashedItems();
            }
            // The focus change runs on the main thread after a short delay, so the entry takes
            // focus once the page is shown rather than while it is still appearing.
            Device.BeginInvokeOnMainThread(async () =>
            {
                vm.PaymentButtonEnableDisable = true;
                await Task.Delay(100);

                this.scanEntry.Focus();
            });

            bzIndicator.IsBusy = false; bzIndicator.IsVisible = false;
            // A selected customer with a mobile number gets the highlighted icon colour and fills
            // CustMobileNo. Otherwise both are reset, so the values left from an earlier customer
            // are cleared.
            if (!string.IsNullOrEmpty(vm.SelectedCustomer.MobileNo))
            {
                vm.CustomerFontIconColor = "#3b578f";

                vm.CustMobileNo = vm.SelectedCustomer.MobileNo;
            }
            else
            {
                vm.CustomerFontIconColor = "#FFFFFF";
                vm.CustMobileNo = "";
            }
        }


        /// <summary>
        /// Clcik on X button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        async void ScanEntry_Completed(object sender, System.EventArgs e)
        {
            try
            {
                // The text handling is queued on the main thread because it reads and changes UI
                // controls. An exception inside ProcessScanEntryText is not caught by this try
                // block.
                Device.BeginInvokeOnMainThread(ProcessScanEntryText);
            }
            catch (System.Exception ex)
            {
                Portable.Controller.AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Sccc_Completed Method with  with error Msg" + ex.Message);
            }
        }

        /// <summary>
		/// opening the scanner page
		/// </summary>
        async void OpenScanner()
        {
            try
            {
                Scanner();
            }
            catch
            {
            }
        }

        /// <summary>
        /// for scanning
        /// </summary>
        /// <param name="name"></param>
        async void Scan_Text(string name)
        {
            try
            {
#if DEBUG
                pv.PopupAlertMethod("Scanner Text", "Open Scanner Page Method End", "OK");
#endif
                var checking = this.BindingContext as ViewModels.FlexiSalesMainNewModel;
                checking.ScannedText = name;
                checking.CalculateTotal();
                scanEntry.Text = string.Empty;
#if DEBUG
                pv.PopupAlertMethod("Scanner Text", "Scan text end", "OK");
#endif
            }
            catch (Exception ex)
            {
                Portable.Controller.AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Scan_text Method   with error Msg" + ex.Message);
            }

        }

        async private void OpenOrclosescanDrawer(string arg)
        {
            try
            {
                drawer.IsOpen = false;
                BillRefundVisibleProperiets(false);
                // Refund mode is kept in two places, a static flag and the view model, and the
                // bill number passed in becomes the bill to refund.
                Portable.DB.FlexiLocalDBController.BillRefundStatic = true;
                (this.BindingContext as Portable.ViewModels.FlexiSalesMainNewModel).BillRefundEnable = true;
                (this.BindingContext as Portable.ViewModels.FlexiSalesMainNewModel).BillRefundBillNo = arg;
                btnRefund.IsVisible = true;
                scanEntry.Focus();
                // On platforms other than Windows the main list is swapped for the selected list
                // while refunding.
                if (Device.OS != TargetPlatform.Windows)
                {
                    (this.BindingContext as Portable.ViewModels.FlexiSalesMainNewModel).BoolMainListVisible = false;
                    (this.BindingContext as Portable.ViewModels.FlexiSalesMainNewModel).BoolSelectedMainListVisible = true;
                }
            }
            catch
            {

            }
        }
    }
}
#pragma warning restore 1591
