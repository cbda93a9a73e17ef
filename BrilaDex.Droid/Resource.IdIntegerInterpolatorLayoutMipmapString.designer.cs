#pragma warning disable 1591

namespace BrilaDex.Droid {
    
    
    public partial class Resource {
        
        public partial class Id {
            
            // aapt resource value: 0x7f0e003a
            public const int ALT = 2131623994;
            
            // aapt resource value: 0x7f0e003b
            public const int CTRL = 2131623995;
            
            // aapt resource value: 0x7f0e003c
            public const int FUNCTION = 2131623996;
            
            // aapt resource value: 0x7f0e003d
            public const int META = 2131623997;
            
            // aapt resource value: 0x7f0e003e
            public const int SHIFT = 2131623998;
            
            // aapt resource value: 0x7f0e003f
            public const int SYM = 2131623999;
            
            // aapt resource value: 0x7f0e00c6
            public const int action0 = 2131624134;
            
            // aapt resource value: 0x7f0e0085
            public const int action_bar = 2131624069;
            
            // aapt resource value: 0x7f0e0001
            public const int action_bar_activity_content = 2131623937;
            
            // aapt resource value: 0x7f0e0084
            public const int action_bar_container = 2131624068;
            
            // aapt resource value: 0x7f0e0080
            public const int action_bar_root = 2131624064;
            
            // aapt resource value: 0x7f0e0002
            public const int action_bar_spinner = 2131623938;
            
            // aapt resource value: 0x7f0e0064
            public const int action_bar_subtitle = 2131624036;
            
            // aapt resource value: 0x7f0e0063
            public const int action_bar_title = 2131624035;
            
            // aapt resource value: 0x7f0e00c3
            public const int action_container = 2131624131;
            
            // aapt resource value: 0x7f0e0086
            public const int action_context_bar = 2131624070;
            
            // aapt resource value: 0x7f0e00ca
            public const int action_divider = 2131624138;
            
            // aapt resource value: 0x7f0e00c4
            public const int action_image = 2131624132;
            
            // aapt resource value: 0x7f0e0003
            public const int action_menu_divider = 2131623939;
            
            // aapt resource value: 0x7f0e0004
            public const int action_menu_presenter = 2131623940;
            
            // aapt resource value: 0x7f0e0082
            public const int action_mode_bar = 2131624066;
            
            // aapt resource value: 0x7f0e0081
            public const int action_mode_bar_stub = 2131624065;
            
            // aapt resource value: 0x7f0e0065
            public const int action_mode_close_button = 2131624037;
            
            // aapt resource value: 0x7f0e00c5
            public const int action_text = 2131624133;
            
            // aapt resource value: 0x7f0e00d3
            public const int actions = 2131624147;
            
            // aapt resource value: 0x7f0e0066
            public const int activity_chooser_view_content = 2131624038;
            
            // aapt resource value: 0x7f0e002f
            public const int @add = 2131623983;
            
            // aapt resource value: 0x7f0e001d
            public const int adjust_height = 2131623965;
            
            // aapt resource value: 0x7f0e001e
            public const int adjust_width = 2131623966;
            
            // aapt resource value: 0x7f0e0079
            public const int alertTitle = 2131624057;
            
            // aapt resource value: 0x7f0e0059
            public const int all = 2131624025;
            
            // aapt resource value: 0x7f0e0040
            public const int always = 2131624000;
            
            // aapt resource value: 0x7f0e005d
            public const int @async = 2131624029;
            
            // aapt resource value: 0x7f0e0023
            public const int auto = 2131623971;
            
            // aapt resource value: 0x7f0e0037
            public const int beginning = 2131623991;
            
            // aapt resource value: 0x7f0e005e
            public const int blocking = 2131624030;
            
            // aapt resource value: 0x7f0e0045
            public const int bottom = 2131624005;
            
            // aapt resource value: 0x7f0e006c
            public const int buttonPanel = 2131624044;
            
            // aapt resource value: 0x7f0e00c7
            public const int cancel_action = 2131624135;
            
            // aapt resource value: 0x7f0e004c
            public const int center = 2131624012;
            
            // aapt resource value: 0x7f0e004d
            public const int center_horizontal = 2131624013;
            
            // aapt resource value: 0x7f0e004e
            public const int center_vertical = 2131624014;
            
            // aapt resource value: 0x7f0e007c
            public const int checkbox = 2131624060;
            
            // aapt resource value: 0x7f0e00cf
            public const int chronometer = 2131624143;
            
            // aapt resource value: 0x7f0e0055
            public const int clip_horizontal = 2131624021;
            
            // aapt resource value: 0x7f0e0056
            public const int clip_vertical = 2131624022;
            
            // aapt resource value: 0x7f0e0041
            public const int collapseActionView = 2131624001;
            
            // aapt resource value: 0x7f0e0097
            public const int container = 2131624087;
            
            // aapt resource value: 0x7f0e006f
            public const int contentPanel = 2131624047;
            
            // aapt resource value: 0x7f0e0098
            public const int coordinator = 2131624088;
            
            // aapt resource value: 0x7f0e0076
            public const int custom = 2131624054;
            
