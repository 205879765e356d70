/*
 * Shows a device's commands in a drag-sort list for editing, with edit and delete buttons only on
 * the checked row. GetView binds each row and keeps the command Id in the buttons' tags.
 * OnItemDrop asks DevicesRepository for the new order and reloads the inherited commands list from
 * it. DeleteCommand removes a command after the user confirms.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace GSMDevice
{
	public class CommandsEditAdapter : CommandsAdapter, DragSortListView.IDropListener
	{
		private CmdEditListFragment mCmdEditListFragment;
		private DragSortListView mDslv;

		public CommandsEditAdapter(CmdEditListFragment cmdEditListFragment, DragSortListView dslv, Device device) : base (cmdEditListFragment.Activity, device) 
		{
			mCmdEditListFragment = cmdEditListFragment;
			mDslv = dslv;
		}

		public override View GetView(int position, View convertView, ViewGroup parent) 
		{
			Command cmd =  commands[position];
			ViewHolder holder;

			// Only the row checked in the list shows its edit and delete buttons.
			bool actionsVisible = ((ListView)parent).CheckedItemPosition == position;

			View view = convertView;
			if (view == null) {

				view = context.LayoutInflater.Inflate(Resource.Layout.CommandEditListItem, null);
				holder = new ViewHolder ();
				holder.btnLeft= view.FindViewById<TextView>(Resource.Id.btnLeft);
				holder.btnRight = view.FindViewById<TextView>(Resource.Id.btnRight);
				holder.btnDel = view.FindViewById<ImageButton>(Resource.Id.btnDel);
				// Handlers are attached once, when a row view is made. They read the command Id
				// from the button's Tag, which every bind resets, so a reused view acts on the
				// command it now shows.
				holder.btnDel.Click += delegate(object sender, EventArgs e) {
					int cmdId = (int)((View)sender).Tag;
					DeleteCommand(cmdId);
				};
				holder.btnEdit = view.FindViewById<ImageButton>(Resource.Id.btnEdit);
				holder.btnEdit.Click += delegate(object sender, EventArgs e) {
					int cmdId = (int)((View)sender).Tag;
					mCmdEditListFragment.OpenEditCommand(cmdId);
				};
				holder.actionButtons = view.FindViewById<View>(Resource.Id.actionButtons);

				view.Tag = holder;
			} else {

				holder = (ViewHolder)view.Tag;

			}
			holder.btnLeft.Text = cmd.LeftName;
			if (cmd.UseRightButton) {
				holder.btnRight.Text = cmd.RightName;
			}
			holder.btnRight.Visibility = cmd.UseRightButton ? ViewStates.Visible : ViewStates.Gone;
			holder.btnDel.Tag = holder.btnEdit.Tag = cmd.Id;
			holder.actionButtons.Visibility = actionsVisible ? ViewStates.Visible : ViewStates.Gone;

			return view;
		}

		#region IDropListener implementation

		public void OnItemDrop (int from, int to) {
			if (from != to) {
				Command draggedCommand = commands[from];
				Command targetCommand = commands[to];
				commands.Clear();
				// The repository returns the whole list in its new order, which replaces the
				// adapter's list. The check state moves as well, so the dragged command stays
				// checked.
				commands.AddRange(DevicesRepository.ChangeCmdOrderNum(draggedCommand, targetCommand.OrderNum));
				mDslv.MoveCheckState(from, to);
				NotifyDataSetChanged();
			}
		}

		#endregion

		private void DeleteCommand(int cmdId)
		{
			Command cmd = commands.FirstOrDefault(c => c.Id == cmdId);
			if (cmd != null) {
				Popup.ShowOKCancel (context, "Удаление команды", 
					String.Format("Удалить команду {0}?", cmd.LeftName), 
					delegate {						
						commands.Remove(cmd);
						if (DevicesActivity.UseDB) {
							DevicesRepository.DeleteCommand(cmd);
						}

						// Unchecking keeps the action buttons off the row that moves into the
						// removed row's place.
						mDslv.SetItemChecked(mDslv.CheckedItemPosition, false);
						NotifyDataSetChanged();
					}
				);
			}
		}

		private class ViewHolder : Java.Lang.Object
		{
			public TextView btnLeft { get; set; }
			public TextView btnRight { get; set; }
			public ImageButton btnEdit { get; set; }
			public ImageButton btnDel { get; set; }
			public View actionButtons { get; set; }
		}
	}

	//Расширения для List и т.д.
	public static class ListHelper
	{
		/// <summary>
		/// Moves an item and returns it, or returns default(T) when either index is not below
		/// Count. For [a, b, c], MoveItem(0, 2) removes a to give [b, c], then inserts it at 2 to
		/// give [b, c, a].
		/// </summary>
		public static T MoveItem<T>( this IList<T> list, int from, int to )
		{
			if ( list.Count > from && list.Count > to)
			{
				var item = list[from];
				list.RemoveAt(from);
				list.Insert(to, item);
				return item;
			}
			return default(T);
		}
	}
}
