/*
 * Edits one command of one device on a single form, either a new command or an existing one.
 * OnCreate finds the device and command from the Intent's "devId" and "cmdId" extras, fills the
 * controls, and wires each control so that a change sets the command's IsEdited flag. SaveCommand
 * checks the button names, copies the controls into the command and stores it: in the database
 * when DevicesActivity.UseDB is set, otherwise only in the device's in-memory list. The save
 * button and the back key both go through SaveCommand, and the back key asks first only when
 * IsEdited is set.
 */
using System;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Telephony;

namespace GSMDevice
{
	[Activity (    Label = "@string/CommandEditTitle", 
		           Theme = "@style/LightThemeSelector",
		           ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait
	)]			
	public class CommandEditActivity : Android.Support.V4.App.FragmentActivity
	{
		private Device device;
		private Command command;

		private TextView lblLeftPhone;
		private TextView lblRightPhone;
		private EditText txtLeftBtn;
		private EditText txtRightBtn;
		private EditText txtLeftMsg;
		private EditText txtRightMsg;
		private CheckBox chkUseRightButton;
		private LinearLayout panelRightButton;
		private Button btnSave;
		private Spinner  spnrCommandType;
		private Spinner  spnrLeftPhone;
		private Spinner  spnrRightPhone;

		protected override void OnCreate (Android.OS.Bundle bundle)
		{
			base.OnCreate (bundle);

			//get extra variable from Intent.
			int devId = Intent.GetIntExtra("devId", 0);
			// Without a device id there is nothing to edit, so the screen closes at once.
			if (devId == 0) {
				Finish();
				return;
			}

			// a screen restored after the process was killed finds the device list not loaded
			DevicesActivity.devices = DevicesActivity.devices ?? DevicesRepository.GetDevices();
			device = DevicesActivity.devices.FirstOrDefault(d => d.Id == devId) ;

            //new command or editing
			int cmdId = Intent.GetIntExtra("cmdId", 0);
            // A cmdId of 0 means a new command; its Id stays 0 until it is saved, which is also
            // how the title and SaveCommand tell add from edit.
            if (cmdId == 0)
            {
                command = new Command() { DeviceId = device.Id };
            }
            else {
                // An existing command is the same object held in device.Commands, so writing the
                // controls into it on save changes that list entry without adding it again.
                command = device.Commands.FirstOrDefault(c => c.Id == cmdId);
            }
            // The command stays in the device's list, so the mark of an earlier visit is cleared.
            command.IsEdited = false;

			string editMode = command.Id == 0 ? GetString(Resource.String.CommandAdd): GetString(Resource.String.CommandEdit);
			Title = GetString(Resource.String.CommandEditTitle) + " : " + editMode;

			SetContentView (Resource.Layout.CommandEdit);

			txtLeftBtn = FindViewById<EditText>(Resource.Id.txtLeftBtn);
			txtRightBtn = FindViewById<EditText>(Resource.Id.txtRightBtn);
			txtLeftMsg = FindViewById<EditText>(Resource.Id.txtLeftMsg);
			txtRightMsg = FindViewById<EditText>(Resource.Id.txtRightMsg);
			lblLeftPhone = FindViewById<TextView>(Resource.Id.lblLeftPhone);
			lblRightPhone = FindViewById<TextView>(Resource.Id.lblRightPhone);
			spnrCommandType = FindViewById<Spinner>(Resource.Id.spnrCommandType);
			spnrLeftPhone = FindViewById<Spinner>(Resource.Id.spnrLeftPhone);
			spnrRightPhone = FindViewById<Spinner>(Resource.Id.spnrRightPhone);
			chkUseRightButton = FindViewById<CheckBox>(Resource.Id.chkUseRightButton);
			panelRightButton = FindViewById<LinearLayout>(Resource.Id.panelRightButton);
			btnSave = FindViewById<Button>(Resource.Id.btnSave);

			//заполняем список телефонов
			ArrayAdapter<String> adpGSMNumbers = new ArrayAdapter<String>(this, Android.Resource.Layout.SimpleSpinnerItem, 
				device.GsmNumbers.Select(n => n.Number).ToArray()
			);
			adpGSMNumbers.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);