            // aapt resource value: 0x7f0e0075
            public const int customPanel = 2131624053;
            
            // aapt resource value: 0x7f0e0024
            public const int dark = 2131623972;
            
            // aapt resource value: 0x7f0e0083
            public const int decor_content_parent = 2131624067;
            
            // aapt resource value: 0x7f0e0069
            public const int default_activity_button = 2131624041;
            
            // aapt resource value: 0x7f0e009a
            public const int design_bottom_sheet = 2131624090;
            
            // aapt resource value: 0x7f0e00a1
            public const int design_menu_item_action_area = 2131624097;
            
            // aapt resource value: 0x7f0e00a0
            public const int design_menu_item_action_area_stub = 2131624096;
            
            // aapt resource value: 0x7f0e009f
            public const int design_menu_item_text = 2131624095;
            
            // aapt resource value: 0x7f0e009e
            public const int design_navigation_view = 2131624094;
            
            // aapt resource value: 0x7f0e0029
            public const int disableHome = 2131623977;
            
            // aapt resource value: 0x7f0e0087
            public const int edit_query = 2131624071;
            
            // aapt resource value: 0x7f0e0038
            public const int end = 2131623992;
            
            // aapt resource value: 0x7f0e00d5
            public const int end_padder = 2131624149;
            
            // aapt resource value: 0x7f0e0047
            public const int enterAlways = 2131624007;
            
            // aapt resource value: 0x7f0e0048
            public const int enterAlwaysCollapsed = 2131624008;
            
            // aapt resource value: 0x7f0e0049
            public const int exitUntilCollapsed = 2131624009;
            
            // aapt resource value: 0x7f0e0067
            public const int expand_activities_button = 2131624039;
            
            // aapt resource value: 0x7f0e007b
            public const int expanded_menu = 2131624059;
            
            // aapt resource value: 0x7f0e0057
            public const int fill = 2131624023;
            
            // aapt resource value: 0x7f0e0058
            public const int fill_horizontal = 2131624024;
            
            // aapt resource value: 0x7f0e004f
            public const int fill_vertical = 2131624015;
            
            // aapt resource value: 0x7f0e005b
            public const int @fixed = 2131624027;
            
            // aapt resource value: 0x7f0e005f
            public const int forever = 2131624031;
            
            // aapt resource value: 0x7f0e000a
            public const int ghost_view = 2131623946;
            
            // aapt resource value: 0x7f0e0005
            public const int home = 2131623941;
            
            // aapt resource value: 0x7f0e002a
            public const int homeAsUp = 2131623978;
            
            // aapt resource value: 0x7f0e0061
            public const int horizontal = 2131624033;
            
            // aapt resource value: 0x7f0e006b
            public const int icon = 2131624043;
            
            // aapt resource value: 0x7f0e00d4
            public const int icon_group = 2131624148;
            
            // aapt resource value: 0x7f0e0020
            public const int icon_only = 2131623968;
            
            // aapt resource value: 0x7f0e0042
            public const int ifRoom = 2131624002;
            
            // aapt resource value: 0x7f0e0068
            public const int image = 2131624040;
            
            // aapt resource value: 0x7f0e00a8
            public const int indicator = 2131624104;
            
            // aapt resource value: 0x7f0e00d0
            public const int info = 2131624144;
            
            // aapt resource value: 0x7f0e0060
            public const int italic = 2131624032;
            
            // aapt resource value: 0x7f0e0000
            public const int item_touch_helper_previous_elevation = 2131623936;
            
            // aapt resource value: 0x7f0e0096
            public const int largeLabel = 2131624086;
            
            // aapt resource value: 0x7f0e0050
            public const int left = 2131624016;
            
            // aapt resource value: 0x7f0e0025
            public const int light = 2131623973;
            
            // aapt resource value: 0x7f0e0017
            public const int line1 = 2131623959;
            
            // aapt resource value: 0x7f0e0018
            public const int line3 = 2131623960;
            
            // aapt resource value: 0x7f0e0026
            public const int listMode = 2131623974;
            
            // aapt resource value: 0x7f0e006a
            public const int list_item = 2131624042;
            
            // aapt resource value: 0x7f0e00da
            public const int masked = 2131624154;
            
            // aapt resource value: 0x7f0e00c9
            public const int media_actions = 2131624137;
            
            // aapt resource value: 0x7f0e00d8
            public const int message = 2131624152;
            
            // aapt resource value: 0x7f0e0039
            public const int middle = 2131623993;
            
            // aapt resource value: 0x7f0e005a
            public const int mini = 2131624026;
            
            // aapt resource value: 0x7f0e00b5
            public const int mr_art = 2131624117;
            
            // aapt resource value: 0x7f0e00aa
            public const int mr_chooser_list = 2131624106;
            
            // aapt resource value: 0x7f0e00ad
            public const int mr_chooser_route_desc = 2131624109;
            
            // aapt resource value: 0x7f0e00ab
            public const int mr_chooser_route_icon = 2131624107;
            
            // aapt resource value: 0x7f0e00ac
            public const int mr_chooser_route_name = 2131624108;
            
