/*
 * Turns log messages into list rows, each with a direction sign and coloured, time-stamped text.
 * GetView reuses a given row view and otherwise inflates LogItem.
 */
using System.Collections.Generic;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace GSMDevice
{
	public class LogAdapter : BaseAdapter<LogMessage> 
	{

		protected List<LogMessage> messages;
		protected Activity context;

		public LogAdapter(Activity context, List<LogMessage> messages) 
		{
			this.context = context;
			this.messages = messages;
		}

		public override long GetItemId(int position) 
		{
			// Row ids are the stored message Ids, not positions.
			return messages[position].Id;
		}

		public override LogMessage this [int position] 
		{
			get { 
				return messages [position]; 
			}
		}

		public override int Count 
		{
			get { return messages.Count; }
		}

		public override View GetView(int position, View convertView, ViewGroup parent) 
		{
			LogMessage log = messages [position];

			var view = convertView ?? context.LayoutInflater.Inflate(Resource.Layout.LogItem, null);

			Android.Widget.TextView lblIncOut = view.FindViewById<TextView>(Resource.Id.lblIncOut);
			Android.Widget.TextView lblMessage = view.FindViewById<TextView>(Resource.Id.lblMessage);

			// The time comes first, in brackets, as day.month.two-digit year and 24-hour
			// hours:minutes:seconds.
			lblMessage.Text = log.dt.ToString("[dd.MM.yy HH:mm:ss] ") + log.Message;

			// MessageType is stored as an int. Sent messages show ">" in green, incoming "<" in
			// blue, and Error or any other value "!" in red.
			switch ((LogMessageType)log.MessageType) {
			case LogMessageType.Sended:
				lblIncOut.Text = ">";
				lblMessage.SetTextColor (Color.DarkGreen);
				break;
			case LogMessageType.Incoming:
				lblIncOut.Text = "<";
				lblMessage.SetTextColor (Color.DarkBlue);
				break;
			case LogMessageType.Error:
			default:
				lblIncOut.Text = "!";
				lblMessage.SetTextColor (Color.DarkRed);
				break;
			}

			return view;
		}

	}

}
