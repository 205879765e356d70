/*
 * Opens one device for creating or editing. OnCreate picks it from the shared
 * DevicesActivity.devices list by the "devId" extra, or makes a new one, then wires a name box and
 * a two-tab pager. Typing marks the device edited, and checkNameInput saves the name when the box
 * loses focus or before Back leaves. Results from started activities are passed on through
 * CommandsChanged.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Java.Lang;
using Newtonsoft.Json;
using Object = Java.Lang.Object;

namespace GSMDevice
{
    [Activity(Label = "DeviceEdit", Theme = "@style/LightThemeSelector", ScreenOrientation = ScreenOrientation.Portrait)]
    public class DeviceEditActivity : FragmentActivity
    {
        /// <summary>
        /// Id 0 marks a device not yet added to the list; checkNameInput uses it to choose between
        /// adding and updating.
        /// </summary>
        public Device device;

        private ViewPager viewPager;
        private ViewPagerIndicator.TabsAdapter tabsAdapter;
        private ViewPagerIndicator.TabPageIndicator pageIndicator;

        private EditText txtName;

        /// <summary>
        /// Raised from OnActivityResult only when a started activity returns Result.Ok and a
        /// handler is attached.
        /// </summary>
        public event EventHandler CommandsChanged;
        
        #region LifeCycle
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // get the device; a screen restored after the process was killed finds the list not loaded
            DevicesActivity.devices = DevicesActivity.devices ?? DevicesRepository.GetDevices();
            // GetIntExtra falls back to 0, so a missing extra is handled like a request for a new
            // device.
            var devId = Intent.GetIntExtra("devId", 0);
            if (devId == 0)
            {
                device = new Device();
            }
            else
            {
                device = DevicesActivity.devices.FirstOrDefault(d => d.Id == devId);
            }

            var operation = device.Id == 0 ? this.GetString(Resource.String.operation_new) : this.GetString(Resource.String.operation_edit);
            Title = this.GetString(Resource.String.title_activity_device_details) + " : " + operation;
            this.SetContentView(Resource.Layout.DevicesAndCmdsAdd);

            txtName = txtName ?? FindViewById<EditText>(Resource.Id.txtDeviceName);
            viewPager = viewPager ?? FindViewById<ViewPager>(Resource.Id.viewPager);

            txtName.Text = device.Name;
            // Subscribed after the stored name is set, so loading it does not mark the device
            // edited.
            txtName.TextChanged += delegate { device.IsEdited = true; };
            txtName.FocusChange += txtName_FocusChange;

            tabsAdapter = new ViewPagerIndicator.TabsAdapter(this);
            tabsAdapter.AddTab(this.GetString(Resource.String.AddDevice_DeviceDetails_lbl), Java.Lang.Class.FromType(typeof(DevDetailsFragment)));
            tabsAdapter.AddTab(this.GetString(Resource.String.AddDevice_Commands_lbl), Java.Lang.Class.FromType(typeof(CmdEditListFragment)));

            viewPager.Adapter = tabsAdapter;
            pageIndicator = pageIndicator ?? FindViewById<ViewPagerIndicator.TabPageIndicator>(Resource.Id.iconIndicator);
            pageIndicator.SetViewPager(viewPager);
            // Switching tabs hides the soft keyboard left open by the name box.
            pageIndicator.PageSelected += delegate
                    {
                        var inputMethodServices = (InputMethodManager)GetSystemService(Context.InputMethodService);
                        inputMethodServices.HideSoftInputFromWindow(txtName.WindowToken, 0);
                    };
        }

        void txtName_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!e.HasFocus && device.IsEdited)
            {
                checkNameInput();
            }
        }

        /// <summary>
        /// Blank or whitespace names show a popup, refocus the box and return false; otherwise the
        /// name is copied into device and saved.
        /// </summary>
        public bool checkNameInput()
        {
            if (string.IsNullOrWhiteSpace(txtName.Text))
            {
                Popup.ShowOK(this, Resource.String.app_name, GetString(Resource.String.popup_name), delegate { txtName.RequestFocus();});
                return false;
            }

            device.Name = txtName.Text;
            if (device.Id == 0)
            {
                if (DevicesActivity.UseDB)
                {
                    DevicesRepository.InsertDevice(device);
                }
                else
                {
                    // Without the database the Id is the new list size, e.g. with 3 devices the
                    // new one gets 4; the Id is then nonzero, so a later call takes the update
                    // branch instead of adding it again.
                    device.Id = DevicesActivity.devices.Count + 1;
                }
                
                DevicesActivity.devices.Add(device);
            }
            else
            {
                if (DevicesActivity.UseDB)
                {
                    DevicesRepository.UpdateDevice(device);
                }
            }

            return true;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // if we get the result back ok then update the commands
            if (resultCode == Result.Ok && CommandsChanged != null)
            {
                CommandsChanged(this, new EventArgs());
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }
        #endregion

        public override void OnBackPressed()
        {
            // An edited device whose name fails the check keeps the user on this screen.
            if (device.IsEdited && !checkNameInput())
            {
                return;
            }

            base.OnBackPressed();

            // When at least one device exists, the list screen is brought forward and ClearTop
            // removes activities above it.
            if (DevicesActivity.devices.Count > 0)
            {
                Intent intent = new Intent(this, typeof(DevicesActivity)).SetFlags(ActivityFlags.ReorderToFront | ActivityFlags.ClearTop);
                this.StartActivity(intent);
            }
        }

        internal void WarnThatNoGsmNumbers()
        {
            Popup.ShowOK(this, Resource.String.app_name, GetString(Resource.String.popup_gsm_numbers), delegate
                {
                    // Page 0 is the device details tab, added first in OnCreate.
                    viewPager.SetCurrentItem(0, true);
                });
        }
    }
}
