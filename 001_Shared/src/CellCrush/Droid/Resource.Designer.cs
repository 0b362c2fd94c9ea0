#pragma warning disable 1591

namespace CellCrush.Droid
{
	/// <summary>AUTO-GENERATED Resource class. DO NOT EDIT</summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues()
		{
			global::HockeyApp.Resource.Color.hockeyapp_background_header = global::CellCrush.Droid.Resource.Color.hockeyapp_background_header;
			global::HockeyApp.Resource.Color.hockeyapp_background_light = global::CellCrush.Droid.Resource.Color.hockeyapp_background_light;
			global::HockeyApp.Resource.Color.hockeyapp_background_white = global::CellCrush.Droid.Resource.Color.hockeyapp_background_white;
			global::HockeyApp.Resource.Color.hockeyapp_button_background = global::CellCrush.Droid.Resource.Color.hockeyapp_button_background;
			global::HockeyApp.Resource.Color.hockeyapp_button_background_pressed = global::CellCrush.Droid.Resource.Color.hockeyapp_button_background_pressed;
			global::HockeyApp.Resource.Color.hockeyapp_button_background_selected = global::CellCrush.Droid.Resource.Color.hockeyapp_button_background_selected;
			global::HockeyApp.Resource.Color.hockeyapp_text_black = global::CellCrush.Droid.Resource.Color.hockeyapp_text_black;
			global::HockeyApp.Resource.Color.hockeyapp_text_light = global::CellCrush.Droid.Resource.Color.hockeyapp_text_light;
			global::HockeyApp.Resource.Color.hockeyapp_text_normal = global::CellCrush.Droid.Resource.Color.hockeyapp_text_normal;
			global::HockeyApp.Resource.Color.hockeyapp_text_white = global::CellCrush.Droid.Resource.Color.hockeyapp_text_white;
			global::HockeyApp.Resource.Drawable.hockeyapp_btn_background = global::CellCrush.Droid.Resource.Drawable.hockeyapp_btn_background;
			global::HockeyApp.Resource.Id.button_add_response = global::CellCrush.Droid.Resource.Id.button_add_response;
			global::HockeyApp.Resource.Id.button_attachment = global::CellCrush.Droid.Resource.Id.button_attachment;
			global::HockeyApp.Resource.Id.button_login = global::CellCrush.Droid.Resource.Id.button_login;
			global::HockeyApp.Resource.Id.button_refresh = global::CellCrush.Droid.Resource.Id.button_refresh;
			global::HockeyApp.Resource.Id.button_send = global::CellCrush.Droid.Resource.Id.button_send;
			global::HockeyApp.Resource.Id.button_update = global::CellCrush.Droid.Resource.Id.button_update;
			global::HockeyApp.Resource.Id.input_email = global::CellCrush.Droid.Resource.Id.input_email;
			global::HockeyApp.Resource.Id.input_message = global::CellCrush.Droid.Resource.Id.input_message;
			global::HockeyApp.Resource.Id.input_name = global::CellCrush.Droid.Resource.Id.input_name;
			global::HockeyApp.Resource.Id.input_password = global::CellCrush.Droid.Resource.Id.input_password;
			global::HockeyApp.Resource.Id.input_subject = global::CellCrush.Droid.Resource.Id.input_subject;
			global::HockeyApp.Resource.Id.label_author = global::CellCrush.Droid.Resource.Id.label_author;
			global::HockeyApp.Resource.Id.label_date = global::CellCrush.Droid.Resource.Id.label_date;
			global::HockeyApp.Resource.Id.label_last_updated = global::CellCrush.Droid.Resource.Id.label_last_updated;
			global::HockeyApp.Resource.Id.label_message = global::CellCrush.Droid.Resource.Id.label_message;
			global::HockeyApp.Resource.Id.label_text = global::CellCrush.Droid.Resource.Id.label_text;
			global::HockeyApp.Resource.Id.label_title = global::CellCrush.Droid.Resource.Id.label_title;
			global::HockeyApp.Resource.Id.label_version = global::CellCrush.Droid.Resource.Id.label_version;
			global::HockeyApp.Resource.Id.list_attachments = global::CellCrush.Droid.Resource.Id.list_attachments;
			global::HockeyApp.Resource.Id.list_feedback_messages = global::CellCrush.Droid.Resource.Id.list_feedback_messages;
			global::HockeyApp.Resource.Id.text_headline = global::CellCrush.Droid.Resource.Id.text_headline;
			global::HockeyApp.Resource.Id.view_header = global::CellCrush.Droid.Resource.Id.view_header;
			global::HockeyApp.Resource.Id.web_update_details = global::CellCrush.Droid.Resource.Id.web_update_details;
			global::HockeyApp.Resource.Id.wrapper_attachments = global::CellCrush.Droid.Resource.Id.wrapper_attachments;
			global::HockeyApp.Resource.Id.wrapper_feedback = global::CellCrush.Droid.Resource.Id.wrapper_feedback;
			global::HockeyApp.Resource.Id.wrapper_feedback_scroll = global::CellCrush.Droid.Resource.Id.wrapper_feedback_scroll;
			global::HockeyApp.Resource.Id.wrapper_messages = global::CellCrush.Droid.Resource.Id.wrapper_messages;
			global::HockeyApp.Resource.Id.wrapper_messages_buttons = global::CellCrush.Droid.Resource.Id.wrapper_messages_buttons;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_expiry_info = global::CellCrush.Droid.Resource.Layout.hockeyapp_activity_expiry_info;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_feedback = global::CellCrush.Droid.Resource.Layout.hockeyapp_activity_feedback;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_login = global::CellCrush.Droid.Resource.Layout.hockeyapp_activity_login;
			global::HockeyApp.Resource.Layout.hockeyapp_activity_update = global::CellCrush.Droid.Resource.Layout.hockeyapp_activity_update;
			global::HockeyApp.Resource.Layout.hockeyapp_fragment_update = global::CellCrush.Droid.Resource.Layout.hockeyapp_fragment_update;
			global::HockeyApp.Resource.Layout.hockeyapp_view_feedback_message = global::CellCrush.Droid.Resource.Layout.hockeyapp_view_feedback_message;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_app_name_fallback = global::CellCrush.Droid.Resource.String.hockeyapp_crash_dialog_app_name_fallback;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_message = global::CellCrush.Droid.Resource.String.hockeyapp_crash_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_negative_button = global::CellCrush.Droid.Resource.String.hockeyapp_crash_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_neutral_button = global::CellCrush.Droid.Resource.String.hockeyapp_crash_dialog_neutral_button;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_positive_button = global::CellCrush.Droid.Resource.String.hockeyapp_crash_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_crash_dialog_title = global::CellCrush.Droid.Resource.String.hockeyapp_crash_dialog_title;
			global::HockeyApp.Resource.String.hockeyapp_dialog_error_message = global::CellCrush.Droid.Resource.String.hockeyapp_dialog_error_message;
			global::HockeyApp.Resource.String.hockeyapp_dialog_error_title = global::CellCrush.Droid.Resource.String.hockeyapp_dialog_error_title;
			global::HockeyApp.Resource.String.hockeyapp_dialog_negative_button = global::CellCrush.Droid.Resource.String.hockeyapp_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_dialog_positive_button = global::CellCrush.Droid.Resource.String.hockeyapp_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_message = global::CellCrush.Droid.Resource.String.hockeyapp_download_failed_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_negative_button = global::CellCrush.Droid.Resource.String.hockeyapp_download_failed_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_positive_button = global::CellCrush.Droid.Resource.String.hockeyapp_download_failed_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_download_failed_dialog_title = global::CellCrush.Droid.Resource.String.hockeyapp_download_failed_dialog_title;
			global::HockeyApp.Resource.String.hockeyapp_error_no_network_message = global::CellCrush.Droid.Resource.String.hockeyapp_error_no_network_message;
			global::HockeyApp.Resource.String.hockeyapp_expiry_info_text = global::CellCrush.Droid.Resource.String.hockeyapp_expiry_info_text;
			global::HockeyApp.Resource.String.hockeyapp_expiry_info_title = global::CellCrush.Droid.Resource.String.hockeyapp_expiry_info_title;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attach_file = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_attach_file;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attach_picture = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_attach_picture;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_button_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_attachment_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_attachment_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_attachment_loading = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_attachment_loading;
			global::HockeyApp.Resource.String.hockeyapp_feedback_email_hint = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_email_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_failed_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_failed_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_failed_title = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_failed_title;
			global::HockeyApp.Resource.String.hockeyapp_feedback_fetching_feedback_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_fetching_feedback_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_generic_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_generic_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_last_updated_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_last_updated_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_max_attachments_allowed = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_max_attachments_allowed;
			global::HockeyApp.Resource.String.hockeyapp_feedback_message_hint = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_message_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_name_hint = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_name_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_refresh_button_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_refresh_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_response_button_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_response_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_select_file = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_select_file;
			global::HockeyApp.Resource.String.hockeyapp_feedback_select_picture = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_select_picture;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_button_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_send_button_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_generic_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_send_generic_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_send_network_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_send_network_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_sending_feedback_text = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_sending_feedback_text;
			global::HockeyApp.Resource.String.hockeyapp_feedback_subject_hint = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_subject_hint;
			global::HockeyApp.Resource.String.hockeyapp_feedback_title = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_title;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_email_empty = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_validate_email_empty;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_email_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_validate_email_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_name_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_validate_name_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_subject_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_validate_subject_error;
			global::HockeyApp.Resource.String.hockeyapp_feedback_validate_text_error = global::CellCrush.Droid.Resource.String.hockeyapp_feedback_validate_text_error;
			global::HockeyApp.Resource.String.hockeyapp_login_email_hint = global::CellCrush.Droid.Resource.String.hockeyapp_login_email_hint;
			global::HockeyApp.Resource.String.hockeyapp_login_headline_text = global::CellCrush.Droid.Resource.String.hockeyapp_login_headline_text;
			global::HockeyApp.Resource.String.hockeyapp_login_headline_text_email_only = global::CellCrush.Droid.Resource.String.hockeyapp_login_headline_text_email_only;
			global::HockeyApp.Resource.String.hockeyapp_login_login_button_text = global::CellCrush.Droid.Resource.String.hockeyapp_login_login_button_text;
			global::HockeyApp.Resource.String.hockeyapp_login_missing_credentials_toast = global::CellCrush.Droid.Resource.String.hockeyapp_login_missing_credentials_toast;
			global::HockeyApp.Resource.String.hockeyapp_login_password_hint = global::CellCrush.Droid.Resource.String.hockeyapp_login_password_hint;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_message = global::CellCrush.Droid.Resource.String.hockeyapp_paint_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_negative_button = global::CellCrush.Droid.Resource.String.hockeyapp_paint_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_neutral_button = global::CellCrush.Droid.Resource.String.hockeyapp_paint_dialog_neutral_button;
			global::HockeyApp.Resource.String.hockeyapp_paint_dialog_positive_button = global::CellCrush.Droid.Resource.String.hockeyapp_paint_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_paint_indicator_toast = global::CellCrush.Droid.Resource.String.hockeyapp_paint_indicator_toast;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_clear = global::CellCrush.Droid.Resource.String.hockeyapp_paint_menu_clear;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_save = global::CellCrush.Droid.Resource.String.hockeyapp_paint_menu_save;
			global::HockeyApp.Resource.String.hockeyapp_paint_menu_undo = global::CellCrush.Droid.Resource.String.hockeyapp_paint_menu_undo;
			global::HockeyApp.Resource.String.hockeyapp_permission_dialog_negative_button = global::CellCrush.Droid.Resource.String.hockeyapp_permission_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_permission_dialog_positive_button = global::CellCrush.Droid.Resource.String.hockeyapp_permission_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_permission_update_message = global::CellCrush.Droid.Resource.String.hockeyapp_permission_update_message;
			global::HockeyApp.Resource.String.hockeyapp_permission_update_title = global::CellCrush.Droid.Resource.String.hockeyapp_permission_update_title;
			global::HockeyApp.Resource.String.hockeyapp_update_button = global::CellCrush.Droid.Resource.String.hockeyapp_update_button;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_message = global::CellCrush.Droid.Resource.String.hockeyapp_update_dialog_message;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_negative_button = global::CellCrush.Droid.Resource.String.hockeyapp_update_dialog_negative_button;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_positive_button = global::CellCrush.Droid.Resource.String.hockeyapp_update_dialog_positive_button;
			global::HockeyApp.Resource.String.hockeyapp_update_dialog_title = global::CellCrush.Droid.Resource.String.hockeyapp_update_dialog_title;
			global::HockeyApp.Resource.String.hockeyapp_update_mandatory_toast = global::CellCrush.Droid.Resource.String.hockeyapp_update_mandatory_toast;
			global::HockeyApp.Resource.String.hockeyapp_update_version_details_label = global::CellCrush.Droid.Resource.String.hockeyapp_update_version_details_label;
			global::HockeyApp.Resource.String.library_name = global::CellCrush.Droid.Resource.String.library_name;
			global::HockeyApp.Resource.Style.HockeyApp_ButtonStyle = global::CellCrush.Droid.Resource.Style.HockeyApp_ButtonStyle;
			global::HockeyApp.Resource.Style.HockeyApp_EditTextStyle = global::CellCrush.Droid.Resource.Style.HockeyApp_EditTextStyle;
			global::HockeyApp.Resource.Style.HockeyApp_SingleLineInputStyle = global::CellCrush.Droid.Resource.Style.HockeyApp_SingleLineInputStyle;
		}
		
