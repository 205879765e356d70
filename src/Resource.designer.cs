#pragma warning disable 1591

namespace GSMDevice {
	
	
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		public static void UpdateIdValues() {
		}
		
		public partial class Array {
			
			// aapt resource value: 0x7f060000
			public const int command_types = 2131099648;
			
			static Array() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Array() {
			}
		}
		
		public partial class Attribute {
			
			// aapt resource value: 0x7f010010
			public const int click_remove_id = 2130771984;
			
			// aapt resource value: 0x7f010000
			public const int collapsed_height = 2130771968;
			
			// aapt resource value: 0x7f01000a
			public const int drag_enabled = 2130771978;
			
			// aapt resource value: 0x7f01000f
			public const int fling_handle_id = 2130771983;
			
			// aapt resource value: 0x7f01000e
			public const int drag_handle_id = 2130771982;
			
			// aapt resource value: 0x7f010001
			public const int drag_scroll_start = 2130771969;
			
			// aapt resource value: 0x7f01000d
			public const int drag_start_mode = 2130771981;
			
			// aapt resource value: 0x7f010009
			public const int drop_animation_duration = 2130771977;
			
			// aapt resource value: 0x7f010006
			public const int float_alpha = 2130771974;
			
			// aapt resource value: 0x7f010003
			public const int float_background_color = 2130771971;
			
			// aapt resource value: 0x7f010002
			public const int max_drag_scroll_speed = 2130771970;
			
			// aapt resource value: 0x7f010008
			public const int remove_animation_duration = 2130771976;
			
			// aapt resource value: 0x7f01000c
			public const int remove_enabled = 2130771980;
			
			// aapt resource value: 0x7f010004
			public const int remove_mode = 2130771972;
			
			// aapt resource value: 0x7f010007
			public const int slide_shuffle_speed = 2130771975;
			
			// aapt resource value: 0x7f01000b
			public const int sort_enabled = 2130771979;
			
			// aapt resource value: 0x7f010005
			public const int track_drag_sort = 2130771973;
			
			// aapt resource value: 0x7f010011
			public const int use_default_controller = 2130771985;
			
			// aapt resource value: 0x7f010012
			public const int vpiTabPageIndicatorStyle = 2130771986;
			
			// aapt resource value: 0x7f010013
			public const int vpiTabTextStyle = 2130771987;
			
			static Attribute() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public partial class Boolean {
			
			// aapt resource value: 0x7f090000
			public const int default_circle_indicator_centered = 2131296256;
			
			// aapt resource value: 0x7f090001
			public const int default_circle_indicator_snap = 2131296257;
			
			// aapt resource value: 0x7f090002
			public const int default_title_indicator_selected_bold = 2131296258;
			
			static Boolean() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Boolean() {
			}
		}
		
		public partial class Color {
			
			// aapt resource value: 0x7f080008
			public const int default_circle_indicator_fill_color = 2131230728;
			
			// aapt resource value: 0x7f080009
			public const int default_circle_indicator_page_color = 2131230729;
			
			// aapt resource value: 0x7f08000a
			public const int default_circle_indicator_stroke_color = 2131230730;
			
			// aapt resource value: 0x7f08000b
			public const int default_title_indicator_footer_color = 2131230731;
			
			// aapt resource value: 0x7f08000c
			public const int default_title_indicator_selected_color = 2131230732;
			
			// aapt resource value: 0x7f08000d
			public const int default_title_indicator_text_color = 2131230733;
			
			// aapt resource value: 0x7f080000
			public const int vpi__background_holo_dark = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int vpi__background_holo_light = 2131230721;
			
			// aapt resource value: 0x7f080004
			public const int vpi__bright_foreground_disabled_holo_dark = 2131230724;
			
			// aapt resource value: 0x7f080005
			public const int vpi__bright_foreground_disabled_holo_light = 2131230725;
			
			// aapt resource value: 0x7f080002
			public const int vpi__bright_foreground_holo_dark = 2131230722;
			
			// aapt resource value: 0x7f080003
			public const int vpi__bright_foreground_holo_light = 2131230723;
			
			// aapt resource value: 0x7f080006
			public const int vpi__bright_foreground_inverse_holo_dark = 2131230726;
			
			// aapt resource value: 0x7f080007
			public const int vpi__bright_foreground_inverse_holo_light = 2131230727;
			
			// aapt resource value: 0x7f08000e
			public const int vpi__dark_theme = 2131230734;
			
