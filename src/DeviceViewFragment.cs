/*
 * Shows one device's commands and its message log, and keeps the log current. OnCreate picks the
 * device from DevicesActivity.devices by the "devId" argument, and the lists are filled only for a
 * found device. RefreshLog reloads the log from DevicesRepository into the list that the
 * LogAdapter shares. It runs on first view, after a clear, and when the activity reports a change
 * for this device.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;

using System.Linq;
using System.Collections.Generic;

using Android.Support.V4.App;

namespace GSMDevice
{
	public class DeviceViewFragment : Android.Support.V4.App.Fragment
	{
		private Device device;
		private CommandsAdapter commandsAdapter;
		private LogAdapter logAdapter;
		private List<LogMessage> logMessages;

		private ListView lvCommands;
		private ListView lvLog;
		private ImageButton btnClear;

		private DevicesActivity devicesActivity {
			get {
				return (DevicesActivity)Activity;
			}
		}

		public override void OnCreate(Bundle savedInstanceState) {
			base.OnCreate(savedInstanceState);
			//Создаем фрагмент
			int devId = Arguments.GetInt("devId", 0);
			device = DevicesActivity.devices.FirstOrDefault(d => d.Id == devId);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) 
		{
			var view = inflater.Inflate(Resource.Layout.DeviceView, container, false);

			lvCommands = view.FindViewById<ListView>(Resource.Id.lvCommandsOfDevice);
			lvLog = view.FindViewById<ListView>(Resource.Id.lvLog);

			btnClear = view.FindViewById<ImageButton>(Resource.Id.btnClear);
			btnClear.Click += delegate {
				// After the user confirms, the device's log is deleted in the repository and the
				// shown list is reloaded.
				Popup.ShowOKCancel(Activity, Resource.String.DeleteLogTitle, GetString(Resource.String.DeleteLogText), delegate {
					DevicesRepository.ClearLogForDevice(device.Id);
					RefreshLog();
				});
			};

			if (device != null) {
				//показываем комманды устройства
				commandsAdapter = new CommandsAdapter (Activity, device);
				lvCommands.Adapter = commandsAdapter;

				//показываем лог
				logMessages = new List<LogMessage>();
				logAdapter = new LogAdapter (Activity, logMessages);
				lvLog.Adapter = logAdapter;
				RefreshLog();

				//прокручиваем до последнего сообщения
				lvLog.Post (() => {
					lvLog.SetSelection (logAdapter.Count - 1);
				});

				// The activity raises LogChanged for every device, so each fragment reloads only
				// for its own DeviceId. A view made again replaces the handler of the one before.
				devicesActivity.LogChanged -= devicesActivity_LogChanged;
				devicesActivity.LogChanged += devicesActivity_LogChanged;
			}

			return view;
		}

		private void devicesActivity_LogChanged(object sender, DevicesActivity.LogChangedEventArgs e) {
			if (device.Id == e.DeviceId) {
				RefreshLog();
			}
		}

		private void RefreshLog() {
			logMessages.Clear();
			logMessages.AddRange(DevicesRepository.GetLogForDevice(device.Id));

			logAdapter.NotifyDataSetChanged();
				
			// The clear button shows only when there is something to clear.
			btnClear.Visibility = logMessages.Count > 0 ? ViewStates.Visible: ViewStates.Gone;

			// Scrolling is posted so that it runs after the list has laid out its new rows and
			// lands on the last message.
			lvLog.Post (() => {
				lvLog.SetSelection (logAdapter.Count - 1);
			});
		}

	}
}
