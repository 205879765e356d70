using System;
using System.Linq;
using System.Text.RegularExpressions;
using GSMDevice;
using Xunit;

namespace Tests
{
    public class SendTests
    {
        /// <summary>The log rows on screen as "mark text", for rows that carry a "[dd.MM.yy HH:mm:ss] " stamp.</summary>
        static string[] Rows(string screen) =>
            Regex.Matches(screen, "lblIncOut TextView \"(.)\"\\s+lblMessage TextView \"\\[\\d\\d\\.\\d\\d\\.\\d\\d \\d\\d:\\d\\d:\\d\\d\\] (.*)\"")
                .Select(m => m.Groups[1].Value + " " + m.Groups[2].Value).ToArray();

        [Fact]
        public void YesSendsTheButtonsTextToItsNumberAndNoSendsNothing()
        {
            Phone.Start(() =>
            {
                var gate = Phone.AddDevice("Ворота", "Открыть", "+79160000001", "+79160000002");
                var command = gate.Commands.Single();
                command.UseRightButton = true;
                command.RightName = "Стоп";
                command.RightText = "stop";
                command.RightGsmNumId = gate.GsmNumbers[1].Id;
                DevicesRepository.UpdateCommand(command);
            });

            Assert.Contains("[dialog] Подтверждение\n  Выполнить команду Открыть?", Phone.Do("tap buttonLeft"));
            // Answering no to the confirmation sends nothing.
            string screen = Phone.Do("no");
            Assert.DoesNotContain("* ", screen);
            Assert.Contains("Выполнить команду Стоп?", Phone.Do("tap buttonRight"));
            screen = Phone.Do("yes");
            // The right button sends its own text to its own number, GsmNumbers[1].
            Assert.Contains("* toast: Команда stop отправлена на номер +79160000002", screen);
            Assert.Contains("* SMS to +79160000002: stop", screen);
        }

        [Fact]
        public void AButtonWhoseNumberIsGoneSendsNothing()
        {
            Phone.Start(() =>
            {
                var gate = Phone.AddDevice("Ворота", null, "+79160000001");
                // LeftGsmNumId 0 means the command has no number, so tapping it shows a dialog
                // instead of sending.
                DevicesRepository.InsertCommand(new Command() { DeviceId = gate.Id, LeftName = "Открыть", LeftText = "open", LeftGsmNumId = 0 });
            });

            Assert.Contains("[dialog] Нет номера\n  Для команды не указан номер телефона.", Phone.Do("tap buttonLeft"));
            Assert.DoesNotContain("* ", Phone.Do("ok"));
        }

        [Fact]
        public void ACallButtonDialsItsTextWithTheHashEncoded()
        {
            Phone.Start(() =>
            {
                var gate = Phone.AddDevice("Ворота", null, "+79160000001");
                // A call command is dialled without confirmation. "#" is sent as %23 because in a
                // URI it would start a fragment.
                DevicesRepository.InsertCommand(new Command() { DeviceId = gate.Id, CommandType = Command.CommandTypes.Phone, LeftName = "Баланс", LeftText = "*100#" });
            });

            string screen = Phone.Do("tap buttonLeft");

            Assert.Contains("* calls tel:*100%23", screen);
            Assert.DoesNotContain("SMS", screen);
        }

        [Fact]
        public void EachSentSmsIsLoggedAsSendedOrWithoutSignalAsError()
        {
            Device gate = null;
            Phone.Start(() => gate = Phone.AddDevice("Ворота", "Открыть", "+79160000001"));

            // With the signal off, the second send fails, but it is still logged, as an Error.
            Phone.Do("tap buttonLeft", "yes", "signal off", "tap buttonLeft");
            string screen = Phone.Do("yes");

            Assert.Contains("* SMS to +79160000001 not sent: no signal", screen);
            Assert.Equal(new[] { "> Открыть", "! Открыть" }, Rows(screen));
            Assert.Equal(new[] { (LogMessageType.Sended, "Открыть"), (LogMessageType.Error, "Открыть") },
                DevicesRepository.GetLogForDevice(gate.Id).Select(l => ((LogMessageType)l.MessageType, l.Message)));
        }

