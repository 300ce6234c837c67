using System;
using System.Linq;
using Android.App;
using Android.Bluetooth;
using Java.IO;
using Java.Lang.Reflect;
using Java.Util;
using Lordalia.Portable.Interface;
namespace Lordalia.Android.Dependencies
{
    /// <summary>
    /// Prints text on a paired printer found by name over RFCOMM. It reports the outcome as a
    /// string instead of throwing.
    /// </summary>
    public class BluetoothDroid: IBluetooth
    {
        private BluetoothAdapter adapter = BluetoothAdapter.DefaultAdapter;
        private BluetoothSocket socket;
        private BufferedWriter outReader;
        private Activity activity;
        private BluetoothDevice device;
        public System.Collections.Generic.List<string> PairedDevices()
        {
            return adapter == null ? new System.Collections.Generic.List<string>() : adapter.BondedDevices.Select(d => d.Name).ToList();
        }
        public string Bluetooth(string pStrNomBluetooth, string pStrTextoImprimir)
        {
            try
            {
                if (adapter != null) //this check determines whether or not bluetooth is available on your device
                {
                    //this will look for the paired device with the given name
                    var _strDevice = adapter.BondedDevices.Where(d => d.Name == pStrNomBluetooth).FirstOrDefault().ToString();
                    device = adapter.GetRemoteDevice(_strDevice);

                    UUID uuid = UUID.FromString("fa87c0d0-afac-11de-8a39-0800200c9a66");
                    //this tells which remote service to open a connection through
                    socket = device.CreateRfcommSocketToServiceRecord(uuid);
                    //this creates a reflected RfcommSocket for older devices
                     Method m = device.Class.GetMethod("createInsecureRfcommSocket", Java.Lang.Integer.Type);
                    // The insecure socket on RFCOMM channel 1 replaces the one created from the
                    // UUID.
                    socket = (BluetoothSocket)m.Invoke(device, 1);

                    //this cancels the discovery process on this service (allows the socket to connect)
                    adapter.CancelDiscovery();

                    //this creates a new BufferedWriter object which will be used to write to the printer
                    socket.Connect();
                      // OutputStreamWriter encodes the text with the platform default charset.
                      outReader = new BufferedWriter(new OutputStreamWriter(socket.OutputStream));
                    // The text is buffered, and the Close below flushes it to the socket.
                    outReader.Write(pStrTextoImprimir);
                    //closing the BufferedWriter object at the end saves keeps it from hanging or floating and reduces communication issues with the printer
                    outReader.Close();
                    return "success";
                }
                else
                {
                    return "No Bluetooth adapter found.";
                }

            }
            catch (Exception fail)
            {
                // Every failure, including a missing device or a refused connection, returns
                // "Failed " plus the message.
                return "Failed " + fail.Message;
            }
        }
    }
}