		public partial class Attribute
		{
			
			// aapt resource value: 0x7f010000
			public const int adSize = 2130771968;
			
			// aapt resource value: 0x7f010001
			public const int adSizes = 2130771969;
			
			// aapt resource value: 0x7f010002
			public const int adUnitId = 2130771970;
			
			// aapt resource value: 0x7f010005
			public const int circleCrop = 2130771973;
			
			// aapt resource value: 0x7f010004
			public const int imageAspectRatio = 2130771972;
			
			// aapt resource value: 0x7f010003
			public const int imageAspectRatioAdjust = 2130771971;
			
			static Attribute()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute()
			{
			}
		}
		
		public partial class Color
		{
			
			// aapt resource value: 0x7f040000
			public const int hockeyapp_background_header = 2131165184;
			
			// aapt resource value: 0x7f040001
			public const int hockeyapp_background_light = 2131165185;
			
			// aapt resource value: 0x7f040002
			public const int hockeyapp_background_white = 2131165186;
			
			// aapt resource value: 0x7f040003
			public const int hockeyapp_button_background = 2131165187;
			
			// aapt resource value: 0x7f040004
			public const int hockeyapp_button_background_pressed = 2131165188;
			
			// aapt resource value: 0x7f040005
			public const int hockeyapp_button_background_selected = 2131165189;
			
