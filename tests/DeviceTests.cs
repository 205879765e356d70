using System.Linq;
using Android.App;
using Android.Widget;
using GSMDevice;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Covers the device parameters tab: saving the name and numbers, removing numbers, deleting
    /// devices and moving between screens.
    /// </summary>
    public class DeviceTests
    {
        [Fact]
        public void AddingANumberSavesTheDeviceAndTheNumberAndBackShowsItsTab()
        {
            Phone.Start();

            // Adding a number to a new device first stores the device under its name and then
            // focuses the new number field.
            Phone.Do("type txtDeviceName Ворота", "tap lblAddNumber");
            Assert.Equal("Ворота", DevicesRepository.GetDevices().Single().Name);
            Assert.True(Phone.Focused(Resource.Id.txtNumber));

            // The next tap stores the typed number and opens a fresh empty field that takes the
            // focus.
            string screen = Phone.Do("type txtNumber +79161234567", "tap lblAddNumber");
            Assert.Equal("+79161234567", DevicesRepository.GetDevices().Single().GsmNumbers.Single().Number);
            Assert.Contains("txtNumber EditText \"\" (focused)", screen);
            // An empty number field that loses the focus is removed from the screen.
            screen = Phone.Do("type txtNumber +79167654321", "tap lblAddNumber", "tap txtDeviceName");
            Assert.Equal(new[] { "+79161234567", "+79167654321" }, DevicesRepository.GetDevices().Single().GsmNumbers.Select(n => n.Number));
            Assert.DoesNotContain("txtNumber EditText \"\"", screen);

            screen = Phone.Do("back");
            Assert.StartsWith("== GSMDevice\n", screen);
            Assert.Contains("DevPageIndicator TabPageIndicator [Ворота]", screen);
        }

        [Fact]
        public void AnEmptyNameIsRefusedAndItsOkFocusesTheName()
        {
            Phone.Start();

            // With no name, no number field is added, and the focus moves to the name only after
            // OK.
            string screen = Phone.Do("tap lblAddNumber");
            Assert.Contains("[dialog] GSMDevice\n  Укажите имя устройства.\n  [OK]", screen);
            Assert.DoesNotContain("txtNumber", screen);
            Assert.False(Phone.Focused(Resource.Id.txtDeviceName));
            Phone.Do("ok");
            Assert.True(Phone.Focused(Resource.Id.txtDeviceName));
            Assert.Empty(DevicesRepository.GetDevices());
        }

        [Fact]
        public void EditStoresTheNameAndNumberWhenTheyLoseTheFocusAndTheNameOnBack()
        {
            Phone.Start(() => Phone.AddDevice("Ворота", null, "+79160000001"));

            string screen = Phone.Do("menu MenuItem_EditDevice");
            Assert.StartsWith("== Устройство GSM : Редактирование", screen);
            Assert.Contains("txtDeviceName EditText \"Ворота\"", screen);
            Assert.Contains("txtNumber EditText \"+79160000001\"", screen);

            // The name is stored when the focus leaves it; the number is stored when its field
            // loses the focus.
            Phone.Do("type txtDeviceName Калитка", "type txtNumber +79160000002");
            Assert.Equal("Калитка", DevicesRepository.GetDevices().Single().Name);
            // Back with an empty name stays on the edit screen and warns instead of leaving.
            screen = Phone.Do("type txtDeviceName", "back");
            Assert.StartsWith("== Устройство GSM : Редактирование", screen);
            Assert.Contains("[dialog] GSMDevice\n  Укажите имя устройства.", screen);
            Phone.Do("ok", "type txtDeviceName Калитка 2");
            Assert.Equal("+79160000002", DevicesRepository.GetDevices().Single().GsmNumbers.Single().Number);

            screen = Phone.Do("back");
            Assert.Equal("Калитка 2", DevicesRepository.GetDevices().Single().Name);
            Assert.Contains("DevPageIndicator TabPageIndicator [Калитка 2]", screen);
        }

        [Fact]
        public void YesRemovesAUsedNumberFromTheScreenTheDatabaseAndBothSidesOfCommands()
        {
            Device device = null;
            Phone.Start(() =>
            {
                device = Phone.AddDevice("Ворота", "Открыть", "+79160000001", "+79160000002");
                DevicesRepository.InsertCommand(new Command() { DeviceId = device.Id, LeftName = "Закрыть", UseRightButton = true,
                    LeftGsmNumId = device.GsmNumbers[1].Id, RightGsmNumId = device.GsmNumbers[0].Id });
            });
            // The id of the second number is read before the removal so it can be compared
            // afterwards.
            int kept = device.GsmNumbers[1].Id;

            string screen = Phone.Do("menu MenuItem_EditDevice", "tap btnRemove");
            // The dialog gets an extra line when the number is used in commands.
            Assert.Contains("[dialog] Подтверждение\n  Номер используется в командах.\nУдалить номер +79160000001?", screen);

            screen = Phone.Do("yes");
            Assert.DoesNotContain("+79160000001", screen);
            Assert.Contains("txtNumber EditText \"+79160000002\"", screen);
            var stored = DevicesRepository.GetDevices().Single();
            Assert.Equal(new[] { kept }, stored.GsmNumbers.Select(n => n.Id));
            // Every reference to the removed number becomes 0 on both the left and the right side,
            // while references to the kept number stay.
            Assert.Equal(new[] { (0, 0), (kept, 0) }, stored.Commands.Select(c => (c.LeftGsmNumId, c.RightGsmNumId)));
        }

        [Fact]
        public void NoKeepsTheNumberAndANeverSavedFieldJustGoesAway()
        {
            Phone.Start(() => Phone.AddDevice("Ворота", null, "+79160000001"));

            string screen = Phone.Do("menu MenuItem_EditDevice", "tap btnRemove");
            Assert.Contains("[dialog] Подтверждение\n  Удалить номер +79160000001?", screen);

            // A field that was never saved is removed at once, with no dialog.
            screen = Phone.Do("no", "tap lblAddNumber", "tap btnRemove 1");
            Assert.DoesNotContain("[dialog]", screen);
            Assert.DoesNotContain("txtNumber EditText \"\"", screen);
            Assert.Contains("txtNumber EditText \"+79160000001\"", screen);
            Assert.Single(DevicesRepository.GetDevices().Single().GsmNumbers);
        }

        [Fact]
        public void DeleteRemovesTheDeviceWithItsRowsAndTheLastLeadsToTheNewDeviceScreen()
        {
            Device gate = null;
            Phone.Start(() =>
            {
                gate = Phone.AddDevice("Ворота", "Открыть", "+79165550001");
                // A log row is added so the test shows that deleting the device removes its log as
                // well.
                DevicesRepository.InsertLogMessage(new LogMessage() { DeviceId = gate.Id, Message = "Ворота открыты" });
                Phone.AddDevice("Котёл", null, "+79165550002");
            });

            string screen = Phone.Do("menu MenuItem_DeleteDevice");
            Assert.Contains("[dialog] Подтверждение\n  Удалить устройство Ворота?", screen);

            screen = Phone.Do("yes");
            Assert.Contains("DevPageIndicator TabPageIndicator [Котёл]", screen);
            Assert.DoesNotContain("Ворота", screen);
            Assert.Equal("Котёл", DevicesRepository.GetDevices().Single().Name);
            // Lookup by the number without its plus finds nothing once the device is gone.
            Assert.Null(DevicesRepository.FindGsmNumber("79165550001"));
            Assert.False(DevicesRepository.CheckGsmNumberIsUsed(gate.GsmNumbers[0].Id));
            Assert.Empty(DevicesRepository.GetLogForDevice(gate.Id));

            // Deleting the last device leads to the new device screen.
            screen = Phone.Do("menu MenuItem_DeleteDevice", "yes");
            Assert.StartsWith("== Устройство GSM : Новое", screen);
            Assert.Empty(DevicesRepository.GetDevices());
        }

        [Fact]
        public void AboutShowsTheManifestVersionAndBackReturnsToTheList()
        {
            Phone.Start(() => Phone.AddDevice("Ворота"));

            string screen = Phone.Do("menu MenuItem_About");
            Assert.StartsWith("== GSMDevice : О программе", screen);
            Assert.Contains("aboutVersion TextView \"Версия: 1.0\"", screen);

            screen = Phone.Do("back");
            Assert.StartsWith("== GSMDevice\n", screen);
            Assert.Contains("DevPageIndicator TabPageIndicator [Ворота]", screen);
        }

        [Fact]
        public void EditTabsSwitchAndTheListReopensOnTheTabItClosedOn()
        {
            Phone.Start(() => { Phone.AddDevice("Ворота"); Phone.AddDevice("Котёл"); });

            // Tab 1 on the list selects the second device, so Edit opens that device, and Back
            // returns to the list with the same tab selected.
            string screen = Phone.Do("tab 1", "menu MenuItem_EditDevice");
            Assert.Contains("txtDeviceName EditText \"Котёл\"", screen);
            screen = Phone.Do("tab 1");
            Assert.Contains("iconIndicator TabPageIndicator Параметры | [Команды]", screen);
            Assert.Contains("lvCommands DragSortListView", screen);
            screen = Phone.Do("tab 0");
            Assert.Contains("iconIndicator TabPageIndicator [Параметры] | Команды", screen);
            Assert.Contains("lblAddNumber TextView", screen);

            screen = Phone.Do("back");
            Assert.Contains("DevPageIndicator TabPageIndicator Ворота | [Котёл]", screen);
        }
    }
}