			// aapt resource value: 0x7f08000f
			public const int vpi__light_theme = 2131230735;
			
			static Color() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color() {
			}
		}
		
		public partial class Dimension {
			
			// aapt resource value: 0x7f0b0000
			public const int default_circle_indicator_radius = 2131427328;
			
			// aapt resource value: 0x7f0b0001
			public const int default_circle_indicator_stroke_width = 2131427329;
			
			// aapt resource value: 0x7f0b0002
			public const int default_title_indicator_clip_padding = 2131427330;
			
			// aapt resource value: 0x7f0b0004
			public const int default_title_indicator_footer_indicator_height = 2131427332;
			
			// aapt resource value: 0x7f0b0005
			public const int default_title_indicator_footer_indicator_underline_padding = 2131427333;
			
			// aapt resource value: 0x7f0b0003
			public const int default_title_indicator_footer_line_height = 2131427331;
			
			// aapt resource value: 0x7f0b0006
			public const int default_title_indicator_footer_padding = 2131427334;
			
			// aapt resource value: 0x7f0b0007
			public const int default_title_indicator_text_size = 2131427335;
			
			// aapt resource value: 0x7f0b0008
			public const int default_title_indicator_title_padding = 2131427336;
			
			// aapt resource value: 0x7f0b0009
			public const int default_title_indicator_top_padding = 2131427337;
			
			static Dimension() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Dimension() {
			}
		}
		
		public partial class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int banner_bg = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int bnr_raldador = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int btn_bg = 2130837506;
			
			// aapt resource value: 0x7f020003
			public const int error_icon = 2130837507;
			
			// aapt resource value: 0x7f020004
			public const int grabber = 2130837508;
			
			// aapt resource value: 0x7f020005
			public const int ic_action_discard = 2130837509;
			
			// aapt resource value: 0x7f020006
			public const int ic_action_edit = 2130837510;
			
			// aapt resource value: 0x7f020007
			public const int ic_action_new = 2130837511;
			
			// aapt resource value: 0x7f020008
			public const int ic_action_remove = 2130837512;
			
			// aapt resource value: 0x7f020009
			public const int ic_launcher = 2130837513;
			
			// aapt resource value: 0x7f02000a
			public const int Icon = 2130837514;
			
			// aapt resource value: 0x7f02000b
			public const int log_bg = 2130837515;
			
			// aapt resource value: 0x7f02000c
			public const int panel_bg = 2130837516;
			
			// aapt resource value: 0x7f02000d
			public const int vpi__tab_indicator = 2130837517;
			
			// aapt resource value: 0x7f02000e
			public const int vpi__tab_selected_focused_holo = 2130837518;
			
			// aapt resource value: 0x7f02000f
			public const int vpi__tab_selected_holo = 2130837519;
			
			// aapt resource value: 0x7f020010
			public const int vpi__tab_selected_pressed_holo = 2130837520;
			
			// aapt resource value: 0x7f020011
			public const int vpi__tab_unselected_focused_holo = 2130837521;
			
			// aapt resource value: 0x7f020012
			public const int vpi__tab_unselected_holo = 2130837522;
			
			// aapt resource value: 0x7f020013
			public const int vpi__tab_unselected_pressed_holo = 2130837523;
			
			// aapt resource value: 0x7f020014
			public const int lavina = 2130837524;
			
			// aapt resource value: 0x7f020015
			public const int ic_newlog = 2130837525;
			