			// aapt resource value: 0x7f040006
			public const int hockeyapp_text_black = 2131165190;
			
			// aapt resource value: 0x7f040007
			public const int hockeyapp_text_light = 2131165191;
			
			// aapt resource value: 0x7f040008
			public const int hockeyapp_text_normal = 2131165192;
			
			// aapt resource value: 0x7f040009
			public const int hockeyapp_text_white = 2131165193;
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int hockeyapp_btn_background = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int Icon = 2130837505;
			
			static Drawable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable()
			{
			}
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7f080000
			public const int adjust_height = 2131230720;
			
			// aapt resource value: 0x7f080001
			public const int adjust_width = 2131230721;
			
			// aapt resource value: 0x7f080010
			public const int button_add_response = 2131230736;
			
			// aapt resource value: 0x7f08000b
			public const int button_attachment = 2131230731;
			
			// aapt resource value: 0x7f080015
			public const int button_login = 2131230741;
			
			// aapt resource value: 0x7f080011
			public const int button_refresh = 2131230737;
			
			// aapt resource value: 0x7f08000c
			public const int button_send = 2131230732;
			
			// aapt resource value: 0x7f080019
			public const int button_update = 2131230745;
			
			// aapt resource value: 0x7f080007
			public const int input_email = 2131230727;
			
