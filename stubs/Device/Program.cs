// Stand-in for an Android device on a terminal: commands from standard input, the screen on standard output.
using System;
using Lordalia.Emulator;

var device = new AndroidDevice { Echo = true };
Console.WriteLine("device: server " + device.ServerUrl + ", data " + System.IO.Path.GetFullPath(device.DataFolder) + ", network printer 127.0.0.1:" + device.PrinterPort);
device.Start();
string line;
while (!device.Ended && (line = Console.ReadLine()) != null)
    device.Execute(line);
device.Stop();
