using Lordalia.Portable.Controller;
using Lordalia.Portable.Interface;
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Lordalia.Portable.DB
{
    /// <summary>
    /// Core piece: the shared instance, its two connections to the platform's database file, the
    /// tables, and the masters, customer, kitchen printer and hold/resume methods.
    /// </summary>
    public partial class FlexiLocalDBController
    {
        /// <summary>
        /// Created on first use and then kept for the life of the process, so every caller shares
        /// the same two connections.
        /// </summary>
        static FlexiLocalDBController instance;
        /// <summary>
        /// Made on first use, so the platform must have registered its ISqLiteConnection by then.
        /// </summary>
        public static FlexiLocalDBController Instance => instance ?? (instance = new FlexiLocalDBController());

        /// <summary>
        /// Async methods use this connection and serialise their writes through Locker.
        /// </summary>
        readonly SQLiteAsyncConnection _connection;
        /// <summary>
        /// Synchronous methods use this connection and lock on the object itself. It has to stay
        /// the same instance, and readonly keeps it from being swapped.
        /// </summary>
        readonly SQLiteConnection _connectionLocal;

        FlexiLocalDBController()
        {
            var db = DependencyService.Get<ISqLiteConnection>();
            // Both connections come from the same platform service. A caller that locks only one
            // of them is not serialised against work on the other.
            _connectionLocal = db.GetConnection();
            _connection = db.GetAsyncConnection();
        }

        /// <summary>
        /// Creates every local table that is missing; existing tables keep their rows.
        /// </summary>
        public void InitLocalDB()
        {
            // Table creation holds the same lock as every other synchronous call, so it cannot
            // interleave with a read or write on this connection.
            lock (_connectionLocal)
            {
                // With CreateFlags.None, keys and indexes come only from the attributes on each
                // model class. A model added to this list gets its table on the next call. An
                // existing table is left in place and only gains the columns the model has added.
                _connectionLocal.CreateTables(CreateFlags.None, typeof(TenantAPIURLInfo), typeof(TransactionPOSCounterLocal),
                    typeof(BillMast), typeof(BillTran), typeof(BillPay), typeof(SKUDetailsLocal), typeof(SKUMultiPriceLocal),
                    typeof(SKU_batchLocal), typeof(PromosLocal), typeof(PaymentModeLocal), typeof(InvoicePrintDataLocal),
                    typeof(UserAccessLocal), typeof(StoreDataLocal), typeof(CustomerMasterLocal), typeof(KitchenPrinterLocal),
                    typeof(MenuRawCyoGroupsLocal), typeof(MenuRawCyoLevelsLocal), typeof(MenuRawCyoMasterLocal),
                    typeof(MenuRawLinkMasterLocal), typeof(MenuRawTakeAwayLocal), typeof(HoldResumeMainLocal),
                    typeof(HoldResumeSubLocal), typeof(AuditMobile), typeof(CreditReceipt), typeof(ProductTypes));
            }
        }

        #region Tenant

        /// <summary>
        /// The device's one tenant record, or null before registration.
        /// </summary>
        public TenantAPIURLInfo GetTenantAPIURLInfo()
        {
            try
            {
                lock (_connectionLocal)
                {
                    return _connectionLocal.Table<TenantAPIURLInfo>().FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // Callers cannot tell a failed read from a device that has no tenant yet.
                return null;
            }
        }

        public void UpdateTenantAPIURLInfo(TenantAPIURLInfo data)
        {
            try
            {
                lock (_connectionLocal)
                {
                    // InsertOrReplace keys on the model's primary key, so saving again with the
                    // same key overwrites the stored record rather than adding another.
                    _connectionLocal.InsertOrReplace(data);
                }
            }
            catch (Exception ex)
            {
                // The failure is only logged; the caller is not told the record was not saved.
                AuditController.AuditLog("Tenant", "Exception at UpdateTenantAPIURLInfo with Error Msg " + ex.Message);
            }
        }

        #endregion

        #region Masters

        /// <summary>
        /// Saves downloaded master rows in one transaction, replacing rows with the same key.
        /// Returns the number saved, or 0 after logging an error.
        /// </summary>
        async Task<int> MastersUpdateAsync<T>(List<T> data)
        {
            int count = 0;
            try
            {
                // Holding Locker keeps two master downloads from writing through the async
                // connection at the same time.
                using (await Locker.LockAsync())
                {
                    // If any row fails, the transaction rolls back and the catch returns 0. A
                    // nonzero count therefore means the whole list was saved.
                    count = await _connection.InsertAllAsync(data, "OR REPLACE", true);
                    AuditController.AuditLog("Masters", typeof(T).Name + " Data Inserted");
                }
                return count;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Masters", "Exception at " + typeof(T).Name + " update with Error Msg " + ex.Message);
                // An empty list also yields 0, so the count alone cannot tell an empty download
                // from a failed one.
                return 0;
            }
        }

        /// <summary>
        /// Every row of one master table; an empty list on error.
        /// </summary>
        async Task<List<T>> MastersReadAsync<T>() where T : new()
        {
            try
            {
                return await _connection.Table<T>().ToListAsync();
            }
            catch (Exception ex)
            {
                // The error is swallowed, so an empty list means either no rows or a failed read.
                return new List<T>();
            }
        }

        /// <summary>
        /// Each wrapper only fixes T; the element type of the list decides which table is written.
        /// </summary>
        public Task<int> UpdateSKUItemCartListUpdateAsync(List<SKUDetailsLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateSKUMultiPriceLocalUpdateAsync(List<SKUMultiPriceLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateSKUBatchUpdateAsync(List<SKU_batchLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateUserAccessLocalListUpdateAsync(List<UserAccessLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateStoreDataLocalListUpdateAsync(List<StoreDataLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdatePaymentModeLocalListUpdateAsync(List<PaymentModeLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdatePromosLocalListUpdateAsync(List<PromosLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateInvoicePrintDataLocalAsync(List<InvoicePrintDataLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateCustomerListUpdateAsync(List<CustomerMasterLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateMenuRawCyoGroupsLocal(List<MenuRawCyoGroupsLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateMenuRawCyoLevelsLocal(List<MenuRawCyoLevelsLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateMenuRawCyoMasterLocal(List<MenuRawCyoMasterLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateMenuRawLinkMasterLocal(List<MenuRawLinkMasterLocal> data) => MastersUpdateAsync(data);
        public Task<int> UpdateMenuRawTakeAwayLocal(List<MenuRawTakeAwayLocal> data) => MastersUpdateAsync(data);

        public Task<List<SKUDetailsLocal>> GetSKUDetailsLocalAsync() => MastersReadAsync<SKUDetailsLocal>();
        public Task<List<PaymentModeLocal>> GetPaymentModeLocalAync() => MastersReadAsync<PaymentModeLocal>();
        public Task<List<PromosLocal>> GetPromosLocal() => MastersReadAsync<PromosLocal>();
        public Task<List<MenuRawCyoGroupsLocal>> GetMenuRawCyoGroupsLocal() => MastersReadAsync<MenuRawCyoGroupsLocal>();
        public Task<List<MenuRawCyoLevelsLocal>> GetMenuRawCyoLevelsLocal() => MastersReadAsync<MenuRawCyoLevelsLocal>();
        public Task<List<MenuRawCyoMasterLocal>> GetMenuRawCyoMasterLocal() => MastersReadAsync<MenuRawCyoMasterLocal>();
        public Task<List<MenuRawLinkMasterLocal>> GetMenuRawLinkMasterLocal() => MastersReadAsync<MenuRawLinkMasterLocal>();
        public Task<List<MenuRawTakeAwayLocal>> GetMenuRawTakeAwayLocal() => MastersReadAsync<MenuRawTakeAwayLocal>();

        /// <summary>
        /// Promos of type "lot" (any case), which the payment page applies to the whole bill.
        /// </summary>
        public async Task<List<PromosLocal>> GetLotPromosLocal()
        {
            try
            {
                // ToLower is translated to SQL lower(), so "LOT", "Lot" and "lot" all match. Rows
                // whose PromosType is null never match.
                return await _connection.Table<PromosLocal>().Where(a => a.PromosType.ToLower() == "lot").ToListAsync();
            }
            catch (Exception ex)
            {
                return new List<PromosLocal>();
            }
        }

        /// <summary>
        /// Synchronous counterpart of GetPromosLocal for code that cannot await. It locks the sync
        /// connection instead of taking Locker.
        /// </summary>
        public List<PromosLocal> GetPromosLocalWithoutAsync()
        {
            try
            {
                lock (_connectionLocal)
                {
                    return _connectionLocal.Table<PromosLocal>().ToList();
                }
            }
            catch (Exception ex)
            {
                return new List<PromosLocal>();
            }
        }

        #endregion

        #region SKU

        /// <summary>
        /// The SKU with this code, compared case-insensitively; null when none matches.
        /// </summary>
        public SKUDetailsLocal GetSingleSKUFull(string strSkuCode)
        {
            try
            {
                lock (_connectionLocal)
                {
                    // lower() on both sides lets "abc1" find "ABC1". If several rows differ only
                    // in case, the query does not fix which one comes first.
                    return _connectionLocal.Query<SKUDetailsLocal>("select * from SKUDetailsLocal where lower(SkuCode) = lower(?)", strSkuCode).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Whether the SKU may be sold in fractional quantities; false when unknown.
        /// </summary>
        public bool GetSingleSKUFullAlloqDecimal(string strSkuCode)
        {
            return GetSingleSKUFull(strSkuCode)?.AllowDecimal ?? false;
        }

        public List<SKUDetailsLocal> GetSKUFullCartLocal(string strLocCode)
        {
            try
            {
                lock (_connectionLocal)
                {
                    return _connectionLocal.Query<SKUDetailsLocal>("select * from SKUDetailsLocal where lower(LocCode) = lower(?)", strLocCode);
                }
            }
            catch (Exception ex)
            {
                return new List<SKUDetailsLocal>();
            }
        }

        public SKUMultiPriceLocal GetSkuMulutiPriceSingle(string strMultiPriceId)
        {
            try
            {
                lock (_connectionLocal)
                {
                    // This is an exact, case-sensitive match on Id, unlike the lower() lookups on
                    // SKU codes.
                    return _connectionLocal.Table<SKUMultiPriceLocal>().Where(a => a.Id == strMultiPriceId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// The SKU's price rows (multi-price) that are not deleted.
        /// </summary>
        public List<SKUMultiPriceLocal> GetSkuMultiPriceList(string strSkuCode)
        {
            // Deleted = 0 also leaves out rows whose Deleted is null, because a comparison with
            // null is never true in SQL.
            return HoldQuery<SKUMultiPriceLocal>("select * from SKUMultiPriceLocal where lower(SkuCode) = lower(?) and Deleted = 0", strSkuCode);
        }

        /// <summary>
        /// The SKU's batches at this location that are not deleted.
        /// </summary>
        public List<SKU_batchLocal> GetSkuBatchList(string strLocCode, string strSkuCode)
        {
            // LocCode is matched exactly here, while the SKU code is matched case-insensitively.
            return HoldQuery<SKU_batchLocal>("select * from SKU_batchLocal where LocCode = ? and lower(SKuCode) = lower(?) and Deleted = 0", strLocCode, strSkuCode);
        }

        /// <summary>
        /// The sale lines of this POS's bill as cart lines for a refund: voided lines and combo
        /// sub-item lines are left out, quantities and prices are the billed ones.
        /// </summary>
        public async Task<ObservableCollection<CartItem>> GetBillItemsFoRefund(int intBillNo)
        {
            ObservableCollection<CartItem> lstItems = new ObservableCollection<CartItem>();
            try
            {
                // Lines are looked up within this device's location and POS number only. "n" in
                // any case marks a live line. ifnull keeps lines with no MenuType, which NOT LIKE
                // would otherwise drop because null never matches.
                var lstTran = await _connection.QueryAsync<BillTran>("select * from billtran where loccode = ? and PosMachineNo = ? and billno = ? and lower(voidflag) = 'n' and ifnull(MenuType, '') not like '%ccmb%' order by LineNo", UserInfo.LocCode, UserInfo.POSNo, intBillNo);
                foreach (var varTran in lstTran)
                {
                    // Names, multi-price id and batch flag come from the current SKU record.
                    // Codes, batch number, prices and line number come from the bill line.
                    SKUDetailsLocal objSku = GetSingleSKUFull(varTran.SkuCode);
                    CartItem objItem = new CartItem();
                    objItem.Header = objSku.SkuLongName;
                    // ItemPrice carries SalePrice as text, and SelectedItemPrice carries Price as
                    // a decimal; they come from two different columns.
                    objItem.ItemPrice = varTran.SalePrice.ToString();
                    objItem.ItemCount = Convert.ToInt32(varTran.Qty);
                    objItem.SelectedItemPrice = Convert.ToDecimal(varTran.Price);
                    objItem.ShortTitle = objSku.SkuShortName;
                    objItem.ShortDesc = objSku.SkuShortName;
                    objItem.LongTitle = objSku.SkuLongName;
                    objItem.LongDesc = objSku.SkuLongName;
                    objItem.ItemFontColor = "#000000";
                    objItem.PromoItemColor = "#646669";
                    objItem.PromoItemColorTest = "";
                    objItem.SkuCode = varTran.SkuCode;
                    objItem.EanCode = varTran.EanCode;
                    objItem.MultiPriceId = objSku.MultiPriceId;
                    objItem.BatchFlag = objSku.BatchFlag;
                    objItem.BatchNo = varTran.BatchNo;
                    objItem.MRP = varTran.MRP.ToString();
                    objItem.ArrowFontIcon = "\uF044";
                    objItem.DeleteFontIcon = "\uF1F8";
                    objItem.LineNo = varTran.LineNo;
                    lstItems.Add(objItem);
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Bill Refund", "Exception at GetBillItemsFoRefund with Error Msg " + ex.Message);
            }
            // On an error, the lines built before it are still returned, and the failure shows
            // only in the audit log.
            return lstItems;
        }

        #endregion

        #region Customers

        public List<CustomerMasterLocal> CustomerMasterLocalAllDetails()
        {
            try
            {
                lock (_connectionLocal)
                {
                    return _connectionLocal.Table<CustomerMasterLocal>().ToList();
                }
            }
            catch (Exception ex)
            {
                return new List<CustomerMasterLocal>();
            }
        }

        /// <summary>
        /// Credit receipts use the full customer list, with no filter.
        /// </summary>
        public List<CustomerMasterLocal> CreditReceiptCustomersDataFromLocal() => CustomerMasterLocalAllDetails();

        public ObservableCollection<CustomerMasterLocal> GellAllCustomerListObserveCollection() => new ObservableCollection<CustomerMasterLocal>(CustomerMasterLocalAllDetails());

        /// <summary>
        /// The customer with this code, or null.
        /// </summary>
        public CustomerMasterLocal CustomerMasterLocalCustCode(string strCustCode)
        {
            try
            {
                lock (_connectionLocal)
                {
                    // CustCode is matched exactly, unlike the case-insensitive SKU lookups. The
                    // first row wins if codes repeat.
                    return _connectionLocal.Query<CustomerMasterLocal>("select * from CustomerMasterLocal where CustCode = ?", strCustCode).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion

        #region Kitchen Printers

        /// <summary>
        /// Adds a kitchen section that has no printer row yet; an existing row keeps its printer
        /// settings.
        /// </summary>
        public void InsertKitchenPrinterLocal(string strKitchenCode, string strKitchenName)
        {
            try
            {
                lock (_connectionLocal)
                {
                    // Find searches by primary key, so this check matches on KitchenCode only
                    // while it is KitchenPrinterLocal's primary key.
                    if (_connectionLocal.Find<KitchenPrinterLocal>(strKitchenCode) == null)
                    {
                        // Only the code and name are set; the printer fields stay at their
                        // defaults.
                        _connectionLocal.Insert(new KitchenPrinterLocal { KitchenCode = strKitchenCode, KitchenName = strKitchenName });
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        public KitchenPrinterLocal GetKitchenPrintersLocalByCode(string strKitchenCode)
        {
            try
            {
                lock (_connectionLocal)
                {
                    return _connectionLocal.Find<KitchenPrinterLocal>(strKitchenCode);
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion

        #region Hold Resume

        /// <summary>
        /// Main rows of every held bill; the "crash" snapshot of the open cart is not a held bill.
        /// </summary>
        public List<HoldResumeMainLocal> GetSingleHoldResumeMainLocalAll()
        {
            // "<>" also leaves out rows with a null HoldType, not just "crash" rows.
            return HoldQuery<HoldResumeMainLocal>("select * from HoldResumeMainLocal where HoldType <> 'crash'");
        }

        public List<HoldResumeMainLocal> GetSingleHoldResumeMainLocal(string strHoldType, string strGuid)
        {
            return HoldQuery<HoldResumeMainLocal>("select * from HoldResumeMainLocal where HoldType = ? and Guid = ?", strHoldType, strGuid);
        }

        public List<HoldResumeSubLocal> GetSingleHoldResumeSubLocal(string strHoldType, string strGuid, string strMainSkuCode)
        {
            return HoldQuery<HoldResumeSubLocal>("select * from HoldResumeSubLocal where HoldType = ? and Guid = ? and mainSKUCode = ?", strHoldType, strGuid, strMainSkuCode);
        }

        /// <summary>
        /// Unlike the Guid lookups, this returns every main row of the given type, so passing
        /// "crash" yields the whole snapshot.
        /// </summary>
        public List<HoldResumeMainLocal> GetSingleHoldResumeMainLocalCrash(string strHoldType)
        {
            return HoldQuery<HoldResumeMainLocal>("select * from HoldResumeMainLocal where HoldType = ?", strHoldType);
        }

        public List<HoldResumeSubLocal> GetSingleHoldResumeSubLocalCrash(string strHoldType, string strMainSkuCode)
        {
            return HoldQuery<HoldResumeSubLocal>("select * from HoldResumeSubLocal where HoldType = ? and mainSKUCode = ?", strHoldType, strMainSkuCode);
        }

        public HoldResumeMainLocal GetSingleHoldResumeMainLocalCrashMultiPrice(string strHoldType, string strSkuCode, string strMultiPriceId)
        {
            // Only the first match is returned. A null multi-price id matches nothing, because "=
            // null" is never true in SQL.
            return HoldQuery<HoldResumeMainLocal>("select * from HoldResumeMainLocal where HoldType = ? and skuCode = ? and MultiPriceId = ?", strHoldType, strSkuCode, strMultiPriceId).FirstOrDefault();
        }

        public HoldResumeMainLocal GetSingleHoldResumeMainLocalCrashMultiPriceBatch(string strHoldType, string strSkuCode, string strMultiPriceId, string strBatchNo)
        {
            return HoldQuery<HoldResumeMainLocal>("select * from HoldResumeMainLocal where HoldType = ? and skuCode = ? and MultiPriceId = ? and BatchNo = ?", strHoldType, strSkuCode, strMultiPriceId, strBatchNo).FirstOrDefault();
        }

        /// <summary>
        /// Deletes the held bill's main and sub rows, so a resumed bill leaves the hold list.
        /// </summary>
        public void DeleteSingleHoldResumeSubLocal(string strGuid)
        {
            // Each delete runs as its own statement with no shared transaction. If one fails, it
            // is logged and the other still runs.
            HoldExecute("delete from HoldResumeSubLocal where Guid = ?", strGuid);
            HoldExecute("delete from HoldResumeMainLocal where Guid = ?", strGuid);
        }

        public void DeleteCrashed(string strHoldType)
        {
            HoldExecute("delete from HoldResumeSubLocal where HoldType = ?", strHoldType);
            HoldExecute("delete from HoldResumeMainLocal where HoldType = ?", strHoldType);
        }

        /// <summary>
        /// Deletes the snapshot of one batch line with its sub rows.
        /// </summary>
        public void DeleteCrashedSingle(string strHoldType, string strSkuCode, string strMultiPriceId, string strBatchNo)
        {
            // Sub rows go first because their filter reads Guids from the main rows. Deleting the
            // main rows first would leave these sub rows behind.
            HoldExecute("delete from HoldResumeSubLocal where Guid in (select Guid from HoldResumeMainLocal where HoldType = ? and skuCode = ? and MultiPriceId = ? and BatchNo = ?)", strHoldType, strSkuCode, strMultiPriceId, strBatchNo);
            HoldExecute("delete from HoldResumeMainLocal where HoldType = ? and skuCode = ? and MultiPriceId = ? and BatchNo = ?", strHoldType, strSkuCode, strMultiPriceId, strBatchNo);
        }

        /// <summary>
        /// Deletes the snapshot of one line by SKU and multi-price id, with its sub rows.
        /// </summary>
        public void DeleteCrashedSingleMP(string strHoldType, string strSkuCode, string strMultiPriceId)
        {
            // Sub rows are deleted before the main rows, for the same reason as in
            // DeleteCrashedSingle.
            HoldExecute("delete from HoldResumeSubLocal where Guid in (select Guid from HoldResumeMainLocal where HoldType = ? and skuCode = ? and MultiPriceId = ?)", strHoldType, strSkuCode, strMultiPriceId);
            HoldExecute("delete from HoldResumeMainLocal where HoldType = ? and skuCode = ? and MultiPriceId = ?", strHoldType, strSkuCode, strMultiPriceId);
        }

        /// <summary>
        /// Errors are swallowed, so callers see "no rows" and "query failed" as the same empty
        /// list.
        /// </summary>
        List<T> HoldQuery<T>(string strQuery, params object[] args) where T : new()
        {
            try
            {
                lock (_connectionLocal)
                {
                    return _connectionLocal.Query<T>(strQuery, args);
                }
            }
            catch (Exception ex)
            {
                return new List<T>();
            }
        }

        /// <summary>
        /// Failures are logged with the statement text and not rethrown.
        /// </summary>
        void HoldExecute(string strQuery, params object[] args)
        {
            try
            {
                lock (_connectionLocal)
                {
                    _connectionLocal.Execute(strQuery, args);
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Hold Resume", "Exception at " + strQuery + " with Error Msg " + ex.Message);
            }
        }

        #endregion
    }
}