			// aapt resource value: 0x7f080009
			public const int input_message = 2131230729;
			
			// aapt resource value: 0x7f080006
			public const int input_name = 2131230726;
			
			// aapt resource value: 0x7f080014
			public const int input_password = 2131230740;
			
			// aapt resource value: 0x7f080008
			public const int input_subject = 2131230728;
			
			// aapt resource value: 0x7f08001b
			public const int label_author = 2131230747;
			
			// aapt resource value: 0x7f08001c
			public const int label_date = 2131230748;
			
			// aapt resource value: 0x7f08000e
			public const int label_last_updated = 2131230734;
			
			// aapt resource value: 0x7f080003
			public const int label_message = 2131230723;
			
			// aapt resource value: 0x7f08001d
			public const int label_text = 2131230749;
			
			// aapt resource value: 0x7f080017
			public const int label_title = 2131230743;
			
			// aapt resource value: 0x7f080018
			public const int label_version = 2131230744;
			
			// aapt resource value: 0x7f08001e
			public const int list_attachments = 2131230750;
			
			// aapt resource value: 0x7f080012
			public const int list_feedback_messages = 2131230738;
			
			// aapt resource value: 0x7f080002
			public const int none = 2131230722;
			
			// aapt resource value: 0x7f080013
			public const int text_headline = 2131230739;
			
