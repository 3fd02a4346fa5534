using System.IO.Compression;
using System.Windows.Forms;

namespace SharpAccessory.Resources
{
	/// <summary>Contains the embedded images from the Tango Icon Theme Guidelines originally created for the Tango! Desktop Project.</summary>
	public enum TangoIcon
	{
		/// <summary>accessories_calculator.png</summary>
		[EmbeddedResource("accessories_calculator.png")] Accessories_Calculator,

		/// <summary>accessories_character_map.png</summary>
		[EmbeddedResource("accessories_character_map.png")] Accessories_Character_Map,

		/// <summary>accessories_text_editor.png</summary>
		[EmbeddedResource("accessories_text_editor.png")] Accessories_Text_Editor,

		/// <summary>address_book_new.png</summary>
		[EmbeddedResource("address_book_new.png")] Address_Book_New,

		/// <summary>application_certificate.png</summary>
		[EmbeddedResource("application_certificate.png")] Application_Certificate,

		/// <summary>application_x_executable.png</summary>
		[EmbeddedResource("application_x_executable.png")] Application_X_Executable,

		/// <summary>applications_accessories.png</summary>
		[EmbeddedResource("applications_accessories.png")] Applications_Accessories,

		/// <summary>applications_development.png</summary>
		[EmbeddedResource("applications_development.png")] Applications_Development,

		/// <summary>applications_games.png</summary>
		[EmbeddedResource("applications_games.png")] Applications_Games,

		/// <summary>applications_graphics.png</summary>
		[EmbeddedResource("applications_graphics.png")] Applications_Graphics,

		/// <summary>applications_internet.png</summary>
		[EmbeddedResource("applications_internet.png")] Applications_Internet,

		/// <summary>applications_multimedia.png</summary>
		[EmbeddedResource("applications_multimedia.png")] Applications_Multimedia,

		/// <summary>applications_office.png</summary>
		[EmbeddedResource("applications_office.png")] Applications_Office,

		/// <summary>applications_other.png</summary>
		[EmbeddedResource("applications_other.png")] Applications_Other,

		/// <summary>applications_system.png</summary>
		[EmbeddedResource("applications_system.png")] Applications_System,

		/// <summary>appointment_new.png</summary>
		[EmbeddedResource("appointment_new.png")] Appointment_New,

		/// <summary>audio_card.png</summary>
		[EmbeddedResource("audio_card.png")] Audio_Card,

		/// <summary>audio_input_microphone.png</summary>
		[EmbeddedResource("audio_input_microphone.png")] Audio_Input_Microphone,

		/// <summary>audio_volume_high.png</summary>
		[EmbeddedResource("audio_volume_high.png")] Audio_Volume_High,

		/// <summary>audio_volume_low.png</summary>
		[EmbeddedResource("audio_volume_low.png")] Audio_Volume_Low,

		/// <summary>audio_volume_medium.png</summary>
		[EmbeddedResource("audio_volume_medium.png")] Audio_Volume_Medium,

		/// <summary>audio_volume_muted.png</summary>
		[EmbeddedResource("audio_volume_muted.png")] Audio_Volume_Muted,

		/// <summary>audio_x_generic.png</summary>
		[EmbeddedResource("audio_x_generic.png")] Audio_X_Generic,

		/// <summary>battery_caution.png</summary>
		[EmbeddedResource("battery_caution.png")] Battery_Caution,

		/// <summary>battery.png</summary>
		[EmbeddedResource("battery.png")] Battery,

		/// <summary>bookmark_new.png</summary>
		[EmbeddedResource("bookmark_new.png")] Bookmark_New,

		/// <summary>camera_photo.png</summary>
		[EmbeddedResource("camera_photo.png")] Camera_Photo,

		/// <summary>camera_video.png</summary>
		[EmbeddedResource("camera_video.png")] Camera_Video,

		/// <summary>computer.png</summary>
		[EmbeddedResource("computer.png")] Computer,

