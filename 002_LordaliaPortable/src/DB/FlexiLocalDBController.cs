/*
 * Turns a sale's header, lines and payments into negated refund or cancel records in the local
 * SQLite store. The refund method flips the sign of the amounts and writes header, lines, payments
 * and the POS counter row inside one transaction on _connectionLocal. It then asks the
 * FlexiDBController manager to save the SOD user summary and commits only if that save also
 * succeeds. On any failed check or exception it rolls back and writes audit entries holding the
 * serialized inputs. The three cancel methods negate the header, lines and payments separately,
 * write each through _connection under the shared Locker, and rethrow failures. Every passed
 * object is changed in place, so afterwards it holds negated values, a new Id and the current
 * date.
 */
using Lordalia.Portable.SqliteModel;
using SQLite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using ZXing;
using static SQLite.SQLite3;
using Lordalia.Portable.Helpers;
using FFImageLoading.Cache;
using Lordalia.Portable.Controller;
using Newtonsoft.Json;

namespace Lordalia.Portable.DB
{
    public partial class FlexiLocalDBController
    {
        /// <summary>
        /// Returns true only when the header, every line, the payments and the POS row are written
        /// and the SOD summary save returns true. It returns false otherwise. Exceptions are caught
        /// and logged rather than passed on, so callers see only false.
        /// </summary>
        public async Task<bool> TransactionBillRefundSave(
            BillMast data,
            List<BillTran> lstTran,
            List<BillPay> billPay,
            TransactionPOSCounterLocal objPos,SODUserSummary objSod, FlexiDBController manager
         )
        {
            // This is the sign multiplier used for most fields; for example, a NettTotal of 250.00
            // becomes -250.00. Fields multiplied by a literal -1 get the same result.
            int intMode = -1;
            // The transaction opened here spans all four inserts below, so a Rollback on any
            // failure path removes them together. The success path commits it.
            _connectionLocal.BeginTransaction();
            int intTranSuccess = 0;
            int intPaySuccess = 0;
            int intPOSSuccess = 0;
            try
            {
                // The cancel methods take the same Locker, so a refund and a cancel never mutate
                // and write at the same time.
                using (var releaser = await Locker.LockAsync())
                {
                    data.BillDate = DateTime.Now;
                    // The refund header gets a new Id while BillNo is kept, and the lines and
                    // payments copy that BillNo below.
                    data.Id = Guid.NewGuid().ToString();

                    data.NettTotal = data.NettTotal * intMode;
                    data.GrossTotal = data.GrossTotal * intMode;
                    data.SubTotal = data.SubTotal * intMode;

                    data.BillMode = "Bill Refund";
                    data.CESSVal = data.CESSVal * -1;
                    data.CessPercent = data.CessPercent * intMode;
                    data.CessAmount = data.CessAmount * intMode;
                    data.TaxAmount = data.TaxAmount * intMode;
                    data.CGSTVal = data.CGSTVal * intMode;
                    data.SGSTVal = data.SGSTVal * intMode;
                    data.IGSTVal = data.IGSTVal * intMode;
                    data.RoundOffAmount = data.RoundOffAmount * intMode;
                    data.MdiscountPer = data.MdiscountPer * -1;

                    data.MdiscountAmount = data.MdiscountAmount * intMode;
                    data.PromoDiscvalue = data.PromoDiscvalue * intMode;

                    // UpdateMaster is set to "N" on every refund header, as it is on the cancel
                    // header.
                    data.UpdateMaster = "N";                                  

             


                    // Each line is negated in place; for example, Qty 2 at Price 50.00 becomes Qty
                    // -2 at Price -50.00 and takes the header's BillNo.
                    foreach (var item in lstTran)
                    {
                        item.BillDate = DateTime.Now;
                        item.Id = Guid.NewGuid().ToString();
                        item.Qty = item.Qty * -1;
                        item.Price = item.Price * intMode;
                        item.PriceOverride = item.PriceOverride * intMode;
                        item.BillNo = data.BillNo;
                        item.CGSTPer = item.CGSTPer * -1;
                        item.CGSTVal = item.CGSTVal * -1;
                        item.SGSTPer = item.SGSTPer * -1;
                        item.SGSTVal = item.SGSTVal * -1;
                        item.IGSTPer = item.IGSTPer * -1;
                        item.IGSTVal = item.IGSTVal * -1;
                        item.GstPercent = item.GstPercent * intMode;
                        item.GstAmount = item.GstAmount * intMode;
                        item.MRP = item.MRP * intMode;
                        item.SalePrice = item.SalePrice * intMode;
                        item.CessPerc = item.CessPerc * -1;
                        item.CESSPerPc = item.CESSPerPc * -1;
                        item.CessVal = item.CessVal * -1;
                        item.MdiscountPercent = item.MdiscountPercent * intMode;
                        item.MdiscountAmount = item.MdiscountAmount * intMode;
                        item.PromoDiscAmt = item.PromoDiscAmt * -1;
                        item.PromoDiscvalue = item.PromoDiscvalue * -1;
                        item.BillMode = "Bill Refund";
                    }

                    foreach (var item in billPay)
                    {
                        item.BillDate = DateTime.Now;
                        // The stored amount is net of change. For example, Amount 500 with
                        // TenderedChange "50" gives (500 - 50) * -1 = -450. A null or blank change
                        // counts as 0. A non-numeric change throws inside Convert.ToDecimal, which
                        // reaches the catch below, so the transaction rolls back and the method
                        // returns false.
                        item.Amount = (item.Amount - Convert.ToDecimal(string.IsNullOrWhiteSpace(item.TenderedChange) ? "0" : item.TenderedChange)) * intMode;
                        // Change is cleared because the amount above already has it subtracted, so
                        // a later reader does not subtract it twice.
                        item.TenderedChange = "0";
                        item.Id = Guid.NewGuid().ToString();
                        item.BillNo = data.BillNo;
                    }

            

                // The insert calls return row counts, which the check below compares. The header
                // is inserted first, and lines and payments follow in the same open transaction.
                int intReturn = _connectionLocal.Insert(data);
                    intTranSuccess = _connectionLocal.InsertAll(lstTran, true);
                    intPaySuccess =_connectionLocal.InsertAll(billPay,true);
                    // The POS counter row is upserted rather than inserted, so an existing counter
                    // row is overwritten instead of failing.
                    intPOSSuccess = _connectionLocal.InsertOrReplace(objPos);
                  
                    // An empty billPay list fails this check, because its insert count is 0. An
                    // empty lstTran passes, because 0 equals a Count of 0. Every line must be
                    // written for the count to match.
                    if (   intReturn > 0 && intTranSuccess == lstTran.Count && intPaySuccess > 0 &&intPOSSuccess>0)
                    {
                        // The summary save runs while the local transaction is still open, and its
                        // boolean alone decides whether the local rows are committed.
                        var boolResponseSOD = await manager.BoolSODUserSummaryInsertUpdate(objSod);

                        if (boolResponseSOD == true)
                        {
                            _connectionLocal.Commit();
                            return true;
                        }
                        else
                        {
                            // The rollback removes the rows, but the passed objects stay negated
                            // in memory, so the audit entries below record the negated values.
                            _connectionLocal.Rollback();
                            AuditController.AuditLog("SOD", "SOD Not Saved");
                            AuditController.AuditLog("Bill Mast  Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(data));
                            AuditController.AuditLog("Bill Tran Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(lstTran).ToString());
                            AuditController.AuditLog("Bill Pay Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(billPay).ToString());
                            AuditController.AuditLog("Transaction POS Bill Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(objPos).ToString());
                            AuditController.AuditLog("SOD Data Bill Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(objSod).ToString());



                        }

                        return false;
                    }
                    else
                    {
                        // This logs the same set of entries as the SOD failure path, so the two
                        // cases read alike in the audit log.
                        _connectionLocal.Rollback();
                        AuditController.AuditLog("SOD", "SOD Not Saved");
                        AuditController.AuditLog("Bill Mast Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(data));
                        AuditController.AuditLog("Bill Tran Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(lstTran).ToString());
                        AuditController.AuditLog("Bill Pay Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(billPay).ToString());
                        AuditController.AuditLog("Transaction POS Bill Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(objPos).ToString());
                        AuditController.AuditLog("SOD Data Bill Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(objSod).ToString());

                        return false;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception thrown after BeginTransaction ends here, including a bad
                // TenderedChange or a failure inside the summary save. The work is rolled back and
                // logged, then control falls through to return false.
                _connectionLocal.Rollback();
                AuditController.AuditLog("Exception Bill Start " + data.BillNo.ToString(), "Exceptio Due to " + ex.Message);
                AuditController.AuditLog("Bill Mast Refund " + data.BillNo.ToString(), JsonConvert.SerializeObject(data));
                AuditController.AuditLog("Bill Tran Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(lstTran).ToString());
                AuditController.AuditLog("Bill Pay Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(billPay).ToString());
                AuditController.AuditLog("Transaction POS Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(objPos).ToString());
                AuditController.AuditLog("SOD Data Refund" + data.BillNo.ToString(), JsonConvert.SerializeObject(objSod).ToString());
                AuditController.AuditLog("Exception Bill Refund End " + data.BillNo.ToString(), "Exceptio Due to " + ex.Message);


            }

            // This is reached only from the catch block, because both branches inside the lock
            // return.
            return false;
        }

        /// <summary>
        /// The cancel methods write through _connection and not through _connectionLocal, with no
        /// enclosing transaction. Header, lines and payments are saved by three separate calls, and
        /// each passes a failure on to its caller.
        /// </summary>
        public async Task BillMastCancelSaveTasWithoutkAsync(BillMast item)
        {
            // The multiplier is -1, as in the refund path, so totals, tax and discount amounts
            // change sign.
            int intMode = -1;
            try
            {
                using (var releaser = await Locker.LockAsync())
                {
                    item.BillDate = DateTime.Now;
                    // Only the Id and BillDate are replaced here. BillNo stays as passed in, and
                    // the lines and payments take their bill number from their own methods'
                    // intBillNo.
                    item.Id = Guid.NewGuid().ToString();

                    item.NettTotal = item.NettTotal * intMode;
                    item.GrossTotal = item.GrossTotal * intMode;
                    item.SubTotal = item.SubTotal * intMode;

                    // The "Bill Cancel" label is what tells these rows apart from sales and from
                    // "Bill Refund" rows.
                    item.BillMode = "Bill Cancel";
                    item.CESSVal = item.CESSVal * -1;
                    item.CessPercent = item.CessPercent * intMode;
                    item.CessAmount = item.CessAmount * intMode;
                    item.TaxAmount = item.TaxAmount * intMode;
                    item.CGSTVal = item.CGSTVal * intMode;
                    item.SGSTVal = item.SGSTVal * intMode;
                    item.IGSTVal = item.IGSTVal * intMode;
                    item.RoundOffAmount = item.RoundOffAmount * intMode;
                    item.MdiscountPer = item.MdiscountPer * -1;

                    item.MdiscountAmount = item.MdiscountAmount * intMode;
                    item.PromoDiscvalue = item.PromoDiscvalue * intMode;
                    item.UpdateMaster = "N";
                    // InsertOrReplaceAsync with the new Id writes the negated header as its own
                    // row. The lock is released when the using block exits.
                    await _connection.InsertOrReplaceAsync(item);
                    return;
                }

            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace. Apart from that, the try/catch does
                // not change what reaches the caller.
                throw;
            }

        }

        /// <summary>
        /// Each line is negated in place and written as it goes, so an exception partway through
        /// leaves the earlier lines saved and reaches the caller. intBillNo replaces each line's
        /// own bill number.
        /// </summary>
        public async Task BillTranCancelTaskWithoutAsyncList(List<BillTran> billTranitems, int intBillNo)
        {
            // The multiplier is -1 again, alongside fields negated by a literal -1, so every money
            // and tax figure on the line changes sign.
            int nintMode = -1;
            try
            {
                using (var releaser = await Locker.LockAsync())
                {
                    foreach (var item in billTranitems)
                    {
                        item.BillDate = DateTime.Now;
                        item.Id = Guid.NewGuid().ToString();
                        // For example, Qty 3 at SalePrice 40.00 becomes Qty -3 at SalePrice
                        // -40.00, and CGSTPer 9 becomes -9.
                        item.Qty = item.Qty * -1;
                        item.Price = item.Price * nintMode;
                        item.PriceOverride = item.PriceOverride * nintMode;
                        item.BillNo = intBillNo;
                        item.CGSTPer = item.CGSTPer * -1;
                        item.CGSTVal = item.CGSTVal * -1;
                        item.SGSTPer = item.SGSTPer * -1;
                        item.SGSTVal = item.SGSTVal * -1;
                        item.IGSTPer = item.IGSTPer * -1;
                        item.IGSTVal = item.IGSTVal * -1;
                        item.GstPercent = item.GstPercent * nintMode;
                        item.GstAmount = item.GstAmount * nintMode;
                        item.MRP = item.MRP * nintMode;
                        item.SalePrice = item.SalePrice * nintMode;
                        item.CessPerc = item.CessPerc * -1;
                        item.CESSPerPc = item.CESSPerPc * -1;
                        item.CessVal = item.CessVal * -1;
                        item.MdiscountPercent = item.MdiscountPercent * nintMode;
                        item.MdiscountAmount = item.MdiscountAmount * nintMode;
                        item.PromoDiscAmt = item.PromoDiscAmt * -1;
                        item.PromoDiscvalue = item.PromoDiscvalue * -1;
                        item.BillMode = "Bill Cancel";
                        // Each line is written before the next one is negated, so on failure the
                        // remaining objects in the list are still unchanged.
                        await _connection.InsertOrReplaceAsync(item);


                    }
                    return;
                }
            }
            catch (Exception)
            {
                // The exception reaches the caller with its stack trace kept. No rollback is
                // attempted, because no transaction was opened here.
                throw;
            }
        }

        /// <summary>
        /// This uses the same net-of-change negation as the refund path. A non-numeric
        /// TenderedChange stops the loop, the payments already written stay saved, and the error
        /// reaches the caller.
        /// </summary>
        public async Task BillPayCancelSaveTasWithoutkAsync(List<BillPay> lstitems, int intBillNo)
        {
            int intMode = -1;
            try
            {
                using (var releaser = await Locker.LockAsync())
                {
                    foreach (var item in lstitems)
                    {
                        item.BillDate = DateTime.Now;
                        // For example, Amount 200 with TenderedChange "0" or blank gives -200.
                        // Amount 200 with change "20" gives -180.
                        item.Amount = (item.Amount - Convert.ToDecimal(string.IsNullOrWhiteSpace(item.TenderedChange) ? "0" : item.TenderedChange)) * intMode;
                        // Change is cleared because the amount above already has it subtracted.
                        item.TenderedChange = "0";
                        item.Id = Guid.NewGuid().ToString();
                        item.BillNo = intBillNo;
                        // Each payment is saved as soon as it is adjusted, so the rows written
                        // before any exception stay in the store.
                        await _connection.InsertOrReplaceAsync(item);



                    }
                    return;
                }
            }
            catch (Exception)
            {
                // A bare throw keeps the original stack trace when the error reaches the caller.
                throw;
            }
        }





    }
}