            // aapt resource value: 0x7f0e00a9
            public const int mr_chooser_title = 2131624105;
            
            // aapt resource value: 0x7f0e00b2
            public const int mr_close = 2131624114;
            
            // aapt resource value: 0x7f0e00b8
            public const int mr_control_divider = 2131624120;
            
            // aapt resource value: 0x7f0e00be
            public const int mr_control_playback_ctrl = 2131624126;
            
            // aapt resource value: 0x7f0e00c1
            public const int mr_control_subtitle = 2131624129;
            
            // aapt resource value: 0x7f0e00c0
            public const int mr_control_title = 2131624128;
            
            // aapt resource value: 0x7f0e00bf
            public const int mr_control_title_container = 2131624127;
            
            // aapt resource value: 0x7f0e00b3
            public const int mr_custom_control = 2131624115;
            
            // aapt resource value: 0x7f0e00b4
            public const int mr_default_control = 2131624116;
            
            // aapt resource value: 0x7f0e00af
            public const int mr_dialog_area = 2131624111;
            
            // aapt resource value: 0x7f0e00ae
            public const int mr_expandable_area = 2131624110;
            
            // aapt resource value: 0x7f0e00c2
            public const int mr_group_expand_collapse = 2131624130;
            
            // aapt resource value: 0x7f0e00b6
            public const int mr_media_main_control = 2131624118;
            
            // aapt resource value: 0x7f0e00b1
            public const int mr_name = 2131624113;
            
            // aapt resource value: 0x7f0e00b7
            public const int mr_playback_control = 2131624119;
            
            // aapt resource value: 0x7f0e00b0
            public const int mr_title_bar = 2131624112;
            
            // aapt resource value: 0x7f0e00b9
            public const int mr_volume_control = 2131624121;
            
            // aapt resource value: 0x7f0e00ba
            public const int mr_volume_group_list = 2131624122;
            
            // aapt resource value: 0x7f0e00bc
            public const int mr_volume_item_icon = 2131624124;
            
            // aapt resource value: 0x7f0e00bd
            public const int mr_volume_slider = 2131624125;
            
            // aapt resource value: 0x7f0e0030
            public const int multiply = 2131623984;
            
            // aapt resource value: 0x7f0e009d
            public const int navigation_header_container = 2131624093;
            
            // aapt resource value: 0x7f0e0043
            public const int never = 2131624003;
            
            // aapt resource value: 0x7f0e00a6
            public const int next = 2131624102;
            
            // aapt resource value: 0x7f0e00a7
            public const int nextArrow = 2131624103;
            
            // aapt resource value: 0x7f0e001f
            public const int none = 2131623967;
            
            // aapt resource value: 0x7f0e0027
            public const int normal = 2131623975;
            
            // aapt resource value: 0x7f0e00d2
            public const int notification_background = 2131624146;
            
            // aapt resource value: 0x7f0e00cc
            public const int notification_main_column = 2131624140;
            
            // aapt resource value: 0x7f0e00cb
            public const int notification_main_column_container = 2131624139;
            
            // aapt resource value: 0x7f0e00a3
            public const int pager = 2131624099;
            
            // aapt resource value: 0x7f0e0053
            public const int parallax = 2131624019;
            
            // aapt resource value: 0x7f0e006e
            public const int parentPanel = 2131624046;
            
            // aapt resource value: 0x7f0e000b
            public const int parent_matrix = 2131623947;
            
            // aapt resource value: 0x7f0e0054
            public const int pin = 2131624020;
            
            // aapt resource value: 0x7f0e00a4
            public const int prev = 2131624100;
            
            // aapt resource value: 0x7f0e00a5
            public const int prevArrow = 2131624101;
            
            // aapt resource value: 0x7f0e0006
            public const int progress_circular = 2131623942;
            
            // aapt resource value: 0x7f0e0007
            public const int progress_horizontal = 2131623943;
            
            // aapt resource value: 0x7f0e007e
            public const int radio = 2131624062;
            
            // aapt resource value: 0x7f0e0051
            public const int right = 2131624017;
            
            // aapt resource value: 0x7f0e00d1
            public const int right_icon = 2131624145;
            
            // aapt resource value: 0x7f0e00cd
            public const int right_side = 2131624141;
            
            // aapt resource value: 0x7f0e000c
            public const int save_image_matrix = 2131623948;
            
            // aapt resource value: 0x7f0e000d
            public const int save_non_transition_alpha = 2131623949;
            
            // aapt resource value: 0x7f0e000e
            public const int save_scale_type = 2131623950;
            
            // aapt resource value: 0x7f0e0031
            public const int screen = 2131623985;
            
            // aapt resource value: 0x7f0e004a
            public const int scroll = 2131624010;
            
            // aapt resource value: 0x7f0e0074
            public const int scrollIndicatorDown = 2131624052;
            
            // aapt resource value: 0x7f0e0070
            public const int scrollIndicatorUp = 2131624048;
            
            // aapt resource value: 0x7f0e0071
            public const int scrollView = 2131624049;
            