		/// <summary>contact_new.png</summary>
		[EmbeddedResource("contact_new.png")] Contact_New,

		/// <summary>dialog_error.png</summary>
		[EmbeddedResource("dialog_error.png")] Dialog_Error,

		/// <summary>dialog_information.png</summary>
		[EmbeddedResource("dialog_information.png")] Dialog_Information,

		/// <summary>dialog_warning.png</summary>
		[EmbeddedResource("dialog_warning.png")] Dialog_Warning,

		/// <summary>document_new.png</summary>
		[EmbeddedResource("document_new.png")] Document_New,

		/// <summary>document_open.png</summary>
		[EmbeddedResource("document_open.png")] Document_Open,

		/// <summary>document_print_preview.png</summary>
		[EmbeddedResource("document_print_preview.png")] Document_Print_Preview,

		/// <summary>document_print.png</summary>
		[EmbeddedResource("document_print.png")] Document_Print,

		/// <summary>document_properties.png</summary>
		[EmbeddedResource("document_properties.png")] Document_Properties,

		/// <summary>document_save_as.png</summary>
		[EmbeddedResource("document_save_as.png")] Document_Save_As,

		/// <summary>document_save.png</summary>
		[EmbeddedResource("document_save.png")] Document_Save,

		/// <summary>drive_harddisk.png</summary>
		[EmbeddedResource("drive_harddisk.png")] Drive_Harddisk,

		/// <summary>drive_optical.png</summary>
		[EmbeddedResource("drive_optical.png")] Drive_Optical,

		/// <summary>drive_removable_media.png</summary>
		[EmbeddedResource("drive_removable_media.png")] Drive_Removable_Media,

		/// <summary>edit_clear.png</summary>
		[EmbeddedResource("edit_clear.png")] Edit_Clear,

		/// <summary>edit_copy.png</summary>
		[EmbeddedResource("edit_copy.png")] Edit_Copy,

		/// <summary>edit_cut.png</summary>
		[EmbeddedResource("edit_cut.png")] Edit_Cut,

		/// <summary>edit_delete.png</summary>
		[EmbeddedResource("edit_delete.png")] Edit_Delete,

		/// <summary>edit_find_replace.png</summary>
		[EmbeddedResource("edit_find_replace.png")] Edit_Find_Replace,

		/// <summary>edit_find.png</summary>
		[EmbeddedResource("edit_find.png")] Edit_Find,

		/// <summary>edit_paste.png</summary>
		[EmbeddedResource("edit_paste.png")] Edit_Paste,

		/// <summary>edit_redo.png</summary>
		[EmbeddedResource("edit_redo.png")] Edit_Redo,

		/// <summary>edit_select_all.png</summary>
		[EmbeddedResource("edit_select_all.png")] Edit_Select_All,

		/// <summary>edit_undo.png</summary>
		[EmbeddedResource("edit_undo.png")] Edit_Undo,

		/// <summary>emblem_favorite.png</summary>
		[EmbeddedResource("emblem_favorite.png")] Emblem_Favorite,

		/// <summary>emblem_important.png</summary>
		[EmbeddedResource("emblem_important.png")] Emblem_Important,

		/// <summary>emblem_photos.png</summary>
		[EmbeddedResource("emblem_photos.png")] Emblem_Photos,

		/// <summary>emblem_readonly.png</summary>
		[EmbeddedResource("emblem_readonly.png")] Emblem_Readonly,

		/// <summary>emblem_symbolic_link.png</summary>
		[EmbeddedResource("emblem_symbolic_link.png")] Emblem_Symbolic_Link,

		/// <summary>emblem_system.png</summary>
		[EmbeddedResource("emblem_system.png")] Emblem_System,

		/// <summary>emblem_unreadable.png</summary>
		[EmbeddedResource("emblem_unreadable.png")] Emblem_Unreadable,

		/// <summary>face_angel.png</summary>
		[EmbeddedResource("face_angel.png")] Face_Angel,

