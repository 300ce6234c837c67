/*
 * Wraps one Azure Mobile Apps client and its offline SQLite store behind a single shared instance,
 * giving the app typed access to store, user, customer, tenant and start-of-day and end-of-day
 * summary data. The private constructor builds the client, defines local tables, hands the store
 * to the sync context and binds each sync-table field, so callers reach everything through
 * DefaultManager. Pull methods copy server rows into the local store and resolve any failed push
 * of pending local changes, getters read only the local store, and save methods queue local
 * inserts or updates depending on whether the item already has an Id. Getters therefore find only
 * rows already pulled or written locally. Getters return null or an empty collection instead of
 * throwing, and the SOD and EOD save methods record failures through AuditController.AuditLog
 * rather than rethrowing.
 */
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Lordalia.Portable.Controller;
using Lordalia.Portable.SqliteModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Lordalia.Portable.DB
{
    /// <summary>
    /// The constructor is private and the single instance comes from a static field initializer, so
    /// every caller shares one client, one SQLite file and one set of sync-table handles.
    /// </summary>
    public class FlexiDBController
    {
        private FlexiDBController manager;
        /// <summary>
        /// Client for the backend at Constants.ApplicationURL; its SyncContext owns the local store
        /// and the queue of pending operations that the sync tables below write into.
        /// </summary>
        private MobileServiceClient client;
        IMobileServiceSyncTable<TodoItem> todoTable;
        /// <summary>
        /// Sync tables read and write the local SQLite store; inserts and updates made through them
        /// are queued and reach the server only when the sync context pushes, which a pull on the
        /// same table triggers first.
        /// </summary>
        IMobileServiceSyncTable<TenantInfo> tenantInfoTable;
        IMobileServiceSyncTable<TransactionPOSMain> transactionPOSMainTable;
        IMobileServiceSyncTable<ServiceStatus> serviceStatusTable;
        IMobileServiceSyncTable<LocServiceEnable> locServiceEnableTable;
        IMobileServiceSyncTable<AuditMobile> auditMobileTable;
        /// <summary>
        /// Sync Table Declaration 
        /// </summary>
        IMobileServiceSyncTable<StoreMaster> storeMasterTable;
        IMobileServiceSyncTable<StoreAddress> storeAddressTable;
        IMobileServiceSyncTable<StoreFranchisee> storeFranchiseeTable;
        IMobileServiceSyncTable<Users> usersTable;
        IMobileServiceSyncTable<RoleMaster> roleMasterTable;
        IMobileServiceSyncTable<RolesVsModule> rolesVsModuleTable;
        IMobileServiceSyncTable<Users_ModuleAccess> Users_ModuleAccessTable;

        IMobileServiceSyncTable<WalletInfo> walletInfoTable;
        IMobileServiceSyncTable<PaymentMode> paymentModeTable;
        IMobileServiceSyncTable<PaymentModeDetail> paymentModeDetailTable;
        IMobileServiceSyncTable<CustomerCardDetails> customerCardDetailsTable;
        IMobileServiceSyncTable<CustomerCreditTrans> customerCreditTransTable;
        IMobileServiceSyncTable<CustomerDiscount> customerDiscountTable;
        IMobileServiceSyncTable<CustomerInfoDetails> customerInfoDetailsTable;
        IMobileServiceSyncTable<CustomerMaster> customerMasterTable;
        IMobileServiceSyncTable<CustomerPersonalDetails> customerPersonalDetailsTable;
        IMobileServiceSyncTable<CustomerPointsTrans> customerPointsTransTable;
        IMobileServiceSyncTable<CustomerPrepaid> customerPrepaidTable;
        IMobileServiceSyncTable<CustomerTypeDetails> customerTypeDetailsTable;
        IMobileServiceSyncTable<CustomerTypes> customerTypesTable;
        IMobileServiceSyncTable<CustomerTypes> CreditReceipt;
        IMobileServiceSyncTable<FBTable> fBTableTable;
        IMobileServiceSyncTable<FBTableDetail> fBTableDetailTable;
        IMobileServiceSyncTable<FBTableTran> fBTableTranTable;
        IMobileServiceSyncTable<KitSection> kitSectionTable;
        IMobileServiceSyncTable<MenuRawCyoGroups> menuRawCyoGroupsTable;
        IMobileServiceSyncTable<MenuRawCyoLevels> menuRawCyoLevelsTable;
        IMobileServiceSyncTable<MenuRawCyoMaster> menuRawCyoMasterTable;
        IMobileServiceSyncTable<MenuRawDineIn> menuRawDineInTable;
        IMobileServiceSyncTable<MenuRawLinkMaster> menuRawLinkMasterTable;
        IMobileServiceSyncTable<MenuRawPickup> menuRawPickupTable;
        IMobileServiceSyncTable<MenuRawPOSPrinter> menuRawPOSPrinterTable;
        IMobileServiceSyncTable<MenuRawTakeAway> menuRawTakeAwayTable;
        IMobileServiceSyncTable<MenuServiceMaster> menuServiceMasterTable;
        IMobileServiceSyncTable<TransactionPOSCounter> transactionPOSCounterTable;
        IMobileServiceSyncTable<BillPrintContent> billPrintContentTable;
        IMobileServiceSyncTable<PromoMaster> promoMasterTable;
        IMobileServiceSyncTable<PromoProduct> promoProductTable;
        IMobileServiceSyncTable<PromoLocation> promoLocationTable;
        IMobileServiceSyncTable<PrintBillContentMast> printBillContentMastTable;
        IMobileServiceSyncTable<Denomination> denominationTable;

        IMobileServiceSyncTable<SODUserSummary> SODUserSummaryTable;
        IMobileServiceSyncTable<EODUserSummary> EODUserSummaryTable;

        /// <summary>
        /// Created when the type is first used, so the constructor and all store setup run once per
        /// process.
        /// </summary>
        private static FlexiDBController defaultInstance = new FlexiDBController();
        /// <summary>
        /// Relative file name given to MobileServiceSQLiteStore; the one instance opens this single
        /// local database file.
        /// </summary>
        const string offlineDbPath = @"LordaliaAzure.db";
        private FlexiDBController()
        {
            // Built first because the sync context and every GetSyncTable call below hang off this
            // client.
            this.client = new MobileServiceClient(Constants.ApplicationURL);
            // Local offline store; entity tables have to be defined on it before it is handed to
            // InitializeAsync, which is why the DefineTable calls come first.
            var store = new MobileServiceSQLiteStore(offlineDbPath);
            #region Tables
            store.DefineTable<StoreMaster>();
            store.DefineTable<StoreAddress>();
            store.DefineTable<StoreFranchisee>();
            store.DefineTable<Users>();
            store.DefineTable<TenantInfo>();
            store.DefineTable<CustomerMaster>();
            store.DefineTable<SODUserSummary>();
            store.DefineTable<EODUserSummary>();
            // Binds the defined store to the client's sync context; local queries, queued writes
            // and pulls on the sync tables all go through this context.
            this.client.SyncContext.InitializeAsync(store);
            ///** tenant info */
            this.tenantInfoTable = client.GetSyncTable<TenantInfo>();
            // GetSyncTable only returns a typed handle onto the local table for that entity; no
            // data is read or pulled at this point.
            this.serviceStatusTable = client.GetSyncTable<ServiceStatus>();
            this.storeMasterTable = client.GetSyncTable<StoreMaster>();
            this.storeAddressTable = client.GetSyncTable<StoreAddress>();
            this.storeFranchiseeTable = client.GetSyncTable<StoreFranchisee>();
            this.usersTable = client.GetSyncTable<Users>();
            this.roleMasterTable = client.GetSyncTable<RoleMaster>();
            this.rolesVsModuleTable = client.GetSyncTable<RolesVsModule>();
            this.walletInfoTable = client.GetSyncTable<WalletInfo>();
            this.paymentModeTable = client.GetSyncTable<PaymentMode>();
            this.paymentModeDetailTable = client.GetSyncTable<PaymentModeDetail>();
            this.customerMasterTable = client.GetSyncTable<CustomerMaster>();
            this.customerTypeDetailsTable = client.GetSyncTable<CustomerTypeDetails>();
            // For Customer
            this.customerTypesTable = client.GetSyncTable<CustomerTypes>();
            // For Location Service
            this.locServiceEnableTable = client.GetSyncTable<LocServiceEnable>();
            // Audit Mobile
            this.auditMobileTable = client.GetSyncTable<AuditMobile>();
            //// For F&B Table
            this.fBTableTable = client.GetSyncTable<FBTable>();
            this.fBTableDetailTable = client.GetSyncTable<FBTableDetail>();
            this.fBTableTranTable = client.GetSyncTable<FBTableTran>();
            this.kitSectionTable = client.GetSyncTable<KitSection>();
            // For MenuRaw File
            this.menuRawCyoGroupsTable = client.GetSyncTable<MenuRawCyoGroups>();
            this.menuRawCyoLevelsTable = client.GetSyncTable<MenuRawCyoLevels>();
            this.menuRawCyoMasterTable = client.GetSyncTable<MenuRawCyoMaster>();
            this.menuRawDineInTable = client.GetSyncTable<MenuRawDineIn>();
            this.menuRawLinkMasterTable = client.GetSyncTable<MenuRawLinkMaster>();
            this.menuRawPickupTable = client.GetSyncTable<MenuRawPickup>();
            this.menuRawPOSPrinterTable = client.GetSyncTable<MenuRawPOSPrinter>();
            this.menuRawTakeAwayTable = client.GetSyncTable<MenuRawTakeAway>();
            this.menuServiceMasterTable = client.GetSyncTable<MenuServiceMaster>();
            this.transactionPOSCounterTable = client.GetSyncTable<TransactionPOSCounter>();
            // For BillContentMaster
            this.billPrintContentTable = client.GetSyncTable<BillPrintContent>();
            this.promoMasterTable = client.GetSyncTable<PromoMaster>();
            this.promoProductTable = client.GetSyncTable<PromoProduct>();
            this.promoLocationTable = client.GetSyncTable<PromoLocation>();
            this.printBillContentMastTable = client.GetSyncTable<PrintBillContentMast>();
            this.Users_ModuleAccessTable = client.GetSyncTable<Users_ModuleAccess>();
            this.denominationTable = client.GetSyncTable<Denomination>();
            ///** SOD **/
            this.SODUserSummaryTable = client.GetSyncTable<SODUserSummary>();
            /** EOD **/
            this.EODUserSummaryTable = client.GetSyncTable<EODUserSummary>();
            #endregion
        }
        /// <summary>
        /// Singleton
        /// </summary>
        public static FlexiDBController DefaultManager
        {
            // Returns the instance made by the static initializer, which has already run by the
            // time this getter is reached, so the result is never null.
            get
            {
                return defaultInstance;
            }
            private set
            {
                defaultInstance = value;
            }

        }
        /// <summary>
        /// Exposes the shared client; anything done through it uses the same sync context and local
        /// store as the methods in this class.
        /// </summary>
        public MobileServiceClient CurrentClient
        {
            get { return client; }
        }

        public bool IsOfflineEnabled
        {
            get { return todoTable is Microsoft.WindowsAzure.MobileServices.Sync.IMobileServiceSyncTable<TodoItem>; }
        }

        #region Store Master
        /// <summary>
        /// Saves a store record locally: an item whose Id is null is treated as new and inserted,
        /// any other is updated; both are queued for the next push. Exceptions reach the caller,
        /// unlike the SOD and EOD save methods, which log them.
        /// </summary>
        public async Task StoreMasterTaskAsync(StoreMaster item)
        {
            if (item.Id == null)
            {
                await storeMasterTable.InsertAsync(item);
            }
            else
            {
                await storeMasterTable.UpdateAsync(item);
            }
        }

        /// <summary>
        /// Runs against the local store only, matching LocCode case-insensitively on both sides, so
        /// strLocCode "ab01" finds a row stored as "AB01".
        /// </summary>
        public async Task<ObservableCollection<StoreMaster>> GetStoreMasterAsync(string strLocCode)
        {
            try
            {
                // The ObservableCollection is a fresh copy built from the query result, so
                // changing it does not change the local table.
                return new ObservableCollection<StoreMaster>(await storeMasterTable
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower())
                    .ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                // Both catch blocks return null, so a failed query gives null while a query that
                // simply matches nothing gives an empty collection; callers must handle both.
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Pulls StoreMaster rows from the server into the local store, sending strLocCode as a
        /// query-string parameter of the same name.
        /// </summary>
        public async Task StoreMasterAsync(string strLocCode)
        {
            // Stays null unless a push failure is caught during the pull; only then does the
            // resolution loop below run.
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

            try
            {
                var masterList = client.GetTable<StoreMaster>();
                Dictionary<string, string> items1 = new Dictionary<string, string>();
                items1.Add("strLocCode", strLocCode);
                // WithParameters attaches the dictionary as extra query-string parameters on the
                // pull request; the query itself carries no Where clause, so any narrowing by
                // location comes from how the server treats that parameter.
                IMobileServiceTableQuery<StoreMaster> queryMaster = storeMasterTable.CreateQuery().WithParameters(items1);

                // A non-null query id makes the pull incremental: the sync context records the
                // latest update time seen under "StoreMaster" and later pulls with that id ask
                // only for newer rows. Pending local changes are pushed before pulling, which is
                // how a push failure can surface from a pull.
                await storeMasterTable.PullAsync("StoreMaster", queryMaster);
            }
            catch (MobileServicePushFailedException ex)
            {
                // When PushResult is null there are no per-item errors to resolve and the method
                // ends quietly; any exception other than MobileServicePushFailedException is not
                // caught here and reaches the caller.
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }

            // Simple error/conflict handling. A real application would handle the various errors
            // like network conditions, server conflicts and others via the IMobileServiceSyncHandler.
            if (syncErrors != null)
            {
                // Each error is one queued operation the server rejected; cancelling it removes it
                // from the queue so later pushes and pulls do not keep failing on the same item.
                foreach (var error in syncErrors)
                {
                    // Example: a local edit rejected with the server's current row in Result takes
                    // the first branch and the local row is overwritten by the server's; a
                    // rejected insert or delete, or an update with no returned row, takes the
                    // second branch and the local change is dropped.
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        //Update failed, reverting to server's copy.
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        // Discard local change.
                        await error.CancelAndDiscardItemAsync();
                    }
                }
            }
        }
        #endregion

        #region Store Address

        /// <summary>
        /// Same Id-based insert-or-update rule as StoreMasterTaskAsync, applied to store addresses;
        /// failures propagate to the caller.
        /// </summary>
        public async Task StoreAddressTaskAsync(StoreAddress item)
        {
            if (item.Id == null)
            {
                await storeAddressTable.InsertAsync(item);
            }
            else
            {
                await storeAddressTable.UpdateAsync(item);
            }
        }

        /// <summary>
        /// Local read of addresses for one location, case-insensitive on LocCode; null on failure,
        /// empty when nothing has been pulled or saved yet.
        /// </summary>
        public async Task<ObservableCollection<StoreAddress>> GetStoreAddressAsync(string strLocCode)
        {
            try
            {
                return new ObservableCollection<StoreAddress>(await storeAddressTable
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower())
                    .ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same pull-then-resolve sequence as StoreMasterAsync, but under its own query id
        /// "StoreAddress", so its incremental sync position is tracked apart from the store master
        /// pull.
        /// </summary>
        public async Task StoreAddressAsync(string strLocCode)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

            try
            {
                var categories = client.GetTable<StoreAddress>();
                Dictionary<string, string> items2 = new Dictionary<string, string>();
                items2.Add("strLocCode", strLocCode);
                IMobileServiceTableQuery<StoreAddress> queryCategory = storeAddressTable.CreateQuery().WithParameters(items2);
                await storeAddressTable.PullAsync("StoreAddress", queryCategory);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }

            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        //Update failed, reverting to server's copy.
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        // Discard local change.
                        await error.CancelAndDiscardItemAsync();
                    }
                }
            }
        }

        #endregion

        #region Store Franchisee
        /// <summary>
        /// Insert when Id is null, otherwise update, for franchisee records; exceptions are not
        /// caught here.
        /// </summary>
        public async Task StoreFranchiseeTaskAsync(StoreFranchisee item)
        {
            if (item.Id == null)
            {
                await storeFranchiseeTable.InsertAsync(item);
            }
            else
            {
                await storeFranchiseeTable.UpdateAsync(item);
            }
        }

        public async Task<ObservableCollection<StoreFranchisee>> GetStoreFranchiseeAsync(string strLocCode)
        {
            try
            {
                return new ObservableCollection<StoreFranchisee>(await storeFranchiseeTable
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower())
                    .ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Pulls franchisee rows for one location under query id "StoreFranchisee", with the same
        /// conflict resolution as the other store pulls.
        /// </summary>
        public async Task StoreFranchiseeAsync(string strLocCode)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

            try
            {
                var categories = client.GetTable<StoreFranchisee>();
                Dictionary<string, string> items3 = new Dictionary<string, string>();
                items3.Add("strLocCode", strLocCode);
                IMobileServiceTableQuery<StoreFranchisee> queryFranchise = storeFranchiseeTable.CreateQuery().WithParameters(items3);
                await storeFranchiseeTable.PullAsync("StoreFranchisee", queryFranchise);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }

            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        //Update failed, reverting to server's copy.
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        // Discard local change.
                        await error.CancelAndDiscardItemAsync();
                    }
                }
            }
        }
        #endregion

        #region customerMasterTable

        /// <summary>
        /// Insert-or-update of a customer keyed on whether Id is null; the change stays local until
        /// a later push, such as the one a customer pull performs first.
        /// </summary>
        public async Task CustomerMasterTaskAsync(CustomerMaster item)
        {
            if (item.Id == null)
            {
                await customerMasterTable.InsertAsync(item);
            }
            else
            {
                await customerMasterTable.UpdateAsync(item);
            }
        }

        /// <summary>
        /// Pulls the whole customer table: the query has no Where clause and no parameters, and the
        /// "CustomerMaster" query id keeps the pull incremental.
        /// </summary>
        public async Task CustomerMasterAsync()
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

            try
            {
                var categories = client.GetTable<CustomerMaster>();
                await customerMasterTable.PullAsync("CustomerMaster", customerMasterTable.CreateQuery());
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }

            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        //Update failed, reverting to server's copy.
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        // Discard local change.
                        await error.CancelAndDiscardItemAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Overload that sends strLocCode as a query-string parameter with the customer pull.
        /// </summary>
        public async Task CustomerMasterAsync(string strLocCode)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

            try
            {
                var categories = client.GetTable<CustomerMaster>();
                Dictionary<string, string> items2 = new Dictionary<string, string>();
                items2.Add("strLocCode", strLocCode);
                IMobileServiceTableQuery<CustomerMaster> queryCustomerMaster = customerMasterTable.CreateQuery().WithParameters(items2);
                // A null query id turns off incremental sync, so every call requests all matching
                // rows again rather than only those changed since the previous pull.
                await customerMasterTable.PullAsync(null, queryCustomerMaster);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }

            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        //Update failed, reverting to server's copy.
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        // Discard local change.
                        await error.CancelAndDiscardItemAsync();
                    }
                }
            }
        }
        #endregion

        #region Get SOD User Summary
        /// <summary>
        /// Start-of-day summaries for one location from the local store; null on any failure.
        /// </summary>
        public async Task<ObservableCollection<SODUserSummary>> GetSODUserSummaryAsync(string strLocCode)
        {
            try
            {
                return new ObservableCollection<SODUserSummary>(await SODUserSummaryTable
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower())
                    .ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Finds the open session for one location, user and PosNo: all three must match
        /// case-insensitively, SODStart must be true and EODEnd false. Returns the first such row,
        /// or null when none exists.
        /// </summary>
        public async Task<SODUserSummary> SODUserSummaryDetail(string strLocCode, string strUserId, string strPosNo)
        {
            try
            {
                // The whole local table is loaded into memory and filtered with LINQ to Objects,
                // so ToLower runs in C#; a row with a null LocCode, UserId or PosNo met before a
                // match throws NullReferenceException, which the catch turns into the same null
                // returned for no match.
                return (await SODUserSummaryTable.ToEnumerableAsync())
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower()
                    && a.UserId.ToLower() == strUserId.ToLower()
                    && a.PosNo.ToLower() == strPosNo.ToLower()
                    && a.SODStart == true && a.EODEnd == false)
                    .FirstOrDefault();
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Location-only SOD pull under query id "SODUserSummary"; unlike the store pulls, each
        /// resolved error is also written to the audit log.
        /// </summary>
        public async Task SODUserSummaryAsync(string strLocCode)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;
            try
            {
                var categories = client.GetTable<SODUserSummary>();
                Dictionary<string, string> items = new Dictionary<string, string>();
                items.Add("strLocCode", strLocCode);
                IMobileServiceTableQuery<SODUserSummary> queryCategory = SODUserSummaryTable.CreateQuery().WithParameters(items);
                await SODUserSummaryTable.PullAsync("SODUserSummary", queryCategory);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }
            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        await error.CancelAndDiscardItemAsync();
                    }
                    // Logged after resolution, so one entry is written per failed operation
                    // whichever branch handled it, with the error object serialized to JSON.
                    AuditController.AuditLog("Exception SOD Update", "Exception at SOD due to " + Newtonsoft.Json.JsonConvert.SerializeObject(error), manager);
                }
            }
        }

        /// <summary>
        /// SOD pull narrowed by both strLocCode and strPos; with a null query id it is a full pull
        /// on every call.
        /// </summary>
        public async Task SODUserSummaryAsync(string strLocCode, string strPos)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;

            try
            {
                var categories = client.GetTable<SODUserSummary>();
                Dictionary<string, string> items = new Dictionary<string, string>();
                items.Add("strLocCode", strLocCode);
                items.Add("strPos", strPos);
                IMobileServiceTableQuery<SODUserSummary> queryCategory = SODUserSummaryTable.CreateQuery().WithParameters(items);
                await SODUserSummaryTable.PullAsync(null, queryCategory);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                    // Logs the inner exception's message when there is one, otherwise the push
                    // exception's own message.
                    AuditController.AuditLog("Error at Push", (ex.InnerException ?? ex).Message.ToString(), DefaultManager);
                }
            }
            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        await error.CancelAndDiscardItemAsync();
                    }
                    // error.Item is the JSON of the queued local item, so its "id" field names the
                    // row whose operation failed alongside the table name.
                    var set = $"Error executing sync operation. Item: {error.TableName} ({error.Item["id"]}).";

                    AuditController.AuditLog("Error at Push", set, null);
                    AuditController.AuditLog("Exception SOD Update", "Exception at SOD due to " + Newtonsoft.Json.JsonConvert.SerializeObject(error), manager);
                }
            }
        }
        #endregion

        #region Insert for EOD User Summary
        /// <summary>
        /// EOD pull filtered by location and POS number under query id "EODUserSummary";
        /// push-failure handling mirrors the two-parameter SOD pull, with EOD wording in its audit
        /// entries.
        /// </summary>
        public async Task EODUserSummaryAsync(string strLocCode, string strPosNo)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;
            try
            {
                var categories = client.GetTable<EODUserSummary>();
                Dictionary<string, string> items = new Dictionary<string, string>();
                items.Add("strLocCode", strLocCode);
                items.Add("strPosNo", strPosNo);
                IMobileServiceTableQuery<EODUserSummary> queryCategory = EODUserSummaryTable.CreateQuery().WithParameters(items);
                await EODUserSummaryTable.PullAsync("EODUserSummary", queryCategory);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                    AuditController.AuditLog("Error at Push", (ex.InnerException ?? ex).Message.ToString(), DefaultManager);
                }
            }
            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        await error.CancelAndDiscardItemAsync();
                    }
                    string set = $"Error executing sync operation. Item: {error.TableName} ({error.Item["id"]}).";

                    AuditController.AuditLog("Error at Push", set, null);
                    AuditController.AuditLog("Exception EOD Update", "Exception at EOD due to " + Newtonsoft.Json.JsonConvert.SerializeObject(error), manager);
                }
            }
        }

        /// <summary>
        /// Saves an SOD row by the Id rule and audits the serialized item on success; on failure it
        /// audits the item with the exception message and returns normally, so the caller gets no
        /// signal either way.
        /// </summary>
        public async Task SODUserSummaryInsertUpdate(SODUserSummary item)
        {
            try
            {
                if (item.Id == null)
                {
                    await SODUserSummaryTable.InsertAsync(item);
                }
                else
                {
                    await SODUserSummaryTable.UpdateAsync(item);
                }
                AuditController.AuditLog("SOD", "SOD with " + Newtonsoft.Json.JsonConvert.SerializeObject(item), manager);
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception SOD", "Exception at SOD with " + Newtonsoft.Json.JsonConvert.SerializeObject(item) + " due to " + ex.Message, manager);
            }
        }

        /// <summary>
        /// Same save as SODUserSummaryInsertUpdate but reports the outcome: true once the local
        /// insert or update completes, false after auditing any exception; nothing is audited on
        /// success.
        /// </summary>
        public async Task<bool> BoolSODUserSummaryInsertUpdate(SODUserSummary item)
        {
            try
            {
                if (item.Id == null)
                {
                    await SODUserSummaryTable.InsertAsync(item);
                    return true;
                }
                else
                {
                    await SODUserSummaryTable.UpdateAsync(item);
                    return true;
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception SOD", "Exception at SOD with " + Newtonsoft.Json.JsonConvert.SerializeObject(item) + " due to " + ex.Message, manager);
                return false;
            }
        }

        /// <summary>
        /// Same body as BoolSODUserSummaryInsertUpdate; no field is changed here, so any credit
        /// amount saved is whatever the caller already set on item.
        /// </summary>
        public async Task<bool> InsertUpdateCreditAmtInSODUserSummary(SODUserSummary item)
        {
            try
            {
                if (item.Id == null)
                {
                    await SODUserSummaryTable.InsertAsync(item);
                    return true;
                }
                else
                {
                    await SODUserSummaryTable.UpdateAsync(item);
                    return true;
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception SOD", "Exception at SOD with " + Newtonsoft.Json.JsonConvert.SerializeObject(item) + " due to " + ex.Message, manager);
                return false;
            }
        }

        #endregion

        #region Get for EOD User Summary
        /// <summary>
        /// Unlike the other location reads, a general failure here is audited before null is
        /// returned; a MobileServiceInvalidOperationException still returns null without an entry.
        /// </summary>
        public async Task<ObservableCollection<EODUserSummary>> GetEODUserSummaryAsync(string strLocCode)
        {
            try
            {
                return new ObservableCollection<EODUserSummary>(await EODUserSummaryTable
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower())
                    .ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception EOD Get", "Exception at EOD Read due to " + ex.Message, manager);
                return null;
            }
        }

        /// <summary>
        /// Same in-memory filtering as SODUserSummaryDetail but with no SODStart or EODEnd check,
        /// so it returns the first row matching location, user and PosNo regardless of session
        /// state, or null.
        /// </summary>
        public async Task<EODUserSummary> EODUserSummaryDetail(string strLocCode, string strUserId, string strPosNo)
        {
            try
            {
                return (await EODUserSummaryTable.ToEnumerableAsync())
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower()
                    && a.UserId.ToLower() == strUserId.ToLower()
                    && a.PosNo.ToLower() == strPosNo.ToLower())
                    .FirstOrDefault();
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception EOD Get", "Exception at EOD Read due to " + ex.Message, manager);
                return null;
            }
        }

        /// <summary>
        /// Location-only EOD pull under query id "EODUserSummary"; each resolved error is audited
        /// with the serialized error object.
        /// </summary>
        public async Task EODUserSummaryAsync(string strLocCode)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;
            try
            {
                var categories = client.GetTable<EODUserSummary>();
                Dictionary<string, string> items = new Dictionary<string, string>();
                items.Add("strLocCode", strLocCode);
                IMobileServiceTableQuery<EODUserSummary> queryCategory = EODUserSummaryTable.CreateQuery().WithParameters(items);
                await EODUserSummaryTable.PullAsync("EODUserSummary", queryCategory);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }
            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        await error.CancelAndDiscardItemAsync();
                    }
                    AuditController.AuditLog("Exception EOD Update", "Exception at EOD due to " + Newtonsoft.Json.JsonConvert.SerializeObject(error), manager);
                }
            }
        }

        /// <summary>
        /// Saves one EOD row by the Id rule and audits failures instead of throwing; unlike
        /// SODUserSummaryInsertUpdate it writes no audit entry on success.
        /// </summary>
        public async Task EODUserSummaryInsertUpdate(EODUserSummary item)
        {
            try
            {
                if (item.Id == null)
                {
                    await EODUserSummaryTable.InsertAsync(item);
                }
                else
                {
                    await EODUserSummaryTable.UpdateAsync(item);
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception EOD Update", "Exception at EOD  " + Newtonsoft.Json.JsonConvert.SerializeObject(item) + " due to " + ex.Message, manager);
            }
        }
        /// <summary>
        /// Saves items in list order and stops at the first exception: with three items where the
        /// second fails, the first stays queued, the third is never tried, and one audit entry
        /// holds the whole list. A null list also throws inside the try and is audited.
        /// </summary>
        public async Task EODUserSummaryInsertUpdateList(List<EODUserSummary> lstitems)
        {
            try
            {
                foreach (var item in lstitems)
                {
                    if (item.Id == null)
                    {
                        await EODUserSummaryTable.InsertAsync(item);
                    }
                    else
                    {
                        await EODUserSummaryTable.UpdateAsync(item);
                    }
                }
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception EOD Update", "Exception at EOD due to " + Newtonsoft.Json.JsonConvert.SerializeObject(lstitems) + " due to " + ex.Message, manager);
            }
        }
        #endregion

        #region Users
        /// <summary>
        /// Local read of users for one location, case-insensitive on LocCode; null on failure.
        /// </summary>
        public async Task<ObservableCollection<Users>> GetUsersAsync(string strLocCode)
        {
            try
            {
                return new ObservableCollection<Users>(await usersTable
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower())
                    .ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Password login against local data: all users are loaded into memory, then rows are kept
        /// that are active, at the location and with the user name (both case-insensitive), and
        /// whose non-null PassWord equals strPassword by exact ordinal comparison. Example: user
        /// name "Ann" matches "ann", but password "Abc" does not match "abc".
        /// </summary>
        public async Task<ObservableCollection<Users>> UsersLogin(string strLocCode, string strUserName, string strPassword)
        {
            try
            {
                return new ObservableCollection<Users>((await usersTable.ToEnumerableAsync())
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower()
                    && a.IsActive == true
                    && a.UserName.ToLower() == strUserName.ToLower()
                    && a.PassWord != null
                    && string.Equals(a.PassWord, strPassword, StringComparison.Ordinal)));
            }
            catch (MobileServiceInvalidOperationException ex)
            {
                // Failures return an empty collection rather than null, so a caller checking Count
                // sees the same result as a rejected login; the message is audited under "User".
                AuditController.AuditLog("User", ex.Message, null);
                return new ObservableCollection<Users>();
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("User", ex.Message, null);
                return new ObservableCollection<Users>();
            }
        }

        /// <summary>
        /// Login by UniqueCode: filtering is done as a local-store query rather than in memory,
        /// matching location and code case-insensitively and requiring IsActive; failures return
        /// null, unlike the password overload.
        /// </summary>
        public async Task<ObservableCollection<Users>> UsersLogin(string strLocCode, string strUniqueCode)
        {
            try
            {
                return new ObservableCollection<Users>(await usersTable
                    .Where(a => a.LocCode.ToLower() == strLocCode.ToLower()
                    && a.IsActive == true
                    && a.UniqueCode.ToLower() == strUniqueCode.ToLower())
                    .ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Pulls user rows for one location under query id "Users"; both login methods see only
        /// rows this pull has already copied to the local store.
        /// </summary>
        public async Task UsersAsync(string strLocCode)
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;
            try
            {
                var categories = client.GetTable<Users>();
                Dictionary<string, string> items4 = new Dictionary<string, string>();
                items4.Add("strLocCode", strLocCode);
                IMobileServiceTableQuery<Users> queryUsers = usersTable.CreateQuery().WithParameters(items4);
                await usersTable.PullAsync("Users", queryUsers);
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }
            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        //Update failed, reverting to server's copy.
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        // Discard local change.
                        await error.CancelAndDiscardItemAsync();
                    }
                }
            }
        }

        #endregion

        #region Tenant Info
        /// <summary>
        /// Pulls all tenant rows with no parameters, incrementally under query id
        /// "GetAllTenantInfos".
        /// </summary>
        public async Task TenantInfoTaskSyncAsync()
        {
            IReadOnlyCollection<MobileServiceTableOperationError> syncErrors = null;
            try
            {
                var categories = client.GetTable<TenantInfo>();
                await tenantInfoTable.PullAsync("GetAllTenantInfos", tenantInfoTable.CreateQuery());
            }
            catch (MobileServicePushFailedException ex)
            {
                if (ex.PushResult != null)
                {
                    syncErrors = ex.PushResult.Errors;
                }
            }

            if (syncErrors != null)
            {
                foreach (var error in syncErrors)
                {
                    if (error.OperationKind == MobileServiceTableOperationKind.Update && error.Result != null)
                    {
                        //Update failed, reverting to server's copy.
                        await error.CancelAndUpdateItemAsync(error.Result);
                    }
                    else
                    {
                        // Discard local change.
                        await error.CancelAndDiscardItemAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Loads all local tenants and returns the first whose TenantId, as text, equals
        /// strTenantId ignoring case; null when none matches or on any failure, including a null
        /// strTenantId.
        /// </summary>
        public async Task<TenantInfo> GetTenantInfoAsync(string strTenantId)
        {
            try
            {
                return new ObservableCollection<TenantInfo>((await tenantInfoTable.ToEnumerableAsync())
                    .Where(a => a.TenantId.ToString().ToLower() == strTenantId.ToString().ToLower()))
                    .FirstOrDefault();
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Every local tenant row; failures give an empty collection, so this overload never
        /// returns null.
        /// </summary>
        public async Task<ObservableCollection<TenantInfo>> GetTenantInfoAsync()
        {
            try
            {
                return new ObservableCollection<TenantInfo>(await tenantInfoTable.ToEnumerableAsync());
            }
            catch (MobileServiceInvalidOperationException)
            {
                return new ObservableCollection<TenantInfo>();
            }
            catch (Exception)
            {
                return new ObservableCollection<TenantInfo>();
            }
        }

        #endregion
    }
}
