using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using GSMDevice;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts the app in the stand-in's phone, as stubs/Phone does, on an emptied data folder.</summary>
    static class Phone
    {
        static readonly string dataDir = Path.Combine(Path.GetTempPath(), "gsmdevice-tests");

        /// <summary>Empties the data folder, lets setup store what the test needs, then launches the app.</summary>
        public static string Start(Action setup = null)
        {
            // HOME is set before the database opens, as the phone does.
            Directory.CreateDirectory(Path.Combine(dataDir, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dataDir);
            File.Delete(Path.Combine(dataDir, "GsmDevice.prefs"));
            DevicesRepository.GetDevices().ForEach(d => DevicesRepository.DeleteDevice(d));
            DevicesActivity.UseDB = true;
            DevicesActivity.ShowAds = true;
            DevicesActivity.devices = null;
            setup?.Invoke();
            Host.Start(typeof(DevicesActivity).Assembly, dataDir);
            return Host.Screen();
        }

        /// <summary>Carries out the phone's commands and returns the screen after the last; a command the phone refuses fails the test.</summary>
        public static string Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Assert.Null(Host.Command(command));
            }
            return Host.Screen();
        }

        /// <summary>Stores a device with its numbers and, when given, one SMS command on the first number.</summary>
        public static Device AddDevice(string name, string command = null, params string[] numbers)
        {
            var device = new Device() { Name = name };
            DevicesRepository.InsertDevice(device);
            foreach (var number in numbers)
            {
                DevicesRepository.InsertGsmNumber(new GsmNumber() { DeviceId = device.Id, Number = number });
            }
            if (command != null)
            {
                var first = DevicesRepository.GetDevices().Single(d => d.Id == device.Id).GsmNumbers.First();
                DevicesRepository.InsertCommand(new Command() { DeviceId = device.Id, LeftName = command, LeftText = command + " text", LeftGsmNumId = first.Id });
            }
            return DevicesRepository.GetDevices().Single(d => d.Id == device.Id);
        }

        public static bool Focused(int id) => Host.Top.FindViewById<Android.Widget.EditText>(id).IsFocused;

        public static void SetTab(int tab) =>
            Application.Context.GetSharedPreferences("GsmDevice", FileCreationMode.Private).Edit().PutInt("tab", tab).Commit();
    }
}
