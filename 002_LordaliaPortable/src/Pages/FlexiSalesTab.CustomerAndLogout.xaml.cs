/*
 * Handles three user actions on the sales tab: adding a customer, exiting the app and pressing the
 * hardware back button. Each action that would discard work or leave the page first shows a YES/NO
 * popup and proceeds only on YES. The back-button path also updates the user's session summary
 * with the minutes elapsed since login, writes it back through manager, and then opens a fresh
 * Login page modally. Audit log entries mark each step.
 */
using Lordalia.Portable;
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
using Lordalia.Portable.Interface;
using Lordalia.Portable.Models;
using Lordalia.Portable.ViewModels;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// With no items selected, the customer page opens directly. Otherwise the user must
        /// confirm first. In both cases the page receives a new FlexiSalesMainNewModel rather than
        /// this page's BindingContext.
        /// </summary>
        public async void AddCustomer_Tapped(object sender, System.EventArgs e)
        {
                var vm = this.BindingContext as FlexiSalesMainNewModel;
                if (vm.ItemsSelected.Count() == 0)
                {
                    await Application.Current.MainPage.Navigation.PushModalAsync(new Add_Or_Update_Customer(new FlexiSalesMainNewModel()));
                }
                else
                {
                    Popup_View v = new Popup_View(pv.ClearMethod("Alert!", "This will Clear Your Selection Of Items, Are you sure do you want to add customer?", "YES", "NO"));
                    if (await v.Show())
                    {
                        await Application.Current.MainPage.Navigation.PushModalAsync(new Add_Or_Update_Customer(new FlexiSalesMainNewModel()));
                    }
                }
        }
        /// <summary>
        /// The returned value reports only whether the popup work was queued on the main thread.
        /// The confirmation and the app close run later inside the lambda. Exceptions thrown there
        /// are not caught by this try/catch.
        /// </summary>
        protected bool Logout()
        {
            AuditController.AuditLog("Lordalia Sale", "attempting for log out");
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    Popup_View v = new Popup_View(pv.ClearMethod("Alert!", "This Will Exit Your App", "YES", "NO"));
                    if (await v.Show())
                    {
                        // On other platforms a YES answer has no further effect here.
                        if (Device.OS == TargetPlatform.Android)
                        {
                            // The busy indicator is shown around the CloseApp call and hidden
                            // again once that call returns.
                            bzIndicator.IsBusy = true;
                            bzIndicator.IsVisible = true;
                            DependencyService.Get<IAndroidMethods>().CloseApp();
                            bzIndicator.IsBusy = false;
                            bzIndicator.IsVisible = false;
                        }
                    }
                });
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Returning true tells Xamarin.Forms that the press was handled, so the default back
        /// navigation does not run. All the real work is queued onto the main thread, and the
        /// method returns before the popup is answered.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    AuditController.AuditLog("Lordalia Sale", "Back button clicked");
                    var vm = this.BindingContext as FlexiSalesMainNewModel;
                    // The two branches differ in their popup text and in crash-record deletion.
                    // Only the branch with items selected calls DeleteCrashed.
                    if (vm.ItemsSelected.Count() > 0)
                    {
                        Popup_View v = new Popup_View(pv.ClearMethod("Alert!", "This will Clear Your Selection Of Items, Are you sure do you want to close?", "YES", "NO"));
                        if (await v.Show())
                        {
                            vm.PaymentButtonEnableDisable = false;
                            // The summary is looked up by location code, user id and POS number
                            // from the cached UserInfo. If no summary is found, the minute update
                            // is skipped but navigation to Login still happens.
                            var SODUserSummary = await manager.SODUserSummaryDetail(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.UserId, FlexiLocalDBController.UserInfo.POSNo);
                            if (SODUserSummary != null)
                            {
                                SODUserSummary.LogoutTime = System.DateTime.Now;
                                TimeSpan span;
                                // For example, a login at 09:00 and a logout at 10:45:30 give a
                                // span of 105.5 minutes. The int cast below truncates this to 105,
                                // which is added to the stored total.
                                span = (TimeSpan)(SODUserSummary.LogoutTime - SODUserSummary.LoginTime);
                                SODUserSummary.NoOfMinutes += (int)span.TotalMinutes;
                                await manager.SODUserSummaryInsertUpdate(SODUserSummary);
                            }
                            FlexiLocalDBController.Instance.DeleteCrashed("crash");
                            AuditController.AuditLog("Lordalia Sale", "Navigating to Login Page");
                            await this.Navigation.PushModalAsync(new Login(new LoginViewModel()));
                        }
                    }
                    else
                    {
                        Popup_View v = new Popup_View(pv.ClearMethod("Alert!", "This Will Exit Your App", "YES", "NO"));
                        if (await v.Show())
                        {
                            vm.PaymentButtonEnableDisable = false;
                            var SODUserSummary = await manager.SODUserSummaryDetail(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.UserId, FlexiLocalDBController.UserInfo.POSNo);
                            if (SODUserSummary != null)
                            {
                                SODUserSummary.LogoutTime = System.DateTime.Now;
                                TimeSpan span;
                                span = (TimeSpan)(SODUserSummary.LogoutTime - SODUserSummary.LoginTime);
                                SODUserSummary.NoOfMinutes += (int)span.TotalMinutes;
                                await manager.SODUserSummaryInsertUpdate(SODUserSummary);
                            }
                            AuditController.AuditLog("Lordalia Sale", "Navigating to Login Page");
                            await this.Navigation.PushModalAsync(new Login(new LoginViewModel()));
                        }
                    }
                });
                // This also returns true when the user later answers NO, so a back press never
                // leaves the page by default.
                return true;
            }
            catch (Exception ex)
            {
                // Only exceptions raised while queuing the lambda reach this handler.
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at OnBackButtonPressed Method " +
                    "  with error Msg" + ex.Message);
                return false;
            }
        }
    }
}
