/*
 * Static timing and network helpers. TimerStart runs a once-per-second Xamarin.Forms device timer
 * that counts a number down on the main thread and calls itself again when the count reaches zero
 * or an error occurs. SendSMSEmail and AuditTransaction post HTTP content to a given URL when the
 * device reports connectivity. Otherwise they write an audit record through AuditController
 * instead of sending.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Lordalia.Portable.DB;
using Xamarin.Forms;

namespace Lordalia.Portable.Controller
{
    public static class TimerController
    {
        public static bool IsFirstTime = true;
        public static object FENMEDORMobileContentControler { get; private set; }

        static Timer timer;
        public static TimeSpan TimeLeft;
        /// <summary>
        /// Takes one second off the shared TimeLeft countdown on each call.
        /// </summary>
        private static void OnTick(object args)
        {
            try
            {
                TimeLeft = TimeLeft.Subtract(new TimeSpan(0, 0, 1));
            }
            catch (Exception ex)
            {
            }
        }

        public static async void TimerStart()
        {
            // Min * 20 + Sec gives 1000 * 20 + 0 = 20000 ticks, so at one tick per second the
            // count lasts 20000 seconds before it restarts.
            int Min = 1000;
            int Sec = 0;
            int TotalSec= Min * 20 + Sec;
            try
            {
                 
                // Returning true from this callback keeps the device timer repeating, and
                // returning false stops it.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    try
                    {
                        
                        // At zero the count is reset and TimerStart is called again, which
                        // registers a further device timer while this one keeps returning true.
                        if (TotalSec == 0)
                        {
                            TotalSec = Min * 20 + Sec;
                            TimerStart();
                        }
                        // The decrement is queued to the main thread and runs after this callback
                        // has already returned true.
                        Device.BeginInvokeOnMainThread(() =>
                        {

                            TotalSec = TotalSec - 1;
                            TimeSpan t = TimeSpan.FromSeconds(TotalSec);
                        });
                        return true;

                    }
                    catch (Exception ex)
                    {
                        // On an exception a fresh timer is started, and this one stops by
                        // returning false.
                        TimerStart();
                        return false;
                    }
                    });

            }
            catch (Exception e)
            {

            }
        }
        

        public static async void StartBackgroundTimerLoop()
        {
            try
            {
            }
            catch (Exception ex)
            {
            }
        }

        public static async void StartBackgroundTimerLoopForAudit()
        {
            try
            {
                FlexiDBController manager = FlexiDBController.DefaultManager;
                
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends only when the device is connected and Constants.ReachabilityURL is reachable. Each
        /// failing case writes its own audit type, "Data Error" or "Connectivity Error".
        /// </summary>
        public static async void SendSMSEmail(string strUrlNew, HttpContent content, FlexiDBController manager)
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                {
                    bool isRemoteReachable = await CrossConnectivity.Current.IsRemoteReachable(Constants.ReachabilityURL);
                    if (isRemoteReachable)
                    {
                        var httpClient = new HttpClient();
                        HttpResponseMessage response = await httpClient.PostAsync(new Uri(strUrlNew), content);

                        if (response.IsSuccessStatusCode)
                        {
                            // A successful body is read as a JSON-encoded string. A body of
                            // another shape makes DeserializeObject throw, and the outer catch
                            // absorbs that.
                            var returnvalue = JsonConvert.DeserializeObject<string>(response.Content.ReadAsStringAsync().Result);
                        }

                    }
                    else
                    {
                        Controller.AuditController.AuditLog("Data Error", "Unable to send email or sms due to Mobile Data Error", manager);
                        return;
                    }
                }
                else
                {
                    Controller.AuditController.AuditLog("Connectivity Error", "Unable to send email or sms due to no internet connection", manager);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Unlike SendSMSEmail, this checks only connectivity, not reachability, and writes the
        /// same "no internet connection" audit text when offline. A failure of the post itself is
        /// caught and dropped.
        /// </summary>
        public static async void AuditTransaction(string strUrlNew, HttpContent content, FlexiDBController manager)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var httpClient = new HttpClient();
                    HttpResponseMessage response = await httpClient.PostAsync(new Uri(strUrlNew), content);
                }
                catch (Exception ex)
                {
                }
            }
            else
            {
                Controller.AuditController.AuditLog("Connectivity Error", "Unable to send email or sms due to no internet connection", manager);
            }
        }
    }
    /// <summary>
    /// A flat bill summary whose contact, status, location and total fields are all strings.
    /// </summary>
    public class EmailBillModel
    {
        public string EmailId { get; set; }
        public string EmailStatus { get; set; }
        public string MobileNo { get; set; }
        public string SMSStatus { get; set; }
        public string LocCode { get; set; }
        public string BillNo { get; set; }
        public string POSNo { get; set; }
        public string Name { get; set; }
        public string LocName { get; set; }
        public string Total { get; set; }
    }
}
