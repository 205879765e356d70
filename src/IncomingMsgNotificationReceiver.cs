/*
 * Posts a status-bar notification when a "LogChanged" broadcast reports an incoming message for a
 * device. The device is found by Id in the static DevicesActivity.devices list. Its name fills the
 * notification text, and its index in that list is saved in shared preferences under "tab".
 * Tapping the notification opens DevicesActivity.
 */
using System;
using System.Linq;
using Android.Content;
using Android.App;
using Android.Util;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Android.Text;
using Android.Support.V4.App;
using Java.Lang;

namespace GSMDevice
{
    [BroadcastReceiver]
    [IntentFilter(new string[] { "LogChanged" }, Priority = -1000)]
    public class IncomingMsgNotificationReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            int devId = intent.GetIntExtra("devId", 0);
            bool incoming = intent.GetBooleanExtra("incoming", false);
            // Broadcasts without the incoming flag, which defaults to false, are ignored.
            if (incoming)
            {
                var notificationManager =
                  (NotificationManager)context.GetSystemService(Context.NotificationService);
                var notification = new Notification(Resource.Drawable.ic_newlog,
                        context.GetText(Resource.String.incoming_msg_ticker));
                // AutoCancel removes the notification once the user taps it.
                notification.Flags = NotificationFlags.AutoCancel;
                // CancelCurrent drops any earlier matching pending intent with request code 0
                // before this one is created.
                PendingIntent contentIntent = PendingIntent.GetActivity(context, 0,
                        new Intent(context, typeof(DevicesActivity)),
                        PendingIntentFlags.CancelCurrent);
                var device = DevicesActivity.devices.FirstOrDefault(d => d.Id == devId);
                string contentText = string.Format(context.GetText(Resource.String.incoming_msg), device.Name);
                var preferences = Android.App.Application.Context.GetSharedPreferences("GsmDevice", FileCreationMode.Private);
                var editor = preferences.Edit();
                editor.PutInt("tab", DevicesActivity.devices.IndexOf(device));
                // Commit writes the index synchronously, before the notification is posted.
                editor.Commit();
                notification.SetLatestEventInfo(context, context.GetText(Resource.String.incoming_msg_ticker),
                        contentText, contentIntent);
                // The notification id is fixed at 0, so each new message replaces the previous
                // notification instead of adding another.
                notificationManager.Notify(0, notification);
            }
        }
    }
}
