/*
 * Stores and reads point-of-sale data in local SQLite tables, including bill payments,
 * per-location POS counters, credit receipts, categories, customers, user access and audit rows.
 * It also holds static, app-wide state such as login info, tenant info, cached menu and SKU lists,
 * payment modes and promos. Asynchronous methods go through the async connection, usually while
 * holding the static Locker. Synchronous ones use the synchronous connection inside
 * lock(_connectionLocal). These two locks are separate objects, so holding one does not exclude
 * code that holds the other. Nearly every method catches its own exceptions and returns 0, null,
 * false or an empty collection instead of throwing.
 */
using Lordalia.Portable.SqliteModel;
using Lordalia.Portable.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Lordalia.Portable.Interface;
using Xamarin.Forms;
using Lordalia.Portable.Helpers;
using Microsoft.WindowsAzure.MobileServices;
using Lordalia.Portable.Controller;
using System.Data;

namespace Lordalia.Portable.DB
{
    public partial class FlexiLocalDBController
    {
        #region Variable
        /// <summary>
        /// Static, so one lock is shared by every instance and serializes all the async writes that
        /// take it.
        /// </summary>
        static readonly AsyncLock Locker = new AsyncLock();
        
        /// <summary>
        /// Static fields from here down are process-wide state shared by every page and instance;
        /// assigning a new object replaces it for all readers.
        /// </summary>
        public static LoginResponseLocal UserInfo = new LoginResponseLocal();        
        public static bool BackButton = false;    
        public static TenantInfo tenantInfo = new TenantInfo();        
        public static bool BillRefundStatic = false;        
        public static LocServiceEnable locServiceInfo = new LocServiceEnable();
        public static EmailParam emailDetails = new EmailParam();
        public static SMSParam smsDetails = new SMSParam();
        public static bool boolFirstTimeLoaded = false;
        public static bool BoolMobileRequiredOrNot = false;

        #endregion

        /// <summary>
        /// ObservableCollection raises change notifications, so bound views update when items are
        /// added or removed. Each collection starts empty.
        /// </summary>
        public static ObservableCollection<UserAccessLocal> UserAccessList = new ObservableCollection<UserAccessLocal>();

        #region CMY Variable
        public static ObservableCollection<SKUDetailsLocal> SKUDetailsLocalListItems = new ObservableCollection<SKUDetailsLocal>();
        public static ObservableCollection<CMYItem> CMYLocalListItems = new ObservableCollection<CMYItem>();
        public static ObservableCollection<MenuRawLinkMasterLocal> CMYMenuRawLinkMaster = new ObservableCollection<MenuRawLinkMasterLocal>();
        public static ObservableCollection<MenuRawTakeAwayLocal> CMYMenuRawTakeAway = new ObservableCollection<MenuRawTakeAwayLocal>();
        public static ObservableCollection<MenuRawCyoMasterLocal> CMYMenuRawCyoMaster = new ObservableCollection<MenuRawCyoMasterLocal>();
        public static ObservableCollection<MenuRawCyoGroupsLocal> CMYMenuRawCyoGroups = new ObservableCollection<MenuRawCyoGroupsLocal>();
        public static ObservableCollection<MenuRawCyoLevelsLocal> CMYMenuRawCyoLevels = new ObservableCollection<MenuRawCyoLevelsLocal>();
        #endregion
        /// <summary>
        /// Process-wide POS counter object, separate from the rows kept in the
        /// TransactionPOSCounterLocal table.
        /// </summary>
        public static TransactionPOSCounterLocal TransactionPOS = new TransactionPOSCounterLocal();

        public static ObservableCollection<PaymentModeLocal> PaymentModesList = new ObservableCollection<PaymentModeLocal>();
        public static ObservableCollection<PromosLocal> PromosLocalList = new ObservableCollection<PromosLocal>();
        public static ObservableCollection<PromosLocal> promoLotList = new ObservableCollection<PromosLocal>();

        #region Downaload BillPay Masters 