            // aapt resource value: 0x7f0e005c
            public const int scrollable = 2131624028;
            
            // aapt resource value: 0x7f0e0089
            public const int search_badge = 2131624073;
            
            // aapt resource value: 0x7f0e0088
            public const int search_bar = 2131624072;
            
            // aapt resource value: 0x7f0e008a
            public const int search_button = 2131624074;
            
            // aapt resource value: 0x7f0e008f
            public const int search_close_btn = 2131624079;
            
            // aapt resource value: 0x7f0e008b
            public const int search_edit_frame = 2131624075;
            
            // aapt resource value: 0x7f0e0091
            public const int search_go_btn = 2131624081;
            
            // aapt resource value: 0x7f0e008c
            public const int search_mag_icon = 2131624076;
            
            // aapt resource value: 0x7f0e008d
            public const int search_plate = 2131624077;
            
            // aapt resource value: 0x7f0e008e
            public const int search_src_text = 2131624078;
            
            // aapt resource value: 0x7f0e0092
            public const int search_voice_btn = 2131624082;
            
            // aapt resource value: 0x7f0e0093
            public const int select_dialog_listview = 2131624083;
            
            // aapt resource value: 0x7f0e007d
            public const int shortcut = 2131624061;
            
            // aapt resource value: 0x7f0e002b
            public const int showCustom = 2131623979;
            
            // aapt resource value: 0x7f0e002c
            public const int showHome = 2131623980;
            
            // aapt resource value: 0x7f0e002d
            public const int showTitle = 2131623981;
            
            // aapt resource value: 0x7f0e00d6
            public const int sliding_tabs = 2131624150;
            
            // aapt resource value: 0x7f0e0095
            public const int smallLabel = 2131624085;
            
            // aapt resource value: 0x7f0e009c
            public const int snackbar_action = 2131624092;
            
            // aapt resource value: 0x7f0e009b
            public const int snackbar_text = 2131624091;
            
            // aapt resource value: 0x7f0e004b
            public const int snap = 2131624011;
            
            // aapt resource value: 0x7f0e006d
            public const int spacer = 2131624045;
            
            // aapt resource value: 0x7f0e0008
            public const int split_action_bar = 2131623944;
            
            // aapt resource value: 0x7f0e0032
            public const int src_atop = 2131623986;
            
            // aapt resource value: 0x7f0e0033
            public const int src_in = 2131623987;
            
            // aapt resource value: 0x7f0e0034
            public const int src_over = 2131623988;
            
            // aapt resource value: 0x7f0e0021
            public const int standard = 2131623969;
            
            // aapt resource value: 0x7f0e0052
            public const int start = 2131624018;
            
            // aapt resource value: 0x7f0e00c8
            public const int status_bar_latest_event_content = 2131624136;
            
            // aapt resource value: 0x7f0e007f
            public const int submenuarrow = 2131624063;
            
            // aapt resource value: 0x7f0e0090
            public const int submit_area = 2131624080;
            
            // aapt resource value: 0x7f0e0028
            public const int tabMode = 2131623976;
            
            // aapt resource value: 0x7f0e0019
            public const int tag_transition_group = 2131623961;
            
            // aapt resource value: 0x7f0e001a
            public const int text = 2131623962;
            
            // aapt resource value: 0x7f0e001b
            public const int text2 = 2131623963;
            
            // aapt resource value: 0x7f0e0073
            public const int textSpacerNoButtons = 2131624051;
            
            // aapt resource value: 0x7f0e0072
            public const int textSpacerNoTitle = 2131624050;
            
            // aapt resource value: 0x7f0e00a2
            public const int text_input_password_toggle = 2131624098;
            
            // aapt resource value: 0x7f0e0014
            public const int textinput_counter = 2131623956;
            
            // aapt resource value: 0x7f0e0015
            public const int textinput_error = 2131623957;
            
            // aapt resource value: 0x7f0e00ce
            public const int time = 2131624142;
            
            // aapt resource value: 0x7f0e001c
            public const int title = 2131623964;
            
            // aapt resource value: 0x7f0e007a
            public const int titleDividerNoCustom = 2131624058;
            
            // aapt resource value: 0x7f0e0078
            public const int title_template = 2131624056;
            
            // aapt resource value: 0x7f0e00d7
            public const int toolbar = 2131624151;
            
            // aapt resource value: 0x7f0e0046
            public const int top = 2131624006;
            
            // aapt resource value: 0x7f0e0077
            public const int topPanel = 2131624055;
            
            // aapt resource value: 0x7f0e0099
            public const int touch_outside = 2131624089;
            
            // aapt resource value: 0x7f0e000f
            public const int transition_current_scene = 2131623951;
            
            // aapt resource value: 0x7f0e0010
            public const int transition_layout_save = 2131623952;
            
            // aapt resource value: 0x7f0e0011
            public const int transition_position = 2131623953;
            
            // aapt resource value: 0x7f0e0012
            public const int transition_scene_layoutid_cache = 2131623954;
            
            // aapt resource value: 0x7f0e0013
            public const int transition_transform = 2131623955;
            
            // aapt resource value: 0x7f0e0035
            public const int uniform = 2131623989;
            