		/// <summary>face_crying.png</summary>
		[EmbeddedResource("face_crying.png")] Face_Crying,

		/// <summary>face_devilish.png</summary>
		[EmbeddedResource("face_devilish.png")] Face_Devilish,

		/// <summary>face_glasses.png</summary>
		[EmbeddedResource("face_glasses.png")] Face_Glasses,

		/// <summary>face_grin.png</summary>
		[EmbeddedResource("face_grin.png")] Face_Grin,

		/// <summary>face_kiss.png</summary>
		[EmbeddedResource("face_kiss.png")] Face_Kiss,

		/// <summary>face_monkey.png</summary>
		[EmbeddedResource("face_monkey.png")] Face_Monkey,

		/// <summary>face_plain.png</summary>
		[EmbeddedResource("face_plain.png")] Face_Plain,

		/// <summary>face_sad.png</summary>
		[EmbeddedResource("face_sad.png")] Face_Sad,

		/// <summary>face_smile_big.png</summary>
		[EmbeddedResource("face_smile_big.png")] Face_Smile_Big,

		/// <summary>face_smile.png</summary>
		[EmbeddedResource("face_smile.png")] Face_Smile,

		/// <summary>face_surprise.png</summary>
		[EmbeddedResource("face_surprise.png")] Face_Surprise,

		/// <summary>face_wink.png</summary>
		[EmbeddedResource("face_wink.png")] Face_Wink,

		/// <summary>folder_drag_accept.png</summary>
		[EmbeddedResource("folder_drag_accept.png")] Folder_Drag_Accept,

		/// <summary>folder_new.png</summary>
		[EmbeddedResource("folder_new.png")] Folder_New,

		/// <summary>folder_open.png</summary>
		[EmbeddedResource("folder_open.png")] Folder_Open,

		/// <summary>folder_remote.png</summary>
		[EmbeddedResource("folder_remote.png")] Folder_Remote,

		/// <summary>folder_saved_search.png</summary>
		[EmbeddedResource("folder_saved_search.png")] Folder_Saved_Search,

		/// <summary>folder_visiting.png</summary>
		[EmbeddedResource("folder_visiting.png")] Folder_Visiting,

		/// <summary>folder.png</summary>
		[EmbeddedResource("folder.png")] Folder,

		/// <summary>font_x_generic.png</summary>
		[EmbeddedResource("font_x_generic.png")] Font_X_Generic,

		/// <summary>format_indent_less.png</summary>
		[EmbeddedResource("format_indent_less.png")] Format_Indent_Less,

		/// <summary>format_indent_more.png</summary>
		[EmbeddedResource("format_indent_more.png")] Format_Indent_More,

		/// <summary>format_justify_center.png</summary>
		[EmbeddedResource("format_justify_center.png")] Format_Justify_Center,

		/// <summary>format_justify_fill.png</summary>
		[EmbeddedResource("format_justify_fill.png")] Format_Justify_Fill,

		/// <summary>format_justify_left.png</summary>
		[EmbeddedResource("format_justify_left.png")] Format_Justify_Left,

		/// <summary>format_justify_right.png</summary>
		[EmbeddedResource("format_justify_right.png")] Format_Justify_Right,

		/// <summary>format_text_bold.png</summary>
		[EmbeddedResource("format_text_bold.png")] Format_Text_Bold,

		/// <summary>format_text_italic.png</summary>
		[EmbeddedResource("format_text_italic.png")] Format_Text_Italic,

		/// <summary>format_text_strikethrough.png</summary>
		[EmbeddedResource("format_text_strikethrough.png")] Format_Text_Strikethrough,

		/// <summary>format_text_underline.png</summary>
		[EmbeddedResource("format_text_underline.png")] Format_Text_Underline,

		/// <summary>go_bottom.png</summary>
		[EmbeddedResource("go_bottom.png")] Go_Bottom,

		/// <summary>go_down.png</summary>
		[EmbeddedResource("go_down.png")] Go_Down,

