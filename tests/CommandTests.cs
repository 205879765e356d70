using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Text;
using Android.Widget;
using GSMDevice;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Drives the command tab of the device edit screen through Phone.Do and checks both the screen
    /// text and what the repository holds afterwards.
    /// </summary>
    public class CommandTests
    {
        /// <summary>Stores "Ворота" with two numbers and the named commands, on the second number.</summary>
        static Device Gate(params string[] commands)
        {
            // The device gets two numbers so that a saved command pointing at the second one
            // proves the chosen number was kept rather than falling back to the first.
            var device = Phone.AddDevice("Ворота", null, "+79160000001", "+79160000002");
            foreach (var name in commands)
            {
                // Every command's left side points at GsmNumbers[1], which the edit screen must
                // show as the selected phone.
                DevicesRepository.InsertCommand(new Command() { DeviceId = device.Id, LeftName = name, LeftText = name + " text", LeftGsmNumId = device.GsmNumbers[1].Id });
            }
            return device;
        }

        /// <summary>
        /// Reads the device back from the repository instead of using the in-memory object, so
        /// assertions see only what was stored.
        /// </summary>
        static Command[] Stored(Device device) => DevicesRepository.GetDevices().Single(d => d.Id == device.Id).Commands.ToArray();

        /// <summary>
        /// Collects the quoted texts of views whose id is given, in screen order; "btnLeft" matches
        /// rows on the edit tab and "buttonLeft" matches the device list.
        /// </summary>
        static string Names(string screen, string id) => string.Join(",", Regex.Matches(screen, id + " \\w+ \"(.*)\"").Select(m => m.Groups[1].Value));

        [Fact]
        public void FooterOpensTheNewCommandWhichIsStoredLastAndListedAtOnce()
        {
            Device device = null;
            Phone.Start(() => device = Gate("Открыть"));

            // With one stored command, row 1 is the row after the last command, and it opens the
            // add screen.
            string screen = Phone.Do("menu MenuItem_EditDevice", "tab 1", "row lvCommands 1");
            Assert.StartsWith("== Команда : Добавление", screen);

            // Only the left phone is picked; the right side keeps its default, which is stored as
            // the first number.
            screen = Phone.Do("pick spnrCommandType 0", "type txtLeftBtn Закрыть", "type txtLeftMsg close", "pick spnrLeftPhone 1",
                "tap chkUseRightButton", "type txtRightBtn Стоп", "type txtRightMsg stop", "tap btnSave");

            Assert.IsType<DeviceEditActivity>(Host.Top);
            Assert.Equal("Открыть,Закрыть", Names(screen, "btnLeft"));
            Assert.Contains("btnRight TextView \"Стоп\"", screen);
            var added = Stored(device).Last();
            // OrderNum counts from 1, so a second command added after one stored command gets 2.
            Assert.Equal(("Закрыть", "close", device.GsmNumbers[1].Id, 2), (added.LeftName, added.LeftText, added.LeftGsmNumId, added.OrderNum));
            Assert.Equal(("Стоп", "stop", device.GsmNumbers[0].Id), (added.RightName, added.RightText, added.RightGsmNumId));
            // The device list shows the new command as soon as the edit screen closes.
            screen = Phone.Do("back");
            Assert.Equal("Открыть,Закрыть", Names(screen, "buttonLeft"));
            Assert.Contains("buttonRight Button \"Стоп\"", screen);
        }

        [Fact]
        public void FooterStoresANewDeviceFirstThenWarnsWithoutANumber()
        {
            Phone.Start();

            // On a new device with no commands, row 0 is the add row; the first tap stores the
            // named device without any dialog.
            string screen = Phone.Do("type txtDeviceName Котёл", "tab 1", "row lvCommands 0");
            Assert.Equal("Котёл", DevicesRepository.GetDevices().Single().Name);
            Assert.DoesNotContain("[dialog]", screen);

            // The second tap warns because the device still has no number, and OK returns to the
            // parameters tab.
            screen = Phone.Do("row lvCommands 0");
            Assert.Contains("Сначала добавьте номер телефона устройства.", screen);
            screen = Phone.Do("ok");
            Assert.Contains("[Параметры] | Команды", screen);
            Assert.Contains("lblAddNumber", screen);
        }

        [Fact]
        public void EditShowsTheCommandAndCallTypeStoresNoNumber()
        {
            Device device = null;
            Phone.Start(() => device = Gate("Открыть", "Закрыть"));

            string screen = Phone.Do("menu MenuItem_EditDevice", "tab 1", "row lvCommands 1");
            // Only the checked row carries the edit and delete buttons.
            Assert.Single(Regex.Matches(screen, "btnEdit"));
            Assert.Matches("\"Закрыть\"\\s+actionButtons", screen);

            screen = Phone.Do("tap btnEdit");
            Assert.StartsWith("== Команда : Редактирование", screen);
            Assert.Contains("spnrCommandType Spinner <SMS-команда>", screen);
            Assert.Contains("txtLeftBtn EditText \"Закрыть\"", screen);
            Assert.Contains("spnrLeftPhone Spinner <+79160000002>", screen);

            // Type 1 is a call: the phone picker is hidden, the text field takes phone input and
            // the saved LeftGsmNumId is 0.
            screen = Phone.Do("pick spnrCommandType 1");
            Assert.DoesNotContain("lblLeftPhone", screen);
            Assert.DoesNotContain("spnrLeftPhone", screen);
            Assert.Equal(InputTypes.ClassPhone, Host.Top.FindViewById<EditText>(Resource.Id.txtLeftMsg).InputType);

            Phone.Do("type txtLeftMsg +79161112233", "tap btnSave");
            var saved = Stored(device)[1];
            Assert.Equal((1, "+79161112233", 0), (saved.CommandType, saved.LeftText, saved.LeftGsmNumId));
            Assert.IsType<DeviceEditActivity>(Host.Top);
        }

        [Fact]
        public void EmptyButtonNameWarnsAndOkPutsTheFocusBack()
        {
            Device device = null;
            Phone.Start(() => device = Gate());

            // Moving from an empty button name to the message field is enough to raise the
            // warning.
            string screen = Phone.Do("menu MenuItem_EditDevice", "tab 1", "row lvCommands 0", "type txtLeftBtn", "type txtLeftMsg go");
            Assert.Contains("Укажите название кнопки.", screen);
            Phone.Do("ok");
            Assert.True(Phone.Focused(Resource.Id.txtLeftBtn));

            screen = Phone.Do("type txtLeftBtn Открыть", "tap chkUseRightButton", "tap btnSave");
            Assert.Contains("Укажите название кнопки.", screen);
            Phone.Do("ok");
            Assert.True(Phone.Focused(Resource.Id.txtRightBtn));

            // Unchecking the right button lets the save pass with an empty right name and stores
            // UseRightButton as false.
            Phone.Do("tap chkUseRightButton", "tap btnSave");
            Assert.IsType<DeviceEditActivity>(Host.Top);
            Assert.False(Stored(device).Single().UseRightButton);
        }

        [Fact]
        public void BackAsksToSaveOnlyAfterAChange()
        {
            Device device = null;
            Phone.Start(() => device = Gate("Открыть"));

            string screen = Phone.Do("menu MenuItem_EditDevice", "tab 1", "row lvCommands 0", "tap btnEdit", "type txtLeftBtn Закрыть", "back");
            Assert.Contains("[dialog] Сохранение\n  Команда изменена. Сохранить изменения?", screen);
            Phone.Do("no");
            Assert.IsType<DeviceEditActivity>(Host.Top);
            Assert.Equal("Открыть", Stored(device).Single().LeftName);

            // Back without any change leaves at once and shows no dialog.
            screen = Phone.Do("tap btnEdit", "back");
            Assert.StartsWith("== Устройство GSM", screen);
            Assert.DoesNotContain("[dialog]", screen);

            // Yes with an empty name still runs the check, warns and stays on the screen.
            screen = Phone.Do("tap btnEdit", "type txtLeftBtn", "back", "yes");
            Assert.Contains("Укажите название кнопки.", screen);
            screen = Phone.Do("ok", "type txtLeftBtn Закрыть", "back", "yes");
            Assert.IsType<DeviceEditActivity>(Host.Top);
            Assert.Equal("Закрыть", Stored(device).Single().LeftName);
            Assert.Contains("btnLeft TextView \"Закрыть\"", screen);
        }

        [Fact]
        public void DeleteAsksAndYesRemovesTheCommand()
        {
            Device device = null;
            Phone.Start(() => device = Gate("Открыть", "Закрыть"));

            string screen = Phone.Do("menu MenuItem_EditDevice", "tab 1", "row lvCommands 0", "tap btnDel");
            Assert.Contains("Удалить команду Открыть?", screen);
            screen = Phone.Do("no");
            Assert.Equal("Открыть,Закрыть", Names(screen, "btnLeft"));

            screen = Phone.Do("tap btnDel", "yes");
            Assert.Equal("Закрыть", Names(screen, "btnLeft"));
            // Deleting the checked row leaves no row checked.
            Assert.DoesNotContain("actionButtons", screen);
            Assert.Equal("Закрыть", Stored(device).Single().LeftName);
        }

        [Fact]
        public void DragReordersTheStoredCommandsAndTheCheckedRowMovesWithIt()
        {
            Device device = null;
            Phone.Start(() => device = Gate("А", "Б", "В"));

            // Up, with the checked row between: it shifts down by one.
            string screen = Phone.Do("menu MenuItem_EditDevice", "tab 1", "row lvCommands 0", "drag lvCommands 2 0");
            Assert.Equal("В,А,Б", Names(screen, "btnLeft"));
            Assert.Equal(new[] { "В", "А", "Б" }, Stored(device).Select(c => c.LeftName));
            // OrderNum is rewritten as 1, 2, 3 after each drag, not just swapped between two rows.
            Assert.Equal(new[] { 1, 2, 3 }, Stored(device).Select(c => c.OrderNum));
            Assert.Matches("\"А\"\\s+actionButtons", screen);

            // Down, dragging the checked row: the check goes with it.
            screen = Phone.Do("drag lvCommands 1 2");
            Assert.Equal("В,Б,А", Names(screen, "btnLeft"));
            Assert.Matches("\"А\"\\s+actionButtons", screen);
            Assert.Equal(new[] { "В", "Б", "А" }, Stored(device).Select(c => c.LeftName));
            Assert.Equal(new[] { 1, 2, 3 }, Stored(device).Select(c => c.OrderNum));
            Assert.Equal("В,Б,А", Names(Phone.Do("back"), "buttonLeft"));
        }
    }
}