            // aapt resource value: 0x7f0e0009
            public const int up = 2131623945;
            
            // aapt resource value: 0x7f0e002e
            public const int useLogo = 2131623982;
            
            // aapt resource value: 0x7f0e0062
            public const int vertical = 2131624034;
            
            // aapt resource value: 0x7f0e0016
            public const int view_offset_helper = 2131623958;
            
            // aapt resource value: 0x7f0e00d9
            public const int visible = 2131624153;
            
            // aapt resource value: 0x7f0e00bb
            public const int volume_item_container = 2131624123;
            
            // aapt resource value: 0x7f0e0094
            public const int webview = 2131624084;
            
            // aapt resource value: 0x7f0e0022
            public const int wide = 2131623970;
            
            // aapt resource value: 0x7f0e0044
            public const int withText = 2131624004;
            
            // aapt resource value: 0x7f0e0036
            public const int wrap_content = 2131623990;
            
            static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Id() {
            }
        }
        
        public partial class Integer {
            
            // aapt resource value: 0x7f0a0004
            public const int abc_config_activityDefaultDur = 2131361796;
            
            // aapt resource value: 0x7f0a0005
            public const int abc_config_activityShortDur = 2131361797;
            
            // aapt resource value: 0x7f0a0009
            public const int app_bar_elevation_anim_duration = 2131361801;
            
            // aapt resource value: 0x7f0a000a
            public const int bottom_sheet_slide_duration = 2131361802;
            
            // aapt resource value: 0x7f0a0006
            public const int cancel_button_image_alpha = 2131361798;
            
            // aapt resource value: 0x7f0a0007
            public const int config_tooltipAnimTime = 2131361799;
            
            // aapt resource value: 0x7f0a000e
            public const int default_circle_indicator_orientation = 2131361806;
            
            // aapt resource value: 0x7f0a0008
            public const int design_snackbar_text_max_lines = 2131361800;
            
            // aapt resource value: 0x7f0a0000
            public const int google_play_services_version = 2131361792;
            
            // aapt resource value: 0x7f0a000b
            public const int hide_password_duration = 2131361803;
            
            // aapt resource value: 0x7f0a0001
            public const int mr_controller_volume_group_list_animation_duration_ms = 2131361793;
            
            // aapt resource value: 0x7f0a0002
            public const int mr_controller_volume_group_list_fade_in_duration_ms = 2131361794;
            
            // aapt resource value: 0x7f0a0003
            public const int mr_controller_volume_group_list_fade_out_duration_ms = 2131361795;
            
            // aapt resource value: 0x7f0a000c
            public const int show_password_duration = 2131361804;
            
            // aapt resource value: 0x7f0a000d
            public const int status_bar_notification_info_maxnum = 2131361805;
            
            static Integer() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Integer() {
            }
        }
        
        public partial class Interpolator {
            
            // aapt resource value: 0x7f070000
            public const int mr_fast_out_slow_in = 2131165184;
            
            // aapt resource value: 0x7f070001
            public const int mr_linear_out_slow_in = 2131165185;
            
            static Interpolator() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Interpolator() {
            }
        }
        
        public partial class Layout {
            
            // aapt resource value: 0x7f040000
            public const int abc_action_bar_title_item = 2130968576;
            
            // aapt resource value: 0x7f040001
            public const int abc_action_bar_up_container = 2130968577;
            
            // aapt resource value: 0x7f040002
            public const int abc_action_menu_item_layout = 2130968578;
            
            // aapt resource value: 0x7f040003
            public const int abc_action_menu_layout = 2130968579;
            
            // aapt resource value: 0x7f040004
            public const int abc_action_mode_bar = 2130968580;
            
            // aapt resource value: 0x7f040005
            public const int abc_action_mode_close_item_material = 2130968581;
            
            // aapt resource value: 0x7f040006
            public const int abc_activity_chooser_view = 2130968582;
            
            // aapt resource value: 0x7f040007
            public const int abc_activity_chooser_view_list_item = 2130968583;
            
            // aapt resource value: 0x7f040008
            public const int abc_alert_dialog_button_bar_material = 2130968584;
            
            // aapt resource value: 0x7f040009
            public const int abc_alert_dialog_material = 2130968585;
            
            // aapt resource value: 0x7f04000a
            public const int abc_alert_dialog_title_material = 2130968586;
            
            // aapt resource value: 0x7f04000b
            public const int abc_dialog_title_material = 2130968587;
            
            // aapt resource value: 0x7f04000c
            public const int abc_expanded_menu_layout = 2130968588;
            
            // aapt resource value: 0x7f04000d
            public const int abc_list_menu_item_checkbox = 2130968589;
            
            // aapt resource value: 0x7f04000e
            public const int abc_list_menu_item_icon = 2130968590;
            
            // aapt resource value: 0x7f04000f
            public const int abc_list_menu_item_layout = 2130968591;
            
            // aapt resource value: 0x7f040010
            public const int abc_list_menu_item_radio = 2130968592;
            
            // aapt resource value: 0x7f040011
            public const int abc_popup_menu_header_item_layout = 2130968593;
            