		/// <summary>go_first.png</summary>
		[EmbeddedResource("go_first.png")] Go_First,

		/// <summary>go_home.png</summary>
		[EmbeddedResource("go_home.png")] Go_Home,

		/// <summary>go_jump.png</summary>
		[EmbeddedResource("go_jump.png")] Go_Jump,

		/// <summary>go_last.png</summary>
		[EmbeddedResource("go_last.png")] Go_Last,

		/// <summary>go_next.png</summary>
		[EmbeddedResource("go_next.png")] Go_Next,

		/// <summary>go_previous.png</summary>
		[EmbeddedResource("go_previous.png")] Go_Previous,

		/// <summary>go_top.png</summary>
		[EmbeddedResource("go_top.png")] Go_Top,

		/// <summary>go_up.png</summary>
		[EmbeddedResource("go_up.png")] Go_Up,

		/// <summary>help_browser.png</summary>
		[EmbeddedResource("help_browser.png")] Help_Browser,

		/// <summary>image_loading.png</summary>
		[EmbeddedResource("image_loading.png")] Image_Loading,

		/// <summary>image_missing.png</summary>
		[EmbeddedResource("image_missing.png")] Image_Missing,

		/// <summary>image_x_generic.png</summary>
		[EmbeddedResource("image_x_generic.png")] Image_X_Generic,

		/// <summary>input_gaming.png</summary>
		[EmbeddedResource("input_gaming.png")] Input_Gaming,

		/// <summary>input_keyboard.png</summary>
		[EmbeddedResource("input_keyboard.png")] Input_Keyboard,

		/// <summary>input_mouse.png</summary>
		[EmbeddedResource("input_mouse.png")] Input_Mouse,

		/// <summary>internet_group_chat.png</summary>
		[EmbeddedResource("internet_group_chat.png")] Internet_Group_Chat,

		/// <summary>internet_mail.png</summary>
		[EmbeddedResource("internet_mail.png")] Internet_Mail,

		/// <summary>internet_news_reader.png</summary>
		[EmbeddedResource("internet_news_reader.png")] Internet_News_Reader,

		/// <summary>internet_web_browser.png</summary>
		[EmbeddedResource("internet_web_browser.png")] Internet_Web_Browser,

		/// <summary>list_add.png</summary>
		[EmbeddedResource("list_add.png")] List_Add,

		/// <summary>list_remove.png</summary>
		[EmbeddedResource("list_remove.png")] List_Remove,

		/// <summary>mail_attachment.png</summary>
		[EmbeddedResource("mail_attachment.png")] Mail_Attachment,

		/// <summary>mail_forward.png</summary>
		[EmbeddedResource("mail_forward.png")] Mail_Forward,

		/// <summary>mail_mark_junk.png</summary>
		[EmbeddedResource("mail_mark_junk.png")] Mail_Mark_Junk,

		/// <summary>mail_mark_not_junk.png</summary>
		[EmbeddedResource("mail_mark_not_junk.png")] Mail_Mark_Not_Junk,

		/// <summary>mail_message_new.png</summary>
		[EmbeddedResource("mail_message_new.png")] Mail_Message_New,

		/// <summary>mail_reply_all.png</summary>
		[EmbeddedResource("mail_reply_all.png")] Mail_Reply_All,

		/// <summary>mail_reply_sender.png</summary>
		[EmbeddedResource("mail_reply_sender.png")] Mail_Reply_Sender,

		/// <summary>mail_send_receive.png</summary>
		[EmbeddedResource("mail_send_receive.png")] Mail_Send_Receive,

		/// <summary>media_eject.png</summary>
		[EmbeddedResource("media_eject.png")] Media_Eject,

		/// <summary>media_flash.png</summary>
		[EmbeddedResource("media_flash.png")] Media_Flash,

		/// <summary>media_floppy.png</summary>
		[EmbeddedResource("media_floppy.png")] Media_Floppy,

		/// <summary>media_optical.png</summary>
		[EmbeddedResource("media_optical.png")] Media_Optical,

