using System.Linq;
using GSMDevice;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void EmptyDataFolderOpensTheNewDeviceScreen()
        {
            // With no stored data, the new device screen is the only screen on the stack.
            string screen = Phone.Start();

            Assert.IsType<DeviceEditActivity>(Android.App.Host.Top);
            Assert.Single(Android.App.Host.Stack);
            Assert.StartsWith("== Устройство GSM : Новое", screen);
            Assert.Contains("txtDeviceName EditText \"\"", screen);
            Assert.Contains("iconIndicator TabPageIndicator [Параметры] | Команды", screen);
        }

        [Fact]
        public void StoredDevicesShowOneTabEachOnTheStoredTab()
        {
            string screen = Phone.Start(() =>
            {
                Phone.AddDevice("Ворота", "Открыть", "+79160000001");
                Phone.AddDevice("Котёл", "Включить", "+79160000002");
                // The stored tab index 1 makes the list open on the second device.
                Phone.SetTab(1);
            });

            Assert.Contains("DevPageIndicator TabPageIndicator Ворота | [Котёл]", screen);
            Assert.Contains("buttonLeft Button \"Включить\"", screen);
            Assert.DoesNotContain("Открыть", screen);
            Assert.Contains("lvLog ListView", screen);
        }

        [Fact]
        public void WithoutTheDatabaseTheListShowsTheFakeDevices()
        {
            // Without the database, the list shows 7 built-in devices and stores nothing.
            string screen = Phone.Start(() => DevicesActivity.UseDB = false);

            Assert.Equal(7, DevicesActivity.devices.Count);
            Assert.Contains("[Устройство GSM 1] | Устройство GSM 2", screen);
            Assert.Contains("buttonLeft Button \"LeftCmd0\"", screen);
            Assert.Empty(DevicesRepository.GetDevices());
        }
    }
}