			// aapt resource value: 0x7f080016
			public const int view_header = 2131230742;
			
			// aapt resource value: 0x7f08001a
			public const int web_update_details = 2131230746;
			
			// aapt resource value: 0x7f08000a
			public const int wrapper_attachments = 2131230730;
			
			// aapt resource value: 0x7f080005
			public const int wrapper_feedback = 2131230725;
			
			// aapt resource value: 0x7f080004
			public const int wrapper_feedback_scroll = 2131230724;
			
			// aapt resource value: 0x7f08000d
			public const int wrapper_messages = 2131230733;
			
			// aapt resource value: 0x7f08000f
			public const int wrapper_messages_buttons = 2131230735;
			
			static Id()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id()
			{
			}
		}
		
		public partial class Integer
		{
			
			// aapt resource value: 0x7f050000
			public const int google_play_services_version = 2131099648;
			
			static Integer()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Integer()
			{
			}
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7f030000
			public const int hockeyapp_activity_expiry_info = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int hockeyapp_activity_feedback = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int hockeyapp_activity_login = 2130903042;
			
			// aapt resource value: 0x7f030003
			public const int hockeyapp_activity_update = 2130903043;
			
			// aapt resource value: 0x7f030004
			public const int hockeyapp_fragment_update = 2130903044;
			
			// aapt resource value: 0x7f030005
			public const int hockeyapp_view_feedback_message = 2130903045;
			
			// aapt resource value: 0x7f030006
			public const int Main = 2130903046;
			
			static Layout()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout()
			{
			}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f060002
			public const int accept = 2131034114;
			
			// aapt resource value: 0x7f060051
			public const int app_name = 2131034193;
			
			// aapt resource value: 0x7f060007
			public const int auth_google_play_services_client_facebook_display_name = 2131034119;
			
			// aapt resource value: 0x7f060006
			public const int auth_google_play_services_client_google_display_name = 2131034118;
			
			// aapt resource value: 0x7f060008
			public const int common_google_play_services_unknown_issue = 2131034120;
			
			// aapt resource value: 0x7f060005
			public const int create_calendar_message = 2131034117;
			
			// aapt resource value: 0x7f060004
			public const int create_calendar_title = 2131034116;
			
			// aapt resource value: 0x7f060003
			public const int decline = 2131034115;
			
			// aapt resource value: 0x7f060009
			public const int hockeyapp_crash_dialog_app_name_fallback = 2131034121;
			
			// aapt resource value: 0x7f06000a
			public const int hockeyapp_crash_dialog_message = 2131034122;
			
			// aapt resource value: 0x7f06000b
			public const int hockeyapp_crash_dialog_negative_button = 2131034123;
			
			// aapt resource value: 0x7f06000c
			public const int hockeyapp_crash_dialog_neutral_button = 2131034124;
			
			// aapt resource value: 0x7f06000d
			public const int hockeyapp_crash_dialog_positive_button = 2131034125;
			
			// aapt resource value: 0x7f06000e
			public const int hockeyapp_crash_dialog_title = 2131034126;
			
			// aapt resource value: 0x7f06000f
			public const int hockeyapp_dialog_error_message = 2131034127;
			
			// aapt resource value: 0x7f060010
			public const int hockeyapp_dialog_error_title = 2131034128;
			
			// aapt resource value: 0x7f060011
			public const int hockeyapp_dialog_negative_button = 2131034129;
			
			// aapt resource value: 0x7f060012
			public const int hockeyapp_dialog_positive_button = 2131034130;
			
			// aapt resource value: 0x7f060013
			public const int hockeyapp_download_failed_dialog_message = 2131034131;
			
			// aapt resource value: 0x7f060014
			public const int hockeyapp_download_failed_dialog_negative_button = 2131034132;
			