		/// <summary>media_playback_pause.png</summary>
		[EmbeddedResource("media_playback_pause.png")] Media_Playback_Pause,

		/// <summary>media_playback_start.png</summary>
		[EmbeddedResource("media_playback_start.png")] Media_Playback_Start,

		/// <summary>media_playback_stop.png</summary>
		[EmbeddedResource("media_playback_stop.png")] Media_Playback_Stop,

		/// <summary>media_record.png</summary>
		[EmbeddedResource("media_record.png")] Media_Record,

		/// <summary>media_seek_backward.png</summary>
		[EmbeddedResource("media_seek_backward.png")] Media_Seek_Backward,

		/// <summary>media_seek_forward.png</summary>
		[EmbeddedResource("media_seek_forward.png")] Media_Seek_Forward,

		/// <summary>media_skip_backward.png</summary>
		[EmbeddedResource("media_skip_backward.png")] Media_Skip_Backward,

		/// <summary>media_skip_forward.png</summary>
		[EmbeddedResource("media_skip_forward.png")] Media_Skip_Forward,

		/// <summary>multimedia_player.png</summary>
		[EmbeddedResource("multimedia_player.png")] Multimedia_Player,

		/// <summary>network_error.png</summary>
		[EmbeddedResource("network_error.png")] Network_Error,

		/// <summary>network_idle.png</summary>
		[EmbeddedResource("network_idle.png")] Network_Idle,

		/// <summary>network_offline.png</summary>
		[EmbeddedResource("network_offline.png")] Network_Offline,

		/// <summary>network_receive.png</summary>
		[EmbeddedResource("network_receive.png")] Network_Receive,

		/// <summary>network_server.png</summary>
		[EmbeddedResource("network_server.png")] Network_Server,

		/// <summary>network_transmit_receive.png</summary>
		[EmbeddedResource("network_transmit_receive.png")] Network_Transmit_Receive,

		/// <summary>network_transmit.png</summary>
		[EmbeddedResource("network_transmit.png")] Network_Transmit,

		/// <summary>network_wired.png</summary>
		[EmbeddedResource("network_wired.png")] Network_Wired,

		/// <summary>network_wireless_encrypted.png</summary>
		[EmbeddedResource("network_wireless_encrypted.png")] Network_Wireless_Encrypted,

		/// <summary>network_wireless.png</summary>
		[EmbeddedResource("network_wireless.png")] Network_Wireless,

		/// <summary>network_workgroup.png</summary>
		[EmbeddedResource("network_workgroup.png")] Network_Workgroup,

		/// <summary>office_calendar.png</summary>
		[EmbeddedResource("office_calendar.png")] Office_Calendar,

		/// <summary>package_x_generic.png</summary>
		[EmbeddedResource("package_x_generic.png")] Package_X_Generic,

		/// <summary>preferences_desktop_accessibility.png</summary>
		[EmbeddedResource("preferences_desktop_accessibility.png")] Preferences_Desktop_Accessibility,

		/// <summary>preferences_desktop_assistive_technology.png</summary>
		[EmbeddedResource("preferences_desktop_assistive_technology.png")] Preferences_Desktop_Assistive_Technology,

		/// <summary>preferences_desktop_font.png</summary>
		[EmbeddedResource("preferences_desktop_font.png")] Preferences_Desktop_Font,

		/// <summary>preferences_desktop_keyboard_shortcuts.png</summary>
		[EmbeddedResource("preferences_desktop_keyboard_shortcuts.png")] Preferences_Desktop_Keyboard_Shortcuts,

		/// <summary>preferences_desktop_locale.png</summary>
		[EmbeddedResource("preferences_desktop_locale.png")] Preferences_Desktop_Locale,

		/// <summary>preferences_desktop_multimedia.png</summary>
		[EmbeddedResource("preferences_desktop_multimedia.png")] Preferences_Desktop_Multimedia,