			// The command_types array is indexed by CommandType, so a type value serves directly
			// as the spinner position, and SaveCommand reads it back from SelectedItemPosition.
			ArrayAdapter adpCommandType = ArrayAdapter.CreateFromResource (this, Resource.Array.command_types, Android.Resource.Layout.SimpleSpinnerItem);
			adpCommandType.SetDropDownViewResource (Android.Resource.Layout.SimpleSpinnerDropDownItem);

			spnrCommandType.Adapter = adpCommandType;
			spnrCommandType.SetSelection (command.CommandType);
			txtLeftBtn.Text = command.LeftName;
			txtLeftMsg.Text = command.LeftText;
			spnrLeftPhone.Adapter = adpGSMNumbers;
			// The command stores a GsmNumber Id, but the spinner works by position, so the Id is
			// mapped to its index in device.GsmNumbers. For numbers with Ids 5 and 8 and
			// LeftGsmNumId 8, the position is 1. An Id not in the list gives -1, which becomes 0.
			GsmNumber leftGsmNum = device.GsmNumbers.FirstOrDefault(n => n.Id == command.LeftGsmNumId);
			int leftNumPosition = device.GsmNumbers.IndexOf(leftGsmNum);
			leftNumPosition = leftNumPosition < 0 ? 0: leftNumPosition;
			if (leftGsmNum != null) {
				spnrLeftPhone.SetSelection (leftNumPosition);
			}

			chkUseRightButton.Checked = command.UseRightButton;
			panelRightButton.Visibility = command.UseRightButton ? ViewStates.Visible: ViewStates.Gone;
			// Unchecking hides the right-hand panel and empties its two text boxes.
			chkUseRightButton.CheckedChange += delegate(object sender, CompoundButton.CheckedChangeEventArgs e) {
				SetCommandEdited();
				panelRightButton.Visibility = e.IsChecked ? ViewStates.Visible: ViewStates.Gone;
				if (!e.IsChecked) {
					txtRightBtn.Text = "";
					txtRightMsg.Text = "";
				}
			};

			txtRightBtn.Text = command.RightName;
			txtRightMsg.Text = command.RightText;
			spnrRightPhone.Adapter = adpGSMNumbers;
			GsmNumber rightGsmNum = device.GsmNumbers.FirstOrDefault(n => n.Id == command.RightGsmNumId);
			int rightNumPosition = device.GsmNumbers.IndexOf(rightGsmNum);
			rightNumPosition = rightNumPosition < 0 ? 0: rightNumPosition;
			if (rightGsmNum != null) {
				spnrRightPhone.SetSelection (rightNumPosition);
			}

			// The position is compared with the stored type so that the event for the position set
			// above does not count as an edit. Only the Command type shows the phone spinners and
			// their labels and lets the message boxes take free text. The Phone type hides them
			// and switches the boxes to phone-number input.
			spnrCommandType.ItemSelected += delegate(object sender, AdapterView.ItemSelectedEventArgs e) {
				
				if (e.Position != command.CommandType) SetCommandEdited();

				lblLeftPhone.Visibility = lblRightPhone.Visibility = spnrLeftPhone.Visibility = spnrRightPhone.Visibility = 
					e.Position == Command.CommandTypes.Command ? ViewStates.Visible: ViewStates.Gone;

				txtLeftMsg.InputType = txtRightMsg.InputType = e.Position == Command.CommandTypes.Command ? Android.Text.InputTypes.ClassText : Android.Text.InputTypes.ClassPhone;
			};

			txtLeftBtn.TextChanged += CommandEditedHandler;
			txtLeftMsg.TextChanged += CommandEditedHandler;
			txtRightBtn.TextChanged += CommandEditedHandler;
			txtRightMsg.TextChanged += CommandEditedHandler;

			// Names are checked when focus leaves either name box, but only after something has
			// been edited, so moving through an untouched form raises no warning.
			txtLeftBtn.FocusChange += txtBtnText_FocusChange; //проверка наименования кнопки
			txtRightBtn.FocusChange += txtBtnText_FocusChange; //проверка наименования кнопки

			// leftNumPosition is the position set above, so only a choice that differs from the
			// stored number marks the command as edited.
			spnrLeftPhone.ItemSelected += delegate(object sender, AdapterView.ItemSelectedEventArgs e) { 
				if (e.Position != leftNumPosition) SetCommandEdited(); 
			};

