/*
 * Popup page that lists cancellable bills for the current location and device and lets the user
 * pick one by tapping a row or by scanning or typing a bill barcode into the search box.
 * OnAppearing fills BillCancelList through LoadItems and binds it to the list; the text handler
 * then filters that list or decodes a barcode and hands a matching bill number to the view model.
 * The handlers wrap their work in try/catch blocks that discard the exception, so a failure
 * generally leaves the popup open. Two nested scope classes show an indicator for at least two
 * seconds around a block of work.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.DB;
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

namespace Lordalia.Portable.Pages.BillCancellation
{
	public partial class BillCancellation : PopupPage
	{
		/// <summary>
		/// Shared database controller, used here as the target for audit log entries.
		/// </summary>
		FlexiDBController manager;
		/// <summary>
		/// Snapshot of the loaded rows; it feeds the unfiltered list, the search filter and the
		/// scanned-bill lookup, and stays null until LoadItems reaches its end.
		/// </summary>
		public List<BillCancelModel> BillCancelList;
		public INotifyPropertyChanged Model { get; set; }
		Popup_ViewModel pv = new Popup_ViewModel();
		/// <summary>
		/// Time of the first character and of the latest character in the search box, compared to
		/// tell a barcode scan from typing.
		/// </summary>
		public DateTime startTime;
		public DateTime endTime;
		public BillCancellation(BillCancellationViewModel model)
		{
			try
			{
				manager = FlexiDBController.DefaultManager;
				AuditController.AuditLog("Bill Cancellation", "Opened bill cancellation popup  ", manager);
				Model = model;
				InitializeComponent();
				BindingContext = Model;
				// Background taps do not close the popup, so it closes through its own handlers.
				CloseWhenBackgroundIsClicked = false;
			}
			catch (Exception ex)
			{

			}
		}
		/// <summary>
		/// Returning true consumes the hardware back button, so it cannot dismiss the popup.
		/// </summary>
		protected override bool OnBackButtonPressed()
		{
			return true;
		}
		protected async override void OnAppearing()
		{

			try
			{
				base.OnAppearing();
				await Task.Delay(100);
				txtSearchBillCancellation.Focus();
				var ViewModel = BindingContext as BillCancellationViewModel;
				AuditController.AuditLog("Bill Cancellation", "Loading bill cancellation list ", manager);
				await LoadItems(true);
				list.ItemsSource = BillCancelList;
			}
			catch (Exception ex)
			{

			}

		}
		/// <summary>
		/// Contains no await, so it runs to completion synchronously; ButtonEnDB and RunSpinnerED
		/// are toggled around the load so the view model can disable buttons and show a spinner
		/// while rows are built.
		/// </summary>
		private async Task LoadItems(bool showActivityIndicator)
		{
			try
			{
				var ViewModel = this.BindingContext as BillCancellationViewModel;
				ViewModel.ButtonEnDB = false;
				ViewModel.RunSpinnerED = !(ViewModel.ButtonEnDB);
				// Reads bills for the signed-in user's location and device; the cancel button is
				// hidden when none come back.
				var BillMastList = FlexiLocalDBController.Instance.GetBillMastAsyncForCancel(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.DeviceInfo);
				ViewModel.CancelBillButtonVisibility = BillMastList.Count == 0 ? false : true;
				var ItemList = new ObservableCollection<BillCancelModel>();
				// Each BillMast becomes a display row with its number, date and net total as
				// strings and the current user's name.
				foreach (BillMast item in BillMastList)
				{
					var ViewItem = new BillCancelModel();
					ViewItem.BillNo = item.BillNo.ToString();
					ViewItem.BillDate = item.BillDate.ToString();
					ViewItem.Total = item.NettTotal.ToString();
					ViewItem.User = FlexiLocalDBController.UserInfo.UserName;
					ViewItem.FontAsm = "\uf02c";
					ItemList.Add(ViewItem);
				}
				ViewModel.BillItems = ItemList;
				ViewModel.ButtonEnDB = true;
				ViewModel.RunSpinnerED = !(ViewModel.ButtonEnDB);
				BillCancelList = ItemList.ToList();
			}
			catch (Exception ex)
			{

			}
		}

		private async void ClosePopUp(System.Object sender, System.EventArgs e)
		{
			try
			{
				AuditController.AuditLog("Bill Cancellation", "Closing bill cancellation popup list ", manager);
				await PopupNavigation.Instance.PopAsync(true);
			}
			catch
			{

			}
		}
		private void CancelBillTransaction(System.Object sender, System.EventArgs e)
		{
			try
			{
				var viewModel = BindingContext as BillCancellationViewModel;
				AuditController.AuditLog("Bill Cancellation", " Cancel Bill Transaction" + FlexiLocalDBController.UserInfo.DeviceInfo);
				PopupNavigation.Instance.PopAsync(true);
			}
			catch (Exception ex)
			{

			}
		}
		private async void BillCancel_ItemTapped(System.Object sender, ItemTapEventArgs e)
		{
			var viewModel = BindingContext as BillCancellationViewModel;
		}
		/// <summary>
		/// SelectedBillItem is set before BillCancelCommand runs, then the choice is logged and the
		/// popup closes. If the tapped item is not a BillCancelModel, item.BillNo throws after the
		/// command has run, the catch swallows it and the popup stays open.
		/// </summary>
		private void SelectedBillItem(System.Object sender, ItemTappedEventArgs e)
		{
			try
			{
				var item = e.Item as BillCancelModel;
				var billModel = this.BindingContext as BillCancellationViewModel;
				billModel.SelectedBillItem = item;
				billModel.BillCancelCommand.Execute(null);
				AuditController.AuditLog("BillCancel Select", "Selected an " + item.BillNo + " item from auto complete");
				PopupNavigation.Instance.PopAsync(true);
			}
			catch (Exception ex)
			{

			}
		}
		/// <summary>
		/// Two modes, chosen by whether the user holds an access entry named onlybarcode (compared
		/// in lower case). With it, only near-instant input counts as a scan; without it, the text
		/// also filters the list. In both modes, text longer than 12 characters is decoded as a
		/// barcode.
		/// </summary>
		private async void SearchBillCancel_TextChanged(object sender, TextChangedEventArgs e)
		{
			try
			{
				var viewModel = BindingContext as BillCancellationViewModel;
				int countBarcode = FlexiLocalDBController.UserAccessList.Where(a => { return (a.SubModuleName.ToLower() == "onlybarcode") && (a.IsAccess); }).Count();
				if (countBarcode > 0)
				{
					// startTime is reset when the box was empty or now holds one character; every
					// later change moves endTime forward.
					if (string.IsNullOrWhiteSpace(e.OldTextValue))
					{
						startTime = DateTime.Now;
					}
					if (e.NewTextValue.Length > 0 && e.NewTextValue.Length == 1)
					{
						startTime = DateTime.Now;
					}
					else
					{
						endTime = DateTime.Now;
					}
					if (e.NewTextValue.Length > 12)
					{
						// The gap is truncated to whole milliseconds, so input passes only if all
						// characters arrived within under 1 ms: a first character at T and the
						// 13th at T+0.4 ms give 0 and are accepted, while the 13th at T+5 ms gives
						// 5 and is rejected as typed.
						if ((int)(endTime - startTime).TotalMilliseconds > 0)
						{
							Application.Current.MainPage.DisplayAlert("Info", "Scan the Barcode", "Return");
							txtSearchBillCancellation.Text = "";
							txtSearchBillCancellation.Focus();
							return;
						}
						try
						{
							AuditController.AuditLog("BillCancel", "Scanned Bill With Barcode : " + txtSearchBillCancellation.Text);
							string lenText = txtSearchBillCancellation.Text;
							// The first character gives the bill number's length N, and the number
							// is the last N characters: for "5ABCDEFG12345" (13 characters) N is 5
							// and Substring(8, 5) gives "12345". A non-digit first character or an
							// N longer than the text throws, which the catch below logs.
							var lenString = lenText.Substring(0, 1);

							var BillNumber = lenText.Substring((lenText.Length - Convert.ToInt32(lenString)), Convert.ToInt32(lenString));
							AuditController.AuditLog("BillCancel", "Scanned Bill No : " + BillNumber);
							// The decoded number must equal a loaded row's BillNo exactly; the
							// view model then loads that bill and the popup closes.
							if (BillCancelList.Where(a => a.BillNo == BillNumber).Count() > 0)
							{
								await viewModel.GetBillCancelDataWithBillNo(BillNumber);
								txtSearchBillCancellation.Text = "";
								await PopupNavigation.Instance.PopAsync(true);
							}
							else
							{
								AuditController.AuditLog("BillCancel", "Scanned Bill No : " + BillNumber + ".Not Found in the List");
								Application.Current.MainPage.DisplayAlert("Info", "Bill Not Found", "Return");
								txtSearchBillCancellation.Text = "";
								txtSearchBillCancellation.Focus();
							}
						}
						catch (Exception ex)
						{
							AuditController.AuditLog("BillCancel Exception", "Exception with Scanned Bill No : " + txtSearchBillCancellation.Text + " and Error Msg :" + ex.Message);
							return;
						}
					}
				}
				else
				{
					// Empty text restores the full list; otherwise rows whose BillNo contains the
					// text are shown, evaluated lazily from the snapshot.
					if (string.IsNullOrEmpty(e.NewTextValue))
						list.ItemsSource = BillCancelList;
					else
						list.ItemsSource = BillCancelList.Where(x => x.BillNo.Contains(e.NewTextValue));
					// Same decoding and lookup as the scan mode but without the timing check, so a
					// typed string of 13 or more characters is decoded too.
					if (e.NewTextValue.Length > 12)
					{
						try
						{
							AuditController.AuditLog("BillCancel", "Scanned Bill With Barcode : " + txtSearchBillCancellation.Text);
							string lenText = txtSearchBillCancellation.Text;
							var lenString = lenText.Substring(0, 1);

							var BillNumber = lenText.Substring((lenText.Length - Convert.ToInt32(lenString)), Convert.ToInt32(lenString));
							AuditController.AuditLog("BillCancel", "Scanned Bill No : " + BillNumber);
							if (BillCancelList.Where(a => a.BillNo == BillNumber).Count() > 0)
							{
								await viewModel.GetBillCancelDataWithBillNo(BillNumber);
								txtSearchBillCancellation.Text = "";
								await PopupNavigation.Instance.PopAsync(true);
							}
							else
							{
								AuditController.AuditLog("BillCancel", "Scanned Bill No : " + BillNumber + ".Not Found in the List");
								Application.Current.MainPage.DisplayAlert("Info", "Bill Not Found", "Return");
								txtSearchBillCancellation.Text = "";
								txtSearchBillCancellation.Focus();
							}
						}
						catch (Exception ex)
						{
							AuditController.AuditLog("BillCancel Exception", "Exception with Scanned Bill No : " + txtSearchBillCancellation.Text + " and Error Msg :" + ex.Message);
							return;
						}
					}
				}

			}
			catch (Exception ex)
			{

			}
		}

		/// <summary>
		/// Shows an indicator for the life of a using block, keeping it visible at least 2000 ms
		/// from construction: Dispose schedules the hide after that delay on the current
		/// synchronization context. FromCurrentSynchronizationContext throws when there is no
		/// context, and the catch then leaves the indicator showing, so dispose it on the UI
		/// thread. With showIndicator false nothing is shown or hidden.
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
						indicatorDelay = Task.Delay(2000);
						SetIndicatorActivity(true);
					}
					else
					{
						indicatorDelay = Task.FromResult(0);
					}
				}
				catch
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
				catch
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
				catch
				{


				}
			}
		}
		/// <summary>
		/// Same timing as ActivityIndicatorScope, but drives a RadBusyIndicator's IsBusy instead of
		/// IsRunning.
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
						indicatorDelay.ContinueWith(t => SetIndicatorActivity(false), TaskScheduler.FromCurrentSynchronizationContext());

					}
				}

				catch (Exception ex)
				{

				}
			}
		}
	}
}
