// Stand-in for Mono.Android's Android.Bluetooth: paired printers come from the setting LORDALIA_BT_PRINTERS
// ("Name=Address;..."), and what a socket receives goes to bluetooth-<Name>.txt in the data folder (LORDALIA_DATA).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Android.Bluetooth
{
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();

        public ICollection<BluetoothDevice> BondedDevices =>
            (Environment.GetEnvironmentVariable("LORDALIA_BT_PRINTERS") ?? "")
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('='))
                .Select(p => new BluetoothDevice(p[1].Trim(), p[0].Trim()))
                .ToList();

        public BluetoothDevice GetRemoteDevice(string address) =>
            BondedDevices.FirstOrDefault(d => d.Address == address) ?? new BluetoothDevice(address, null);

        /// <summary>
        /// Always true here, as there is no discovery to stop.
        /// </summary>
        public bool CancelDiscovery() => true;
    }

    public sealed class BluetoothDevice : Java.Lang.Object
    {
        internal BluetoothDevice(string address, string name)
        {
            Address = address;
            Name = name;
        }

        public string Address { get; }

        // Null for a device that is not paired.
        public string Name { get; }

        /// <summary>
        /// The UUID is ignored: every socket to a device writes to the same file.
        /// </summary>
        public BluetoothSocket CreateRfcommSocketToServiceRecord(Java.Util.UUID uuid) => new BluetoothSocket(this);

        // Hidden on Android; callers reach it through reflection.
        internal BluetoothSocket CreateInsecureRfcommSocket(int channel) => new BluetoothSocket(this);

        public override string ToString() => Address;
    }

    public sealed class BluetoothSocket : Java.Lang.Object
    {
        readonly BluetoothDevice device;

        internal BluetoothSocket(BluetoothDevice device) { this.device = device; }

        public Stream OutputStream { get; private set; }

        public void Connect()
        {
            if (device.Name == null)
                throw new Java.IO.IOException("read failed, socket might closed or timeout, read ret: -1");
            var folder = Environment.GetEnvironmentVariable("LORDALIA_DATA") ?? ".";
            OutputStream = new FileStream(Path.Combine(folder, "bluetooth-" + device.Name + ".txt"), FileMode.Append);
        }
    }
}