			spnrRightPhone.ItemSelected += delegate(object sender, AdapterView.ItemSelectedEventArgs e) { 
				if (e.Position != rightNumPosition) SetCommandEdited(); 
			};

			btnSave.Click += btnSave_Click; //Сохраняем настройки
		}

		private void txtBtnText_FocusChange(object sender, View.FocusChangeEventArgs e) 
		{
			if (!e.HasFocus && command.IsEdited) {
				checkBtnTextInput((EditText)sender);
			}
		}

		/// <summary>
		/// Returns false and shows a warning when the box is empty or only whitespace. Pressing OK
		/// puts the focus back into that box.
		/// </summary>
		private bool checkBtnTextInput(EditText editText) 
		{
			if (String.IsNullOrWhiteSpace(editText.Text)) {
				Popup.ShowOK(this, Resource.String.Warning, GetString(Resource.String.EmptyCommandName), delegate {
					editText.RequestFocus();
				});
				return false;
			}
			return true;
		}

		private void CommandEditedHandler(object sender, EventArgs e)
		{
			SetCommandEdited();
		}

		private void SetCommandEdited() {
			command.IsEdited = true;
		}

		protected override void OnPause ()
		{
			base.OnPause ();
		}

		public override void OnBackPressed() 
		{
			// On OK the screen goes back only if SaveCommand succeeded, so a failed name check
			// leaves the user on the form. On Cancel the changes are dropped.
			if (command.IsEdited) {
				Popup.ShowOKCancel (this, Resource.String.WantSave, GetString(Resource.String.CancelEdit),
					delegate { if (SaveCommand()) { goBack(); } },
					delegate { goBack(); }
				);                 
			} else {
				base.OnBackPressed();
			}
		}

		private void btnSave_Click (object sender, EventArgs e)
		{
			if (SaveCommand())
				Finish ();
		}

		private bool SaveCommand()
		{
			if (!checkBtnTextInput (txtLeftBtn)) return false;
			// The right name is checked only while its checkbox is on, because otherwise its box
			// is hidden.
			if (chkUseRightButton.Checked && !checkBtnTextInput (txtRightBtn)) return false;

			command.CommandType = spnrCommandType.SelectedItemPosition;
			command.LeftName = txtLeftBtn.Text;
			// A number id is taken only when the spinner has a selection. It falls back to 0 when
			// the device has no numbers.
			if (spnrLeftPhone.SelectedItem != null) {
				command.LeftGsmNumId = device.GsmNumbers.Count > 0 ? device.GsmNumbers[spnrLeftPhone.SelectedItemPosition].Id : 0;
			}
			command.LeftText = txtLeftMsg.Text;

			command.UseRightButton = chkUseRightButton.Checked;
			// With the right button off, the command's right-hand name, number and text stay as
			// they were.
			if (command.UseRightButton) {
				command.RightName = txtRightBtn.Text;
				if (spnrRightPhone.SelectedItem != null) {
					command.RightGsmNumId = device.GsmNumbers.Count > 0 ? device.GsmNumbers[spnrRightPhone.SelectedItemPosition].Id : 0;
				}
				command.RightText = txtRightMsg.Text;
			}
			// A Phone command uses no stored GSM numbers, so both ids are reset to 0 whatever the
			// spinners held.
			if (command.CommandType == Command.CommandTypes.Phone) {
				command.LeftGsmNumId = 0;
				command.RightGsmNumId = 0;
			}

			// Id 0 marks a new command. Without the database it gets a count-based id, for example
			// 4 on a device with 3 commands. In both cases it is appended to device.Commands. An
			// existing command only needs a database update, and only when UseDB is set.
			if (command.Id == 0) {
				if (DevicesActivity.UseDB) {
					DevicesRepository.InsertCommand(command);
				} else {
					command.Id = device.Commands.Count + 1;
				}
				device.Commands.Add(command);

			} else if (DevicesActivity.UseDB) {
				DevicesRepository.UpdateCommand(command);	
			}

			this.SetResult(Result.Ok);
			return true;
		}

		/// <summary>
		/// Calls the base handler directly, so going back after the prompt does not raise the
		/// prompt again.
		/// </summary>
		private void goBack() {
			base.OnBackPressed();
		}

	}
}