		/// <summary>preferences_desktop_peripherals.png</summary>
		[EmbeddedResource("preferences_desktop_peripherals.png")] Preferences_Desktop_Peripherals,

		/// <summary>preferences_desktop_remote_desktop.png</summary>
		[EmbeddedResource("preferences_desktop_remote_desktop.png")] Preferences_Desktop_Remote_Desktop,

		/// <summary>preferences_desktop_screensaver.png</summary>
		[EmbeddedResource("preferences_desktop_screensaver.png")] Preferences_Desktop_Screensaver,

		/// <summary>preferences_desktop_theme.png</summary>
		[EmbeddedResource("preferences_desktop_theme.png")] Preferences_Desktop_Theme,

		/// <summary>preferences_desktop_wallpaper.png</summary>
		[EmbeddedResource("preferences_desktop_wallpaper.png")] Preferences_Desktop_Wallpaper,

		/// <summary>preferences_desktop.png</summary>
		[EmbeddedResource("preferences_desktop.png")] Preferences_Desktop,

		/// <summary>preferences_system_network_proxy.png</summary>
		[EmbeddedResource("preferences_system_network_proxy.png")] Preferences_System_Network_Proxy,

		/// <summary>preferences_system_session.png</summary>
		[EmbeddedResource("preferences_system_session.png")] Preferences_System_Session,

		/// <summary>preferences_system_windows.png</summary>
		[EmbeddedResource("preferences_system_windows.png")] Preferences_System_Windows,

		/// <summary>preferences_system.png</summary>
		[EmbeddedResource("preferences_system.png")] Preferences_System,

		/// <summary>printer_error.png</summary>
		[EmbeddedResource("printer_error.png")] Printer_Error,

		/// <summary>printer.png</summary>
		[EmbeddedResource("printer.png")] Printer,

		/// <summary>process_stop.png</summary>
		[EmbeddedResource("process_stop.png")] Process_Stop,

		/// <summary>software_update_available.png</summary>
		[EmbeddedResource("software_update_available.png")] Software_Update_Available,

		/// <summary>software_update_urgent.png</summary>
		[EmbeddedResource("software_update_urgent.png")] Software_Update_Urgent,

		/// <summary>start_here.png</summary>
		[EmbeddedResource("start_here.png")] Start_Here,

		/// <summary>system_file_manager.png</summary>
		[EmbeddedResource("system_file_manager.png")] System_File_Manager,

		/// <summary>system_installer.png</summary>
		[EmbeddedResource("system_installer.png")] System_Installer,

		/// <summary>system_lock_screen.png</summary>
		[EmbeddedResource("system_lock_screen.png")] System_Lock_Screen,

		/// <summary>system_log_out.png</summary>
		[EmbeddedResource("system_log_out.png")] System_Log_Out,

		/// <summary>system_search.png</summary>
		[EmbeddedResource("system_search.png")] System_Search,

		/// <summary>system_shutdown.png</summary>
		[EmbeddedResource("system_shutdown.png")] System_Shutdown,

		/// <summary>system_software_update.png</summary>
		[EmbeddedResource("system_software_update.png")] System_Software_Update,

		/// <summary>system_users.png</summary>
		[EmbeddedResource("system_users.png")] System_Users,

		/// <summary>tab_new.png</summary>
		[EmbeddedResource("tab_new.png")] Tab_New,

		/// <summary>text_html.png</summary>
		[EmbeddedResource("text_html.png")] Text_Html,

		/// <summary>text_x_generic_template.png</summary>
		[EmbeddedResource("text_x_generic_template.png")] Text_X_Generic_Template,

		/// <summary>text_x_generic.png</summary>
		[EmbeddedResource("text_x_generic.png")] Text_X_Generic,

		/// <summary>text_x_script.png</summary>
		[EmbeddedResource("text_x_script.png")] Text_X_Script,

		/// <summary>user_desktop.png</summary>
		[EmbeddedResource("user_desktop.png")] User_Desktop,

		/// <summary>user_home.png</summary>
		[EmbeddedResource("user_home.png")] User_Home,