			static Drawable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public partial class Id {
			
			// aapt resource value: 0x7f040022
			public const int MsgTypeSign = 2130968610;
			
			// aapt resource value: 0x7f04001a
			public const int PhonesList = 2130968602;
			
			// aapt resource value: 0x7f040021
			public const int Text1 = 2130968609;
			
			// aapt resource value: 0x7f04000b
			public const int actionButtons = 2130968587;
			
			// aapt resource value: 0x7f040023
			public const int addDevice = 2130968611;
			
			// aapt resource value: 0x7f04001f
			public const int btnClear = 2130968607;
			
			// aapt resource value: 0x7f04000d
			public const int btnDel = 2130968589;
			
			// aapt resource value: 0x7f04000c
			public const int btnEdit = 2130968588;
			
			// aapt resource value: 0x7f040009
			public const int btnLeft = 2130968585;
			
			// aapt resource value: 0x7f04000a
			public const int btnRight = 2130968586;
			
			// aapt resource value: 0x7f040019
			public const int btnSave = 2130968601;
			
			// aapt resource value: 0x7f040013
			public const int chkUseRightButton = 2130968595;
			
			// aapt resource value: 0x7f040000
			public const int clickRemove = 2130968576;
			
			// aapt resource value: 0x7f040007
			public const int drag_handle = 2130968583;
			
			// aapt resource value: 0x7f040024
			public const int editDevice = 2130968612;
			
			// aapt resource value: 0x7f040001
			public const int flingRemove = 2130968577;
			
			// aapt resource value: 0x7f040026
			public const int menuAbout = 2130968614;
			
			// aapt resource value: 0x7f040025
			public const int removeDevice = 2130968613;
			
			// aapt resource value: 0x7f040020
			public const int imageBanner = 2130968608;
			
			// aapt resource value: 0x7f04001d
			public const int indicator = 2130968605;
			
			// aapt resource value: 0x7f04001b
			public const int lblAddNumber = 2130968603;
			
			// aapt resource value: 0x7f040010
			public const int lblLeftPhone = 2130968592;
			
			// aapt resource value: 0x7f040016
			public const int lblRightPhone = 2130968598;
			
			// aapt resource value: 0x7f040006
			public const int lvCommands = 2130968582;
			
			// aapt resource value: 0x7f040005
			public const int lvLog = 2130968581;
			
			// aapt resource value: 0x7f040002
			public const int onDown = 2130968578;
			
			// aapt resource value: 0x7f040004
			public const int onLongPress = 2130968580;
			
			// aapt resource value: 0x7f040003
			public const int onMove = 2130968579;
			
			// aapt resource value: 0x7f04001e
			public const int pager = 2130968606;
			
			// aapt resource value: 0x7f040014
			public const int panelRightButton = 2130968596;
			
			// aapt resource value: 0x7f04000e
			public const int spnrCommandType = 2130968590;
			
			// aapt resource value: 0x7f040011
			public const int spnrLeftPhone = 2130968593;
			
			// aapt resource value: 0x7f040017
			public const int spnrRightPhone = 2130968599;
			
			// aapt resource value: 0x7f040008
			public const int tvVersion = 2130968584;
			
			// aapt resource value: 0x7f04000f
			public const int txtLeftBtn = 2130968591;
			
			// aapt resource value: 0x7f040012
			public const int txtLeftMsg = 2130968594;
			
			// aapt resource value: 0x7f04001c
			public const int txtName = 2130968604;
			
			// aapt resource value: 0x7f040015
			public const int txtRightBtn = 2130968597;
			
			// aapt resource value: 0x7f040018
			public const int txtRightMsg = 2130968600;
			
			// aapt resource value: 0x7f040027
			public const int DevicesViewPager = 2130968615;
			
			// aapt resource value: 0x7f040028
			public const int DevPageIndicator = 2130968616;
			
			// aapt resource value: 0x7f040029
			public const int lvCommandsOfDevice = 2130968617;
			
			// aapt resource value: 0x7f04002a
			public const int buttonLeft = 2130968618;
			
			// aapt resource value: 0x7f04002b
			public const int buttonRight = 2130968619;
			
			// aapt resource value: 0x7f04002c
			public const int lblIncOut = 2130968620;
			
			// aapt resource value: 0x7f04002d
			public const int lblMessage = 2130968621;
			
			// aapt resource value: 0x7f04002e
			public const int aboutVersion = 2130968622;
			
			// aapt resource value: 0x7f04002f
			public const int txtDeviceName = 2130968623;
			
			// aapt resource value: 0x7f040030
			public const int iconIndicator = 2130968624;
			
			// aapt resource value: 0x7f040031
			public const int viewPager = 2130968625;
			
			// aapt resource value: 0x7f040032
			public const int txtNumber = 2130968626;
			
			// aapt resource value: 0x7f040033
			public const int btnRemove = 2130968627;
			
			// aapt resource value: 0x7f040034
			public const int MenuItem_AddDevice = 2130968628;
			
			// aapt resource value: 0x7f040035
			public const int MenuItem_EditDevice = 2130968629;
			
			// aapt resource value: 0x7f040036
			public const int MenuItem_DeleteDevice = 2130968630;
			
			// aapt resource value: 0x7f040037
			public const int MenuItem_About = 2130968631;
			
			static Id() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public partial class Integer {
			
			// aapt resource value: 0x7f0a0000
			public const int default_circle_indicator_orientation = 2131361792;
			
			// aapt resource value: 0x7f0a0001
			public const int default_title_indicator_footer_indicator_style = 2131361793;
			
			static Integer() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer() {
			}
		}
		
		public partial class Layout {
			
			// aapt resource value: 0x7f030000
			public const int about = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int add_cmd_view = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int cmd_edit_list = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int cmd_edit_list_item = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int command_edit = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int command_list_item = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int device_details = 2130903046;
			
			// aapt resource value: 0x7f030007
			public const int device_edit = 2130903047;
			
			// aapt resource value: 0x7f030008
			public const int device_view = 2130903048;
			
			// aapt resource value: 0x7f030009
			public const int devices = 2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int gsmnumber_list_item = 2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int log_list_item = 2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int vpi__tab = 2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int Devices = 2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int DeviceView = 2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int CommandItem = 2130903055;
			
			// aapt resource value: 0x7f030010
			public const int LogItem = 2130903056;
			
			// aapt resource value: 0x7f030011
			public const int About = 2130903057;
			
			// aapt resource value: 0x7f030012
			public const int DevicesAndCmdsAdd = 2130903058;
			
			// aapt resource value: 0x7f030013
			public const int DevDetailsFragment = 2130903059;
			
			// aapt resource value: 0x7f030014
			public const int GsmNumberListItem = 2130903060;
			
			// aapt resource value: 0x7f030015
			public const int CmdEditList = 2130903061;
			
			// aapt resource value: 0x7f030016
			public const int CmdEditListFooter = 2130903062;
			
			// aapt resource value: 0x7f030017
			public const int CommandEditListItem = 2130903063;
			
			// aapt resource value: 0x7f030018
			public const int CommandEdit = 2130903064;
			
			static Layout() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public partial class Menu {
			
			// aapt resource value: 0x7f0c0000
			public const int OptionsMenu = 2131492864;
			
			// aapt resource value: 0x7f0c0001
			public const int MenusProject = 2131492865;
			
			static Menu() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public partial class String {
			
			// aapt resource value: 0x7f05002d
			public const int AboutTitle = 2131034157;
			
			// aapt resource value: 0x7f050014
			public const int AddCommand = 2131034132;
			
			// aapt resource value: 0x7f05000f
			public const int AddPhoneNumber = 2131034127;
			
			// aapt resource value: 0x7f050006
			public const int ClearLogAsk = 2131034118;
			
			// aapt resource value: 0x7f050005
			public const int ClearLogTitle = 2131034117;
			
			// aapt resource value: 0x7f050016
			public const int CommandAddTitle = 2131034134;
			
			// aapt resource value: 0x7f050015
			public const int CommandEditTitle = 2131034133;
			
			// aapt resource value: 0x7f050018
			public const int CommandEditedTitle = 2131034136;
			
			// aapt resource value: 0x7f05001b
			public const int CommandNameCaption = 2131034139;
			
			// aapt resource value: 0x7f05001c
			public const int CommandNameHint = 2131034140;
			
			// aapt resource value: 0x7f05001e
			public const int CommandTextCaption = 2131034142;
			
			// aapt resource value: 0x7f05001f
			public const int CommandTextHint = 2131034143;
			
			// aapt resource value: 0x7f05001a
			public const int CommandTypeCaption = 2131034138;
			
			// aapt resource value: 0x7f05000a
			public const int CommandsTab = 2131034122;
			
			// aapt resource value: 0x7f050013
			public const int DeleteNumberAsk = 2131034131;
			
			// aapt resource value: 0x7f050011
			public const int DeletePhoneNumberTitle = 2131034129;
			
			// aapt resource value: 0x7f050008
			public const int DeviceAddTitle = 2131034120;
			
			// aapt resource value: 0x7f050007
			public const int DeviceEditTitle = 2131034119;
			
			// aapt resource value: 0x7f05000d
			public const int DeviceNameHint = 2131034125;
			
			// aapt resource value: 0x7f050024
			public const int DeviceRemoveAsk = 2131034148;
			
			// aapt resource value: 0x7f050023
			public const int DeviceRemoveTitle = 2131034147;
			
			// aapt resource value: 0x7f050003
			public const int EditDeviceMenuItem = 2131034115;
			
			// aapt resource value: 0x7f050001
			public const int ErrorTitle = 2131034113;
			
			// aapt resource value: 0x7f05002a
			public const int IncomingMessageFromDevice = 2131034154;
			
			// aapt resource value: 0x7f050002
			public const int NewDeviceMenuItem = 2131034114;
			
			// aapt resource value: 0x7f050029
			public const int NewSmsMessageTitle = 2131034153;
			
			// aapt resource value: 0x7f050027
			public const int NoPhoneForCommnad = 2131034151;
			
			// aapt resource value: 0x7f05000c
			public const int NoPhonesSpecifedWarn = 2131034124;
			
			// aapt resource value: 0x7f050012
			public const int NumberIsUsed = 2131034130;
			
			// aapt resource value: 0x7f05001d
			public const int PhoneNumberCaption = 2131034141;
			
			// aapt resource value: 0x7f05000e
			public const int PhoneNumbersCaption = 2131034126;
			
			// aapt resource value: 0x7f050009
			public const int ParametersTab = 2131034121;
			
			// aapt resource value: 0x7f05002f
			public const int OrgName = 2131034159;
			
			// aapt resource value: 0x7f050004
			public const int RemoveDeviceMenuItem = 2131034116;
			
			// aapt resource value: 0x7f050021
			public const int RightBtnNameCaption = 2131034145;
			
			// aapt resource value: 0x7f050022
			public const int Save = 2131034146;
			
			// aapt resource value: 0x7f050019
			public const int SaveCommandAsk = 2131034137;
			
			// aapt resource value: 0x7f050026
			public const int SendCmdAsk = 2131034150;
			
			// aapt resource value: 0x7f05002c
			public const int SendCommandError = 2131034156;
			
			// aapt resource value: 0x7f05002b
			public const int SendCommandSuccess = 2131034155;
			
			// aapt resource value: 0x7f050025
			public const int SendSmsTitle = 2131034149;
			
			// aapt resource value: 0x7f050028
			public const int SendingSms = 2131034152;
			
			// aapt resource value: 0x7f050017
			public const int SpecifyCommandName = 2131034135;
			
			// aapt resource value: 0x7f05000b
			public const int SpecifyDeviceName = 2131034123;
			
			// aapt resource value: 0x7f050010
			public const int SpecifyPhoneNumber = 2131034128;
			
			// aapt resource value: 0x7f050020
			public const int UseRightBtnCaption = 2131034144;
			
			// aapt resource value: 0x7f05002e
			public const int Version = 2131034158;
			
			// aapt resource value: 0x7f050000
			public const int app_name = 2131034112;
			
			// aapt resource value: 0x7f050030
			public const int ApplicationName = 2131034160;
			
			// aapt resource value: 0x7f050031
			public const int AboutVersion = 2131034161;
			
			// aapt resource value: 0x7f050032
			public const int CommandAdd = 2131034162;
			
			// aapt resource value: 0x7f050033
			public const int CommandEdit = 2131034163;
			
			// aapt resource value: 0x7f050034
			public const int confirm = 2131034164;
			
			// aapt resource value: 0x7f050035
			public const int remove_device_message = 2131034165;
			
			// aapt resource value: 0x7f050036
			public const int no_num = 2131034166;
			
			// aapt resource value: 0x7f050037
			public const int message_to_phone_no_num = 2131034167;
			
			// aapt resource value: 0x7f050038
			public const int question_force_command = 2131034168;
			
			// aapt resource value: 0x7f050039
			public const int message_to_phone = 2131034169;
			
			// aapt resource value: 0x7f05003a
			public const int operation_new = 2131034170;
			
			// aapt resource value: 0x7f05003b
			public const int operation_edit = 2131034171;
			
			// aapt resource value: 0x7f05003c
			public const int title_activity_device_details = 2131034172;
			
			// aapt resource value: 0x7f05003d
			public const int AddDevice_DeviceDetails_lbl = 2131034173;
			
			// aapt resource value: 0x7f05003e
			public const int AddDevice_Commands_lbl = 2131034174;
			
			// aapt resource value: 0x7f05003f
			public const int popup_name = 2131034175;
			
			// aapt resource value: 0x7f050040
			public const int popup_gsm_numbers = 2131034176;
			
			// aapt resource value: 0x7f050041
			public const int phone_is_used = 2131034177;
			
			// aapt resource value: 0x7f050042
			public const int remove_phone_message = 2131034178;
			
			// aapt resource value: 0x7f050043
			public const int DeleteLogTitle = 2131034179;
			
			// aapt resource value: 0x7f050044
			public const int DeleteLogText = 2131034180;
			
			// aapt resource value: 0x7f050045
			public const int Warning = 2131034181;
			
			// aapt resource value: 0x7f050046
			public const int EmptyCommandName = 2131034182;
			
			// aapt resource value: 0x7f050047
			public const int WantSave = 2131034183;
			
			// aapt resource value: 0x7f050048
			public const int CancelEdit = 2131034184;
			
			// aapt resource value: 0x7f050049
			public const int incoming_msg_ticker = 2131034185;
			
			// aapt resource value: 0x7f05004a
			public const int incoming_msg = 2131034186;
			
			static String() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}
		
		public partial class Style {
			
			// aapt resource value: 0x7f070000
			public const int LightThemeSelector = 2131165184;
			
			// aapt resource value: 0x7f07000d
			public const int TabPageIndicator = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int TabPageIndicator_Text = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int TextAppearance_TabPageIndicator = 2131165199;
			
			// aapt resource value: 0x7f07000c
			public const int Widget = 2131165196;
			
			// aapt resource value: 0x7f070003
			public const int button_style = 2131165187;
			
			// aapt resource value: 0x7f070009
			public const int fake_button = 2131165193;
			
			// aapt resource value: 0x7f070004
			public const int hr_separator = 2131165188;
			
			// aapt resource value: 0x7f07000b
			public const int image_banner = 2131165195;
			
			// aapt resource value: 0x7f070008
			public const int image_button = 2131165192;
			
			// aapt resource value: 0x7f07000a
			public const int layout_panel = 2131165194;
			
			// aapt resource value: 0x7f070002
			public const int link_label = 2131165186;
			
			// aapt resource value: 0x7f070007
			public const int list_caption = 2131165191;
			
			// aapt resource value: 0x7f070006
			public const int menu_button = 2131165190;
			
			// aapt resource value: 0x7f070005
			public const int phone_text_field = 2131165189;
			
			// aapt resource value: 0x7f070001
			public const int textbox_caption = 2131165185;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
		
		public partial class Styleable {
			
			public static int[] DragSortListView = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974,
					2130771975,
					2130771976,
					2130771977,
					2130771978,
					2130771979,
					2130771980,
					2130771981,
					2130771982,
					2130771983,
					2130771984,
					2130771985};
			// aapt resource value: 16
			public const int DragSortListView_click_remove_id = 16;
			
			// aapt resource value: 0
			public const int DragSortListView_collapsed_height = 0;
			
			// aapt resource value: 10
			public const int DragSortListView_drag_enabled = 10;
			
			// aapt resource value: 14
			public const int DragSortListView_drag_handle_id = 14;
			
			// aapt resource value: 1
			public const int DragSortListView_drag_scroll_start = 1;
			
			// aapt resource value: 13
			public const int DragSortListView_drag_start_mode = 13;
			
			// aapt resource value: 9
			public const int DragSortListView_drop_animation_duration = 9;
			
			// aapt resource value: 15
			public const int DragSortListView_fling_handle_id = 15;
			
			// aapt resource value: 6
			public const int DragSortListView_float_alpha = 6;
			
			// aapt resource value: 3
			public const int DragSortListView_float_background_color = 3;
			
			// aapt resource value: 2
			public const int DragSortListView_max_drag_scroll_speed = 2;
			
			// aapt resource value: 8
			public const int DragSortListView_remove_animation_duration = 8;
			
			// aapt resource value: 12
			public const int DragSortListView_remove_enabled = 12;
			
			// aapt resource value: 4
			public const int DragSortListView_remove_mode = 4;
			
			// aapt resource value: 7
			public const int DragSortListView_slide_shuffle_speed = 7;
			
			// aapt resource value: 11
			public const int DragSortListView_sort_enabled = 11;
			
			// aapt resource value: 5
			public const int DragSortListView_track_drag_sort = 5;
			
			// aapt resource value: 17
			public const int DragSortListView_use_default_controller = 17;
			
			public static int[] ViewPagerIndicator = new int[] {
					2130771986,
					2130771987};
			// aapt resource value: 0
			public const int ViewPagerIndicator_vpiTabPageIndicatorStyle = 0;
			
			// aapt resource value: 1
			public const int ViewPagerIndicator_vpiTabTextStyle = 1;
			
			static Styleable() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
