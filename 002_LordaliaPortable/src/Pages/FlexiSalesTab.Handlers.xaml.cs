namespace Lordalia.Portable.Pages {
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Rg.Plugins.Popup.Services;
    using Lordalia.Portable.DB;
    using Lordalia.Portable.ViewModels;
    using static Lordalia.Portable.Controller.AuditController;
    
    
    public partial class FlexiSalesTab : global::Xamarin.Forms.ContentPage {
        
        /// <summary>
        /// Same flow as OnBackButtonPressed, but it shows the busy indicator around the summary
        /// save and navigation. The confirm button reads "Logout" when items are selected. It
        /// returns before the user answers.
        /// </summary>
        public void NewLogout() {
			try{
                Device.BeginInvokeOnMainThread( async() =>
                {
                    // Assumes BindingContext is a FlexiSalesMainNewModel.
                    var vm = this.BindingContext as FlexiSalesMainNewModel;
                    if (vm.ItemsSelected.Count() > 0)
                    {


                        var popup = new Popup_View(pv.ClearMethod("Alert!", "This will Clear Your Selection Of Items, Are you sure do you want to close and logout", "Logout", "NO"));
                        var result = await popup.Show();
                        if(result == true)
                        {

                            vm.PaymentButtonEnableDisable = false;
                            // Shown before the awaits and hidden only after Login has been pushed.
                            bzIndicator.IsBusy = true;
                            bzIndicator.IsVisible = true;
                            var SODResult = await manager.SODUserSummaryDetail(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.UserId, FlexiLocalDBController.UserInfo.POSNo);
                            if (SODResult != null)
                            {

                                SODResult.LogoutTime = DateTime.Now;
                                TimeSpan time = (TimeSpan)(SODResult.LogoutTime - SODResult.LoginTime);
                                SODResult.NoOfMinutes = SODResult.NoOfMinutes + (int)time.TotalMinutes;
                                await manager.SODUserSummaryInsertUpdate(SODResult);
                            }

                            // Crash data is cleared only in this branch, with items selected. The
                            // exit branch below keeps it.
                            FlexiLocalDBController.Instance.DeleteCrashed("crash");
                            AuditLog("Lordalia Sale", "Navigating to login from logout", null);
                            await Navigation.PushModalAsync(new Login(new LoginViewModel()));

                            bzIndicator.IsBusy = false;
                            bzIndicator.IsVisible = false;
                        }


                    }
                    else
                    {

                        AuditLog("Lordalia Sale", "Attempting for logout", null);
                        var popup0 = new Popup_View(pv.ClearMethod("Alert!", "This Will Exit Your App", "YES", "NO"));
                        var result0 = await popup0.Show();
                        if (result0 == true)
                        {
                            vm.PaymentButtonEnableDisable = false;
                            bzIndicator.IsBusy = true;
                            bzIndicator.IsVisible = true;
                            var SODResult = await manager.SODUserSummaryDetail(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.UserId, FlexiLocalDBController.UserInfo.POSNo);
                            if (SODResult != null)
                            {
                                SODResult.LogoutTime = DateTime.Now;
                                TimeSpan time = (TimeSpan)(SODResult.LogoutTime - SODResult.LoginTime);
                                SODResult.NoOfMinutes = SODResult.NoOfMinutes + (int)time.TotalMinutes;
                                await manager.SODUserSummaryInsertUpdate(SODResult);
                            }

                            AuditLog("Lordalia Sale", "Navigating to login from logout", null);
                            var newModel = new FlexiSalesMainNewModel();
                            newModel.ItemsSelected = new ObservableCollection<CartItem>();
                            await Navigation.PushModalAsync(new Login(new LoginViewModel()));
                            bzIndicator.IsBusy = false;
                            bzIndicator.IsVisible = false;

                        }
                    }
                    
                
                });
			}
			catch (Exception ex)
			{
				// Only errors from queueing reach here. Exceptions inside the async lambda are not
				// caught by this try.
				AuditLog("Exception at Lordalia Sales", "Exception at NewLogOut Method with  with error Msg" + ex.Message, null);
			}
		}
		/// <summary>
		/// A tapped sub-item opens the editor for its parent cart line, chosen by the parent's
		/// MenuRawType: "combi" opens CMY, "modifier" opens Modifier, "cyo" opens CYO. Promo
		/// sub-items open nothing.
		/// </summary>
		private async void SubItemListView_ItemTapped(object sender, Telerik.XamarinForms.DataControls.ListView.ItemTapEventArgs e)
		{
            var vm = this.BindingContext as FlexiSalesMainNewModel;
            try
            {
                var subItem = e.Item as CMYSUBItemDisplay;
                // Case-insensitive check. A null CmyType throws and is only logged by the catch
                // below.
                if (subItem.CmyType.ToLower() != "promo")
                {
                    // Parent line found by case-insensitive SKU match. With duplicate lines the
                    // first is edited, and no match passes null on.
                    var varData = vm.ItemsSelected.Where(a => a.SkuCode.ToLower() == subItem.MainSKUCode.ToLower()).FirstOrDefault();
                    // A SKU missing from CMYMenuRawLinkMaster throws here. The catch logs it, and
                    // no editor opens.
                    var varSKUType = FlexiLocalDBController.CMYMenuRawLinkMaster.Where(a => a.ItemCode.ToLower() == subItem.MainSKUCode.ToLower()).FirstOrDefault().MenuRawType;
                    
                        if (varSKUType.ToLower() == "combi")
                        {
                            var varCombiGroupCMY = FlexiLocalDBController.CMYMenuRawCyoMaster.Where(a => a.CyoCode.ToLower() == subItem.MainSKUCode.ToLower());
                            var varCombiGroupCMYIndex = false;
                            // A combi is editable if any of its main groups has a group whose mode
                            // is not "forced". The scan stops at the first one found.
                            foreach (var varGroupData in varCombiGroupCMY)
                            {
                                var varCyoGroups = FlexiLocalDBController.CMYMenuRawCyoGroups.Where(a => a.CyoMainGroup.ToLower() == varGroupData.CyoMainGroup.ToLower() && a.CyoGroupMode.ToLower() != "forced");
                                if (varCyoGroups != null && varCyoGroups.Count() > 0)
                                {
                                    varCombiGroupCMYIndex = true;
                                    break;
                                }
                            }
                            if (varCombiGroupCMYIndex)
                            {
                                await PopupNavigation.Instance.PushAsync(new CMY(new COMBIViewModel(varData, 0)), true);
                            }
                            else
                            {
                                // Reached when every group is forced, and also when the combi has
                                // no main groups at all.
                                pv.PopupAlertMethod("Note", "These are forced items,You can't modify", "Return");
                            }
                        }
                        // Independent checks. Since the type strings differ, at most one editor
                        // opens.
                        if (varSKUType.ToLower() == "modifier")
                        {
                            await PopupNavigation.Instance.PushAsync(new Modifier(new ModifierViewModel(varData, 0)), true);
                        }
                        if (varSKUType.ToLower() == "cyo")
                        {
                            await PopupNavigation.Instance.PushAsync(new CYO(new CYOViewModel(varData, 0)), true);
                        }
                }
                
            }
            catch (Exception ex)
            {
                AuditLog("Exception at Lordalia Sales", "Exception at SendItemListview_itemTapped Method with  with error Msg" + ex.Message, null);
            }
		}
		/// <summary>
		/// Editing is refused during a bill refund or a bill cancellation. Refund is checked first.
		/// </summary>
		private async void DetailPopup_Tapped(object sender, System.EventArgs e)
		{
			try{
                var vmain = (this.BindingContext as FlexiSalesMainNewModel);
                if (vmain.BillRefundEnable == true)
                {
                   pv.PopupAlertMethod("No Access", "You donot have a permission to edit the details at Bill Refund", "Return");
                }
                else
                {
                    var vmainPOS = this.BindingContext as FlexiSalesMainNewModel;
                    if (vmainPOS.BillCancelNo > 0)
                    {

                        pv.PopupAlertMethod("No Access", "You donot have a permission to edit the details at Bill Cancel", "Return");
                    }
                    else
                    {
                        // While BoolNumberButtonVisible is true, a tap only calls
                        // HideOrShowMainList(true) and opens no popup.
                        if (vmain.BoolNumberButtonVisible == false)
                        {
                            AuditLog("Lordalia Sale", "Opening Item In Popup ", null);
                            // The sender is identified by its ToString text containing the control
                            // type name. Any other sender falls back to the line in
                            // StaticCartItem, matched by SKU and line number.
                            var main = sender.ToString();
                            CartItem Cartitem = null;
                            if (main.Contains("Label"))
                                Cartitem = (CartItem)(sender as Label).BindingContext;
                            else if (main.Contains("Button"))
                                Cartitem = (CartItem)(sender as Button).BindingContext;
                            else if (main.Contains("Image"))
                                Cartitem = (CartItem)(sender as Image).BindingContext;
                            else
                            {
                                var vm1 = this.BindingContext as FlexiSalesMainNewModel;
                                // If no line matches, Cartitem is null and is passed to the popup
                                // as is.
                                Cartitem = vm1.ItemsSelected.Where(a => a.SkuCode.ToLower() == vm1.StaticCartItem.SkuCode.ToLower() && a.LineNo == vm1.StaticCartItem.LineNo).FirstOrDefault();
                            }

                            await PopupNavigation.Instance.PushAsync(new CartDetailPopup(new PopupItemModel(Cartitem)), true);

                        }
                        else
                            vmain.HideOrShowMainList(true);
                    }
                }
			}
			catch (Exception ex)
			{
				AuditLog("Exception at Lordalia Sales", "Exception at DetailPopup_Tapped Method with  with error Msg" + ex.Message, null);
			}
		
		}
		private void Keyboard_Tapped(object sender, EventArgs e)
		{
			try
            {
				var vm = this.BindingContext as FlexiSalesMainNewModel;
				// The entry and the view model's scanned and searched text are cleared first, so
				// an earlier scan or search does not carry over.
				EditscanEntry.Text = string.Empty;
				EditscanEntry.Focus();
				vm.ScannerEntryVisibility = false;
				vm.EditScanEntryVisibility = true;
				vm.ScannedText = string.Empty;
				vm.SearchedText = string.Empty;
			}
			catch (Exception ex)
			{
				AuditLog("Exception at Lordalia Sales", "Exception at Keyboard_Tapped Method with  with error Msg" + ex.Message, null);
			}
		}
        /// <summary>
        /// Losing focus swaps back to scanEntry and focuses it, so the next scanner input lands
        /// there.
        /// </summary>
        private void EditscanEntry_Unfocused(object sender, FocusEventArgs e)
        {
            try{
                EditscanEntry.IsVisible = false;
                scanEntry.IsVisible = true;
                scanEntry.Focus();
            } catch(Exception) {

            }
        }
        private void EditKeyboardicon_Tapped(object sender, EventArgs e)
        {
            try{
                EditscanEntry.IsVisible = true;
                EditscanEntry.Text = "";
                scanEntry.IsVisible = false;

                EditscanEntry.Focus();
            } catch(Exception) {

            }
        }
        private async void ItemSearchImg_Tapped(object sender, EventArgs e)
        {
            try{
                var vm = this.BindingContext as FlexiSalesMainNewModel;
                vm.Scannerentryunfocus = true;

                await PopupNavigation.Instance.PushAsync(new ItemSearchPopup(new ItemSearchViewModel ()), true);
            } catch(Exception ex) {
                AuditLog("Exception at Lordalia Sales", "Exception at ItemSearchImg_Tapped Method with  with error Msg" + ex.Message, null);
            }
        }
        private async void CustomerSerch_Tapped(object sender, EventArgs e)
        {
            try
            {
                await PopupNavigation.Instance.PushAsync(new AddSearchCustmerPopup(new AddCustomerViewModel()), true);
            }
            catch(Exception) {

            }
        }
        private void BtnCombiItem_Clicked(object sender, EventArgs e)
        {
            try
            {
                var item = (CartItem)(sender as Label).BindingContext;
                // Toggles the combo detail of the tapped line.
                item.CombiVisibility = item.CombiVisibility ? false : true;
            } catch(Exception) {

            }
        }
        private void BtnDisplayImage_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Each list is inverted on its own. If their visibilities ever differ, a tap keeps
                // them out of step rather than setting all alike.
                radListViewCategory.IsVisible = radListViewCategory.IsVisible ? false : true;
                lstFulleItems.IsVisible = lstFulleItems.IsVisible ? false : true;
                radListViewDepartment.IsVisible = radListViewDepartment.IsVisible ? false : true;
            } catch(Exception) {

            }
        }
        public bool IsNumber(string input)
        {
            // Digits, optionally followed by a point and up to three decimals. "12", "12." and
            // "1.250" pass. "", ".5", "-1" and "1.2345" fail. $ also matches before a final
            // newline, so "5\n" passes. A null input throws.
            return Regex.IsMatch(input, @"^\d+(?:\.\d{0,3})?$");
        }
        private void btnOkkey_Clicked(object sender, EventArgs e)
        {
            var vm = (this.BindingContext as FlexiSalesMainNewModel);
            var keyboardvalue = 1.0;
            try
            {
                if (!string.IsNullOrWhiteSpace(vm.QtyentryStr))
                {
                    // The \r is stripped only for this check. The conversion below reads the
                    // original string.
                    if (!IsNumber(vm.QtyentryStr.Replace("\r", string.Empty)))
                    {
                        pv.PopupAlertMethod("Info", "Characters/Special symbols/More than 3 Decimal Positions not allowed " + vm.QtyentryStr, "Return");
                    }
                    else if (!vm.IsDotEnable && vm.QtyentryStr.Contains("."))
                    {
                        pv.PopupAlertMethod("Info", "Decimal not allowed for this item.", "Ok");
                    }
                    else
                    {
                        // Invariant culture makes "." the decimal separator whatever the device
                        // locale, so "2.5" gives 2.5. Multiplying by 1.0 leaves the value
                        // unchanged.
                        keyboardvalue = Convert.ToDouble(vm.QtyentryStr, System.Globalization.CultureInfo.InvariantCulture) * keyboardvalue;
                        
                        // The regex allows no sign, so the value is never negative. Only zero, as
                        // in "0" or "0.000", reaches the minimum-quantity alert.
                        if (keyboardvalue != 0)
                        {
                            vm.Count = 0;
                            vm.OkKeyCommand.Execute(null);
                            // The number pad closes only on an accepted quantity. After any alert
                            // it stays open for correction.
                            lstNumbers.IsVisible = false;
                        }
                        else if (keyboardvalue <= 0)
                        {
                            pv.PopupAlertMethod("Alert", "Please Enter Minimum  Quantity", "Ok");
                        }
                    }

                }
                else
                {
                    // Whitespace-only input counts as empty.
                    pv.PopupAlertMethod("Alert", "Entry is Empty.Please Enter Quantity", "Ok");
                }
            }
            catch (Exception ex)
            {
                AuditLog("Exception at Lordalia Sales", "Exception at btnOkKey_Clicked Method with  with error Msg : " + ex.Message, null);
            }
        }
        private void btnBackkey_Clicked(object sender, EventArgs e)
        {
            var vm = (this.BindingContext as FlexiSalesMainNewModel);
            vm.BackKeyCommand.Execute(null);
            // The back key always hides the number pad after running the command.
            lstNumbers.IsVisible = false;
        }
    }
}
