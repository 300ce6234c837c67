/*
 * Shows weighing-device readings in the quantity override box and passes shortcut-key presses on
 * to subscribers, writing any exception to the audit log rather than throwing.
 */
using System;
using Lordalia.Portable.Controller;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Telerik.XamarinForms.DataControls.ListView;
using Newtonsoft.Json;
using System.Web;
using Lordalia.Portable.Pages;
using Lordalia.Portable.DB;
using SQLite;

namespace Lordalia.Portable.Pages
{
    public partial class FlexiSalesTab : ContentPage
    {
        /// <summary>
        /// The string goes into the box as-is, without parsing.
        /// </summary>
        public void WieghnMachineData(string strData)
        {
            try
            {
                QtyOverrideText.Text = strData;
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at Reading WeightMechineData due to " + ex.Message + " ");
            }
        }
        public void TestMachineData(string strData)
        {
        }

        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<EventArgs> eventFire;
        public void SendKeyPressed(object sender, KeyEventArgs e)
        {
            try
            {
                // With no subscribers this does nothing; an exception thrown by a handler is
                // logged below and does not reach the caller.
                KeyPressed?.Invoke(sender, e);
            }
            catch (Exception ex)
            {
                AuditController.AuditLog("Exception at Lordalia Sales", "Exception at shortcut key keypressed event due to " + ex.Message + " ");
            }
        }
    }
}
