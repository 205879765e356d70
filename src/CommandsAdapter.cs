using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;

namespace GSMDevice
{
	/// <summary>An Adapter which takes a list of Commands and can create Views and ViewHolders for them</summary>
	public class CommandsAdapter : BaseAdapter<Command>
	{
		/// <summary>Link to the Device object</summary>
		protected Device device;

		/// <summary>Link to the list of commands</summary>
		protected List<Command> commands;

		/// <summary>Link to the activity hosting the UI</summary>
		protected Activity context;

		private DevicesActivity devicesActivity
		{
			get
			{
				// Cast assumes the hosting activity is a DevicesActivity; any other host throws
				// InvalidCastException on the first button press.
				return (DevicesActivity)context;
			}
		}

		/// <summary>Constructs a new CommandsAdapter from the context and device provided</summary>
		/// <param name="context">A valid Context to host the ListView</param>
		/// <param name="device">The device whose commands are managed by this CommandsAdapter</param>
		public CommandsAdapter(Activity context, Device device)
		{
			this.context = context;
			this.device = device;
			commands = device.Commands;
		}

		public override long GetItemId(int position)
		{
			// Item ids are the command Ids, not list positions.
			return commands[position].Id;
		}

		public override Command this[int position]
		{
			get
			{
				return commands[position];
			}
		}

		public override int Count
		{
			get
			{
				return commands.Count;
			}
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			Command cmd = commands[position];

			// A new view is inflated on every call and convertView is never reused, so each button
			// gets only this command's click handler.
			View view = context.LayoutInflater.Inflate(Resource.Layout.CommandItem, null);
			var buttonLeft = view.FindViewById<Button>(Resource.Id.buttonLeft);
			var buttonRight = view.FindViewById<Button>(Resource.Id.buttonRight);

			buttonLeft.Text = cmd.LeftName;
			buttonLeft.Click += (sender, e) =>
			{
				// False selects the left button's action, true the right; both send the same
				// command Id.
				devicesActivity.SendCommand(device, cmd.Id, false);
			};

			if (cmd.UseRightButton)
			{
				buttonRight.Text = cmd.RightName;
				buttonRight.Click += (sender, e) =>
				{
					devicesActivity.SendCommand(device, cmd.Id, true);
				};
			}
			else
				buttonRight.Visibility = ViewStates.Gone;

			return view;
		}
	}
}