            // aapt resource value: 0x7f040012
            public const int abc_popup_menu_item_layout = 2130968594;
            
            // aapt resource value: 0x7f040013
            public const int abc_screen_content_include = 2130968595;
            
            // aapt resource value: 0x7f040014
            public const int abc_screen_simple = 2130968596;
            
            // aapt resource value: 0x7f040015
            public const int abc_screen_simple_overlay_action_mode = 2130968597;
            
            // aapt resource value: 0x7f040016
            public const int abc_screen_toolbar = 2130968598;
            
            // aapt resource value: 0x7f040017
            public const int abc_search_dropdown_item_icons_2line = 2130968599;
            
            // aapt resource value: 0x7f040018
            public const int abc_search_view = 2130968600;
            
            // aapt resource value: 0x7f040019
            public const int abc_select_dialog_material = 2130968601;
            
            // aapt resource value: 0x7f04001a
            public const int activity_webview = 2130968602;
            
            // aapt resource value: 0x7f04001b
            public const int design_bottom_navigation_item = 2130968603;
            
            // aapt resource value: 0x7f04001c
            public const int design_bottom_sheet_dialog = 2130968604;
            
            // aapt resource value: 0x7f04001d
            public const int design_layout_snackbar = 2130968605;
            
            // aapt resource value: 0x7f04001e
            public const int design_layout_snackbar_include = 2130968606;
            
            // aapt resource value: 0x7f04001f
            public const int design_layout_tab_icon = 2130968607;
            
            // aapt resource value: 0x7f040020
            public const int design_layout_tab_text = 2130968608;
            
            // aapt resource value: 0x7f040021
            public const int design_menu_item_action_area = 2130968609;
            
            // aapt resource value: 0x7f040022
            public const int design_navigation_item = 2130968610;
            
            // aapt resource value: 0x7f040023
            public const int design_navigation_item_header = 2130968611;
            
            // aapt resource value: 0x7f040024
            public const int design_navigation_item_separator = 2130968612;
            
            // aapt resource value: 0x7f040025
            public const int design_navigation_item_subheader = 2130968613;
            
            // aapt resource value: 0x7f040026
            public const int design_navigation_menu = 2130968614;
            
            // aapt resource value: 0x7f040027
            public const int design_navigation_menu_item = 2130968615;
            
            // aapt resource value: 0x7f040028
            public const int design_text_input_password_icon = 2130968616;
            
            // aapt resource value: 0x7f040029
            public const int horizontal_viewpager = 2130968617;

            // aapt resource value: 0x7f04002a
            public const int mr_chooser_dialog = 2130968618;
            
            // aapt resource value: 0x7f04002b
            public const int mr_chooser_list_item = 2130968619;
            
            // aapt resource value: 0x7f04002c
            public const int mr_controller_material_dialog_b = 2130968620;
            
            // aapt resource value: 0x7f04002d
            public const int mr_controller_volume_item = 2130968621;
            
            // aapt resource value: 0x7f04002e
            public const int mr_playback_control = 2130968622;
            
            // aapt resource value: 0x7f04002f
            public const int mr_volume_control = 2130968623;
            
            // aapt resource value: 0x7f040030
            public const int notification_action = 2130968624;
            
            // aapt resource value: 0x7f040031
            public const int notification_action_tombstone = 2130968625;
            
            // aapt resource value: 0x7f040032
            public const int notification_media_action = 2130968626;
            
            // aapt resource value: 0x7f040033
            public const int notification_media_cancel_action = 2130968627;
            
            // aapt resource value: 0x7f040034
            public const int notification_template_big_media = 2130968628;
            
            // aapt resource value: 0x7f040035
            public const int notification_template_big_media_custom = 2130968629;
            
            // aapt resource value: 0x7f040036
            public const int notification_template_big_media_narrow = 2130968630;
            
            // aapt resource value: 0x7f040037
            public const int notification_template_big_media_narrow_custom = 2130968631;
            
            // aapt resource value: 0x7f040038
            public const int notification_template_custom_big = 2130968632;
            
            // aapt resource value: 0x7f040039
            public const int notification_template_icon_group = 2130968633;
            
            // aapt resource value: 0x7f04003a
            public const int notification_template_lines_media = 2130968634;
            
            // aapt resource value: 0x7f04003b
            public const int notification_template_media = 2130968635;
            
            // aapt resource value: 0x7f04003c
            public const int notification_template_media_custom = 2130968636;
            
            // aapt resource value: 0x7f04003d
            public const int notification_template_part_chronometer = 2130968637;
            
            // aapt resource value: 0x7f04003e
            public const int notification_template_part_time = 2130968638;
            
            // aapt resource value: 0x7f04003f
            public const int select_dialog_item_material = 2130968639;
            
            // aapt resource value: 0x7f040040
            public const int select_dialog_multichoice_material = 2130968640;
            
            // aapt resource value: 0x7f040041
            public const int select_dialog_singlechoice_material = 2130968641;
            
            // aapt resource value: 0x7f040042
            public const int support_simple_spinner_dropdown_item = 2130968642;
            
