using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;

namespace GSMDevice
{
    /// <summary>
    /// Фоновый сервис: пишет в журнал результат отправки команд и входящие SMS устройств, затем
    /// рассылает упорядоченное событие "LogChanged" (devId, incoming).
    /// </summary>
    [Service]
    [IntentFilter(new string[] { "com.arsenal.GsmDeviceService" })]
    public class GsmDeviceService : Service
    {
        private SmsSentReceiver smsSentReceiver;
        private SmsReceiver smsReceiver;

        public override void OnCreate()
        {
            base.OnCreate();

            // Регистрируем получателей результата отправки SMS и входящих SMS
            smsSentReceiver = new SmsSentReceiver();
            RegisterReceiver(smsSentReceiver, new IntentFilter("SMS_SENT"));
            smsReceiver = new SmsReceiver();
            RegisterReceiver(smsReceiver, new IntentFilter("android.provider.Telephony.SMS_RECEIVED"));
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        // Запись в журнал и событие об изменении журнала
        private static void AddLogMessage(Context context, int devId, LogMessageType messageType, string message, bool incoming)
        {
            DevicesRepository.InsertLogMessage(new LogMessage() { DeviceId = devId, dt = DateTime.Now, MessageType = (int)messageType, Message = message });
            Intent logChanged = new Intent("LogChanged");
            logChanged.PutExtra("devId", devId);
            logChanged.PutExtra("incoming", incoming);
            context.SendOrderedBroadcast(logChanged, null);
        }

        private class SmsSentReceiver : BroadcastReceiver // результат отправки SMS (intent из SendCommand)
        {
            public override void OnReceive(Context context, Intent intent)
            {
                LogMessageType messageType = (ResultCode == Result.Ok) ? LogMessageType.Sended : LogMessageType.Error;
                AddLogMessage(context, intent.GetIntExtra("devId", 0), messageType, intent.GetStringExtra("cmdCaption"), false);
            }
        }

        private class SmsReceiver : BroadcastReceiver // входящие SMS
        {
            public override void OnReceive(Context context, Intent intent)
            {
                foreach (var msg in Telephony.Sms.Intents.GetMessagesFromIntent(intent))
                {
                    GsmNumber phone = DevicesRepository.FindGsmNumber(msg.OriginatingAddress);
                    if (phone == null)
                    {
                        continue; // SMS не от устройства
                    }
                    AddLogMessage(context, phone.DeviceId, LogMessageType.Incoming, msg.MessageBody, true);
                    Device device = DevicesRepository.GetDevices().FirstOrDefault(d => d.Id == phone.DeviceId);
                    if (device != null && device.InterceptSms)
                    {
                        InvokeAbortBroadcast(); // SMS устройства не попадает во входящие
                    }
                }
            }
        }
    }
}