        [Fact]
        public void AnSmsFromADevicesNumberIsLoggedAndKeptFromTheInboxOnlyWithInterceptSms()
        {
            Device gate = null, boiler = null;
            Phone.Start(() =>
            {
                gate = Phone.AddDevice("Ворота", null, "+79160000001");
                boiler = Phone.AddDevice("Котёл", null, "+79160000002");
                boiler.InterceptSms = true;
                DevicesRepository.UpdateDevice(boiler);
            });

            // The sender 89160000001 is matched to the stored +79160000001. Because this device
            // does not intercept, the SMS also stays in the inbox.
            string screen = Phone.Do("sms 89160000001 Открыто");
            Assert.Equal(new[] { "< Открыто" }, Rows(screen));
            Assert.Contains("* inbox: SMS from 89160000001: Открыто", screen);

            // A device with InterceptSms keeps its SMS out of the inbox. A sender that matches no
            // device only goes to the inbox.
            screen = Phone.Do("sms +79160000002 Тепло", "sms +79990000000 Реклама");
            Assert.DoesNotContain("Тепло", screen);
            Assert.Contains("* inbox: SMS from +79990000000: Реклама", screen);
            Assert.Equal(new[] { "< Открыто" }, Rows(screen));
            var incoming = DevicesRepository.GetLogForDevice(boiler.Id).Single();
            Assert.Equal((LogMessageType.Incoming, "Тепло"), ((LogMessageType)incoming.MessageType, incoming.Message));
        }

        [Fact]
        public void FindGsmNumberRefusesShortOrNonNumericSenders()
        {
            Phone.Start(() => Phone.AddDevice("Ворота", null, "+79160000001"));

            // A sender that is too short or not numeric finds no number.
            Assert.Null(DevicesRepository.FindGsmNumber("0000001"));
            Assert.Null(DevicesRepository.FindGsmNumber("Tel160000001"));
        }

        [Fact]
        public void TheTabListsTheLast50LinesAndClearEmptiesTheLog()
        {
            Device gate = null;
            string screen = Phone.Start(() =>
            {
                gate = Phone.AddDevice("Ворота", null, "+79160000001");
                // MessageType is i % 3, where 0 shows ">", 1 shows "<" and 2 shows "!". The last
                // 50 of 160 rows are m110 to m159, and 110 % 3 = 2 gives "! m110".
                for (int i = 0; i < 160; i++)
                {
                    DevicesRepository.InsertLogMessage(new LogMessage() { DeviceId = gate.Id, dt = new DateTime(2014, 3, 5, 9, 7, 2), MessageType = i % 3, Message = "m" + i });
                }
            });

            var rows = Rows(screen);
            Assert.Equal(50, rows.Length);
            Assert.Equal("! m110", rows[0]);
            Assert.Equal(new[] { "< m157", "! m158", "> m159" }, rows.Skip(47));
            Assert.Contains("lblMessage TextView \"[05.03.14 09:07:02] m159\"", screen);
            using (var db = new GsmDeviceDB())
            {
                // The table keeps exactly MAX_LOG_LENGTH rows for the device, so older rows are
                // dropped on insert.
                Assert.Equal(GsmDeviceDB.MAX_LOG_LENGTH, db.tblLog.Count(l => l.DeviceId == gate.Id));
            }
            Assert.Contains("btnClear ImageButton", screen);

            Assert.Contains("[dialog] Очистка журнала\n  Очистить журнал устройства?", Phone.Do("tap btnClear"));
            screen = Phone.Do("yes");
            Assert.Empty(Rows(screen));
            Assert.DoesNotContain("btnClear", screen);
            Assert.Empty(DevicesRepository.GetLogForDevice(gate.Id));
        }

        [Fact]
        public void AnSmsWhileTheListIsNotInFrontNotifiesAndOpensOnThatDevicesTab()
        {
            Phone.Start(() =>
            {
                Phone.AddDevice("Ворота", null, "+79160000001");
                Phone.AddDevice("Котёл", null, "+79160000002");
            });

            // There is no notification while the list is in front. After "home", an incoming SMS
            // notifies.
            Assert.DoesNotContain("notification", Phone.Do("sms +79160000001 Открыто"));
            string screen = Phone.Do("home", "sms +79160000002 Тепло");
            Assert.Contains("* notification: Новое сообщение: Сообщение от устройства Котёл", screen);

            // Opening the notification selects the tab of the sending device.
            screen = Phone.Do("notification");
            Assert.Contains("DevPageIndicator TabPageIndicator Ворота | [Котёл]", screen);
            Assert.Equal(new[] { "< Тепло" }, Rows(screen));
        }
    }
}
