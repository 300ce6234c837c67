/*
 * Reprints kitchen order tickets (KOTs) for a bill the user selects. BillReprintCommand reads the
 * bill's KOT transaction rows and the current POS counter. Only when that counter has KOTPrint set
 * does it pass the rows to PrintKOT. PrintKOT splits the rows by KOT number and finds each
 * ticket's kitchen printer through the SKU of the ticket's first row. It lays the ticket out as
 * fixed-width text with PrinterAlignments and GeneratePrinterLines, then sends it once per
 * configured copy to a network, Bluetooth or USB printer. PrintKOTOld and PrintKOTString form a
 * second path: it builds a differently laid-out ticket and looks up the printer settings again for
 * each copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Lordalia.Portable.DB;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.Interface;
using Lordalia.Portable.SqliteModel;
using Xamarin.Forms;

namespace Lordalia.Portable.ViewModels
{
	public class KotBillReprintViewModel : ViewModelBase
	{
		FlexiDBController Manager;

		private BillKotReprintModel selectedBillItem;
		private string sysDateCol;
		private string normalDate;
		private string offsetDate;
		private bool runSpinnerED;
		private bool buttonEnDB;
		public ObservableCollection<BillKotReprintModel> billItems;
		private bool isSelected;
		/// <summary>
		/// Null assignments are ignored, so once a bill is chosen the binding cannot clear it. The
		/// "please select" alert in BillReprintCommand can therefore only appear before the first
		/// selection.
		/// </summary>
		public BillKotReprintModel SelectedBillItem
		{
			get { return selectedBillItem; }
			set
			{
				if (value != null)
				{
					selectedBillItem = value;
					OnPropertyChanged("SelectedBillItem");
				}
			}
		}
		/// <summary>
		/// As with the other string properties below, a null value is dropped without raising
		/// PropertyChanged, so the previous text stays.
		/// </summary>
		public string SysDateCol
		{
			get { return sysDateCol; }
			set
			{
				if (value != null)
				{
					sysDateCol = value;
					OnPropertyChanged("SysDateCol");
				}
			}
		}

		public string NormalDate
		{
			get { return normalDate; }
			set
			{
				if (value != null)
				{
					normalDate = value;
					OnPropertyChanged("NormalDate");
				}
			}
		}

		public string OffsetDate
		{
			get { return offsetDate; }
			set
			{
				if (value != null)
				{
					offsetDate = value;
					OnPropertyChanged("OffsetDate");
				}
			}
		}

		public bool RunSpinnerED
		{
			get { return runSpinnerED; }
			set { runSpinnerED = value; OnPropertyChanged(nameof(RunSpinnerED)); }
		}
		public bool ButtonEnDB
		{
			get { return buttonEnDB; }
			set
			{ buttonEnDB = value; OnPropertyChanged(nameof(ButtonEnDB)); }
		}

		public Command LoadBillsCommand { get; set; }
		public Command BillReprintCommand { get; set; }
		public ObservableCollection<BillKotReprintModel> BillItems
		{
			get { return billItems; }
			set { billItems = value; OnPropertyChanged("BillItems"); }
		}
		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				isSelected = value;
				OnPropertyChanged(nameof(IsSelected));
			}
		}

		/// <summary>
		/// Popup helper used for every alert raised by the command and the print methods.
		/// </summary>
		Popup_ViewModel pv = new Popup_ViewModel();
		/// <summary>
		/// Sets up the reprint command. Any exception during setup is swallowed, leaving the
		/// members after the failing step unassigned.
		/// </summary>
		public KotBillReprintViewModel()
		{
			try
			{
				ButtonEnDB = true;
				BillItems = new ObservableCollection<BillKotReprintModel>();
				Manager = FlexiDBController.DefaultManager;

				BillReprintCommand = new Command(async () =>
				{
					if (SelectedBillItem == null)
					{
						pv.PopupAlertMethod("Required", "Please select Bill to Reprint", "Return");
						return;
					}
					else
					{
						// Reads the KOT transaction rows stored for the selected bill at this
						// location and device. The call is not awaited, and its result is
						// enumerated directly by ToList below.
						var lstKotData = FlexiLocalDBController.Instance.GetBillTranKOTAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.DeviceInfo, SelectedBillItem.BillNo);

						var POScounterData = await FlexiLocalDBController.Instance.GetSingleTransactionPOSCounterAsync(FlexiLocalDBController.UserInfo.LocCode, FlexiLocalDBController.UserInfo.POSNo.ToString());
						// KOT printing must be enabled on the user's POS counter, otherwise only
						// an alert is shown. A null row list is skipped without any message.
						if (POScounterData.KOTPrint == true)
						{
							if (lstKotData != null)
							{
								// PrintKOT is async void, so the command returns before printing
								// finishes and print errors never reach it.
								PrintKOT(lstKotData.ToList(), POScounterData);
							}
						}
						else
						{
							pv.PopupAlertMethod("Oops", "KOT Print not enabled for this POS", "Return");
						}
					}
					return;
				});
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Prints one ticket per distinct KOT number in lstTran, using tran for the POS number and
		/// the copy count. Callers cannot await it. The outer catch swallows every failure. Because
		/// the inner catch sits inside the loop, an error on one ticket moves on to the next
		/// ticket.
		/// </summary>
		public async void PrintKOT(List<BillTran> lstTran, TransactionPOSCounterLocal tran)
		{
			try
			{
				PrinterAlignments objPrinter = new PrinterAlignments();

				ObservableCollection<BillTran> varBillTranData = lstTran.ToObservableCollection<BillTran>();

				// Rows with a null or empty KOTNO never appear on any ticket.
				var varDistinctKOTNo = lstTran.Where(a => !string.IsNullOrEmpty(a.KOTNO)).Select(a => a.KOTNO).Distinct();

				int intColumnPrinter = 40;
				foreach (var varItemDat in varDistinctKOTNo)
				{
					string strKitSecCode = string.Empty;

					if (varItemDat != null)
					{
						// Gathers every row of this ticket, comparing KOT numbers without regard
						// to case; for example, rows marked "k12" and "K12" land on the same
						// ticket.
						var varKOTData = varBillTranData.Where(a => a.KOTNO != null && a.KOTNO.ToLower() == varItemDat.ToLower());

						if (varKOTData != null)
						{
							try
							{
								// Only the first row's SKU decides the kitchen section, and with
								// it the printer, for the whole ticket. If the SKU or the printer
								// settings are not found, the ticket is skipped without an alert.
								SKUDetailsLocal tesData = FlexiLocalDBController.Instance.GetSingleSKUFull(varKOTData.FirstOrDefault().SkuCode);
								if (tesData != null)
								{
									strKitSecCode = tesData.KitSectionCode;
									KitchenPrinterLocal varPrinterSettings = FlexiLocalDBController.Instance.GetKitchenPrintersLocalByCode(strKitSecCode);
									if (varPrinterSettings != null)
									{
										int intFlag = 1;

										if (!string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
										{
											// Network printers ("n" in any case) get 40 columns.
											// Any other non-blank type, including "b" and "u",
											// gets 30, and a blank type falls back to 40.
											intColumnPrinter = varPrinterSettings.PrinterType.ToLower() == "n" ? 40 : 30; ;
										}
										else
										{
											intColumnPrinter = 40;
										}
										if (intFlag == 1)
										{

											System.Text.StringBuilder sbPrint = new System.Text.StringBuilder();
											sbPrint.Length = 0;
											string strPrintClear = "";
											// Control characters ASCII 27 and 109, appended after
											// the trailing blank lines of the ticket.
											strPrintClear = Convert.ToChar(27).ToString() + Convert.ToChar(109).ToString();
											sbPrint.Append(objPrinter.AlignCentre("KOT", intColumnPrinter));
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(objPrinter.AlignCentre(FlexiLocalDBController.UserInfo.LocName, intColumnPrinter));
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(objPrinter.AlignCentre(varPrinterSettings.KitchenName, intColumnPrinter));
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString()));
											sbPrint.Append(Environment.NewLine);
											// Two-part lines split the width into halves: at 40
											// columns each side is padded to 20 and the halves are
											// joined by a space.
											sbPrint.Append(objPrinter.AlignLeft("POS :" + tran.PosNo,
																					intColumnPrinter / 2) + " " + objPrinter.AlignRight(
																																		"UID :" + FlexiLocalDBController.UserInfo.UserId,
																																		intColumnPrinter / 2));
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(objPrinter.AlignLeft("KOT No :" + varItemDat.ToUpper(), intColumnPrinter / 2) + " " +
																objPrinter.AlignRight("Bill No :" + varKOTData.FirstOrDefault().BillNo, intColumnPrinter / 2));
											sbPrint.Append(Environment.NewLine);
											// Stamps the time of the reprint, not a time stored on
											// the bill.
											sbPrint.Append(objPrinter.AlignLeft("Date :" + DateTime.Now.ToString("dd-MMM-yyyy hh:mm:ss"), intColumnPrinter));
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString()));
											sbPrint.Append(Environment.NewLine);
											string itemPadding, qtyPadding;
											// Item and quantity column widths are 30 and 10 at 40
											// columns, and 25 and 5 at 30 columns, with a space
											// between them.
											if (intColumnPrinter == 40)
											{
												itemPadding = "30";
												qtyPadding = "10";
											}
											else
											{
												itemPadding = "25";
												qtyPadding = "5";
											}
											sbPrint.Append(objPrinter.AlignLeft("Item Name", Convert.ToInt32(itemPadding)) + " " +
															objPrinter.AlignRight("Qty", Convert.ToInt32(qtyPadding)));
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString()));
											sbPrint.Append(Environment.NewLine);

											foreach (var item in varKOTData)
											{
												// Only rows whose VoidFlag is "n" are printed, so
												// voided items are left off the reprint.
												if (item.VoidFlag.ToLower() == "n")
												{
													// Rows whose MenuType contains "ccmb" get a "###"
													// prefix before the short name. Quantities always
													// show two decimals; for example, 2 prints as 2.00.
													if (item.MenuType.ToLower().Contains("ccmb"))
													{
														sbPrint.Append(objPrinter.AlignLeft("###" + FlexiLocalDBController.Instance.GetSingleSKUFull(item.SkuCode).SkuShortName,
																							Convert.ToInt32(itemPadding))
																		+ " " + objPrinter.AlignRight((item.Qty).Value.ToString("0.00"), Convert.ToInt32(qtyPadding)));
													}
													else
													{
														sbPrint.Append(objPrinter.AlignLeft(FlexiLocalDBController.Instance.GetSingleSKUFull(item.SkuCode).SkuShortName, Convert.ToInt32(itemPadding)) + " " + objPrinter.AlignRight((item.Qty).Value.ToString("0.00"), Convert.ToInt32(qtyPadding)));
													}
													sbPrint.Append(Environment.NewLine);
												}
											}

											sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString()));
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(Environment.NewLine);
											sbPrint.Append(strPrintClear);

											var printer = DependencyService.Get<IPrinter>();
											int intCount = 0;
											// Sends the ticket KOTPrintCopies times. A blank value
											// means zero copies, so nothing prints. A non-numeric
											// value throws, and the ticket is skipped.
											while (intCount < ((string.IsNullOrWhiteSpace(tran.KOTPrintCopies) ? 0 : Convert.ToInt32(tran.KOTPrintCopies))))
											{
												// The printer type is checked again for each copy,
												// ignoring case. A type other than "n", "b" or "u"
												// builds the text but sends nothing.
												if (varPrinterSettings.PrinterType.ToLower() == "n")
												{
													string strPrinterName;
													string strNetWorkPrinterAdr = varPrinterSettings.NetworkPrinterAddress;
													string strNetWorkPrinterPortNo = varPrinterSettings.PortNumber;
													strPrinterName = string.Empty;
													printer.Print(strNetWorkPrinterAdr, Convert.ToInt32(strNetWorkPrinterPortNo), sbPrint.ToString());
												}
												if (varPrinterSettings.PrinterType.ToLower() == "b")
												{
													string bluePrint = sbPrint.ToString();
													string strBTPrintorName = string.Empty;
													DependencyService.Get<IBluetooth>().Bluetooth(varPrinterSettings.BluetoothPrinterName, bluePrint);
													bluePrint = string.Empty;
												}
												if (varPrinterSettings.PrinterType.ToLower() == "u")
												{
													string usbPrint = sbPrint.ToString();
													string strUSBPrintorName = string.Empty;
													// USB output waits 80 ms before each copy and awaits
													// the print, so USB copies go out one after another.
													await Task.Delay(80);
													await printer.PrintUSBPrinter(usbPrint);
													usbPrint = string.Empty;
												}
												intCount += 1;
											}
											sbPrint.Length = 0;
										}
									}
								}
							}
							catch (Exception)
							{

							}
						}
					}
				}
			}
			catch (Exception)
			{

			}
		}
		/// <summary>
		/// Second ticket layout, taking a TransactionPOSCounter. The header carries the tenant
		/// company name and the user's mobile number, item names and quantities each take half the
		/// width, and voided rows are not filtered out. Each copy goes through PrintKOTString,
		/// which looks the printer up again by kitchen section.
		/// </summary>
		public void PrintKOTOld(List<BillTran> lstTran, TransactionPOSCounter tran)
		{
			try
			{
				PrinterAlignments objPrinter = new PrinterAlignments();
				var varGetDistinctKOT = lstTran.Where(a => !string.IsNullOrEmpty(a.KOTNO)).Select(a => a.KOTNO).Distinct();

				if (varGetDistinctKOT != null)
				{
					foreach (var item in varGetDistinctKOT)
					{
						string strKitSecCode = string.Empty;

						try
						{
							if (item != null)
							{
								int intColumnPrinter = 40;
								var varItemDat = item;

								var varKOTData = lstTran.Where(a => a.KOTNO.ToLower() == varItemDat.ToLower());
								// As in PrintKOT, the first row's SKU picks the kitchen section
								// for the whole ticket.
								strKitSecCode = FlexiLocalDBController.Instance.GetSingleSKUFull(varKOTData.FirstOrDefault().SkuCode).KitSectionCode;


								KitchenPrinterLocal varPrinterSettings = FlexiLocalDBController.Instance.GetKitchenPrintersLocalByCode(strKitSecCode);
								if (varPrinterSettings != null)
								{
									if (!string.IsNullOrWhiteSpace(varPrinterSettings.PrinterType))
									{
										intColumnPrinter = varPrinterSettings.PrinterType == "n" ? 40 : 30; ;
									}
									else
									{
										intColumnPrinter = 40;
									}

									if (varPrinterSettings.PrinterType.ToLower() == "n")
									{
										// An empty network address or port, or an empty Bluetooth
										// name below, shows an alert and returns from the whole
										// method, so no later KOT is printed either.
										if (varPrinterSettings.NetworkPrinterAddress == "" || varPrinterSettings.PortNumber == "")
										{
											pv.PopupAlertMethod("Oops", "Kitchen Printer settings not enabled", "Return");
											return;
										}

									}
									if (varPrinterSettings.PrinterType.ToLower() == "b")
									{
										if (varPrinterSettings.BluetoothPrinterName == "")
										{
											pv.PopupAlertMethod("Oops", "Kitchen Printer settings not enabled", "Return");
											return;
										}
									}

									System.Text.StringBuilder sbPrint = new System.Text.StringBuilder();
									sbPrint.Append(objPrinter.AlignCentre("KOT PRINT", intColumnPrinter));
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(objPrinter.AlignCentre(FlexiLocalDBController.tenantInfo.CompanyName, intColumnPrinter));
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(objPrinter.AlignCentre("Ph No: " + FlexiLocalDBController.UserInfo.MobileNo, intColumnPrinter));
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString()));
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(objPrinter.AlignLeft("POS :" + tran.PosNo,
																					 intColumnPrinter / 2) + " " + objPrinter.AlignRight(
																																		 "UID :" + FlexiLocalDBController.UserInfo.UserId, intColumnPrinter / 2));
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(objPrinter.AlignLeft("KOT No :" + varItemDat.ToUpper(), intColumnPrinter / 2) + " " +
														objPrinter.AlignRight("Bill No :" + varKOTData.FirstOrDefault().BillNo, intColumnPrinter / 2));
									sbPrint.Append(Environment.NewLine);
									// The time is printed in the device's default format here,
									// unlike the fixed dd-MMM-yyyy pattern used in PrintKOT.
									sbPrint.Append(objPrinter.AlignLeft("Date :" + DateTime.Now, intColumnPrinter));
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString()));  //dash
									sbPrint.Append(Environment.NewLine);

									sbPrint.Append(objPrinter.AlignLeft("ITEM NAME", intColumnPrinter / 2) + " " +
													objPrinter.AlignRight("Qty", intColumnPrinter / 2));
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString()));   //dash
									sbPrint.Append(Environment.NewLine);

									foreach (var item2 in varKOTData)
									{
										sbPrint.Append(objPrinter.AlignLeft(FlexiLocalDBController.Instance.GetSingleSKUFull(item2.SkuCode).SkuShortName, intColumnPrinter / 2) + " " + objPrinter.AlignRight((item2.Qty).Value.ToString("0.00"), intColumnPrinter / 2));
										sbPrint.Append(Environment.NewLine);
									}

									sbPrint.Append(GeneratePrinterLines(intColumnPrinter.ToString())); //dash
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(Environment.NewLine);
									sbPrint.Append(Environment.NewLine);
									int intCount = 0;
									// Same copy rule as PrintKOT: a blank KOTPrintCopies means no
									// copies are sent.
									while (intCount < ((string.IsNullOrWhiteSpace(tran.KOTPrintCopies) ? 0 : Convert.ToInt32(tran.KOTPrintCopies))))
									{
										PrintKOTString(sbPrint.ToString(), strKitSecCode);
										intCount += 1;
									}
								}
								else
								{
									// A missing printer for this section raises an alert, and the
									// loop continues with the next KOT.
									pv.PopupAlertMethod("Oops", "Kitchen Printer settings not enabled", "Return");
								}

							}
						}
						catch (Exception)
						{

						}
					}
				}
			}
			catch (Exception)
			{
			}

		}
		/// <summary>
		/// Returns a fixed dashed rule for widths 40, 80 and 30, matched as strings. Any other
		/// width yields an empty string, so the rule line comes out blank.
		/// </summary>
		public string GeneratePrinterLines(string strColumnPrinter)
		{
			if (strColumnPrinter == "40")
				return "---------------------------------------------";
			if (strColumnPrinter == "80")
				return "------------------------------------------------------------------------------------------";
			if (strColumnPrinter == "30")
				return "--------------------------------";
			return "";
		}
		/// <summary>
		/// Sends already-built ticket text to the kitchen printer of strKitSecCode. Only network
		/// and Bluetooth types are handled. Missing settings or a null type return without a
		/// message, and exceptions such as a non-numeric port are swallowed.
		/// </summary>
		public void PrintKOTString(string strKOTPrintData, string strKitSecCode)
		{
			try
			{
				KitchenPrinterLocal varPrinterSettings = FlexiLocalDBController.Instance.GetKitchenPrintersLocalByCode(strKitSecCode);
				if (varPrinterSettings != null)
				{
					if (varPrinterSettings.PrinterType != null)
					{
						if (varPrinterSettings.PrinterType.ToLower() == "n")
						{
							// A network print needs both the address and the port to be non-empty.
							// Otherwise the user is alerted, once for every copy requested, since
							// this method runs per copy.
							if (varPrinterSettings.NetworkPrinterAddress != "" && varPrinterSettings.PortNumber != "")
							{
								var printer = DependencyService.Get<IPrinter>();
								string strPrinterName;
								string strNetWorkPrinterAdr = varPrinterSettings.NetworkPrinterAddress;
								string strNetWorkPrinterPortNo = varPrinterSettings.PortNumber;
								strPrinterName = string.Empty;
								printer.Print(strNetWorkPrinterAdr, Convert.ToInt32(strNetWorkPrinterPortNo), strKOTPrintData);
							}
							else
							{
								pv.PopupAlertMethod("Oops", "Kitchen Printer settings not enabled", "Return");
							}
						}
						if (varPrinterSettings.PrinterType.ToLower() == "b")
						{
							string bluePrint = strKOTPrintData;
							string strBTPrintorName = string.Empty;
							DependencyService.Get<IBluetooth>().Bluetooth(varPrinterSettings.BluetoothPrinterName, bluePrint);
						}
					}
				}
				return;
			}
			catch (Exception)
			{
			}

		}
	}
}
