/*
 * Shows a list of product modules bound to an InititalViewModel and routes each tapped entry to
 * one of that view model's commands by matching words in the entry's product name. The constructor
 * sets the binding context and then runs the model's load command. A tap hides the list, shows a
 * busy indicator around the chosen command, and then restores the list. The hardware back button
 * asks for confirmation in a popup and, on yes, pushes the login page modally, with audit entries
 * written at each of these steps.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using Newtonsoft.Json;
using System.Linq;
using System.Globalization;
using System.Threading.Tasks;
using Lordalia.Portable.DB;
using Lordalia.Portable.ViewModels;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.Controller;

namespace Lordalia.Portable.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InitialPage : ContentPage
	{
		public INotifyPropertyChanged Model { get; set; }
        /// <summary>
        /// Shared popup helper, used by the constructor's error path, the disabled branch of the
        /// tap handler and the back-button confirmation.
        /// </summary>
        Popup_ViewModel pv = new Popup_ViewModel();
		public InitialPage(InititalViewModel model)
		{
			try
			{
				Model = model;

				// Build the page.
				InitializeComponent();
				// The tap handler later reads this back as an InititalViewModel, so it must be the
				// same object passed to the constructor.
				BindingContext = Model;
                AuditController.AuditLog("Module Page", "Module Selection page loaded", null);
                model.LoadCommand.Execute(null);
            }
			catch (Exception e)
			{
                AuditController.AuditLog("Module Page", "Error Occured in Initial page loading", null);
                pv.PopupAlertMethod("alert", "Exception at appearing", "Return");

            }
		}
		/// <summary>
		/// Builds a day-month-year string, so day 5 of month 3 gives "05-Mar-" followed by the year
		/// padded to four digits.
		/// </summary>
		public string GenerateddMMyyyDate(DateTime dt)
		{
			string date = "";
			try
			{
				string day = dt.Day.ToString("00");
				// Formatting the month as "00" and converting it back leaves the same number from
				// 1 to 12, and Substring keeps the first three letters of the en-US month name.
				string month = CultureInfo.GetCultureInfoByIetfLanguageTag("en-US").DateTimeFormat.GetMonthName(Convert.ToInt32(dt.Month.ToString("00"))).ToString().Substring(0, 3);
				string year = dt.Year.ToString("0000");
				date = day + "-" + month + "-" + year;
				return date;
			}
			catch (Exception e)
			{
				// Any formatting failure yields the empty string rather than an exception.
				return date;
			}
		}
		protected override async void OnAppearing()
        {
            
            try
			{
                base.OnAppearing();
                // Makes the list visible again each time the page appears, because the tap handler
                // hides it and the billing branch does not restore it.
                itemsList.IsVisible = true;
                
            }
            catch (Exception e)
			{
            }
           
					
        }
		async void RadListView_ItemTapped(System.Object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
		{
			try
			{
                itemsList.IsVisible = false;
                InititalViewModel vm = BindingContext as InititalViewModel;
                bzIndicator1.IsVisible = true;
                bzIndicator1.IsRunning = true;
                // The one-second pause lets the busy indicator show before the chosen command
                // runs.
                await Task.Delay(1000);
                // When products are disabled, no command runs: a popup is shown and the list and
                // indicator are reset instead.
                if (vm.ProductEnableDisable)
                {
                   ProductTypes selection =  e.Item as ProductTypes;
                    // Names are lowercased and tested in this order, and the first match wins, so
                    // a name containing both "masters" and "import" takes the masters branch.
                    if (selection.ProductName.ToLower().Contains("masters"))
                    {
                        AuditController.AuditLog("IN", "User Selected Masters Download Items Module", null);
                        vm.LoadMastersCommand.Execute(null);
                        itemsList.IsVisible = true;
                    }
                    else if (selection.ProductName.ToLower().Contains("import"))
                    {
                        AuditController.AuditLog("IN", "User Selected Export New Download Items Module", null);
                        vm.LoadNewMastersCommand.Execute(null);
                        itemsList.IsVisible = true;
                    }
                    else if (selection.ProductName.ToLower().Contains("billing"))
                    {
                        AuditController.AuditLog("Navigate", "User navigating to flexi module", null);
                        vm.NavigateToFlexiSale.Execute(null);
                    }
                    else if (selection.ProductName.ToLower().Contains("promo"))
                    {
                        AuditController.AuditLog("IN", "User navigating to promo module", null);
                        vm.LoadPromosCommand.Execute(null);
                        itemsList.IsVisible = true;
                    }
                    else if (selection.ProductName.ToLower().Contains("download bills"))
                    {
                        AuditController.AuditLog("IN", "User navigating to download bills module", null);
                        vm.BillsDownloadCommand.Execute(null);
                        itemsList.IsVisible = true; 
                    }
                    else
                    {
                        itemsList.IsVisible = true;
                    }

                    await Task.Delay(1000);
                    bzIndicator1.IsVisible = false;
                    bzIndicator1.IsRunning = false;
                }
                else
                {
                   
                    pv.PopupAlertMethod("alert", "Exception at appearing", "Return");
                    bzIndicator1.IsVisible = false;
                    bzIndicator1.IsRunning = false;
                    itemsList.IsVisible = true;

                }
			}
			catch (Exception en)
			{
				// Resetting the indicator and list here keeps the page usable after a failed
				// selection.
				AuditController.AuditLog("Module Page", "Error at module selection due to " + en.Message, null);
				bzIndicator1.IsVisible = false;
				bzIndicator1.IsRunning = false;
				itemsList.IsVisible = true;
				
			}
		}

		/// <summary>
		/// Returns true at once to cancel the default back navigation, so the confirmation popup
		/// runs afterwards on the main thread and the user's answer never changes the return value.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			try
            { 
                    Device.BeginInvokeOnMainThread(async () =>
           

                {
                    AuditController.AuditLog("Module Page", "User clicked on back button", null);
                    Popup_View modal = new Popup_View(pv.ClearMethod("Alert!", "This Will Exit Your App", "YES", "NO"));
               
                    
                    if ((await modal.Show()))
                    {
                        AuditController.AuditLog("Module Page", "Navigating to login page from Initial Page", null); 
                        {
                   
                        // The login page is pushed modally on top of the current main page instead
                        // of replacing it.
                        await Application.Current.MainPage.Navigation.PushModalAsync(new Login(new LoginViewModel()));
                
                        }
                    }
                });
				return true;
			}
			catch (Exception e)
			{
                AuditController.AuditLog("Module Page", "Error at navigating from module page to Login page on Back button clicked due to "+e.Message, null);
                return false;
			}
		}
    }
}