            // aapt resource value: 0x7f040043
            public const int Tabbar = 2130968643;
            
            // aapt resource value: 0x7f040044
            public const int Toolbar = 2130968644;
            
            // aapt resource value: 0x7f040045
            public const int tooltip = 2130968645;
            
            // aapt resource value: 0x7f040046
            public const int vertical_viewpager = 2130968646;
            
            static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Layout() {
            }
        }
        
        public partial class Mipmap {
            
            // aapt resource value: 0x7f030000
            public const int icon = 2130903040;
            
            // aapt resource value: 0x7f030001
            public const int icon_round = 2130903041;
            
            // aapt resource value: 0x7f030002
            public const int launcher_foreground = 2130903042;
            
            static Mipmap() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private Mipmap() {
            }
        }
        
        public partial class String {
            
            // aapt resource value: 0x7f090008
            public const int ApplicationName = 2131296264;
            
            // aapt resource value: 0x7f090007
            public const int Hello = 2131296263;
            
            // aapt resource value: 0x7f090030
            public const int abc_action_bar_home_description = 2131296304;
            
            // aapt resource value: 0x7f090031
            public const int abc_action_bar_up_description = 2131296305;
            
            // aapt resource value: 0x7f090032
            public const int abc_action_menu_overflow_description = 2131296306;
            
            // aapt resource value: 0x7f090033
            public const int abc_action_mode_done = 2131296307;
            
            // aapt resource value: 0x7f090034
            public const int abc_activity_chooser_view_see_all = 2131296308;
            
            // aapt resource value: 0x7f090035
            public const int abc_activitychooserview_choose_application = 2131296309;
            
            // aapt resource value: 0x7f090036
            public const int abc_capital_off = 2131296310;
            
            // aapt resource value: 0x7f090037
            public const int abc_capital_on = 2131296311;
            
            // aapt resource value: 0x7f090042
            public const int abc_font_family_body_1_material = 2131296322;
            
            // aapt resource value: 0x7f090043
            public const int abc_font_family_body_2_material = 2131296323;
            
            // aapt resource value: 0x7f090044
            public const int abc_font_family_button_material = 2131296324;
            
            // aapt resource value: 0x7f090045
            public const int abc_font_family_caption_material = 2131296325;
            
            // aapt resource value: 0x7f090046
            public const int abc_font_family_display_1_material = 2131296326;
            
            // aapt resource value: 0x7f090047
            public const int abc_font_family_display_2_material = 2131296327;
            
            // aapt resource value: 0x7f090048
            public const int abc_font_family_display_3_material = 2131296328;
            
            // aapt resource value: 0x7f090049
            public const int abc_font_family_display_4_material = 2131296329;
            
            // aapt resource value: 0x7f09004a
            public const int abc_font_family_headline_material = 2131296330;
            
            // aapt resource value: 0x7f09004b
            public const int abc_font_family_menu_material = 2131296331;
            
            // aapt resource value: 0x7f09004c
            public const int abc_font_family_subhead_material = 2131296332;
            
            // aapt resource value: 0x7f09004d
            public const int abc_font_family_title_material = 2131296333;
            
            // aapt resource value: 0x7f090038
            public const int abc_search_hint = 2131296312;
            
            // aapt resource value: 0x7f090039
            public const int abc_searchview_description_clear = 2131296313;
            
            // aapt resource value: 0x7f09003a
            public const int abc_searchview_description_query = 2131296314;
            
            // aapt resource value: 0x7f09003b
            public const int abc_searchview_description_search = 2131296315;
            
            // aapt resource value: 0x7f09003c
            public const int abc_searchview_description_submit = 2131296316;
            
            // aapt resource value: 0x7f09003d
            public const int abc_searchview_description_voice = 2131296317;
            
            // aapt resource value: 0x7f09003e
            public const int abc_shareactionprovider_share_with = 2131296318;
            
            // aapt resource value: 0x7f09003f
            public const int abc_shareactionprovider_share_with_application = 2131296319;
            
            // aapt resource value: 0x7f090040
            public const int abc_toolbar_collapse_description = 2131296320;
            
            // aapt resource value: 0x7f090058
            public const int action_deep_link = 2131296344;
            
            // aapt resource value: 0x7f09004e
            public const int appbar_scrolling_view_behavior = 2131296334;
            
            // aapt resource value: 0x7f09004f
            public const int bottom_sheet_behavior = 2131296335;
            
            // aapt resource value: 0x7f090050
            public const int character_counter_pattern = 2131296336;
            
            // aapt resource value: 0x7f09000a
            public const int common_google_play_services_enable_button = 2131296266;
            
            // aapt resource value: 0x7f09000b
            public const int common_google_play_services_enable_text = 2131296267;
            
            // aapt resource value: 0x7f09000c
            public const int common_google_play_services_enable_title = 2131296268;
            
            // aapt resource value: 0x7f09000d
            public const int common_google_play_services_install_button = 2131296269;
            
            // aapt resource value: 0x7f09000e
            public const int common_google_play_services_install_text = 2131296270;
            