			// aapt resource value: 0x7f060015
			public const int hockeyapp_download_failed_dialog_positive_button = 2131034133;
			
			// aapt resource value: 0x7f060016
			public const int hockeyapp_download_failed_dialog_title = 2131034134;
			
			// aapt resource value: 0x7f060017
			public const int hockeyapp_error_no_network_message = 2131034135;
			
			// aapt resource value: 0x7f060018
			public const int hockeyapp_expiry_info_text = 2131034136;
			
			// aapt resource value: 0x7f060019
			public const int hockeyapp_expiry_info_title = 2131034137;
			
			// aapt resource value: 0x7f06001a
			public const int hockeyapp_feedback_attach_file = 2131034138;
			
			// aapt resource value: 0x7f06001b
			public const int hockeyapp_feedback_attach_picture = 2131034139;
			
			// aapt resource value: 0x7f06001c
			public const int hockeyapp_feedback_attachment_button_text = 2131034140;
			
			// aapt resource value: 0x7f06001d
			public const int hockeyapp_feedback_attachment_error = 2131034141;
			
			// aapt resource value: 0x7f06001e
			public const int hockeyapp_feedback_attachment_loading = 2131034142;
			
			// aapt resource value: 0x7f06001f
			public const int hockeyapp_feedback_email_hint = 2131034143;
			
			// aapt resource value: 0x7f060020
			public const int hockeyapp_feedback_failed_text = 2131034144;
			
			// aapt resource value: 0x7f060021
			public const int hockeyapp_feedback_failed_title = 2131034145;
			
			// aapt resource value: 0x7f060022
			public const int hockeyapp_feedback_fetching_feedback_text = 2131034146;
			
			// aapt resource value: 0x7f060023
			public const int hockeyapp_feedback_generic_error = 2131034147;
			
			// aapt resource value: 0x7f060024
			public const int hockeyapp_feedback_last_updated_text = 2131034148;
			
			// aapt resource value: 0x7f060025
			public const int hockeyapp_feedback_max_attachments_allowed = 2131034149;
			
			// aapt resource value: 0x7f060026
			public const int hockeyapp_feedback_message_hint = 2131034150;
			
			// aapt resource value: 0x7f060027
			public const int hockeyapp_feedback_name_hint = 2131034151;
			
			// aapt resource value: 0x7f060028
			public const int hockeyapp_feedback_refresh_button_text = 2131034152;
			
			// aapt resource value: 0x7f060029
			public const int hockeyapp_feedback_response_button_text = 2131034153;
			
			// aapt resource value: 0x7f06002a
			public const int hockeyapp_feedback_select_file = 2131034154;
			
			// aapt resource value: 0x7f06002b
			public const int hockeyapp_feedback_select_picture = 2131034155;
			
			// aapt resource value: 0x7f06002c
			public const int hockeyapp_feedback_send_button_text = 2131034156;
			
			// aapt resource value: 0x7f06002d
			public const int hockeyapp_feedback_send_generic_error = 2131034157;
			
			// aapt resource value: 0x7f06002e
			public const int hockeyapp_feedback_send_network_error = 2131034158;
			
			// aapt resource value: 0x7f06002f
			public const int hockeyapp_feedback_sending_feedback_text = 2131034159;
			
			// aapt resource value: 0x7f060030
			public const int hockeyapp_feedback_subject_hint = 2131034160;
			
			// aapt resource value: 0x7f060031
			public const int hockeyapp_feedback_title = 2131034161;
			
			// aapt resource value: 0x7f060032
			public const int hockeyapp_feedback_validate_email_empty = 2131034162;
			
			// aapt resource value: 0x7f060033
			public const int hockeyapp_feedback_validate_email_error = 2131034163;
			
			// aapt resource value: 0x7f060034
			public const int hockeyapp_feedback_validate_name_error = 2131034164;
			
			// aapt resource value: 0x7f060035
			public const int hockeyapp_feedback_validate_subject_error = 2131034165;
			
			// aapt resource value: 0x7f060036
			public const int hockeyapp_feedback_validate_text_error = 2131034166;
			
			// aapt resource value: 0x7f060037
			public const int hockeyapp_login_email_hint = 2131034167;
			
			// aapt resource value: 0x7f060038
			public const int hockeyapp_login_headline_text = 2131034168;
			