		/// <summary>user_trash_full.png</summary>
		[EmbeddedResource("user_trash_full.png")] User_Trash_Full,

		/// <summary>user_trash.png</summary>
		[EmbeddedResource("user_trash.png")] User_Trash,

		/// <summary>utilities_system_monitor.png</summary>
		[EmbeddedResource("utilities_system_monitor.png")] Utilities_System_Monitor,

		/// <summary>utilities_terminal.png</summary>
		[EmbeddedResource("utilities_terminal.png")] Utilities_Terminal,

		/// <summary>video_display.png</summary>
		[EmbeddedResource("video_display.png")] Video_Display,

		/// <summary>video_x_generic.png</summary>
		[EmbeddedResource("video_x_generic.png")] Video_X_Generic,

		/// <summary>view_fullscreen.png</summary>
		[EmbeddedResource("view_fullscreen.png")] View_Fullscreen,

		/// <summary>view_refresh.png</summary>
		[EmbeddedResource("view_refresh.png")] View_Refresh,

		/// <summary>weather_clear_night.png</summary>
		[EmbeddedResource("weather_clear_night.png")] Weather_Clear_Night,

		/// <summary>weather_clear.png</summary>
		[EmbeddedResource("weather_clear.png")] Weather_Clear,

		/// <summary>weather_few_clouds_night.png</summary>
		[EmbeddedResource("weather_few_clouds_night.png")] Weather_Few_Clouds_Night,

		/// <summary>weather_few_clouds.png</summary>
		[EmbeddedResource("weather_few_clouds.png")] Weather_Few_Clouds,

		/// <summary>weather_overcast.png</summary>
		[EmbeddedResource("weather_overcast.png")] Weather_Overcast,

		/// <summary>weather_severe_alert.png</summary>
		[EmbeddedResource("weather_severe_alert.png")] Weather_Severe_Alert,

		/// <summary>weather_showers_scattered.png</summary>
		[EmbeddedResource("weather_showers_scattered.png")] Weather_Showers_Scattered,

		/// <summary>weather_showers.png</summary>
		[EmbeddedResource("weather_showers.png")] Weather_Showers,

		/// <summary>weather_snow.png</summary>
		[EmbeddedResource("weather_snow.png")] Weather_Snow,

		/// <summary>weather_storm.png</summary>
		[EmbeddedResource("weather_storm.png")] Weather_Storm,

		/// <summary>window_new.png</summary>
		[EmbeddedResource("window_new.png")] Window_New,

		/// <summary>x_office_address_book.png</summary>
		[EmbeddedResource("x_office_address_book.png")] X_Office_Address_Book,

		/// <summary>x_office_calendar.png</summary>
		[EmbeddedResource("x_office_calendar.png")] X_Office_Calendar,

		/// <summary>x_office_document_template.png</summary>
		[EmbeddedResource("x_office_document_template.png")] X_Office_Document_Template,

		/// <summary>x_office_document.png</summary>
		[EmbeddedResource("x_office_document.png")] X_Office_Document,

		/// <summary>x_office_drawing_template.png</summary>
		[EmbeddedResource("x_office_drawing_template.png")] X_Office_Drawing_Template,

		/// <summary>x_office_drawing.png</summary>
		[EmbeddedResource("x_office_drawing.png")] X_Office_Drawing,

		/// <summary>x_office_presentation_template.png</summary>
		[EmbeddedResource("x_office_presentation_template.png")] X_Office_Presentation_Template,

		/// <summary>x_office_presentation.png</summary>
		[EmbeddedResource("x_office_presentation.png")] X_Office_Presentation,

		/// <summary>x_office_spreadsheet_template.png</summary>
		[EmbeddedResource("x_office_spreadsheet_template.png")] X_Office_Spreadsheet_Template,

		/// <summary>x_office_spreadsheet.png</summary>
		[EmbeddedResource("x_office_spreadsheet.png")] X_Office_Spreadsheet
	}
}
