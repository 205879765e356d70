/*
 * Shows the commands of the device being edited in a drag-sortable list hosted by
 * DeviceEditActivity, and reads that device from the activity. OnCreateView inflates the list and
 * a footer. OnActivityCreated then wires them up, so it relies on OnCreateView having run first.
 * The footer starts a new command, and tapping a row marks it checked. The activity's
 * CommandsChanged event clears that mark and refreshes the adapter.
 */
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Net;
using Android.Support.V4.App;

namespace GSMDevice
{
    public class CmdEditListFragment : Android.Support.V4.App.Fragment
    {
        CommandsEditAdapter mCommandsAdapter;
        /// <summary>
        /// Casts the host activity on every read, so this fragment only works inside
        /// DeviceEditActivity.
        /// </summary>
        protected DeviceEditActivity mDeviceEditActivity
        {
            get
            {
                return (DeviceEditActivity)Activity;
            }
        }
        private Device device
        {
            get{ return mDeviceEditActivity.device; }
        }
        View footerView;
        DragSortListView lvCommands;
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var v = inflater.Inflate(Resource.Layout.CmdEditList, container, false);
            lvCommands = v.FindViewById<DragSortListView>(Resource.Id.lvCommands);
            // Inflated with no parent so it can be attached to the list later as a footer.
            footerView = inflater.Inflate(Resource.Layout.CmdEditListFooter, null);
            return v;
        }
        public override void OnStart()
        {
            base.OnStart();
        }
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (footerView != null)
            {
                // Added with no data and not selectable, and before the adapter is set, which is
                // the order ListView requires on older Android versions.
                lvCommands.AddFooterView(footerView, null, false);
                footerView.Click += (sender, e) =>
                    {
                        // A device with Id 0 only triggers the name check. Otherwise a new command
                        // opens if the device has at least one GSM number, and a warning is shown
                        // if it has none.
                        if (device.Id == 0)
                        {
                            mDeviceEditActivity.checkNameInput();
                        }
                        else
                        {
                            if (device.GsmNumbers.Count > 0)
                                OpenEditCommand(0);
                            else
                                mDeviceEditActivity.WarnThatNoGsmNumbers();
                        }
                    };
            }
            if (device != null)
            {
                mCommandsAdapter = new CommandsEditAdapter(this, lvCommands, device);
                lvCommands.SetAdapter(mCommandsAdapter);
                lvCommands.ItemClick += lvCommands_ItemClick;
                mDeviceEditActivity.CommandsChanged += (sender, e) =>
                    {
                        // Clears the checked row so no stale selection remains after the command
                        // list changes.
                        lvCommands.SetItemChecked(lvCommands.CheckedItemPosition, false);
                        if (mCommandsAdapter != null)
                            mCommandsAdapter.NotifyDataSetChanged();
                    };
            }
        }
        void lvCommands_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            lvCommands.SetItemChecked(e.Position, true);
            mCommandsAdapter.NotifyDataSetChanged();
        }
        /// <summary>
        /// Starts CommandEditActivity for the current device with request code 0, and the footer
        /// passes cmdId 0.
        /// </summary>
        public void OpenEditCommand(int cmdId)
        {
            var ci = new Intent(this.Activity, typeof(CommandEditActivity));
            ci.PutExtra("devId", device.Id);
            ci.PutExtra("cmdId", cmdId);
            StartActivityForResult(ci, 0);
        }
    }
}
