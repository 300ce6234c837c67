/*
 * Reads and writes bill headers (BillMast), bill lines (BillTran) and bill payments (BillPay) in
 * the local SQLite store, filtered by location code and POS machine number. The refund writers
 * take rows copied from a sale, give each row a new Guid Id and the current time, negate its
 * amounts and mark it "Bill Refund". Header, lines and payments each go through a separate call,
 * each holding the async Locker on its own, so they are not one transaction. Async writers use
 * _connection under Locker; queries use _connectionLocal inside lock(_connectionLocal). When a
 * query throws, reads return an empty list or a blank BillMast, so callers can't tell a failure
 * from no data, except CheckBillNoExist, which answers true. UpdateMaster is "N" on rows saved by
 * the refund and local save methods and "Y" on rows saved by the UpdateMaster methods.
 */
using Lordalia.Portable.Controller;
using Lordalia.Portable.Helpers;
using Lordalia.Portable.SqliteModel;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;



namespace Lordalia.Portable.DB
{
    public partial class FlexiLocalDBController
    {
        #region Common Functions

        /// <summary>
        /// Turns the caller's BillMast into a refund header in place and saves it. Every money,
        /// tax, cess, round-off and manual-discount field is multiplied by -1, percentages
        /// included, so a sale with NettTotal 250 and CessPercent 1 is stored with -250 and -1.
        /// BillNo is left as the caller set it. The line and payment refund methods take the bill
        /// number as a parameter instead.
        /// </summary>
        public async Task BillMastRefundSaveTasWithoutkAsync(BillMast item)
        {
            int multiplier = -1;
            try
            {
                // Holding Locker for the whole write keeps it from interleaving with other
                // Locker-guarded writes on _connection. The using block releases the lock even
                // when the insert throws.
                using (await Locker.LockAsync())
                {
                    item.BillDate = DateTime.Now;
                    // A fresh Id makes the refund a new row rather than replacing the sale it was
                    // copied from, assuming Id is the key that InsertOrReplace matches on.
                    item.Id = Guid.NewGuid().ToString();
                    item.NettTotal = item.NettTotal * multiplier;
                    item.GrossTotal = item.GrossTotal * multiplier;
                    item.SubTotal = item.SubTotal * multiplier;
                    item.BillMode = "Bill Refund";//Refund Flag Set
                    item.CESSVal = item.CESSVal * multiplier;
                    item.CessPercent = item.CessPercent * multiplier;
                    item.CessAmount = item.CessAmount * multiplier;
                    item.TaxAmount = item.TaxAmount * multiplier;
                    item.CGSTVal = item.CGSTVal * multiplier;
                    item.SGSTVal = item.SGSTVal * multiplier;
                    item.IGSTVal = item.IGSTVal * multiplier;
                    item.RoundOffAmount = item.RoundOffAmount * multiplier;
                    item.MdiscountPer = item.MdiscountPer * multiplier;
                    item.MdiscountAmount = item.MdiscountAmount * multiplier;
                    // "N" marks the header as created on this device, the same value
                    // BillMastLocalInsertUpdate sets.
                    item.UpdateMaster = "N";
                    await _connection.InsertOrReplaceAsync(item);
                }

            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Turns each sale line into a refund line in place and ties it to refund bill number
        /// intBillNo. The caller's list objects are changed, so after the call they hold negated
        /// values. An empty list writes nothing.
        /// </summary>
        public async Task BillTranRefundTaskWithoutAsyncList(List<BillTran> billTranitems, int intBillNo)
        {
            int multiplier = -1;
            try
            {
                using (await Locker.LockAsync())
                {

                    // The lock is taken once for the whole loop, so no other Locker-guarded write
                    // can land between the lines of one refund.
                    foreach (var data in billTranitems)
                    {
                        data.BillDate = DateTime.Now;
                        data.Id = Guid.NewGuid().ToString();
                        // Qty and all prices, tax, cess and discount values, per-piece and
                        // percentage fields included, are negated. A line with Qty 2 and Price 40
                        // becomes Qty -2 and Price -40, so summing sales and refunds nets to zero.
                        data.Qty = data.Qty * multiplier;
                        data.Price = data.Price * multiplier;
                        data.PriceOverride = data.PriceOverride * multiplier;
                        data.BillNo = intBillNo;

                        data.CGSTPer = data.CGSTPer * multiplier;
                        data.CGSTVal = data.CGSTVal * multiplier;
                        data.SGSTPer = data.SGSTPer * multiplier;
                        data.SGSTVal = data.SGSTVal * multiplier;
                        data.IGSTPer = data.IGSTPer * multiplier;
                        data.IGSTVal = data.IGSTVal * multiplier;
                        data.GstPercent = data.GstPercent * multiplier;
                        data.GstAmount = data.GstAmount * multiplier;
                        data.MRP = data.MRP * multiplier;
                        data.SalePrice = data.SalePrice * multiplier;

                        data.CessPerc = data.CessPerc * multiplier;
                        data.CESSPerPc = data.CESSPerPc * multiplier;
                        data.CessVal = data.CessVal * multiplier;

                        //Manual Disc
                        data.MdiscountPercent = data.MdiscountPercent * multiplier;
                        data.MdiscountAmount = data.MdiscountAmount * multiplier;

                        //Refund Flag Set
                        data.BillMode = "Bill Refund";
                        // Each line is written on its own; if one fails, the lines already written
                        // stay, the rest are skipped and the error is passed on to the caller.
                        await _connection.InsertOrReplaceAsync(data);
                    }

                }

            }
            catch (Exception ex)
            {
                throw;
            }

        }


        /// <summary>
        /// Stores the refund payments for bill intBillNo, one row per tender, after the same
        /// in-place changes as the other refund methods.
        /// </summary>
        public async Task BillPayRefundSaveTasWithoutkAsync(List<BillPay> lstitems, int intBillNo)
        {
            int multiplier = -1;
            try
            {
                using (await Locker.LockAsync())
                {
                    foreach (var item in lstitems)
                    {
                        item.BillDate = DateTime.Now;
                        // Payment amount is stored net of change given back, then negated.
                        // Example: Amount 500 with TenderedChange "50" is stored as -450. A blank
                        // or whitespace change counts as 0; text that is not a number makes
                        // Convert.ToDecimal throw, and the catch below passes it on to the caller.
                        item.Amount = (item.Amount - Convert.ToDecimal(string.IsNullOrWhiteSpace(item.TenderedChange) ? "0" : item.TenderedChange)) * multiplier;
                        // The change has already been taken out of Amount, so it is reset to "0".
                        // Otherwise it would be counted a second time if the row were processed
                        // again.
                        item.TenderedChange = "0";
                        item.Id = Guid.NewGuid().ToString();
                        item.BillNo = intBillNo;

                        await _connection.InsertOrReplaceAsync(item);
                    }

                }

            }
            catch (Exception ex)
            {
                throw;
            }

        }
        #endregion

        #region Masters

        /// <summary>
        /// Saves one header on the synchronous connection with a new Id and UpdateMaster "N". It
        /// returns InsertOrReplace's row count, or 0 if the write throws, so 0 means failure rather
        /// than "nothing to do".
        /// </summary>
        public int BillMastLocalInsertUpdate(BillMast data)
        {
            try
            {
                data.Id = Guid.NewGuid().ToString();
                data.UpdateMaster = "N";
                return _connectionLocal.InsertOrReplace(data);

            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// Writes downloaded headers in bulk, marked "Y". InsertAllAsync with true runs all inserts
        /// in one transaction, so a failing row rolls back the whole batch. The method then logs
        /// the failure and returns 0 instead of throwing. Ids are kept as given. On success it
        /// returns the number of rows inserted and writes an audit entry.
        /// </summary>
        public async Task<int> BillMastUpdateMasterAPI(List<BillMast> data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    foreach (var item in data)
                    {
                        item.UpdateMaster = "Y";
                    }
                    count = await _connection.InsertAllAsync(data, true);
                    AuditController.AuditLog("Masters", "BillMast Data Inserted");
                }
                return count;
            }
            catch (Exception ex)
            {
                // count is still 0 here whenever InsertAllAsync threw, because the assignment
                // never completed, so the logged return value is 0.
                AuditController.AuditLog("Masters", "Exception at DownloadBills,BillMastUpdateMasterAPI(FlexiLocalDbController.cs) with return value " + count.ToString() + " and Error Msg " + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Saves headers one at a time with InsertOrReplace, marked "Y" and keeping their Ids.
        /// count is overwritten on each pass, so the result is the last row's count (normally 1),
        /// not a total. An empty list returns 0. Rows saved before a failure stay, and the method
        /// then returns 0.
        /// </summary>
        public async Task<int> BillMastUpdateMasterAsync(List<BillMast> data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    foreach (var item in data)
                    {
                        item.UpdateMaster = "Y";
                        count = await _connection.InsertOrReplaceAsync(item);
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
        /// Runs synchronously and returns every line for this location and machine that carries a
        /// kitchen order number. Both NULL and empty KOTNO are excluded, and the highest bill
        /// number comes first.
        /// </summary>
        public List<BillTran> GetBillTranKOTAsync(string strLocCode, string strPosNo)
        {
            List<BillTran> lstData = new List<BillTran>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billtran where loccode = ? and PosMachineNo = ? and KOTNO is not null and KOTNO<>'' order by billno desc ";
                    lstData = _connectionLocal.Query<BillTran>(strQuery, strLocCode, strPosNo);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Same as the overload above, but keeps only lines whose KOTNO equals strKotNo exactly.
        /// </summary>
        public List<BillTran> GetBillTranKOTAsync(string strLocCode, string strPosNo, string strKotNo)
        {
            List<BillTran> lstData = new List<BillTran>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billtran where loccode = ? and PosMachineNo = ? and KOTNO = ? order by billno desc ";
                    lstData = _connectionLocal.Query<BillTran>(strQuery, strLocCode, strPosNo, strKotNo);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }
        /// <summary>
        /// Synchronous counterpart of BillMastUpdateMasterAsync on _connectionLocal, with the same
        /// last-row result and 0 on failure. No lock is taken in this method.
        /// </summary>
        public int BillMastUpdateMasterOnline(List<BillMast> data)
        {
            int count = 0;
            try
            {
                foreach (var item in data)
                {
                    item.UpdateMaster = "Y";
                    count = _connectionLocal.InsertOrReplace(item);
                }

                return count;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Answers whether a header with this location, machine and bill number exists. Any
        /// exception returns true, so a failed lookup is treated as "number already used" rather
        /// than "free".
        /// </summary>
        public bool CheckBillNoExist(string strLocCode, string strPosNo, string strBillNo)
        {
            List<BillMast> lstData = new List<BillMast>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billmast where loccode = ? and PosMachineNo = ? and billno = ? order by billno desc";
                    lstData = _connectionLocal.Query<BillMast>(strQuery, strLocCode, strPosNo, strBillNo).ToList();

                    if (lstData.Count() > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Lists every header for this location and machine, whatever its BillMode, with the
        /// highest bill number first.
        /// </summary>
        public List<BillMast> GetBillMastForReprint(string strLocCode, string strPosNo)
        {
            List<BillMast> lstData = new List<BillMast>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billmast where loccode = ? and PosMachineNo = ? order by billno desc";
                    lstData = _connectionLocal.Query<BillMast>(strQuery, strLocCode, strPosNo);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// The machine and bill numbers are ints, bound as strings. The result is null when no row
        /// matches but a new, blank BillMast when the query throws, so callers have to handle both
        /// cases.
        /// </summary>
        public BillMast GetBillMastWithBillNo(string strLocCode, int strPosNo, int strBillNo)
        {
            BillMast lstData = new BillMast();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select  * from billmast where loccode = ? and PosMachineNo = ? and billno = ? order by billno desc";
                    lstData = _connectionLocal.Query<BillMast>(strQuery, strLocCode, strPosNo.ToString(), strBillNo.ToString()).FirstOrDefault();
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Like GetBillMastWithBillNo, but skips headers whose BillMode is exactly "Bill Cancel" or
        /// "Bill Refund", so only an original sale is found. It returns null when the only matches
        /// are cancel or refund rows.
        /// </summary>
        public BillMast GetBillMastWithBillNoforBillMode(string strLocCode, int strPosNo, int strBillNo)
        {
            BillMast lstData = new BillMast();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select  * from billmast where loccode = ? and PosMachineNo = ? and billno = ? and billmode!='Bill Cancel' and billmode!='Bill Refund'  order by billno desc";
                    lstData = _connectionLocal.Query<BillMast>(strQuery, strLocCode, strPosNo.ToString(), strBillNo.ToString()).FirstOrDefault();
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Fetches the local batch rows for one SKU and batch number at a location. All three
        /// comparisons are exact and case-sensitive.
        /// </summary>
        public List<SKU_batchLocal> GetBatchDataForRefundBill(string strLocCode, string strSkuCode, string BatchNo)
        {
            List<SKU_batchLocal> lstData = new List<SKU_batchLocal>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from sku_batchlocal where loccode = ? and skucode = ?  and batchno = ?";
                    lstData = _connectionLocal.Query<SKU_batchLocal>(strQuery, strLocCode, strSkuCode, BatchNo);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }


        /// <summary>
        /// Returns every line of one bill, voided lines included. The order by billno has no effect
        /// here, since all rows share one bill number.
        /// </summary>
        public List<BillTran> GetBillTranForCancelBill(string strPosMachineNo, string strLocCode, int intBilNo)
        {
            List<BillTran> lstData = new List<BillTran>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billtran where loccode = ? and PosMachineNo = ?  and billno = ? order by billno desc";
                    lstData = _connectionLocal.Query<BillTran>(strQuery, strLocCode, strPosMachineNo, intBilNo);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Finds the lines of one bill for a SKU, ignoring letter case in the SKU code. Only lines
        /// whose voidflag is exactly uppercase 'N' are returned.
        /// </summary>
        public List<BillTran> GetBillTranForRefundBill(string strPosMachineNo, string strLocCode, int intBilNo, string skucode)
        {
            List<BillTran> lstData = new List<BillTran>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billtran where loccode = ? and PosMachineNo = ?  and billno = ? and lower(skucode)=lower(?) and voidflag ='N' order by billno desc";
                    lstData = _connectionLocal.Query<BillTran>(strQuery, strLocCode, strPosMachineNo, intBilNo, skucode);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Matches the scanned value against either the SKU code or the EAN code, so strSkuEan is
        /// bound twice. Every comparison is lower-cased, so letter case doesn't matter on any
        /// column and voidflag 'N' or 'n' both count as not voided.
        /// </summary>
        public List<BillTran> GetBillTranForCancelBillSKU(string strPosMachineNo, string strLocCode, int intBilNo, string strSkuEan)
        {
            List<BillTran> lstData = new List<BillTran>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billtran where lower(loccode)=lower(?)  and lower(PosMachineNo) = lower(?)  and lower(billno)=lower(?) and lower(voidflag)='n' and (lower(skucode)=lower(?) or lower(eancode)=lower(?)) order by billno desc";
                    lstData = _connectionLocal.Query<BillTran>(strQuery, strLocCode, strPosMachineNo, intBilNo, strSkuEan, strSkuEan);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Unlike the cancel lookup above, SKU, EAN and batch are compared exactly, while only
        /// voidflag ignores case. A scan of "abc1" will not find a line stored as "ABC1".
        /// </summary>
        public List<BillTran> GetBillTranForRefundBillSKU(string strPosMachineNo, string strLocCode, int intBilNo, string strSkuEan, string batchno)
        {
            List<BillTran> lstData = new List<BillTran>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billtran where loccode = ?  and PosMachineNo = ?  and billno = ? and lower(voidflag)='n' and (skucode = ? or eancode = ?) and batchNo = ? order by billno desc";
                    lstData = _connectionLocal.Query<BillTran>(strQuery, strLocCode, strPosMachineNo, intBilNo, strSkuEan, strSkuEan, batchno);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }


        /// <summary>
        /// Returns all payment rows of one bill, the tenders that a cancel works from.
        /// </summary>
        public List<BillPay> GetBillPayCancelBillAsync(string strPosMachineNo, string strLocCode, int intBilNo)
        {
            List<BillPay> lstData = new List<BillPay>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billpay where loccode = ? and PosMachineNo = ?  and billno = ? order by billno desc";
                    lstData = _connectionLocal.Query<BillPay>(strQuery, strLocCode, strPosMachineNo, intBilNo);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }



        /// <summary>
        /// Payments taken by one user on bill numbers from intBillNoStart to intBillNoEnd, both
        /// ends included, whatever the bill's mode. A start above the end returns an empty list.
        /// </summary>
        public List<BillPay> GetBillPayWithCanceleedBillsAsync(string strPosMachineNo, string strLocCode, string strUserId, int intBillNoStart, int intBillNoEnd)
        {
            List<BillPay> lstData = new List<BillPay>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billpay where loccode = ? and PosMachineNo = ?  and userid = ? and billno >= ? and billno <= ?  order by billno desc ";
                    lstData = _connectionLocal.Query<BillPay>(strQuery, strLocCode, strPosMachineNo, strUserId, intBillNoStart, intBillNoEnd);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }


        /// <summary>
        /// Same range and user filter, but only for bills whose header is a cancel or refund. The
        /// subquery rebinds location, machine and user, so eight parameters are passed in the order
        /// the question marks appear. "Bill Cancel" must match exactly, while "Bill Refund" is
        /// compared without regard to case.
        /// </summary>
        public List<BillPay> GetBillPayCancelledBillsAsync(string strPosMachineNo, string strLocCode, string strUserId, int intBillNoStart, int intBillNoEnd)
        {
            List<BillPay> lstData = new List<BillPay>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billpay where loccode = ? and PosMachineNo = ?  and userid = ? and billno >= ? and billno <= ? and billno in(select billno from BillMast where (BillMode='Bill Cancel' or lower(BillMode)=lower('Bill Refund')) and loccode = ? and PosMachineNo = ? and UserId = ? )  order by billno desc";
                    lstData = _connectionLocal.Query<BillPay>(strQuery, strLocCode, strPosMachineNo, strUserId, intBillNoStart, intBillNoEnd, strLocCode, strPosMachineNo, strUserId);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }


        /// <summary>
        /// Runs the same query as GetBillPayWithCanceleedBillsAsync, so cancelled and refunded
        /// bills are not filtered out here. The result covers every payment in the range for the
        /// user.
        /// </summary>
        public List<BillPay> GetBillPayNoCancelledBillsAsync(string strPosMachineNo, string strLocCode, string strUserId, int intBillNoStart, int intBillNoEnd)
        {
            List<BillPay> lstData = new List<BillPay>();
            try
            {
                lock (_connectionLocal)
                {
                    string strQuery = "select * from billpay where loccode = ? and PosMachineNo = ?  and userid = ? and billno >= ? and billno <= ? order by billno desc ";
                    lstData = _connectionLocal.Query<BillPay>(strQuery, strLocCode, strPosMachineNo, strUserId, intBillNoStart, intBillNoEnd);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Lists the headers a user may still cancel on this location and machine, highest bill
        /// number first.
        /// </summary>
        public List<BillMast> GetBillMastAsyncForCancel(string strLocCode, string strPosNo)
        {
            List<BillMast> lstData = new List<BillMast>();
            try
            {
                lock (_connectionLocal)
                {
                    // Bills already cancelled or refunded are left out, and so is any bill whose
                    // number shows up as RefundAgainstReceipt on another row (0 on a sale, never
                    // NULL: with a NULL there NOT IN would match nothing).
                    string strQuery = "select * from billmast where billmode<>'Bill Cancel' and billmode<>'Bill Refund' and loccode = ? and PosMachineNo = ? and billno not in (select RefundAgainstReceipt from billmast where  loccode = ? and PosMachineNo = ?) order by billno desc";
                    // Location and machine are bound twice, once for the outer query and once for
                    // the RefundAgainstReceipt subquery.
                    lstData = _connectionLocal.Query<BillMast>(strQuery, strLocCode, strPosNo, strLocCode, strPosNo);
                    return lstData;
                }
            }
            catch (Exception ex)
            {
                return lstData;
            }
        }

        /// <summary>
        /// Bulk-inserts downloaded lines in one transaction with their Ids unchanged, logging
        /// success or failure. Like BillMastUpdateMasterAPI, it returns the inserted count or 0,
        /// and it doesn't throw.
        /// </summary>
        public async Task<int> BillTranLocalInsertUpdateAsyncAPI(List<BillTran> data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    count = await _connection.InsertAllAsync(data, true);
                    AuditController.AuditLog("Masters", "BillTran Data Inserted");
                }
                return count;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Masters", "Exception at DownloadBills,BillTranLocalInsertUpdateAsyncAPI(FlexiLocalDbController.cs) with return value " + count.ToString() + " and Error Msg " + ex.Message);

                return 0;
            }
        }

        /// <summary>
        /// Gives each line a new Id before saving, so re-sending the same list adds a second set of
        /// rows instead of replacing the first. The result is the last row's count, 0 for an empty
        /// list, and 0 after a failure, with earlier lines already written.
        /// </summary>
        public async Task<int> BillTranLocalInsertUpdateAsync(List<BillTran> data)
        {
            int count = 0;
            try
            {
                using (await Locker.LockAsync())
                {
                    foreach (var item in data)
                    {
                        item.Id = Guid.NewGuid().ToString();
                        count = await _connection.InsertOrReplaceAsync(item);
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
        /// Synchronous version of BillTranLocalInsertUpdateAsync on _connectionLocal, with the same
        /// new-Id, last-count and 0-on-failure behaviour. It also changes the Id on the caller's
        /// objects.
        /// </summary>
        public int BillTranLocalInsertUpdate(List<BillTran> data)
        {
            int count = 0;
            try
            {
                foreach (var item in data)
                {
                    item.Id = Guid.NewGuid().ToString();
                    count = _connectionLocal.InsertOrReplace(item);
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