			// aapt resource value: 0x7f060039
			public const int hockeyapp_login_headline_text_email_only = 2131034169;
			
			// aapt resource value: 0x7f06003a
			public const int hockeyapp_login_login_button_text = 2131034170;
			
			// aapt resource value: 0x7f06003b
			public const int hockeyapp_login_missing_credentials_toast = 2131034171;
			
			// aapt resource value: 0x7f06003c
			public const int hockeyapp_login_password_hint = 2131034172;
			
			// aapt resource value: 0x7f06003d
			public const int hockeyapp_paint_dialog_message = 2131034173;
			
			// aapt resource value: 0x7f06003e
			public const int hockeyapp_paint_dialog_negative_button = 2131034174;
			
			// aapt resource value: 0x7f06003f
			public const int hockeyapp_paint_dialog_neutral_button = 2131034175;
			
			// aapt resource value: 0x7f060040
			public const int hockeyapp_paint_dialog_positive_button = 2131034176;
			
			// aapt resource value: 0x7f060041
			public const int hockeyapp_paint_indicator_toast = 2131034177;
			
			// aapt resource value: 0x7f060042
			public const int hockeyapp_paint_menu_clear = 2131034178;
			
			// aapt resource value: 0x7f060043
			public const int hockeyapp_paint_menu_save = 2131034179;
			
			// aapt resource value: 0x7f060044
			public const int hockeyapp_paint_menu_undo = 2131034180;
			
			// aapt resource value: 0x7f060045
			public const int hockeyapp_permission_dialog_negative_button = 2131034181;
			
			// aapt resource value: 0x7f060046
			public const int hockeyapp_permission_dialog_positive_button = 2131034182;
			
			// aapt resource value: 0x7f060047
			public const int hockeyapp_permission_update_message = 2131034183;
			
			// aapt resource value: 0x7f060048
			public const int hockeyapp_permission_update_title = 2131034184;
			
			// aapt resource value: 0x7f060049
			public const int hockeyapp_update_button = 2131034185;
			
			// aapt resource value: 0x7f06004a
			public const int hockeyapp_update_dialog_message = 2131034186;
			
			// aapt resource value: 0x7f06004b
			public const int hockeyapp_update_dialog_negative_button = 2131034187;
			
			// aapt resource value: 0x7f06004c
			public const int hockeyapp_update_dialog_positive_button = 2131034188;
			
			// aapt resource value: 0x7f06004d
			public const int hockeyapp_update_dialog_title = 2131034189;
			
			// aapt resource value: 0x7f06004e
			public const int hockeyapp_update_mandatory_toast = 2131034190;
			
			// aapt resource value: 0x7f06004f
			public const int hockeyapp_update_version_details_label = 2131034191;
			
			// aapt resource value: 0x7f060050
			public const int library_name = 2131034192;
			
			// aapt resource value: 0x7f060001
			public const int store_picture_message = 2131034113;
			
			// aapt resource value: 0x7f060000
			public const int store_picture_title = 2131034112;
			
			static String()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String()
			{
			}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f070001
			public const int HockeyApp_ButtonStyle = 2130968577;
			
			// aapt resource value: 0x7f070002
			public const int HockeyApp_EditTextStyle = 2130968578;
			
			// aapt resource value: 0x7f070003
			public const int HockeyApp_SingleLineInputStyle = 2130968579;
			
			// aapt resource value: 0x7f070000
			public const int Theme_IAPTheme = 2130968576;
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Styleable
		{
			
			public static int[] AdsAttrs = new int[] {
					2130771968,
					2130771969,
					2130771970};
			
			// aapt resource value: 0
			public const int AdsAttrs_adSize = 0;
			
			// aapt resource value: 1
			public const int AdsAttrs_adSizes = 1;
			
			// aapt resource value: 2
			public const int AdsAttrs_adUnitId = 2;
			
			public static int[] LoadingImageView = new int[] {
					2130771971,
					2130771972,
					2130771973};
			
			// aapt resource value: 2
			public const int LoadingImageView_circleCrop = 2;
			
			// aapt resource value: 1
			public const int LoadingImageView_imageAspectRatio = 1;
			
			// aapt resource value: 0
			public const int LoadingImageView_imageAspectRatioAdjust = 0;
			
			static Styleable()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Styleable()
			{
			}
		}
	}
}
#pragma warning restore 1591
