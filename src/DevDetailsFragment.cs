/*
 * Shows and edits the phone numbers of the device held by the host DeviceEditActivity.
 * OnCreateView fills PhonesList with one row per GsmNumber through addNumberToList. Each row's
 * handlers write changes back into device.GsmNumbers and, when DevicesActivity.UseDB is set, into
 * DevicesRepository. The add-number label is hidden while a fresh blank row is pending, and shown
 * again once the last row gets text or is removed.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Text;


using Android.Support.V4.App;

namespace GSMDevice
{
    public class DevDetailsFragment : Android.Support.V4.App.Fragment
    {
        private LinearLayout PhonesList;
        private TextView lblAddNumber;

        /// <summary>
        /// The cast throws if the fragment is hosted by any activity other than DeviceEditActivity.
        /// </summary>
        protected DeviceEditActivity parentActivity
        {
            get
            {
                return (DeviceEditActivity)this.Activity;
            }
        }

        /// <summary>
        /// Read afresh on every access, so handlers created earlier see whatever device the
        /// activity currently holds.
        /// </summary>
        private Device device
        {
            get
            {
                return parentActivity.device;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = inflater.Inflate(Resource.Layout.DevDetailsFragment, container, false);

            // With no device the inflated layout is returned empty and the row-handling fields are
            // not assigned.
            if (device != null)
            {
                PhonesList = v.FindViewById<LinearLayout>(Resource.Id.PhonesList);
                lblAddNumber = v.FindViewById<TextView>(Resource.Id.lblAddNumber);

                PhonesList.RemoveAllViews();
                foreach (GsmNumber phone in device.GsmNumbers)
                {
                    addNumberToList(inflater, phone);
                }

                lblAddNumber.Click += delegate
                {
                    // A device with Id 0 is not stored yet, so the activity's name check runs
                    // first. The next test is a separate if rather than an else, so a row is added
                    // in the same click if that call gave the device an Id.
                    if (device.Id == 0)
                    {
                        parentActivity.checkNameInput();
                    }
                    if (device.Id != 0)
                    {
                        // The new number has Id 0 and is not put into device.GsmNumbers until its
                        // text is committed when focus leaves the row.
                        GsmNumber new_phone = new GsmNumber() { DeviceId = device.Id };
                        View new_view = addNumberToList(inflater, new_phone);
                        // Hidden so that only one blank row can be pending at a time.
                        lblAddNumber.Visibility = ViewStates.Invisible;
                        new_view.RequestFocus();
                    }
                };
            }

            return v;
        }

        /// <summary>
        /// Appends a row at the end of PhonesList and returns its EditText rather than the row, so
        /// the caller can focus it.
        /// </summary>
        private EditText addNumberToList(LayoutInflater inflater, GsmNumber phone)
        {
            View phoneView = inflater.Inflate(Resource.Layout.GsmNumberListItem, null);
            EditText txtNumber = phoneView.FindViewById<EditText>(Resource.Id.txtNumber);
            ImageButton btnRemove = phoneView.FindViewById<ImageButton>(Resource.Id.btnRemove);

            // The text is set before the TextChanged handler is attached, so loading a number does
            // not mark it as edited.
            txtNumber.Text = phone.Number;

            txtNumber.TextChanged += delegate
            {
                phone.IsEdited = true;
                // Typing into the last row (normally the new blank one) brings the add label back.
                if (PhonesList.GetChildAt(PhonesList.ChildCount - 1) == phoneView)
                {
                    lblAddNumber.Visibility = ViewStates.Visible;
                }
            };

            txtNumber.FocusChange += delegate(Object sender, View.FocusChangeEventArgs e)
            {
                if (!e.HasFocus)
                {
                    // Blank or unchanged text is never saved; the number keeps its previous value.
                    if (!String.IsNullOrWhiteSpace(txtNumber.Text) && phone.IsEdited)
                    {
                        phone.Number = txtNumber.Text;
                        // Id 0 marks a number that is not yet in the device's list or the
                        // database.
                        if (phone.Id == 0)
                        {
                            device.GsmNumbers.Add(phone);
                            if (DevicesActivity.UseDB)
                            {
                                DevicesRepository.InsertGsmNumber(phone);
                            }
                            else
                            {
                                // Фейковый id
                                phone.Id = device.GsmNumbers.Count + 1;
                            }
                        }
                        else
                        {
                            // Without the database the edit lives only in the in-memory phone
                            // object.
                            if (DevicesActivity.UseDB)
                            {
                                // Обновим номер в БД
                                DevicesRepository.UpdateGsmNumber(phone);
                            }
                        }
                    }
                    else if (phone.Id == 0)
                    {
                        // Удалим номер из списка
                        removeNumberFromList(phoneView);
                    }
                }
            };

            btnRemove.Click += delegate
            {
                // Unsaved rows are removed without asking.
                if (phone.Id == 0)
                {
                    // Удалим номер из списка
                    removeNumberFromList(phoneView);
                }
                else
                {
                    // The usage note plus a newline becomes format argument {0} of the
                    // confirmation text, and the number becomes {1}.
                    String usedMessage = DevicesRepository.CheckGsmNumberIsUsed(phone.Id) ? GetString(Resource.String.phone_is_used) + System.Environment.NewLine : "";
                    Popup.ShowOKCancel(this.Activity, Resource.String.confirm, string.Format(GetString(Resource.String.remove_phone_message), usedMessage, phone.Number), delegate
                    {
                        device.GsmNumbers.Remove(phone);
                        if (DevicesActivity.UseDB && phone.Id != 0)
                        {
                            // Удалим номер из БД
                            DevicesRepository.DeleteGsmNumber(phone);
                        }
                        removeNumberFromList(phoneView);
                    });
                }
            };

            PhonesList.AddView(phoneView);
            return txtNumber;
        }

        /// <summary>
        /// Removing the last row shows the add label, because a blank last row was what hid it.
        /// </summary>
        private void removeNumberFromList(View phoneView)
        {
            View last = PhonesList.GetChildAt(PhonesList.ChildCount - 1);
            if (last == phoneView)
            {
                lblAddNumber.Visibility = ViewStates.Visible;
            }
            PhonesList.RemoveView(phoneView);
        }
    }
}