            // aapt resource value: 0x7f09000f
            public const int common_google_play_services_install_title = 2131296271;
            
            // aapt resource value: 0x7f090010
            public const int common_google_play_services_notification_ticker = 2131296272;
            
            // aapt resource value: 0x7f090009
            public const int common_google_play_services_unknown_issue = 2131296265;
            
            // aapt resource value: 0x7f090011
            public const int common_google_play_services_unsupported_text = 2131296273;
            
            // aapt resource value: 0x7f090012
            public const int common_google_play_services_update_button = 2131296274;
            
            // aapt resource value: 0x7f090013
            public const int common_google_play_services_update_text = 2131296275;
            
            // aapt resource value: 0x7f090014
            public const int common_google_play_services_update_title = 2131296276;
            
            // aapt resource value: 0x7f090015
            public const int common_google_play_services_updating_text = 2131296277;
            
            // aapt resource value: 0x7f090016
            public const int common_google_play_services_wear_update_text = 2131296278;
            
            // aapt resource value: 0x7f090017
            public const int common_open_on_phone = 2131296279;
            
            // aapt resource value: 0x7f090018
            public const int common_signin_button_text = 2131296280;
            
            // aapt resource value: 0x7f090019
            public const int common_signin_button_text_long = 2131296281;
            
            // aapt resource value: 0x7f090002
            public const int default_web_client_id = 2131296258;
            
            // aapt resource value: 0x7f090003
            public const int firebase_database_url = 2131296259;
            
            // aapt resource value: 0x7f090000
            public const int gcm_defaultSenderId = 2131296256;
            
            // aapt resource value: 0x7f090004
            public const int google_api_key = 2131296260;
            
            // aapt resource value: 0x7f090001
            public const int google_app_id = 2131296257;
            
            // aapt resource value: 0x7f090005
            public const int google_crash_reporting_api_key = 2131296261;
            
            // aapt resource value: 0x7f090006
            public const int google_storage_bucket = 2131296262;
            
            // aapt resource value: 0x7f090057
            public const int library_name = 2131296343;
            
            // aapt resource value: 0x7f09001b
            public const int mr_button_content_description = 2131296283;
            
            // aapt resource value: 0x7f09001c
            public const int mr_cast_button_connected = 2131296284;
            
            // aapt resource value: 0x7f09001d
            public const int mr_cast_button_connecting = 2131296285;
            
            // aapt resource value: 0x7f09001e
            public const int mr_cast_button_disconnected = 2131296286;
            
            // aapt resource value: 0x7f09001f
            public const int mr_chooser_searching = 2131296287;
            
            // aapt resource value: 0x7f090020
            public const int mr_chooser_title = 2131296288;
            
            // aapt resource value: 0x7f090021
            public const int mr_controller_album_art = 2131296289;
            
            // aapt resource value: 0x7f090022
            public const int mr_controller_casting_screen = 2131296290;
            
            // aapt resource value: 0x7f090023
            public const int mr_controller_close_description = 2131296291;
            
            // aapt resource value: 0x7f090024
            public const int mr_controller_collapse_group = 2131296292;
            
            // aapt resource value: 0x7f090025
            public const int mr_controller_disconnect = 2131296293;
            
            // aapt resource value: 0x7f090026
            public const int mr_controller_expand_group = 2131296294;
            
            // aapt resource value: 0x7f090027
            public const int mr_controller_no_info_available = 2131296295;
            
            // aapt resource value: 0x7f090028
            public const int mr_controller_no_media_selected = 2131296296;
            
            // aapt resource value: 0x7f090029
            public const int mr_controller_pause = 2131296297;
            
            // aapt resource value: 0x7f09002a
            public const int mr_controller_play = 2131296298;
            
            // aapt resource value: 0x7f09002b
            public const int mr_controller_stop = 2131296299;
            
            // aapt resource value: 0x7f09002c
            public const int mr_controller_stop_casting = 2131296300;
            
            // aapt resource value: 0x7f09002d
            public const int mr_controller_volume_slider = 2131296301;
            
            // aapt resource value: 0x7f09002e
            public const int mr_system_route_name = 2131296302;
            
            // aapt resource value: 0x7f09002f
            public const int mr_user_route_category_name = 2131296303;
            
            // aapt resource value: 0x7f090051
            public const int password_toggle_content_description = 2131296337;
            
            // aapt resource value: 0x7f090052
            public const int path_password_eye = 2131296338;
            
            // aapt resource value: 0x7f090053
            public const int path_password_eye_mask_strike_through = 2131296339;
            
            // aapt resource value: 0x7f090054
            public const int path_password_eye_mask_visible = 2131296340;
            
            // aapt resource value: 0x7f090055
            public const int path_password_strike_through = 2131296341;
            
            // aapt resource value: 0x7f090041
            public const int search_menu_title = 2131296321;
            
            // aapt resource value: 0x7f090056
            public const int status_bar_notification_info_overflow = 2131296342;
            
            // aapt resource value: 0x7f09001a
            public const int title_activity_webview = 2131296282;
            
            static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }
            
            private String() {
            }
        }
    }
}
#pragma warning restore 1591