        /// <summary>
        /// Inserts the list in one transaction (second argument true) and keeps the Ids the caller
        /// set. count is the total rows inserted, so three bills give 3. Any failure, such as a
        /// duplicate key, rolls the whole batch back, logs the error and returns 0.
        /// </summary>
        public async Task<int> BillPayLocalInsertUpdateAsyncAPI(List<BillPay> data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    count = await _connection.InsertAllAsync(data, true);
                    AuditController.AuditLog("Masters", "BillPay Data Inserted");
                }
                return count;
            }
            catch (Exception ex)
            {
                // Logs count, which is still 0 whenever InsertAllAsync itself threw.
                AuditController.AuditLog("Masters", "Exception at DownloadBills,BillPayLocalInsertUpdateAsyncAPI(FlexiLocalDbController.cs) with return value " + count + " and Error Msg " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Gives every item a fresh Guid Id before saving, so any Id already on the item is
        /// overwritten. Rows are saved one by one with no transaction. If a later row fails,
        /// earlier rows stay saved and the method returns 0.
        /// </summary>
        public async Task<int> BillPayLocalInsertUpdateAsync(List<BillPay> data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    foreach (var itemData in data)
                    {
                        itemData.Id = Guid.NewGuid().ToString();
                        // count is overwritten on each pass, so the method returns the last call's
                        // row count, not a total. An empty list returns 0.
                        count = await _connection.InsertOrReplaceAsync(itemData);
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Synchronous twin of BillPayLocalInsertUpdateAsync with the same Guid and count
        /// behaviour. It takes neither Locker nor lock(_connectionLocal).
        /// </summary>
        public int BillPayLocalInsertUpdate(List<BillPay> data)
        {
            int count = 0;
            try
            {
                foreach (var itemData in data)
                {
                    itemData.Id = Guid.NewGuid().ToString();
                    count = _connectionLocal.InsertOrReplace(itemData);
                }
                return count;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the bill headers still flagged UpdateMaster == "N". On error it returns an empty
        /// list, never null.
        /// </summary>
        public List<BillMast> GetBillMastsNotUpdate()
        {
            List<BillMast> objData = new List<BillMast>();
            try
            {
                lock (_connectionLocal)
                {
                    objData = _connectionLocal.Table<BillMast>().Where(a => a.UpdateMaster == "N").ToList();
                    return objData;
                }
            }
            catch (Exception ex)
            {
                return objData;
            }
        }

        public List<BillTran> GetBillTranNotUpdate(string strBillNo)
        {
            List<BillTran> objData = new List<BillTran>();
            try
            {
                lock (_connectionLocal)
                {
                    // strBillNo is placed as-is, lowercased, inside IN (...), so the caller must
                    // pass a ready list such as 'b1','b2'. A null or malformed value makes the
                    // call throw, and the catch then returns an empty list.
                    string strQuery = "select * from BillTran where  billno in (" + strBillNo.ToLower() + ")";
                    objData = _connectionLocal.Query<BillTran>(strQuery);
                    return objData;
                }
            }
            catch (Exception ex)
            {
                return objData;
            }
        }

        public List<BillPay> GetBillPayNotUpdate(string strBillNo)
        {
            List<BillPay> objData = new List<BillPay>();
            try
            {
                lock (_connectionLocal)
                {
                    // Same IN-list contract as GetBillTranNotUpdate, applied to BillPay rows.
                    string strQuery = "select* from BillPay where billno in (" + strBillNo.ToLower() + ")";
                    objData = _connectionLocal.Query<BillPay>(strQuery);
                    return objData;
                }
            }
            catch (Exception ex)
            {
                return objData;
            }
        }




        #endregion

        #region Update Transaction POS Counter

        /// <summary>
        /// Saves each counter with InsertOrReplace, so a row whose key already exists is replaced.
        /// Returns the last row's count, or 0 for an empty list or any failure.
        /// </summary>
        public async Task<int> UpdateTransactionPOSCounterAsync(List<TransactionPOSCounterLocal> data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    foreach (var itemData in data)
                    {
                        count = await _connection.InsertOrReplaceAsync(itemData);
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Single-row form of UpdateTransactionPOSCounterAsync, run under Locker.
        /// </summary>
        public async Task<int> UpdateTransactionPOSCounter(TransactionPOSCounterLocal data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    count = await _connection.InsertOrReplaceAsync(data);
                }
                return count;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        public TransactionPOSCounterLocal GetTransactionPOSCounter(string strLocCode, string strPosNo)
        {
            try
            {
                TransactionPOSCounterLocal objResult;
                lock (_connectionLocal)
                {
                    // Matches on location code and on PosNo compared as lowercase text, so PosNo 5
                    // matches "5". Returns the first match, or null when nothing matches or the
                    // query fails.
                    objResult = _connectionLocal.Table<TransactionPOSCounterLocal>().Where(a => a.PosNo.ToString().ToLower() == strPosNo.ToLower() && a.LocCode.ToLower() == strLocCode.ToLower()).FirstOrDefault();                    
                }
                return objResult;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Finds the counter bound to a device: DeviceUniqueId must match exactly, while LocCode is
        /// compared case-insensitively. Returns null when nothing matches or the query fails.
        /// </summary>
        public async Task<TransactionPOSCounterLocal> GetSingleDataTransactionPOSDevice(string strLocCode, string strDeviceUniqueId)
        {
            try
            {
                using (await Locker.LockAsync())
                {
                    var objResult = await _connection.Table<TransactionPOSCounterLocal>().Where(a => a.DeviceUniqueId == strDeviceUniqueId && a.LocCode.ToLower() == strLocCode.ToLower()).FirstOrDefaultAsync();
                    return objResult;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes the async Locker but writes through the synchronous connection, so it does not
        /// wait for lock(_connectionLocal) holders. Errors are ignored.
        /// </summary>
        public async Task TransactionPOSCounterSaveTaskAsync(TransactionPOSCounterLocal item)
        {
            try
            {
                using (await Locker.LockAsync())
                {
                    _connectionLocal.InsertOrReplace(item);
                    return;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Chooses Insert when Id is null and Update otherwise. An Update for an Id with no row
        /// changes nothing. No lock is taken, and errors are ignored.
        /// </summary>
        public async Task TransactionPOSCounterSaveTaskWithoutAsync(TransactionPOSCounterLocal item)
        {
            try
            {
                if (item.Id == null)
                {
                    _connectionLocal.Insert(item);
                }
                else
                {
                    _connectionLocal.Update(item);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// All counters for a location, matched case-insensitively; returns null, not an empty
        /// collection, on any error.
        /// </summary>
        public async Task<ObservableCollection<TransactionPOSCounterLocal>> GetTransactionPOSCounterAsync(string strLocCode)
        {
            try
            {
                var lstResult = new ObservableCollection<TransactionPOSCounterLocal>(await _connection.Table<TransactionPOSCounterLocal>().Where(a => a.LocCode.ToLower() ==  strLocCode.ToLower()).ToListAsync());
                return lstResult;
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        public async Task<ObservableCollection<TransactionPOSCounterLocal>> GetTransactionPOSCounterAsync(string strLocCode,string strPosMachineNo)
        {
            try
            {
                // Convert.ToInt32 turns "12" into 12 and null into 0. Non-numeric text such as
                // "A1" throws FormatException, so the method returns null.
                int intPos = Convert.ToInt32(strPosMachineNo);
                // Unlike the string match in GetTransactionPOSCounter, PosNo is compared as a
                // number here, so "05" and "5" both match 5.
                var lstResult = new ObservableCollection<TransactionPOSCounterLocal>(await _connection.Table<TransactionPOSCounterLocal>().Where(a => a.PosNo == intPos && a.LocCode.ToLower() == strLocCode.ToLower()).ToListAsync());
                return lstResult;
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Same numeric PosNo match as above, but returns only the first counter found, or null.
        /// </summary>
        public async Task<TransactionPOSCounterLocal> GetSingleDataTransactionPOSCounterAsync(string strLocCode,string strPosMachineNo)
        {
            try
            {
                int intPos = Convert.ToInt32(strPosMachineNo);
                var objResult =new ObservableCollection<TransactionPOSCounterLocal>(await _connection.Table<TransactionPOSCounterLocal> ().Where(a => a.PosNo == intPos && a.LocCode.ToLower() == strLocCode.ToLower()).ToListAsync()).FirstOrDefault();
                return objResult;
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns true only when at least one counter has this device Id at this location. Errors
        /// are logged to the audit trail and return false.
        /// </summary>
        public async Task<bool> GetSingleDataTransactionPOSDeviceExist(string strLocCode, string strDeviceUniqueId)
        {
            try
            {
                await _connection.Table<TransactionPOSCounterLocal>().ToListAsync();
                var lstResult = await _connection.Table<TransactionPOSCounterLocal>().Where(a => a.DeviceUniqueId == strDeviceUniqueId && a.LocCode.ToLower() == strLocCode.ToLower()).ToListAsync();
                if (lstResult.Count() > 0)
                {
                    return true;
                }
            }
            catch (MobileServiceInvalidOperationException ex)
            {
                AuditController.AuditLog("SingleDataTransactionPOS", ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("SingleDataTransactionPOS", ex.Message);
                return false;
            }
            return false;
        }
        /// <summary>
        /// Reads the whole counter table and filters in memory. Both LocCode and PosNo are compared
        /// as lowercase text, so PosNo 5 matches "5" but not "05". A null strLocCode or strPosNo
        /// throws, and the method returns null.
        /// </summary>
        public async Task<TransactionPOSCounterLocal> GetSingleTransactionPOSCounterAsync(string strLocCode, string strPosNo)
        {
            try
            {
               
                var objResult =new ObservableCollection<TransactionPOSCounterLocal>((await _connection.Table<TransactionPOSCounterLocal>().ToListAsync()).Where(a => a.LocCode.ToString().ToLower() == strLocCode.ToString().ToLower() && a.PosNo.ToString().ToLower() == strPosNo.ToString().ToLower())).FirstOrDefault();
                return objResult;
            }
            catch (MobileServiceInvalidOperationException)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        #endregion

        #region Credit Local Db Function

        /// <summary>
        /// Loads every credit receipt, keeps those whose Cust_Code matches case-insensitively, and
        /// returns the last one in the order the table yields them. Returns null when none match or
        /// on error.
        /// </summary>
        public async Task<CreditReceipt> GetCreditReceiptDatafromLocalDb(string strcustcode)
        {
            try
            {
                var objResult = new ObservableCollection<CreditReceipt>((await _connection.Table<CreditReceipt>().ToListAsync()).Where(a => a.Cust_Code.ToLower () == strcustcode.ToLower())).LastOrDefault();
                return objResult;
            }
            catch (MobileServiceInvalidOperationException ex)
            {
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// InsertOrReplace returns the affected row count; 0 signals a failure that was caught.
        /// </summary>
        public int CreditReceiptLocalInsert(CreditReceipt data)
        {
            try
            {
                return _connectionLocal.InsertOrReplace(data);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        #endregion

        #region Category
        /// <summary>
        /// Only the category column is selected, so the other properties of each SKUDetailsLocal
        /// are left at their defaults. Only categories with CategoryImageStatus = 1 are listed,
        /// each once.
        /// </summary>
        public ObservableCollection<string> GetCategory()
        {
            ObservableCollection<string> myCategory = new ObservableCollection<string>();

            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select DISTINCT category from SKUDetailsLocal where CategoryImageStatus=1";
                    var result = _connectionLocal.Query<SKUDetailsLocal>(strQuery);
                    foreach (var item in result)
                    {
                        myCategory.Add(item.category);
                    }
                    return myCategory;
                }
            }
            catch (Exception ex)
            {
                return myCategory;
            }
        }

        public List<Department> GetDepartments()
        {
            List<Department> lstDepartment = new List<Department>();
            try
            {
                lock (_connectionLocal)
                {
                    // DISTINCT covers all three columns, so a category that appears under two
                    // departments yields two Department entries.
                    string strQuery = "select DISTINCT category,CategoryImageStatus,Department from SKUDetailsLocal where CategoryImageStatus=1";
                    var result = _connectionLocal.Query<SKUDetailsLocal>(strQuery);
                    foreach (var item in result)
                    {
                        Department depRec = new Department();
                        depRec.CategoryName = item.category;
                        depRec.DisplayCategoryImage = item.CategoryImageStatus;
                        depRec.DepartmentName = item.Department;
                        lstDepartment.Add(depRec);
                    }
                    return lstDepartment;
                }
            }
            catch (Exception ex)
            {
                return lstDepartment;
            }
        }
        #endregion
        #region getCustomer

        /// <summary>
        /// Despite its parameter name, it matches on MobileNo, passed as a bound parameter. It runs
        /// synchronously even though it returns a Task. It returns the first match or null.
        /// </summary>
        public async Task<CustomerMasterLocal> GetCustomerMasterSingleAsync(string strCustomerNumber)
        {
            CustomerMasterLocal objResult;
            try
            {
                List<CustomerMasterLocal> myCustomer = new List<CustomerMasterLocal>();
                try
                {
                    lock (_connectionLocal)
                    {
                        string strCustomersql = "select * from CustomerMasterLocal where MobileNo=?";
                        myCustomer = _connectionLocal.Query<CustomerMasterLocal>(strCustomersql, strCustomerNumber);
                        objResult = myCustomer.FirstOrDefault();
                        return objResult;
                    }
                }
                catch (Exception ex)
                {
                    // myCustomer is still the empty list if Query threw, so this returns null.
                    objResult = myCustomer.FirstOrDefault();
                    return objResult;
                }
            }
            catch (MobileServiceInvalidOperationException ex)
            {
            }
            catch (Exception ex)
            {
            }
            return null;
        }
        #endregion

        #region UserAccess

        /// <summary>
        /// Returns every UserAccessLocal row; on failure it returns an empty collection, not null.
        /// </summary>
        public ObservableCollection<UserAccessLocal> GetUserAccessLocalList()
        {
            List<UserAccessLocal> lstUserAccessLocal = new List<UserAccessLocal>();
            try
            {
                lock (_connectionLocal)
                {
                    string strCustomersql = "select * from UserAccessLocal";
                    lstUserAccessLocal = _connectionLocal.Query<UserAccessLocal>(strCustomersql);
                    return lstUserAccessLocal.ToObservableCollection();
                }
            }
            catch (Exception ex)
            {
                return lstUserAccessLocal.ToObservableCollection();
            }
           
        }


        #endregion
        #region Audit
        /// <summary>
        /// Returns audit rows whose Update flag is "N". On error it returns an empty list.
        /// </summary>
        public List<AuditMobile> GetAuditData()
        {
            List<AuditMobile> objData = new List<AuditMobile>();
            try
            {
                lock (_connectionLocal)
                {
                    objData = _connectionLocal.Table<AuditMobile>().Where(a => a.Update == "N").ToList();
                    return objData;
                }
            }
            catch (Exception ex)
            {
                return objData;
            }
        }
        /// <summary>
        /// Each row gets a new Guid Id before insert. A null argument is skipped and errors are
        /// swallowed, so logging never throws.
        /// </summary>
        public void AuditData(AuditMobile data)
        {
            try
            {
                lock (_connectionLocal)
                {
                    if (data != null)
                    {
                        data.Id = Guid.NewGuid().ToString();
                        _connectionLocal.Insert(data);                        
                    }
                }               
            }
            catch (Exception ex)
            {               
            }
        }
        /// <summary>
        /// Deletes every row in auditmobile under Locker. The returned value is count, which stays
        /// 0 whether or not rows were deleted.
        /// </summary>
        public async Task<int> DeleteAudit()
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    var delData = await _connection.ExecuteAsync("delete from auditmobile");
                }
                return count;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        #endregion
    }
}
