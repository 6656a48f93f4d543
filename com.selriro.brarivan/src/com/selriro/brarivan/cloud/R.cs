/*
 * Maps resource names to the integer IDs an Android build gives them, with one nested class per
 * resource kind, so other code can name a resource such as R.layout.dashboard instead of writing a
 * raw number. The scalar IDs are const, so the C# compiler copies each value into every caller at
 * build time, and a changed value only reaches a caller after that caller is rebuilt. The
 * styleable class works differently. It holds int arrays of attribute IDs taken from the attr
 * class, together with const index constants that each name a slot in one of those arrays, and a
 * styled-attribute read has to use the two together. The only code here that runs is the creation
 * of those arrays, which happens when styleable is first used.
 */
namespace com.selriro.brarivan.cloud {
	/// <summary>
	/// A sealed container whose only member of its own is a constructor. Every ID lives in a nested
	/// class, so a lookup is always written with two qualifiers, as in R.drawable.ic_launcher. The
	/// same member name can appear in several nested classes with different values, so the nested
	/// class you choose decides which resource a number stands for.
	/// </summary>
	public sealed class R
	{
		
		/// <summary>
		/// An R instance holds no fields. C# does not let code reach a const through an instance,
		/// so the IDs are always read through the type.
		/// </summary>
		public R()
		{
		}
		
		/// <summary>
		/// Animation resource IDs. The fourteen values run without gaps from 2130968576 (bounce_in)
		/// to 2130968589 (slide_up_in), rising by one per line. Each value is therefore the first
		/// one plus its position: fadein is the fourth line, so its value is 2130968576 + 3 =
		/// 2130968579.
		/// </summary>
		public sealed class anim
		{
			
			public const int bounce_in = 2130968576;
			
			public const int error_msg_container_fadein = 2130968577;
			
			public const int error_msg_container_fadeout = 2130968578;
			
			public const int fadein = 2130968579;
			
			/// <summary>
			/// One above fadein (2130968579). fadein_fake and fadein are separate resources, so
			/// swapping the two names in a caller changes which animation loads.
			/// </summary>
			public const int fadein_fake = 2130968580;
			
			public const int fadeout = 2130968581;
			
			public const int fadeout_fake = 2130968582;
			
			public const int push_left_in = 2130968583;
			
			public const int push_left_out = 2130968584;
			
			public const int push_right_in = 2130968585;
			
			public const int push_right_out = 2130968586;
			
			public const int rotation = 2130968587;
			
			public const int slide_down_out = 2130968588;
			
			public const int slide_up_in = 2130968589;
			
			/// <summary>
			/// Instantiating this class adds nothing. Callers use the constants through the type,
			/// as in R.anim.fadein.
			/// </summary>
			public anim()
			{
			}
		}
		
		/// <summary>
		/// Array resource IDs for three pairs of _entries and _values lists. The numbers do not
		/// follow the name order. The _entries IDs run from 2131361792 to 2131361794, and each
		/// _values ID is three above its partner: pref_appthemes_entries is 2131361793 and
		/// pref_appthemes_values is 2131361796.
		/// </summary>
		public sealed class array
		{
			
			/// <summary>
			/// Linked to pref_appthemes_values only by its name. This class does not check that the
			/// two arrays have the same length, so a caller that reads them side by side depends on
			/// the resource files matching.
			/// </summary>
			public const int pref_appthemes_entries = 2131361793;
			
			public const int pref_appthemes_values = 2131361796;
			
			/// <summary>
			/// The lowest array ID, 2131361792, even though its name sorts after the appthemes
			/// pair. Refer to it by name, and do not assume that the numeric order follows the
			/// alphabetical order.
			/// </summary>
			public const int pref_codebases_sellyorder_entries = 2131361792;
			
			public const int pref_codebases_sellyorder_values = 2131361795;
			
			public const int pref_monitorintervalfactors_entries = 2131361794;
			
			public const int pref_monitorintervalfactors_values = 2131361797;
			
			/// <summary>
			/// Holds no state. R.array.pref_appthemes_values and its siblings are read through the
			/// type.
			/// </summary>
			public array()
			{
			}
		}
		
		/// <summary>
		/// Attribute IDs. Every one of them except numberPickerStyle is also an element of one of
		/// the five styleable arrays further down, and the matching styleable index constant gives
		/// its position there. The comments below name that position so the pairing can be checked
		/// when either side changes.
		/// </summary>
		public sealed class attr
		{
			
			/// <summary>
			/// Element 24 of styleable.AppTheme. That array starts at 2130771986 and rises by one
			/// per slot, so 2130771986 + 24 gives this value, and
			/// AppTheme_AcknowledgeIngredientsCheckboxBackground holds 24.
			/// </summary>
			public const int AcknowledgeIngredientsCheckboxBackground = 2130772010;
			
			/// <summary>
			/// Element 25 of styleable.AppTheme, one slot after the ingredients variant.
			/// AppTheme_AcknowledgeWstprseCheckboxBackground holds 25.
			/// </summary>
			public const int AcknowledgeWstprseCheckboxBackground = 2130772011;
			
			/// <summary>
			/// Element 22 of styleable.AppTheme. Its name sorts first among the DashUpdateInfo
			/// attributes, yet its value is the highest of the four, so positions come from the
			/// AppTheme index constants and not from name order.
			/// </summary>
			public const int DashUpdateInfoChecked = 2130772008;
			
			/// <summary>
			/// Element 19 of styleable.AppTheme (2130771986 + 19) and the lowest of the four
			/// DashUpdateInfo attributes.
			/// </summary>
			public const int DashUpdateInfoIngredient = 2130772005;
			
			/// <summary>
			/// Element 21 of styleable.AppTheme, between the wstprse entry at 20 and the checked
			/// entry at 22.
			/// </summary>
			public const int DashUpdateInfoNeutral = 2130772007;
			
			/// <summary>
			/// Element 20 of styleable.AppTheme, one above DashUpdateInfoIngredient.
			/// </summary>
			public const int DashUpdateInfoWstprse = 2130772006;
			
			/// <summary>
			/// Element 29 of styleable.AppTheme, the second-to-last slot.
			/// </summary>
			public const int DefaultLoadingProgressBar = 2130772015;
			
			/// <summary>
			/// Element 28 of styleable.AppTheme, directly below DefaultLoadingProgressBar.
			/// </summary>
			public const int DefaultModuleDrawerLayout = 2130772014;
			
			/// <summary>
			/// Element 30, the last of the 31 slots in styleable.AppTheme. It marks the top of that
			/// array: 2130771986 + 30 = 2130772016.
			/// </summary>
			public const int DefaultWST7DetailsMonitorButton = 2130772016;
			
			/// <summary>
			/// Element 26 of styleable.AppTheme, read with AppTheme_ErrorMessageContainer.
			/// </summary>
			public const int ErrorMessageContainer = 2130772012;
			
			/// <summary>
			/// Element 10 of styleable.AppTheme. The three IconInList half attributes take slots 10
			/// to 12, in the order left, right, top.
			/// </summary>
			public const int IconInListBackgroundHalfLeft = 2130771996;
			
			/// <summary>
			/// Element 11 of styleable.AppTheme.
			/// </summary>
			public const int IconInListBackgroundHalfRight = 2130771997;
			
			/// <summary>
			/// Element 12 of styleable.AppTheme. ShapePinIngredients follows at 13.
			/// </summary>
			public const int IconInListBackgroundHalfTop = 2130771998;
			
			/// <summary>
			/// Element 3 of styleable.AppTheme. The four whole-view icon attributes fill slots 3 to
			/// 6, ahead of the six half attributes at 7 to 12.
			/// </summary>
			public const int IconInListBackgroundView = 2130771989;
			
			/// <summary>
			/// Element 4 of styleable.AppTheme.
			/// </summary>
			public const int IconInListForegroundView = 2130771990;
			
			/// <summary>
			/// Element 7 of styleable.AppTheme. The IconLarge half attributes take 7 to 9 and come
			/// before the IconInList halves at 10 to 12, even though InList sorts before Large.
			/// </summary>
			public const int IconLargeBackgroundHalfLeft = 2130771993;
			
			/// <summary>
			/// Element 8 of styleable.AppTheme.
			/// </summary>
			public const int IconLargeBackgroundHalfRight = 2130771994;
			
			/// <summary>
			/// Element 9 of styleable.AppTheme, the last IconLarge slot.
			/// </summary>
			public const int IconLargeBackgroundHalfTop = 2130771995;
			
			/// <summary>
			/// Element 5 of styleable.AppTheme (2130771986 + 5).
			/// </summary>
			public const int IconLargeBackgroundView = 2130771991;
			
			/// <summary>
			/// Element 6 of styleable.AppTheme, the last of the whole-view icon attributes.
			/// </summary>
			public const int IconLargeForegroundView = 2130771992;
			
			/// <summary>
			/// Element 27 of styleable.AppTheme.
			/// </summary>
			public const int ListEmptyDescriptionStub = 2130772013;
			
			/// <summary>
			/// Element 23 of styleable.AppTheme, between DashUpdateInfoChecked at 22 and the
			/// acknowledge checkbox attributes at 24 and 25.
			/// </summary>
			public const int ShapePLBCounter = 2130772009;
			
			/// <summary>
			/// Element 13 of styleable.AppTheme. The pin attributes take slots 13 to 16 in the
			/// order ingredients, wstprse, ingredients small, wstprse small.
			/// </summary>
			public const int ShapePinIngredients = 2130771999;
			
			/// <summary>
			/// Element 15 of styleable.AppTheme.
			/// </summary>
			public const int ShapePinIngredientsSmall = 2130772001;
			
			/// <summary>
			/// Element 14 of styleable.AppTheme: 2130771986 + 14 = 2130772000.
			/// </summary>
			public const int ShapePinWstprse = 2130772000;
			
			/// <summary>
			/// Element 16 of styleable.AppTheme, the last pin slot.
			/// </summary>
			public const int ShapePinWstprseSmall = 2130772002;
			
			/// <summary>
			/// Element 17 of styleable.AppTheme.
			/// </summary>
			public const int UpdateInfoIngredient = 2130772003;
			
			/// <summary>
			/// Element 18 of styleable.AppTheme, directly before the DashUpdateInfo group that
			/// starts at 19.
			/// </summary>
			public const int UpdateInfoWstprse = 2130772004;
			
			/// <summary>
			/// Element 16 of styleable.DragSortListView. That array starts at 2130772017, so
			/// 2130772017 + 16 gives this value.
			/// </summary>
			public const int click_remove_id = 2130772033;
			
			/// <summary>
			/// Element 0 of styleable.DragSortListView and the lowest value in that array.
			/// </summary>
			public const int collapsed_height = 2130772017;
			
			/// <summary>
			/// Element 5 of styleable.SlidingUpPanelLayout (2130771968 + 5).
			/// </summary>
			public const int dragView = 2130771973;
			
			/// <summary>
			/// Element 10 of styleable.DragSortListView.
			/// </summary>
			public const int drag_enabled = 2130772027;
			
			/// <summary>
			/// Element 14 of styleable.DragSortListView. fling_handle_id and click_remove_id follow
			/// it at 15 and 16.
			/// </summary>
			public const int drag_handle_id = 2130772031;
			
			/// <summary>
			/// Element 1 of styleable.DragSortListView.
			/// </summary>
			public const int drag_scroll_start = 2130772018;
			
			/// <summary>
			/// Element 13 of styleable.DragSortListView.
			/// </summary>
			public const int drag_start_mode = 2130772030;
			
			/// <summary>
			/// Element 9 of styleable.DragSortListView. remove_animation_duration sits just before
			/// it at 8.
			/// </summary>
			public const int drop_animation_duration = 2130772026;
			
			/// <summary>
			/// Element 3 of styleable.SlidingUpPanelLayout.
			/// </summary>
			public const int fadeColor = 2130771971;
			
			/// <summary>
			/// Element 4 of styleable.SlidingUpPanelLayout.
			/// </summary>
			public const int flingVelocity = 2130771972;
			
			/// <summary>
			/// Element 15 of styleable.DragSortListView.
			/// </summary>
			public const int fling_handle_id = 2130772032;
			
			/// <summary>
			/// Element 6 of styleable.DragSortListView.
			/// </summary>
			public const int float_alpha = 2130772023;
			
			/// <summary>
			/// Element 3 of styleable.DragSortListView.
			/// </summary>
			public const int float_background_color = 2130772020;
			
			/// <summary>
			/// Element 8 of styleable.NumberPicker. That array starts at 2130771976, so 2130771976
			/// + 8 gives this value.
			/// </summary>
			public const int internalLayout = 2130771984;
			
			/// <summary>
			/// Element 5 of styleable.NumberPicker. The four internal size attributes take slots 4
			/// to 7 in the order min height, max height, min width, max width.
			/// </summary>
			public const int internalMaxHeight = 2130771981;
			
			/// <summary>
			/// Element 7 of styleable.NumberPicker.
			/// </summary>
			public const int internalMaxWidth = 2130771983;
			
			/// <summary>
			/// Element 4 of styleable.NumberPicker.
			/// </summary>
			public const int internalMinHeight = 2130771980;
			
			/// <summary>
			/// Element 6 of styleable.NumberPicker.
			/// </summary>
			public const int internalMinWidth = 2130771982;
			
			/// <summary>
			/// Element 2 of styleable.AppTheme, after the two text appearance attributes at 0 and
			/// 1.
			/// </summary>
			public const int mListPreferredItemHeightSmall = 2130771988;
			
			/// <summary>
			/// Element 2 of styleable.DragSortListView.
			/// </summary>
			public const int max_drag_scroll_speed = 2130772019;
			
			/// <summary>
			/// Not an element of any styleable array. It fills the one-number gap between
			/// SlidingUpPanelLayout, which ends at 2130771974, and NumberPicker, which starts at
			/// 2130771976, so no index constant refers to it.
			/// </summary>
			public const int numberPickerStyle = 2130771975;
			
			/// <summary>
			/// Element 6, the last, of styleable.SlidingUpPanelLayout.
			/// </summary>
			public const int overlay = 2130771974;
			
			/// <summary>
			/// Element 0 of styleable.SlidingUpPanelLayout and the lowest attribute ID in this
			/// class.
			/// </summary>
			public const int panelHeight = 2130771968;
			
			/// <summary>
			/// Element 2 of styleable.SlidingUpPanelLayout, between shadowHeight and fadeColor.
			/// </summary>
			public const int paralaxOffset = 2130771970;
			
			/// <summary>
			/// Element 8 of styleable.DragSortListView.
			/// </summary>
			public const int remove_animation_duration = 2130772025;
			
			/// <summary>
			/// Element 12 of styleable.DragSortListView.
			/// </summary>
			public const int remove_enabled = 2130772029;
			
			/// <summary>
			/// Element 4 of styleable.DragSortListView.
			/// </summary>
			public const int remove_mode = 2130772021;
			
			/// <summary>
			/// Element 1 of styleable.NumberPicker.
			/// </summary>
			public const int selectionDivider = 2130771977;
			
			/// <summary>
			/// Element 2 of styleable.NumberPicker.
			/// </summary>
			public const int selectionDividerHeight = 2130771978;
			
			/// <summary>
			/// Element 3 of styleable.NumberPicker.
			/// </summary>
			public const int selectionDividersDistance = 2130771979;
			
			/// <summary>
			/// Element 1 of styleable.SlidingUpPanelLayout.
			/// </summary>
			public const int shadowHeight = 2130771969;
			
			/// <summary>
			/// Element 7 of styleable.DragSortListView.
			/// </summary>
			public const int slide_shuffle_speed = 2130772024;
			
			/// <summary>
			/// Element 0 of styleable.NumberPicker and the lowest value in that array.
			/// </summary>
			public const int solidColor = 2130771976;
			
			/// <summary>
			/// Element 11 of styleable.DragSortListView.
			/// </summary>
			public const int sort_enabled = 2130772028;
			
			/// <summary>
			/// Element 8 of styleable.SwipeListView. That array starts at 2130772035, so 2130772035
			/// + 8 gives this value.
			/// </summary>
			public const int swipeActionLeft = 2130772043;
			
			/// <summary>
			/// Element 9 of styleable.SwipeListView.
			/// </summary>
			public const int swipeActionRight = 2130772044;
			
			/// <summary>
			/// Element 1 of styleable.SwipeListView.
			/// </summary>
			public const int swipeAnimationTime = 2130772036;
			
			/// <summary>
			/// Element 6 of styleable.SwipeListView.
			/// </summary>
			public const int swipeBackView = 2130772041;
			
			/// <summary>
			/// Element 4 of styleable.SwipeListView.
			/// </summary>
			public const int swipeCloseAllItemsWhenMoveList = 2130772039;
			
			/// <summary>
			/// Element 10 of styleable.SwipeListView.
			/// </summary>
			public const int swipeDrawableChecked = 2130772045;
			
			/// <summary>
			/// Element 11, the last, of styleable.SwipeListView, and the highest attribute ID in
			/// this class.
			/// </summary>
			public const int swipeDrawableUnchecked = 2130772046;
			
			/// <summary>
			/// Element 5 of styleable.SwipeListView.
			/// </summary>
			public const int swipeFrontView = 2130772040;
			
			/// <summary>
			/// Element 7 of styleable.SwipeListView.
			/// </summary>
			public const int swipeMode = 2130772042;
			
			/// <summary>
			/// Element 2 of styleable.SwipeListView.
			/// </summary>
			public const int swipeOffsetLeft = 2130772037;
			
			/// <summary>
			/// Element 3 of styleable.SwipeListView.
			/// </summary>
			public const int swipeOffsetRight = 2130772038;
			
			/// <summary>
			/// Element 0 of styleable.SwipeListView.
			/// </summary>
			public const int swipeOpenOnLongPress = 2130772035;
			
			/// <summary>
			/// Element 0 of styleable.AppTheme and the lowest value in that array.
			/// </summary>
			public const int textAppearanceSemiSmall = 2130771986;
			
			/// <summary>
			/// Element 1 of styleable.AppTheme.
			/// </summary>
			public const int textAppearanceVerySmall = 2130771987;
			
			/// <summary>
			/// Element 5 of styleable.DragSortListView.
			/// </summary>
			public const int track_drag_sort = 2130772022;
			
			/// <summary>
			/// Element 17, the last, of styleable.DragSortListView.
			/// </summary>
			public const int use_default_controller = 2130772034;
			
			/// <summary>
			/// Element 9, the last, of styleable.NumberPicker.
			/// </summary>
			public const int virtualButtonPressedDrawable = 2130771985;
			
			/// <summary>
			/// An instance carries no data. Attribute IDs are read as R.attr.panelHeight and
			/// similar.
			/// </summary>
			public attr()
			{
			}
		}
		
		/// <summary>
		/// Color resource IDs. The 33 values fill 2131099648 to 2131099680 with no gaps. Each
		/// acknowledge and pin family takes a consecutive run: the three acknowledge_ingredients
		/// colors are 2131099649 to 2131099651, and pin_ingredients follows at 2131099652 to
		/// 2131099654.
		/// </summary>
		public sealed class color
		{
			
			public const int acknowledge_ingredients_checkbox_solid = 2131099650;
			
			public const int acknowledge_ingredients_checkbox_solid_pressed = 2131099651;
			
			/// <summary>
			/// The lowest of the acknowledge_ingredients trio at 2131099649, below both solid
			/// colors even though its name sorts last.
			/// </summary>
			public const int acknowledge_ingredients_checkbox_stroke = 2131099649;
			
			public const int acknowledge_neutral_checkbox_solid = 2131099662;
			
			public const int acknowledge_neutral_checkbox_solid_pressed = 2131099663;
			
			public const int acknowledge_neutral_checkbox_stroke = 2131099661;
			
			public const int acknowledge_wstprse_checkbox_solid = 2131099656;
			
			public const int acknowledge_wstprse_checkbox_solid_pressed = 2131099657;
			
			public const int acknowledge_wstprse_checkbox_stroke = 2131099655;
			
			/// <summary>
			/// activity_glass_pane_neutral (2131099674) and activity_glass_pane_smoked (2131099675)
			/// are adjacent but separate colors. A caller picks one by name.
			/// </summary>
			public const int activity_glass_pane_neutral = 2131099674;
			
			public const int activity_glass_pane_smoked = 2131099675;
			
			public const int color_plb_reqc = 2131099667;
			
			public const int drawer_module_list_background = 2131099676;
			
			public const int info_msg_box_text = 2131099668;
			
			public const int navi_or_menue_background = 2131099680;
			
			public const int navi_or_menue_selection_item_fg = 2131099678;
			
			public const int navi_or_menue_selection_item_fg_strong = 2131099679;
			
			public const int pin_ingredients_solid = 2131099652;
			
			public const int pin_ingredients_solid_off = 2131099653;
			
			public const int pin_ingredients_solid_pale = 2131099654;
			
			public const int pin_neutral_solid = 2131099664;
			
			public const int pin_neutral_solid_off = 2131099665;
			
			public const int pin_neutral_solid_pale = 2131099666;
			
			public const int pin_wstprse_solid = 2131099658;
			
			public const int pin_wstprse_solid_off = 2131099659;
			
			public const int pin_wstprse_solid_pale = 2131099660;
			
			public const int selection_dialog_item_background = 2131099669;
			
			/// <summary>
			/// One above selection_dialog_item_background_selected (2131099670), even though its
			/// name sorts first. The selected_noalpha variant follows at 2131099672.
			/// </summary>
			public const int selection_dialog_item_background_remember = 2131099671;
			
			public const int selection_dialog_item_background_selected = 2131099670;
			
			public const int selection_dialog_item_background_selected_noalpha = 2131099672;
			
			public const int selection_list_item_background_selected_noalpha = 2131099673;
			
			/// <summary>
			/// 2131099648, the lowest color ID. It has no connection to the drawable or dimen IDs
			/// that share its name pattern.
			/// </summary>
			public const int transparent = 2131099648;
			
			public const int wst_navi_header_background = 2131099677;
			
			/// <summary>
			/// No state lives here. Colors are read as R.color.transparent and similar.
			/// </summary>
			public color()
			{
			}
		}
		
		/// <summary>
		/// Dimension IDs. Many sizes come in four named variants: plain, 075, 15 and 2. Each
		/// variant is a separate ID, and this class does not link them. The step from plain to 15
		/// is 4 for image_list_item_width (2131427335 to 2131427339) but 2 for
		/// acknowledge_checkbox_background_width (2131427353 to 2131427355), so a caller cannot
		/// derive one variant from another by arithmetic and has to name it.
		/// </summary>
		public sealed class dimen
		{
			
			public const int acknowledge_checkbox_background_height = 2131427354;
			
			public const int acknowledge_checkbox_background_height075 = 2131427421;
			
			public const int acknowledge_checkbox_background_height15 = 2131427356;
			
			public const int acknowledge_checkbox_background_height2 = 2131427358;
			
			/// <summary>
			/// The width and height variants alternate: width 2131427353, height 2131427354,
			/// width15 2131427355, height15 2131427356, width2 2131427357, height2 2131427358. The
			/// 075 pair sits far away at 2131427420 and 2131427421.
			/// </summary>
			public const int acknowledge_checkbox_background_width = 2131427353;
			
			public const int acknowledge_checkbox_background_width075 = 2131427420;
			
			public const int acknowledge_checkbox_background_width15 = 2131427355;
			
			public const int acknowledge_checkbox_background_width2 = 2131427357;
			
			public const int activity_horizontal_margin = 2131427330;
			
			public const int activity_horizontal_margin_small = 2131427332;
			
			public const int activity_vertical_margin = 2131427331;
			
			public const int activity_vertical_margin_small = 2131427333;
			
			public const int end_of_screen_give_some_room_margin = 2131427334;
			
			public const int image_detail_item_background_height = 2131427362;
			
			public const int image_detail_item_background_height075 = 2131427425;
			
			public const int image_detail_item_background_height15 = 2131427366;
			
			public const int image_detail_item_background_height2 = 2131427370;
			
			public const int image_detail_item_background_width = 2131427361;
			
			public const int image_detail_item_background_width075 = 2131427424;
			
			public const int image_detail_item_background_width075_half_neg = 2131427426;
			
			public const int image_detail_item_background_width075_half_pos = 2131427427;
			
			public const int image_detail_item_background_width15 = 2131427365;
			
			public const int image_detail_item_background_width15_half_neg = 2131427372;
			
			public const int image_detail_item_background_width15_half_pos = 2131427375;
			
			public const int image_detail_item_background_width2 = 2131427369;
			
			public const int image_detail_item_background_width2_half_neg = 2131427373;
			
			public const int image_detail_item_background_width2_half_pos = 2131427376;
			
			/// <summary>
			/// The half_neg IDs for the plain, 15 and 2 variants are 2131427371 to 2131427373, and
			/// the half_pos IDs follow at 2131427374 to 2131427376, so each variant's pos ID is
			/// three above its neg ID. The 075 pair (2131427426, 2131427427) differs by one.
			/// </summary>
			public const int image_detail_item_background_width_half_neg = 2131427371;
			
			public const int image_detail_item_background_width_half_pos = 2131427374;
			
			public const int image_detail_item_height = 2131427360;
			
			public const int image_detail_item_height075 = 2131427423;
			
			public const int image_detail_item_height15 = 2131427364;
			
			public const int image_detail_item_height2 = 2131427368;
			
			public const int image_detail_item_width = 2131427359;
			
			public const int image_detail_item_width075 = 2131427422;
			
			public const int image_detail_item_width15 = 2131427363;
			
			public const int image_detail_item_width2 = 2131427367;
			
			public const int image_list_item_background_height = 2131427338;
			
			public const int image_list_item_background_height075 = 2131427417;
			
			public const int image_list_item_background_height15 = 2131427342;
			
			public const int image_list_item_background_height2 = 2131427346;
			
			public const int image_list_item_background_width = 2131427337;
			
			public const int image_list_item_background_width075 = 2131427416;
			
			public const int image_list_item_background_width075_half_neg = 2131427418;
			
			public const int image_list_item_background_width075_half_pos = 2131427419;
			
			public const int image_list_item_background_width15 = 2131427341;
			
			public const int image_list_item_background_width15_half_neg = 2131427348;
			
			public const int image_list_item_background_width15_half_pos = 2131427351;
			
			public const int image_list_item_background_width2 = 2131427345;
			
			public const int image_list_item_background_width2_half_neg = 2131427349;
			
			public const int image_list_item_background_width2_half_pos = 2131427352;
			
			/// <summary>
			/// Same layout as the detail set. Plain, 15 and 2 half_neg take 2131427347 to
			/// 2131427349, and the matching half_pos IDs take 2131427350 to 2131427352.
			/// </summary>
			public const int image_list_item_background_width_half_neg = 2131427347;
			
			public const int image_list_item_background_width_half_pos = 2131427350;
			
			public const int image_list_item_height = 2131427336;
			
			public const int image_list_item_height075 = 2131427415;
			
			public const int image_list_item_height15 = 2131427340;
			
			public const int image_list_item_height2 = 2131427344;
			
			public const int image_list_item_width = 2131427335;
			
			/// <summary>
			/// The first of the 075 variants. All 25 of them sit together from 2131427414 to
			/// 2131427438, above every other dimension ID, instead of next to their plain partners.
			/// </summary>
			public const int image_list_item_width075 = 2131427414;
			
			public const int image_list_item_width15 = 2131427339;
			
			public const int image_list_item_width2 = 2131427343;
			
			public const int pin_for_ingredients_heigth = 2131427378;
			
			public const int pin_for_ingredients_heigth075 = 2131427429;
			
			public const int pin_for_ingredients_heigth15 = 2131427382;
			
			public const int pin_for_ingredients_heigth2 = 2131427386;
			
			public const int pin_for_ingredients_small_heigth = 2131427390;
			
			public const int pin_for_ingredients_small_heigth075 = 2131427433;
			
			public const int pin_for_ingredients_small_heigth15 = 2131427394;
			
			public const int pin_for_ingredients_small_heigth2 = 2131427398;
			
			public const int pin_for_ingredients_small_width = 2131427389;
			
			public const int pin_for_ingredients_small_width075 = 2131427432;
			
			public const int pin_for_ingredients_small_width15 = 2131427393;
			
			public const int pin_for_ingredients_small_width2 = 2131427397;
			
			/// <summary>
			/// Pin sizes use blocks of four: ingredients width and heigth, then wstprse width and
			/// heigth. The plain block is 2131427377 to 2131427380, the 15 block 2131427381 to
			/// 2131427384, and the 2 block 2131427385 to 2131427388.
			/// </summary>
			public const int pin_for_ingredients_width = 2131427377;
			
			public const int pin_for_ingredients_width075 = 2131427428;
			
			public const int pin_for_ingredients_width15 = 2131427381;
			
			public const int pin_for_ingredients_width2 = 2131427385;
			
			public const int pin_for_wstprse_heigth = 2131427380;
			
			public const int pin_for_wstprse_heigth075 = 2131427431;
			
			public const int pin_for_wstprse_heigth15 = 2131427384;
			
			public const int pin_for_wstprse_heigth2 = 2131427388;
			
			public const int pin_for_wstprse_small_heigth = 2131427392;
			
			public const int pin_for_wstprse_small_heigth075 = 2131427435;
			
			public const int pin_for_wstprse_small_heigth15 = 2131427396;
			
			public const int pin_for_wstprse_small_heigth2 = 2131427400;
			
			public const int pin_for_wstprse_small_width = 2131427391;
			
			public const int pin_for_wstprse_small_width075 = 2131427434;
			
			public const int pin_for_wstprse_small_width15 = 2131427395;
			
			public const int pin_for_wstprse_small_width2 = 2131427399;
			
			public const int pin_for_wstprse_width = 2131427379;
			
			public const int pin_for_wstprse_width075 = 2131427430;
			
			public const int pin_for_wstprse_width15 = 2131427383;
			
			public const int pin_for_wstprse_width2 = 2131427387;
			
			/// <summary>
			/// The pin margin variants plain, 15 and 2 are 2131427404 to 2131427406. The small
			/// margins follow at 2131427407 to 2131427409, and the two 075 margins are 2131427437
			/// and 2131427438.
			/// </summary>
			public const int pin_horizontal_margin = 2131427404;
			
			public const int pin_horizontal_margin075 = 2131427437;
			
			public const int pin_horizontal_margin15 = 2131427405;
			
			public const int pin_horizontal_margin2 = 2131427406;
			
			public const int pin_horizontal_small_margin = 2131427407;
			
			public const int pin_horizontal_small_margin075 = 2131427438;
			
			public const int pin_horizontal_small_margin15 = 2131427408;
			
			public const int pin_horizontal_small_margin2 = 2131427409;
			
			/// <summary>
			/// The plain, 15 and 2 widths are consecutive (2131427401 to 2131427403). The 075 width
			/// is 2131427436.
			/// </summary>
			public const int small_update_info_width = 2131427401;
			
			public const int small_update_info_width075 = 2131427436;
			
			public const int small_update_info_width15 = 2131427402;
			
			public const int small_update_info_width2 = 2131427403;
			
			public const int small_value_horizontal_padding = 2131427410;
			
			public const int small_value_vertical_padding = 2131427411;
			
			/// <summary>
			/// 2131427328, the lowest dimension ID. test_dimension_dpi_module_list_row follows at
			/// 2131427329.
			/// </summary>
			public const int test_dimension_dpi = 2131427328;
			
			public const int test_dimension_dpi_module_list_row = 2131427329;
			
			public const int wide_value_horizontal_padding = 2131427412;
			
			public const int wide_value_vertical_padding = 2131427413;
			
			/// <summary>
			/// Instances hold nothing. Dimensions are read as R.dimen.image_list_item_width and
			/// similar.
			/// </summary>
			public dimen()
			{
			}
		}
		
		/// <summary>
		/// Drawable IDs. Each line's value is one above the line before, from 2130837504 to
		/// 2130837680, so the 177 names map to consecutive numbers in listed order. For example,
		/// ic_launcher is the 94th line, and 2130837504 + 93 = 2130837597.
		/// </summary>
		public sealed class drawable
		{
			
			public const int ab_solid_blue_background = 2130837504;
			
			public const int above_shadow = 2130837505;
			
			/// <summary>
			/// allergen_1000 (2130837506) and allergen_10002 (2130837507) are adjacent IDs. Across
			/// the set, each plain name is followed by its 2-suffixed name, ending with
			/// allergen_10132 at 2130837533, so 28 allergen IDs sit between above_shadow and
			/// below_shadow.
			/// </summary>
			public const int allergen_1000 = 2130837506;
			
			public const int allergen_10002 = 2130837507;
			
			public const int allergen_1001 = 2130837508;
			
			public const int allergen_10012 = 2130837509;
			
			public const int allergen_1002 = 2130837510;
			
			public const int allergen_10022 = 2130837511;
			
			public const int allergen_1003 = 2130837512;
			
			public const int allergen_10032 = 2130837513;
			
			public const int allergen_1004 = 2130837514;
			
			public const int allergen_10042 = 2130837515;
			
			public const int allergen_1005 = 2130837516;
			
			public const int allergen_10052 = 2130837517;
			
			public const int allergen_1006 = 2130837518;
			
			public const int allergen_10062 = 2130837519;
			
			public const int allergen_1007 = 2130837520;
			
			public const int allergen_10072 = 2130837521;
			
			public const int allergen_1008 = 2130837522;
			
			public const int allergen_10082 = 2130837523;
			
			public const int allergen_1009 = 2130837524;
			
			public const int allergen_10092 = 2130837525;
			
			public const int allergen_1010 = 2130837526;
			
			public const int allergen_10102 = 2130837527;
			
			public const int allergen_1011 = 2130837528;
			
			public const int allergen_10112 = 2130837529;
			
			public const int allergen_1012 = 2130837530;
			
			public const int allergen_10122 = 2130837531;
			
			public const int allergen_1013 = 2130837532;
			
			public const int allergen_10132 = 2130837533;
			
			public const int below_shadow = 2130837534;
			
			public const int button_common_blau_default = 2130837535;
			
			public const int button_common_blau_default_focused = 2130837536;
			
			public const int button_common_blau_default_pressed = 2130837537;
			
			public const int button_common_blau_disabled = 2130837538;
			
			public const int button_common_blau_disabled_focused = 2130837539;
			
			public const int button_common_grau_default = 2130837540;
			
			public const int button_common_grau_default_focused = 2130837541;
			
			public const int button_common_grau_default_pressed = 2130837542;
			
			public const int button_common_grau_disabled = 2130837543;
			
			public const int check_ingredients_default = 2130837544;
			
			public const int check_ingredients_pressed = 2130837545;
			
			public const int check_neutral_default = 2130837546;
			
			public const int check_wstprse_default = 2130837547;
			
			public const int check_wstprse_pressed = 2130837548;
			
			public const int checked_ingredients_green = 2130837549;
			
			public const int drawer_shadow = 2130837550;
			
			public const int ic_action_about_dark_bg = 2130837551;
			
			public const int ic_action_about_light_bg = 2130837552;
			
			public const int ic_action_accept_dark_bg = 2130837553;
			
			public const int ic_action_accept_light_bg = 2130837554;
			
			public const int ic_action_add_to_queue_dark_bg = 2130837555;
			
			public const int ic_action_add_to_queue_light_bg = 2130837556;
			
			public const int ic_action_alarms_dark_bg = 2130837557;
			
			public const int ic_action_alarms_light_bg = 2130837558;
			
			public const int ic_action_cancel_dark_bg = 2130837559;
			
			public const int ic_action_cancel_light_bg = 2130837560;
			
			public const int ic_action_collection_dark_bg = 2130837561;
			
			public const int ic_action_collection_light_bg = 2130837562;
			
			public const int ic_action_edit_dark_bg = 2130837563;
			
			public const int ic_action_edit_light_bg = 2130837564;
			
			public const int ic_action_error_light_bg = 2130837565;
			
			public const int ic_action_expand_dark_bg = 2130837566;
			
			public const int ic_action_expand_light_bg = 2130837567;
			
			public const int ic_action_group_light_bg = 2130837568;
			
			public const int ic_action_help_light_bg = 2130837569;
			
			public const int ic_action_important_dark_bg = 2130837570;
			
			public const int ic_action_important_light_bg = 2130837571;
			
			public const int ic_action_make_available_offline_dark_bg = 2130837572;
			
			public const int ic_action_make_available_offline_light_bg = 2130837573;
			
			public const int ic_action_new_dark_bg = 2130837574;
			
			public const int ic_action_new_light_bg = 2130837575;
			
			public const int ic_action_next_item_dark_bg = 2130837576;
			
			public const int ic_action_next_item_light_bg = 2130837577;
			
			public const int ic_action_person_dark_bg = 2130837578;
			
			public const int ic_action_person_light_bg = 2130837579;
			
			public const int ic_action_refresh_dark_bg = 2130837580;
			
			public const int ic_action_refresh_light_bg = 2130837581;
			
			public const int ic_action_remove_light_bg = 2130837582;
			
			public const int ic_action_save_dark_bg = 2130837583;
			
			public const int ic_action_save_light_bg = 2130837584;
			
			public const int ic_action_search_dark_bg = 2130837585;
			
			public const int ic_action_search_light_bg = 2130837586;
			
			public const int ic_action_secure_dark_bg = 2130837587;
			
			public const int ic_action_secure_light_bg = 2130837588;
			
			public const int ic_action_settings_dark_bg = 2130837589;
			
			public const int ic_action_settings_light_bg = 2130837590;
			
			public const int ic_action_sort_by_size = 2130837591;
			
			public const int ic_action_view_as_list_dark_bg = 2130837592;
			
			public const int ic_action_view_as_list_light_bg = 2130837593;
			
			public const int ic_action_warning_light_bg = 2130837594;
			
			public const int ic_drawer = 2130837595;
			
			public const int ic_haken = 2130837596;
			
			public const int ic_launcher = 2130837597;
			
			public const int ic_menu_moreoverflow_normal_holo_dark = 2130837598;
			
			public const int ic_menu_moreoverflow_normal_holo_light = 2130837599;
			
			public const int ic_navigation_drawer = 2130837600;
			
			public const int ic_ping_logo = 2130837601;
			
			public const int ic_plus_4dark_bg = 2130837602;
			
			/// <summary>
			/// Its value, 2130837603, follows ic_plus_4dark_bg (2130837602) even though its name
			/// would sort earlier. Only the position in this list tracks the value, not the name.
			/// </summary>
			public const int ic_brarivan_logo = 2130837603;
			
			public const int ic_stat_ping_notification_info = 2130837604;
			
			public const int ic_stat_ping_notification_price = 2130837605;
			
			public const int ic_stat_ping_notification_price02 = 2130837606;
			
			public const int ic_wst7ph = 2130837607;
			
			public const int ic_wstprse_arrow_down = 2130837608;
			
			public const int ic_wstprse_arrow_up = 2130837609;
			
			public const int item_background_holo_dark = 2130837610;
			
			public const int item_background_holo_light = 2130837611;
			
			public const int list_focused_holo = 2130837612;
			
			public const int list_longpressed_holo = 2130837613;
			
			public const int list_pressed_holo_dark = 2130837614;
			
			public const int list_pressed_holo_light = 2130837615;
			
			public const int list_selector_background_transition_holo_dark = 2130837616;
			
			public const int list_selector_background_transition_holo_light = 2130837617;
			
			public const int list_selector_disabled_holo_dark = 2130837618;
			
			public const int list_selector_disabled_holo_light = 2130837619;
			
			public const int listrow_item_back = 2130837620;
			
			public const int np_numberpicker_selection_divider = 2130837621;
			
			public const int shape_acknowledge_ingredients_checkbox_background = 2130837622;
			
			public const int shape_acknowledge_ingredients_checkbox_background_default = 2130837623;
			
			public const int shape_acknowledge_ingredients_checkbox_background_pressed = 2130837624;
			
			public const int shape_acknowledge_neutral_checkbox_background = 2130837625;
			
			public const int shape_acknowledge_neutral_checkbox_background_default = 2130837626;
			
			public const int shape_acknowledge_neutral_checkbox_background_pressed = 2130837627;
			
			public const int shape_acknowledge_wstprse_checkbox_background = 2130837628;
			
			public const int shape_acknowledge_wstprse_checkbox_background_default = 2130837629;
			
			public const int shape_acknowledge_wstprse_checkbox_background_pressed = 2130837630;
			
			public const int shape_button_common_blau = 2130837631;
			
			public const int shape_button_common_grau = 2130837632;
			
			public const int shape_button_monitor_neutral = 2130837633;
			
			public const int shape_button_monitor_neutral_default = 2130837634;
			
			public const int shape_button_monitor_neutral_default_divider_left = 2130837635;
			
			public const int shape_button_monitor_neutral_divider_left = 2130837636;
			
			public const int shape_button_monitor_neutral_pressed = 2130837637;
			
			public const int shape_check_ingredients = 2130837638;
			
			public const int shape_check_wstprse = 2130837639;
			
			public const int shape_edittext_curved_corners = 2130837640;
			
			public const int shape_edittext_curved_corners_bottom = 2130837641;
			
			public const int shape_edittext_curved_corners_top = 2130837642;
			
			public const int shape_error_message_box = 2130837643;
			
			public const int shape_horizontal_divider = 2130837644;
			
			public const int shape_horizontal_divider_dashed = 2130837645;
			
			public const int shape_image_detail_item_background = 2130837646;
			
			public const int shape_image_detail_item_background_faded = 2130837647;
			
			public const int shape_image_detail_item_foreground = 2130837648;
			
			public const int shape_image_detail_item_foreground_default = 2130837649;
			
			public const int shape_image_detail_item_foreground_pressed = 2130837650;
			
			public const int shape_image_list_item_background = 2130837651;
			
			public const int shape_image_list_item_background_faded = 2130837652;
			
			public const int shape_image_list_item_background_faded_default = 2130837653;
			
			public const int shape_image_list_item_background_faded_pressed = 2130837654;
			
			public const int shape_imagebutton_default = 2130837655;
			
			public const int shape_info_message_box = 2130837656;
			
			public const int shape_layout_progresscontainer = 2130837657;
			
			public const int shape_linearlayout_searchsuggestions = 2130837658;
			
			public const int shape_linearlayout_titlescreen = 2130837659;
			
			public const int shape_pin_ingredients_off = 2130837660;
			
			public const int shape_pin_ingredients_on = 2130837661;
			
			public const int shape_pin_wstprse_off = 2130837662;
			
			public const int shape_pin_wstprse_on = 2130837663;
			
			public const int shape_table_row_odd_color = 2130837664;
			
			public const int shape_textview_round_gray = 2130837665;
			
			public const int shape_textview_round_gray_default = 2130837666;
			
			public const int shape_textview_round_gray_pressed = 2130837667;
			
			public const int spinner_ab_default_holo_dark_am = 2130837668;
			
			public const int spinner_ab_default_holo_light_am = 2130837669;
			
			public const int spinner_ab_disabled_holo_dark_am = 2130837670;
			
			public const int spinner_ab_disabled_holo_light_am = 2130837671;
			
			/// <summary>
			/// Each search input icon has plain, _15 and _20 variants on three consecutive IDs:
			/// 2130837672 to 2130837674 for the barcode icon, 2130837675 to 2130837677 for the mic
			/// icon, and 2130837678 to 2130837680 for the search icon.
			/// </summary>
			public const int wst7_search_input_barcode_icon = 2130837672;
			
			public const int wst7_search_input_barcode_icon_15 = 2130837673;
			
			public const int wst7_search_input_barcode_icon_20 = 2130837674;
			
			public const int wst7_search_input_mic_icon = 2130837675;
			
			public const int wst7_search_input_mic_icon_15 = 2130837676;
			
			public const int wst7_search_input_mic_icon_20 = 2130837677;
			
			public const int wst7_search_input_search_icon = 2130837678;
			
			public const int wst7_search_input_search_icon_15 = 2130837679;
			
			public const int wst7_search_input_search_icon_20 = 2130837680;
			
			/// <summary>
			/// An instance carries no data. Drawables are read through the type, as in
			/// R.drawable.ic_launcher.
			/// </summary>
			public drawable()
			{
			}
		}
		
		/// <summary>
		/// View and tag IDs. Several names here also appear in other nested classes with different
		/// numbers: ekp4ekl_detail_fragment is 2131165396 here but 2130903149 in layout. The class
		/// qualifier, not the name alone, decides which resource a lookup gets.
		/// </summary>
		public sealed class id
		{
			
			public const int TAG_ITEM_VIEW_TYPE = 2131165201;
			
			public const int aboAcceptIngredientUpdateBean = 2131165211;
			
			public const int abo_list_row_btn_acknowledge_0 = 2131165214;
			
			public const int abo_result_empty = 2131165229;
			
			public const int abo_result_fragment = 2131165231;
			
			public const int abo_result_list = 2131165228;
			
			public const int abo_result_sliding_menue_items = 2131165230;
			
			public const int abo_result_switcher = 2131165227;
			
			public const int abolistrow_aboname = 2131165224;
			
			public const int abolistrow_back = 2131165213;
			
			public const int abolistrow_front = 2131165215;
			
			public const int abolistrow_front_noswipe = 2131165216;
			
			public const int abolistrow_icon = 2131165219;
			
			public const int abolistrow_icon_background = 2131165218;
			
			public const int abolistrow_icon_container = 2131165217;
			
			public const int abolistrow_ingredients_pin = 2131165221;
			
			public const int abolistrow_lifname = 2131165223;
			
			public const int abolistrow_pake_paki = 2131165225;
			
			public const int abolistrow_prse_wrg_from = 2131165226;
			
			public const int abolistrow_status_counter_container = 2131165220;
			
			public const int abolistrow_wstprse_pin = 2131165222;
			
			public const int action_abo_show_sliding_menue = 2131165595;
			
			public const int action_bst_show_sliding_menue = 2131165596;
			
			public const int action_ekl0_view_show_sliding_menue = 2131165598;
			
			public const int action_ekl_show_sliding_menue = 2131165599;
			
			public const int action_ekp0_view_show_sliding_menue = 2131165600;
			
			public const int action_ekp_show_sliding_menue = 2131165601;
			
			public const int action_new = 2131165597;
			
			public const int action_wst7_detail_navi_show_sliding_menue = 2131165602;
			
			public const int activitySlidingMenueCancel = 2131165207;
			
			public const int activity_abo_result_loading_percent = 2131165233;
			
			public const int activity_abo_result_loading_screen = 2131165232;
			
			/// <summary>
			/// Shares its name with layout.activity_glass_layer (2130903063). Passing this view ID
			/// where a layout ID is expected would look up a different resource.
			/// </summary>
			public const int activity_glass_layer = 2131165204;
			
			public const int activity_progress_pane_container = 2131165187;
			
			public const int activity_progress_pane_switcher = 2131165186;
			
			public const int activity_warning_msg_box = 2131165188;
			
			public const int both = 2131165195;
			
			public const int bspAdd2BasketBean = 2131165210;
			
			public const int bspMeOnClickPosition = 2131165203;
			
			public const int bsp_list_row_btn_bspme_0 = 2131165291;
			
			public const int bsp_list_row_btn_remove = 2131165290;
			
			public const int bsp_me_picker_pake = 2131165299;
			
			public const int bsp_me_picker_paki = 2131165300;
			
			public const int bsp_result_bst_header_coldstore_tv = 2131165304;
			
			public const int bsp_result_bst_header_switcher = 2131165303;
			
			public const int bsp_result_content_container = 2131165305;
			
			public const int bsp_result_content_remark_header = 2131165317;
			
			public const int bsp_result_content_remark_txt = 2131165318;
			
			public const int bsp_result_content_submit_btn = 2131165319;
			
			public const int bsp_result_content_submit_success_bskid = 2131165321;
			
			public const int bsp_result_content_submit_success_btn = 2131165322;
			
			public const int bsp_result_content_submit_success_switcher = 2131165320;
			
			public const int bsp_result_content_submit_switcher = 2131165314;
			
			public const int bsp_result_content_submit_switcher_1 = 2131165315;
			
			public const int bsp_result_content_submit_switcher_2 = 2131165316;
			
			public const int bsp_result_empty = 2131165312;
			
			public const int bsp_result_fragment = 2131165235;
			
			public const int bsp_result_header = 2131165302;
			
			public const int bsp_result_header_add_bsp_layout = 2131165306;
			
			/// <summary>
			/// The list view ID 2131165311. layout.bsp_result_list, a different resource, is
			/// 2130903090.
			/// </summary>
			public const int bsp_result_list = 2131165311;
			
			public const int bsp_result_list_btn_search_ean = 2131165309;
			
			public const int bsp_result_list_btn_search_mic = 2131165308;
			
			public const int bsp_result_list_tv_search = 2131165307;
			
			public const int bsp_result_sliding_menue_items = 2131165313;
			
			public const int bsp_result_submit_select_ldate_lbl = 2131165324;
			
			public const int bsp_result_submit_select_ldate_navi_icon = 2131165323;
			
			public const int bsp_result_switcher = 2131165310;
			
			public const int bsplistrow_back = 2131165289;
			
			public const int bsplistrow_bspme = 2131165295;
			
			public const int bsplistrow_bspname = 2131165296;
			
			public const int bsplistrow_front = 2131165292;
			
			public const int bsplistrow_front_noswipe = 2131165293;
			
			public const int bsplistrow_group = 2131165294;
			
			public const int bsplistrow_pake_paki = 2131165297;
			
			public const int bsplistrow_prse_wrg_from = 2131165298;
			
			public const int bst_result_empty = 2131165336;
			
			public const int bst_result_fragment = 2131165236;
			
			public const int bst_result_list = 2131165335;
			
			public const int bst_result_switcher = 2131165334;
			
			public const int bstlistrow_count = 2131165330;
			
			public const int bstlistrow_icon = 2131165327;
			
			public const int bstlistrow_icon_background = 2131165326;
			
			public const int bstlistrow_icon_container = 2131165325;
			
			public const int bstlistrow_lfknr = 2131165331;
			
			public const int bstlistrow_lifname = 2131165333;
			
			public const int bstlistrow_stmp = 2131165329;
			
			public const int bstlistrow_stmp_count_container = 2131165328;
			
			public const int bstlistrow_sum = 2131165332;
			
			public const int btnCopyButton = 2131165274;
			
			public const int btnEMAILButton = 2131165273;
			
			public const int btnGuestButton = 2131165259;
			
			public const int btnRatingLaterButton = 2131165267;
			
			public const int btnRatingNeverButton = 2131165268;
			
			public const int btnRatingYesButton = 2131165266;
			
			public const int btnRegisterButton = 2131165261;
			
			public const int btnResetPwdButton = 2131165260;
			
			public const int btnSignInButton = 2131165257;
			
			public const int btnUpdateLaterButton = 2131165271;
			
			public const int btnUpdateYesButton = 2131165270;
			
			public const int btnWebButton = 2131165272;
			
			public const int choice = 2131165200;
			
			public const int clickRemove = 2131165189;
			
			public const int column1 = 2131165481;
			
			public const int column2 = 2131165482;
			
			/// <summary>
			/// column1 and column2 are 2131165481 and 2131165482, but column3 is 2131165497, so
			/// only the names form a series and the values cannot be stepped through.
			/// </summary>
			public const int column3 = 2131165497;
			
			public const int dashboard_fragment = 2131165237;
			
			public const int dashboard_info_ingredient = 2131165339;
			
			public const int dashboard_info_ingredient_neutral = 2131165340;
			
			public const int dashboard_info_ingredients_being_watched = 2131165342;
			
			public const int dashboard_info_wstprse = 2131165344;
			
			public const int dashboard_info_wstprse_being_watched = 2131165347;
			
			public const int dashboard_info_wstprse_neutral = 2131165345;
			
			public const int dismiss = 2131165199;
			
			public const int drawer_layout = 2131165348;
			
			public const int ekl0_edit_result_btn_container = 2131165357;
			
			public const int ekl0_result_empty = 2131165366;
			
			public const int ekl0_result_fragment = 2131165238;
			
			public const int ekl0_result_list = 2131165358;
			
			public const int ekl0_result_sliding_menue_items = 2131165359;
			
			public const int ekl0_select_ekl_check_preferred = 2131165361;
			
			public const int ekl0_select_ekl_check_preferred_c = 2131165360;
			
			public const int ekl0_select_ekl_list = 2131165362;
			
			public const int ekl0_spinner_4_ekp0 = 2131165577;
			
			public const int ekl0listrow_click_remove = 2131165355;
			
			public const int ekl0listrow_drag_handle = 2131165354;
			
			public const int ekl0listrow_eklname = 2131165356;
			
			public const int ekl0listrow_status_counter_container = 2131165363;
			
			public const int ekl0listrow_updateinfo_ingredient = 2131165364;
			
			public const int ekl0listrow_updateinfo_wstprse = 2131165365;
			
			public const int ekl_result_empty = 2131165373;
			
			public const int ekl_result_fragment = 2131165239;
			
			public const int ekl_result_header = 2131165370;
			
			public const int ekl_result_list = 2131165372;
			
			public const int ekl_result_sliding_menue_items = 2131165374;
			
			public const int ekl_result_switcher = 2131165371;
			
			public const int ekl_spinner_4_ekp = 2131165576;
			
			public const int ekl_spinner_4_ell = 2131165574;
			
			public const int ekl_spinner_4lkd = 2131165575;
			
			public const int ekllistrow_eklname = 2131165369;
			
			public const int ekllistrow_icon = 2131165367;
			
			public const int ekllistrow_lifname = 2131165368;
			
			public const int ekp0_edit_result_btn_container = 2131165381;
			
			public const int ekp0_result_empty = 2131165395;
			
			public const int ekp0_result_fragment = 2131165240;
			
			public const int ekp0_result_header = 2131165394;
			
			public const int ekp0_result_list = 2131165382;
			
			public const int ekp0_result_sliding_menue_items = 2131165383;
			
			public const int ekp0listrow_click_edit = 2131165377;
			
			public const int ekp0listrow_click_remove = 2131165378;
			
			public const int ekp0listrow_drag_handle = 2131165375;
			
			public const int ekp0listrow_ekpname = 2131165380;
			
			public const int ekp0listrow_ingredients_pin = 2131165390;
			
			public const int ekp0listrow_lifname = 2131165379;
			
			public const int ekp0listrow_pake_paki = 2131165392;
			
			public const int ekp0listrow_prse_wrg_from = 2131165393;
			
			public const int ekp0listrow_right_icons_container = 2131165376;
			
			public const int ekp0listrow_status_counter_container = 2131165389;
			
			public const int ekp0listrow_wstprse_pin = 2131165391;
			
			public const int ekp0view_list_row_btn_bspme_0 = 2131165386;
			
			public const int ekp0view_list_row_btn_lkd_select = 2131165385;
			
			public const int ekp0viewlistrow_back = 2131165384;
			
			public const int ekp0viewlistrow_front = 2131165387;
			
			public const int ekp0viewlistrow_front_noswipe = 2131165388;
			
			public const int ekp4ekl_detail_fragment = 2131165396;
			
			public const int ekp4ekl_detail_navilist_fragment = 2131165242;
			
			public const int ekp4ekl_detail_navilist_incl = 2131165241;
			
			public const int ekp4ekl_detail_navilist_list = 2131165399;
			
			public const int ekp4ekl_detail_viewpager_incl = 2131165243;
			
			public const int ekp4ekl_detail_viewpager_shadow = 2131165244;
			
			public const int ekp4ekl_spinner_4_ell = 2131165397;
			
			public const int ekp4ekl_spinner_4lkd = 2131165398;
			
			public const int ekpAdd2BasketBean = 2131165209;
			
			public const int ekp_list_row_btn_bspme_0 = 2131165403;
			
			public const int ekp_result_empty = 2131165414;
			
			public const int ekp_result_fragment = 2131165245;
			
			public const int ekp_result_header = 2131165412;
			
			public const int ekp_result_list = 2131165400;
			
			public const int ekp_result_sliding_menue_items = 2131165415;
			
			public const int ekp_result_switcher = 2131165413;
			
			public const int ekplistrow_back = 2131165401;
			
			public const int ekplistrow_ekpname = 2131165409;
			
			public const int ekplistrow_front = 2131165402;
			
			public const int ekplistrow_front_noswipe = 2131165404;
			
			public const int ekplistrow_group = 2131165408;
			
			public const int ekplistrow_ingredients_pin = 2131165406;
			
			public const int ekplistrow_pake_paki = 2131165410;
			
			public const int ekplistrow_prse_wrg_from = 2131165411;
			
			public const int ekplistrow_status_pin_container = 2131165405;
			
			public const int ekplistrow_wstprse_pin = 2131165407;
			
			public const int eks_detail_empty_no_lkds = 2131165420;
			
			public const int eks_detail_empty_no_wst_rows = 2131165421;
			
			public const int eks_detail_fragment = 2131165246;
			
			public const int eks_detail_header = 2131165416;
			
			public const int eks_detail_list = 2131165419;
			
			public const int eks_detail_list_bst_txt = 2131165434;
			
			public const int eks_detail_list_picker_bst_clickrow = 2131165431;
			
			public const int eks_detail_list_picker_esa_clickrow = 2131165436;
			
			public const int eks_detail_list_picker_esa_navi_icon = 2131165437;
			
			public const int eks_detail_list_picker_esa_spinner = 2131165438;
			
			public const int eks_detail_list_picker_esa_switcher = 2131165439;
			
			public const int eks_detail_list_picker_esa_txt_off = 2131165440;
			
			public const int eks_detail_list_picker_esa_txt_on = 2131165441;
			
			public const int eks_detail_list_picker_esp_clickrow = 2131165442;
			
			public const int eks_detail_list_toggle_bst_monitor_progress = 2131165435;
			
			public const int eks_detail_list_toggle_bst_navi_icon = 2131165432;
			
			public const int eks_detail_list_toggle_bst_progress_switch = 2131165433;
			
			public const int eks_detail_list_toggle_esp_monitor_progress = 2131165448;
			
			public const int eks_detail_list_toggle_esp_monitor_switcher = 2131165445;
			
			public const int eks_detail_list_toggle_esp_monitor_txt_off = 2131165446;
			
			public const int eks_detail_list_toggle_esp_monitor_txt_on = 2131165447;
			
			public const int eks_detail_list_toggle_esp_navi_icon = 2131165443;
			
			public const int eks_detail_list_toggle_esp_progress_switch = 2131165444;
			
			public const int eks_detail_wstprse_checkbox = 2131165417;
			
			public const int eks_detail_wstprse_checktxt = 2131165418;
			
			public const int eksdetail_list_row_custno_val = 2131165427;
			
			public const int eksdetail_list_row_esp_esa_container = 2131165430;
			
			public const int eksdetail_list_row_wstpake1_val = 2131165429;
			
			public const int eksdetail_list_row_wstpake_val = 2131165428;
			
			public const int eksdetail_list_row_wstprse_pin = 2131165422;
			
			public const int eksdetail_list_row_wstprse_przarrow = 2131165424;
			
			public const int eksdetail_list_row_wstprse_przdiff = 2131165425;
			
			public const int eksdetail_list_row_wstprse_przdiff_container = 2131165423;
			
			public const int eksdetail_list_row_wstprse_val = 2131165426;
			
			public const int etPass = 2131165255;
			
			public const int etPrompt = 2131165509;
			
			public const int etTrialsExceededCounter = 2131165258;
			
			public const int etTrialsExceededSwitcher = 2131165256;
			
			public const int etUserName = 2131165254;
			
			public const int flingRemove = 2131165190;
			
			public const int frameLayout1 = 2131165264;
			
			public const int left = 2131165197;
			
			public const int left_drawer = 2131165349;
			
			public const int left_drawer_list = 2131165351;
			
			public const int left_drawer_list_ext = 2131165350;
			
			public const int left_drawer_v8btn_open_switch = 2131165352;
			
			public const int left_drawer_v8button_open = 2131165353;
			
			public const int lif_result_empty = 2131165456;
			
			public const int lif_result_fragment = 2131165247;
			
			public const int lif_result_list = 2131165455;
			
			public const int lif_result_switcher = 2131165454;
			
			public const int lif_select_ell_check_preferred = 2131165458;
			
			public const int lif_select_ell_check_preferred_c = 2131165457;
			
			public const int lif_select_ell_list = 2131165459;
			
			public const int lif_select_lkd_check_preferred = 2131165461;
			
			public const int lif_select_lkd_check_preferred_c = 2131165460;
			
			public const int lif_select_lkd_list = 2131165462;
			
			public const int liflistrow_icon = 2131165451;
			
			public const int liflistrow_icon_background = 2131165450;
			
			public const int liflistrow_icon_container = 2131165449;
			
			public const int liflistrow_lifname = 2131165452;
			
			public const int liflistrow_lifname2 = 2131165453;
			
			public const int loading_per_name_switcher = 2131165248;
			
			public const int loading_per_name_txt = 2131165249;
			
			public const int mobile2WebSwitcher = 2131165202;
			
			public const int none = 2131165194;
			
			public const int np__decrement = 2131165185;
			
			/// <summary>
			/// 2131165184, the lowest ID in this class. np__decrement is one above it at
			/// 2131165185.
			/// </summary>
			public const int np__increment = 2131165184;
			
			public const int np__numberpicker_input = 2131165463;
			
			/// <summary>
			/// Differs only in case from styleable.NumberPicker, which is an int[]. C# names are
			/// case-sensitive, so the two never collide, and R.id.numberPicker is a single view ID.
			/// </summary>
			public const int numberPicker = 2131165301;
			
			/// <summary>
			/// onDown, onMove and onLongPress take 2131165191 to 2131165193 in that order, which is
			/// not their name order. Refer to each by name.
			/// </summary>
			public const int onDown = 2131165191;
			
			public const int onLongPress = 2131165193;
			
			public const int onMove = 2131165192;
			
			public const int prd_detail_common_brand_icon = 2131165468;
			
			public const int prd_detail_common_brand_icon_background = 2131165467;
			
			public const int prd_detail_common_brand_icon_container = 2131165466;
			
			public const int prd_detail_common_brand_val = 2131165470;
			
			public const int prd_detail_common_fragment = 2131165262;
			
			public const int prd_detail_common_general_header = 2131165479;
			
			public const int prd_detail_common_manufacturer_val = 2131165469;
			
			public const int prd_detail_common_palette_header = 2131165483;
			
			public const int prd_detail_common_row_certifications_banner_icon = 2131165476;
			
			public const int prd_detail_common_row_certifications_banner_icon_background = 2131165475;
			
			public const int prd_detail_common_row_certifications_banner_icon_container = 2131165474;
			
			public const int prd_detail_common_row_certifications_banner_item_container = 2131165478;
			
			public const int prd_detail_common_row_certifications_banner_lbl = 2131165477;
			
			public const int prd_detail_common_trading_unit_header = 2131165485;
			
			public const int prd_detail_common_unit_pack_header = 2131165487;
			
			public const int prd_detail_ingredients_acknowledge_checkbox = 2131165492;
			
			public const int prd_detail_ingredients_acknowledge_header = 2131165491;
			
			public const int prd_detail_ingredients_acknowledge_header_val = 2131165493;
			
			public const int prd_detail_ingredients_acknowledge_msg_val = 2131165494;
			
			public const int prd_detail_ingredients_allergens_banner_icon = 2131165500;
			
			public const int prd_detail_ingredients_allergens_banner_icon_background = 2131165499;
			
			public const int prd_detail_ingredients_allergens_banner_icon_container = 2131165498;
			
			public const int prd_detail_ingredients_allergens_banner_item_container = 2131165502;
			
			public const int prd_detail_ingredients_allergens_banner_lbl = 2131165501;
			
			public const int prd_detail_ingredients_fragment = 2131165263;
			
			public const int prddetail_common_manufacturer_row_container = 2131165465;
			
			public const int prddetail_common_row_general_table = 2131165480;
			
			public const int prddetail_common_row_header = 2131165473;
			
			public const int prddetail_common_row_palette_table = 2131165484;
			
			public const int prddetail_common_row_tradingunit_table = 2131165486;
			
			public const int prddetail_common_row_unitpack_table = 2131165488;
			
			public const int prddetail_common_row_value = 2131165472;
			
			public const int prddetail_common_rows_container = 2131165464;
			
			public const int prddetail_ingredients_acknowledge_row_container = 2131165489;
			
			public const int prddetail_ingredients_additives_row_header = 2131165495;
			
			public const int prddetail_ingredients_additives_row_table = 2131165496;
			
			public const int prddetail_ingredients_allergens_row_header = 2131165503;
			
			public const int prddetail_ingredients_allergens_row_table = 2131165504;
			
			public const int prddetail_ingredients_nutrients_row_header = 2131165505;
			
			public const int prddetail_ingredients_nutrients_row_table = 2131165506;
			
			public const int prddetail_ingredients_row_header = 2131165507;
			
			public const int prddetail_ingredients_row_value = 2131165508;
			
			public const int prddetail_ingredients_rows_container = 2131165490;
			
			public const int progressBar1 = 2131165265;
			
			public const int reveal = 2131165198;
			
			public const int right = 2131165196;
			
			/// <summary>
			/// The view ID 2131165510. layout.screen_help_container is a separate resource at
			/// 2130903207.
			/// </summary>
			public const int screen_help_container = 2131165510;
			
			/// <summary>
			/// The view ID 2131165511. layout.screen_help_item, at 2130903208, is a separate
			/// resource.
			/// </summary>
			public const int screen_help_item = 2131165511;
			
			public const int separator = 2131165471;
			
			public const int sliding_layout = 2131165234;
			
			public const int spacer = 2131165337;
			
			public const int switchIngredientsCheckbox = 2131165338;
			
			public const int switchIngredientsHeader = 2131165341;
			
			public const int switchWstprseCheckbox = 2131165343;
			
			public const int switchWstprseHeader = 2131165346;
			
			public const int view_brarivan_logo = 2131165269;
			
			public const int view_brarivan_logo_switcher = 2131165212;
			
			public const int wst4wgrAdd2BasketBean = 2131165208;
			
			/// <summary>
			/// The view ID 2131165512. layout.wst4wgr_detail_fragment is 2130903214, so the two are
			/// not interchangeable.
			/// </summary>
			public const int wst4wgr_detail_fragment = 2131165512;
			
			public const int wst4wgr_detail_navi_list_icon = 2131165520;
			
			public const int wst4wgr_detail_navi_list_text2_container = 2131165519;
			
			public const int wst4wgr_detail_navilist_fragment = 2131165276;
			
			public const int wst4wgr_detail_navilist_incl = 2131165275;
			
			public const int wst4wgr_detail_navilist_list = 2131165518;
			
			public const int wst4wgr_detail_suggestion_list = 2131165282;
			
			public const int wst4wgr_detail_suggestion_list_clicklistener = 2131165279;
			
			public const int wst4wgr_detail_suggestion_list_container = 2131165281;
			
			public const int wst4wgr_detail_suggestion_list_viewport = 2131165280;
			
			public const int wst4wgr_detail_viewpager_incl = 2131165277;
			
			public const int wst4wgr_detail_viewpager_shadow = 2131165278;
			
			public const int wst4wgr_detail_viewpager_shadow_2 = 2131165283;
			
			public const int wst4wgr_detail_viewpager_shadow_3 = 2131165284;
			
			public const int wst4wgr_list_row_btn_bspme_0 = 2131165524;
			
			public const int wst4wgr_list_row_prse1_wrg_pake1 = 2131165533;
			
			public const int wst4wgr_result_list = 2131165521;
			
			public const int wst4wgr_spinner_4_ell = 2131165513;
			
			public const int wst4wgr_spinner_4lkd = 2131165514;
			
			public const int wst4wgr_spinner_4lst = 2131165515;
			
			public const int wst4wgr_tv_search = 2131165516;
			
			public const int wst4wgr_tv_search_clear_btn = 2131165517;
			
			public const int wst4wgrdetailnavi_ingredients_pin = 2131165527;
			
			public const int wst4wgrdetailnavi_status_pin_container = 2131165526;
			
			public const int wst4wgrdetailnavi_wstprse_pin = 2131165528;
			
			public const int wst4wgrlistrow_back = 2131165522;
			
			public const int wst4wgrlistrow_front = 2131165523;
			
			public const int wst4wgrlistrow_front_noswipe = 2131165525;
			
			public const int wst4wgrlistrow_group = 2131165529;
			
			public const int wst4wgrlistrow_pake_paki = 2131165531;
			
			public const int wst4wgrlistrow_prse_wrg_from = 2131165532;
			
			public const int wst4wgrlistrow_wstname = 2131165530;
			
			public const int wst7AutoCompleteText = 2131165585;
			
			public const int wst7EanBtn = 2131165588;
			
			public const int wst7SearchBtn = 2131165587;
			
			public const int wst7_btn_container = 2131165586;
			
			public const int wst7_detail_addekp0_txt = 2131165537;
			
			public const int wst7_detail_big_picture_picid = 2131165206;
			
			public const int wst7_detail_bst_txt = 2131165540;
			
			public const int wst7_detail_header_container = 2131165541;
			
			public const int wst7_detail_menue_list = 2131165534;
			
			public const int wst7_detail_menue_list_adapter_row_view = 2131165205;
			
			public const int wst7_detail_menue_list_manufacturer_progress = 2131165558;
			
			public const int wst7_detail_menue_list_manufacturer_progress_switch = 2131165557;
			
			public const int wst7_detail_menue_list_monitor_abo_btn_off = 2131165561;
			
			public const int wst7_detail_menue_list_monitor_abo_btn_on = 2131165562;
			
			public const int wst7_detail_menue_list_monitor_abo_disabler = 2131165559;
			
			public const int wst7_detail_menue_list_monitor_abo_switcher = 2131165560;
			
			public const int wst7_detail_menue_list_monitor_eks_btn_off = 2131165565;
			
			public const int wst7_detail_menue_list_monitor_eks_btn_on = 2131165566;
			
			public const int wst7_detail_menue_list_monitor_eks_disabler = 2131165563;
			
			public const int wst7_detail_menue_list_monitor_eks_switcher = 2131165564;
			
			public const int wst7_detail_menue_list_navi_icon = 2131165555;
			
			public const int wst7_detail_navi_sliding_menue_items = 2131165578;
			
			public const int wst7_detail_navilist_fragment = 2131165251;
			
			public const int wst7_detail_navilist_incl = 2131165250;
			
			public const int wst7_detail_navilist_list = 2131165579;
			
			public const int wst7_detail_pager = 2131165583;
			
			public const int wst7_detail_picker_addekp0_clickrow = 2131165535;
			
			public const int wst7_detail_picker_bst_clickrow = 2131165538;
			
			public const int wst7_detail_plb_item_counter = 2131165567;
			
			public const int wst7_detail_plb_item_desc = 2131165568;
			
			public const int wst7_detail_plb_item_link = 2131165569;
			
			public const int wst7_detail_toggle_addekp0_navi_icon = 2131165536;
			
			public const int wst7_detail_toggle_bst_navi_icon = 2131165539;
			
			public const int wst7_detail_viewpager_incl = 2131165252;
			
			public const int wst7_detail_viewpager_shadow = 2131165253;
			
			public const int wst7_search_fragment = 2131165287;
			
			public const int wst7_search_input_container = 2131165584;
			
			public const int wst7_search_result_fragment = 2131165288;
			
			public const int wst7_search_result_list = 2131165594;
			
			public const int wst7_search_suggestion_list = 2131165589;
			
			public const int wst7detail_bigpicture = 2131165286;
			
			public const int wst7detail_bigpicture_container = 2131165285;
			
			public const int wst7detail_menue_list_ingredient_lbl = 2131165556;
			
			public const int wst7detail_menue_list_ingredient_pin = 2131165554;
			
			public const int wst7detail_menue_list_wstpake_val = 2131165573;
			
			public const int wst7detail_menue_list_wstprse_pin = 2131165570;
			
			public const int wst7detail_menue_list_wstprse_przdiff = 2131165571;
			
			public const int wst7detail_menue_list_wstprse_val = 2131165572;
			
			public const int wst7detailnavi_ingredients_pin = 2131165581;
			
			public const int wst7detailnavi_status_pin_container = 2131165580;
			
			public const int wst7detailnavi_wstprse_pin = 2131165582;
			
			public const int wst7listrow_center_container = 2131165590;
			
			public const int wst7listrow_group_subgroup = 2131165553;
			
			public const int wst7listrow_icon = 2131165547;
			
			public const int wst7listrow_icon_background = 2131165546;
			
			public const int wst7listrow_icon_background_left = 2131165543;
			
			public const int wst7listrow_icon_background_right = 2131165549;
			
			public const int wst7listrow_icon_container = 2131165545;
			
			public const int wst7listrow_icon_left = 2131165544;
			
			public const int wst7listrow_icon_left_container = 2131165542;
			
			public const int wst7listrow_icon_right = 2131165550;
			
			public const int wst7listrow_icon_right_container = 2131165548;
			
			public const int wst7listrow_lifname = 2131165552;
			
			public const int wst7listrow_name = 2131165551;
			
			public const int wst7listrow_pake_paki = 2131165591;
			
			public const int wst7listrow_prse1_wrg_pake1 = 2131165593;
			
			public const int wst7listrow_prse_wrg_from = 2131165592;
			
			/// <summary>
			/// Holds no state. View IDs are read as R.id.drawer_layout and similar.
			/// </summary>
			public id()
			{
			}
		}
		
		/// <summary>
		/// Layout IDs, starting at abo_empty_description (2130903040) and rising by one per line to
		/// wst7_search_result (2130903252), for 213 layouts in all. dashboard is the 60th line, so
		/// its value is 2130903040 + 59 = 2130903099.
		/// </summary>
		public sealed class layout
		{
			
			public const int abo_empty_description = 2130903040;
			
			public const int abo_list_row_bsp_me_0 = 2130903041;
			
			public const int abo_list_row_bsp_me_1 = 2130903042;
			
			public const int abo_list_row_data = 2130903043;
			
			public const int abo_result = 2130903044;
			
			public const int abo_result_sliding_menue = 2130903045;
			
			public const int activity_abo_result = 2130903046;
			
			public const int activity_abo_result_loading = 2130903047;
			
			public const int activity_abo_result_sliding_menue = 2130903048;
			
			public const int activity_bsp_result = 2130903049;
			
			public const int activity_bsp_result_sliding_menue = 2130903050;
			
			public const int activity_bst_result = 2130903051;
			
			public const int activity_dashboard = 2130903052;
			
			public const int activity_ekl0_result = 2130903053;
			
			public const int activity_ekl0_result_sliding_menue = 2130903054;
			
			public const int activity_ekl_result = 2130903055;
			
			public const int activity_ekl_result_sliding_menue = 2130903056;
			
			public const int activity_ekp0_result = 2130903057;
			
			public const int activity_ekp0_result_sliding_menue = 2130903058;
			
			public const int activity_ekp4ekl_detail_container = 2130903059;
			
			public const int activity_ekp_result = 2130903060;
			
			public const int activity_ekp_result_sliding_menue = 2130903061;
			
			public const int activity_eks_detail = 2130903062;
			
			public const int activity_glass_layer = 2130903063;
			
			public const int activity_lif_result = 2130903064;
			
			public const int activity_loading = 2130903065;
			
			public const int activity_loading_wst7_tablet_mode = 2130903066;
			
			public const int activity_login2 = 2130903067;
			
			public const int activity_prd_detail_common = 2130903068;
			
			public const int activity_prd_detail_ingredients = 2130903069;
			
			public const int activity_progress_layer = 2130903070;
			
			public const int activity_rating_dlg = 2130903071;
			
			public const int activity_brarivan_logo = 2130903072;
			
			public const int activity_sliding_menue_action_cancel_row = 2130903073;
			
			public const int activity_sliding_menue_action_row = 2130903074;
			
			public const int activity_start = 2130903075;
			
			public const int activity_updaterecommended_dlg = 2130903076;
			
			public const int activity_web_switcher_dlg = 2130903077;
			
			public const int activity_wst4wgr_detail_container = 2130903078;
			
			public const int activity_wst7_detail_container = 2130903079;
			
			public const int activity_wst7_detail_navi_sliding_menue = 2130903080;
			
			public const int activity_wst7_image_overlay = 2130903081;
			
			public const int activity_wst7_search = 2130903082;
			
			public const int activity_wst7_search_result = 2130903083;
			
			public const int bsp_empty_description = 2130903084;
			
			public const int bsp_list_row_bsp_me_0 = 2130903085;
			
			public const int bsp_list_row_bsp_me_1 = 2130903086;
			
			public const int bsp_list_row_data = 2130903087;
			
			public const int bsp_me_picker = 2130903088;
			
			public const int bsp_result = 2130903089;
			
			public const int bsp_result_list = 2130903090;
			
			public const int bsp_result_sliding_menue = 2130903091;
			
			/// <summary>
			/// bsp_result_submit_0 to bsp_result_submit_2 take 2130903092 to 2130903094, so the
			/// numeric suffix and the ID rise together.
			/// </summary>
			public const int bsp_result_submit_0 = 2130903092;
			
			public const int bsp_result_submit_1 = 2130903093;
			
			public const int bsp_result_submit_2 = 2130903094;
			
			public const int bsp_result_submit_ldate_row = 2130903095;
			
			public const int bst_empty_description = 2130903096;
			
			public const int bst_list_row = 2130903097;
			
			public const int bst_result = 2130903098;
			
			/// <summary>
			/// dashboard (2130903099) and dashboard_land (2130903101) are two separate layouts,
			/// with dashboard_ingredients_item between them at 2130903100. Choosing between them is
			/// left to the caller.
			/// </summary>
			public const int dashboard = 2130903099;
			
			public const int dashboard_ingredients_item = 2130903100;
			
			public const int dashboard_land = 2130903101;
			
			public const int dashboard_wstprse_item = 2130903102;
			
			public const int drawer_activity_abo_result = 2130903103;
			
			public const int drawer_activity_bsp_result = 2130903104;
			
			public const int drawer_activity_bst_result = 2130903105;
			
			/// <summary>
			/// 2130903106, while activity_dashboard is 2130903052. The drawer_activity_ and
			/// activity_ layouts are separate IDs, and nothing here maps one to the other.
			/// </summary>
			public const int drawer_activity_dashboard = 2130903106;
			
			public const int drawer_activity_ekl0_result = 2130903107;
			
			public const int drawer_activity_ekl_result = 2130903108;
			
			public const int drawer_activity_ekp0_result = 2130903109;
			
			public const int drawer_activity_ekp4ekl_detail = 2130903110;
			
			public const int drawer_activity_ekp_result = 2130903111;
			
			public const int drawer_activity_eks_detail = 2130903112;
			
			public const int drawer_activity_lif_result = 2130903113;
			
			public const int drawer_activity_loading = 2130903114;
			
			public const int drawer_activity_loading_wst7_tablet_mode = 2130903115;
			
			public const int drawer_activity_login2 = 2130903116;
			
			public const int drawer_activity_prd_detail_common = 2130903117;
			
			public const int drawer_activity_prd_detail_ingredients = 2130903118;
			
			public const int drawer_activity_start = 2130903119;
			
			public const int drawer_activity_wst4wgr_detail = 2130903120;
			
			public const int drawer_activity_wst7_detail = 2130903121;
			
			public const int drawer_activity_wst7_search = 2130903122;
			
			public const int drawer_activity_wst7_search_result = 2130903123;
			
			public const int drawer_module_list_selection = 2130903124;
			
			public const int drawer_module_list_selection_row = 2130903125;
			
			public const int drawer_open_v8_button = 2130903126;
			
			public const int ekl0_edit_list_row = 2130903127;
			
			public const int ekl0_edit_result = 2130903128;
			
			public const int ekl0_ekp0_edit_button_pane = 2130903129;
			
			public const int ekl0_empty_description = 2130903130;
			
			public const int ekl0_result_sliding_menue = 2130903131;
			
			public const int ekl0_select_ekl = 2130903132;
			
			public const int ekl0_select_ekl_list_row = 2130903133;
			
			public const int ekl0_view_list_row = 2130903134;
			
			public const int ekl0_view_result = 2130903135;
			
			public const int ekl_empty_description = 2130903136;
			
			public const int ekl_list_row = 2130903137;
			
			public const int ekl_result = 2130903138;
			
			public const int ekl_result_sliding_menue = 2130903139;
			
			public const int ekp0_edit_list_row = 2130903140;
			
			public const int ekp0_edit_result = 2130903141;
			
			public const int ekp0_empty_description = 2130903142;
			
			public const int ekp0_result_sliding_menue = 2130903143;
			
			public const int ekp0_view_list_row_bsp_me_0 = 2130903144;
			
			public const int ekp0_view_list_row_bsp_me_1 = 2130903145;
			
			public const int ekp0_view_list_row_data = 2130903146;
			
			public const int ekp0_view_result = 2130903147;
			
			public const int ekp0_view_result_content_list = 2130903148;
			
			public const int ekp4ekl_detail_fragment = 2130903149;
			
			public const int ekp4ekl_detail_navi4ekl = 2130903150;
			
			public const int ekp4ekl_detail_navilist = 2130903151;
			
			public const int ekp4ekl_detail_result = 2130903152;
			
			public const int ekp_empty_description = 2130903153;
			
			public const int ekp_list_row_bsp_me_0 = 2130903154;
			
			public const int ekp_list_row_bsp_me_1 = 2130903155;
			
			public const int ekp_list_row_data = 2130903156;
			
			public const int ekp_list_row_data_layout_1 = 2130903157;
			
			public const int ekp_list_row_data_layout_2 = 2130903158;
			
			public const int ekp_list_row_header = 2130903159;
			
			public const int ekp_result = 2130903160;
			
			public const int ekp_result_sliding_menue = 2130903161;
			
			public const int eks_detail = 2130903162;
			
			public const int eks_detail_empty_no_lkds_description = 2130903163;
			
			public const int eks_detail_empty_no_wst_rows_description = 2130903164;
			
			public const int eks_detail_list_row = 2130903165;
			
			public const int eks_detail_list_row_basket = 2130903166;
			
			public const int eks_detail_list_row_limit_spinner_item = 2130903167;
			
			public const int eks_detail_list_row_toggle_esa = 2130903168;
			
			public const int eks_detail_list_row_toggle_esp = 2130903169;
			
			public const int lif_empty_description = 2130903170;
			
			public const int lif_list_row = 2130903171;
			
			public const int lif_result = 2130903172;
			
			public const int lif_select_ell = 2130903173;
			
			public const int lif_select_ell_list_row = 2130903174;
			
			public const int lif_select_lkd = 2130903175;
			
			public const int lif_select_lkd_list_row = 2130903176;
			
			public const int number_picker_with_selector_wheel = 2130903177;
			
			public const int prd_detail_common = 2130903178;
			
			public const int prd_detail_common_list_separator = 2130903179;
			
			public const int prd_detail_common_list_spacer = 2130903180;
			
			public const int prd_detail_common_row0 = 2130903181;
			
			public const int prd_detail_common_row1 = 2130903182;
			
			public const int prd_detail_common_row_certifications_banner_item = 2130903183;
			
			public const int prd_detail_common_row_certifications_banner_row = 2130903184;
			
			public const int prd_detail_common_row_general_table = 2130903185;
			
			public const int prd_detail_common_row_general_table_row = 2130903186;
			
			public const int prd_detail_common_row_header = 2130903187;
			
			public const int prd_detail_common_row_palette_table = 2130903188;
			
			public const int prd_detail_common_row_palette_table_row = 2130903189;
			
			public const int prd_detail_common_row_tradingunit_table = 2130903190;
			
			public const int prd_detail_common_row_tradingunit_table_row = 2130903191;
			
			public const int prd_detail_common_row_unitpack_table = 2130903192;
			
			public const int prd_detail_common_row_unitpack_table_row = 2130903193;
			
			public const int prd_detail_ingredients = 2130903194;
			
			public const int prd_detail_ingredients_acknowledge_row = 2130903195;
			
			public const int prd_detail_ingredients_additives_row = 2130903196;
			
			public const int prd_detail_ingredients_additives_table_row = 2130903197;
			
			public const int prd_detail_ingredients_allergens_banner_item = 2130903198;
			
			public const int prd_detail_ingredients_allergens_banner_row = 2130903199;
			
			public const int prd_detail_ingredients_allergens_row = 2130903200;
			
			public const int prd_detail_ingredients_allergens_table_row = 2130903201;
			
			public const int prd_detail_ingredients_nutrients_row = 2130903202;
			
			public const int prd_detail_ingredients_nutrients_table_row = 2130903203;
			
			public const int prd_detail_ingredients_row1 = 2130903204;
			
			public const int prd_detail_ingredients_row2 = 2130903205;
			
			public const int prompt_user_input_single_line = 2130903206;
			
			public const int screen_help_container = 2130903207;
			
			public const int screen_help_item = 2130903208;
			
			/// <summary>
			/// The five numbered screen_help_item layouts take 2130903209 to 2130903213 in the
			/// order 103, 126, 38, 47, 84. That is the text order of the suffixes, not their
			/// numeric order, so a suffix cannot be turned into an ID by arithmetic.
			/// </summary>
			public const int screen_help_item_103 = 2130903209;
			
			public const int screen_help_item_126 = 2130903210;
			
			public const int screen_help_item_38 = 2130903211;
			
			public const int screen_help_item_47 = 2130903212;
			
			public const int screen_help_item_84 = 2130903213;
			
			public const int wst4wgr_detail_fragment = 2130903214;
			
			public const int wst4wgr_detail_navi4wgr = 2130903215;
			
			public const int wst4wgr_detail_navilist = 2130903216;
			
			public const int wst4wgr_detail_navilist_row = 2130903217;
			
			public const int wst4wgr_detail_result = 2130903218;
			
			public const int wst4wgr_detail_spinner_dropdown_item = 2130903219;
			
			public const int wst4wgr_detail_spinner_item = 2130903220;
			
			public const int wst4wgr_list_row_bsp_me_0 = 2130903221;
			
			public const int wst4wgr_list_row_bsp_me_1 = 2130903222;
			
			public const int wst4wgr_list_row_data = 2130903223;
			
			public const int wst7_detail = 2130903224;
			
			public const int wst7_detail_menue_list_addekp0_row = 2130903225;
			
			public const int wst7_detail_menue_list_basket_row = 2130903226;
			
			public const int wst7_detail_menue_list_header_row = 2130903227;
			
			public const int wst7_detail_menue_list_ingredients_row = 2130903228;
			
			public const int wst7_detail_menue_list_manufacturer_row = 2130903229;
			
			public const int wst7_detail_menue_list_monitor_row = 2130903230;
			
			public const int wst7_detail_menue_list_null_row = 2130903231;
			
			public const int wst7_detail_menue_list_plb_row = 2130903232;
			
			public const int wst7_detail_menue_list_separator = 2130903233;
			
			public const int wst7_detail_menue_list_spacer = 2130903234;
			
			public const int wst7_detail_menue_list_wstprse_row = 2130903235;
			
			public const int wst7_detail_navi4abo = 2130903236;
			
			public const int wst7_detail_navi4bsp = 2130903237;
			
			public const int wst7_detail_navi4ekp = 2130903238;
			
			public const int wst7_detail_navi4ekp0 = 2130903239;
			
			public const int wst7_detail_navi4ekp0_prseupdated = 2130903240;
			
			public const int wst7_detail_navi4searchresult = 2130903241;
			
			public const int wst7_detail_navi4wst4wgr = 2130903242;
			
			public const int wst7_detail_navi_sliding_menue = 2130903243;
			
			public const int wst7_detail_navilist = 2130903244;
			
			public const int wst7_detail_navilist_header_row = 2130903245;
			
			public const int wst7_detail_navilist_row = 2130903246;
			
			public const int wst7_detail_spinner_dropdown_item = 2130903247;
			
			public const int wst7_detail_spinner_item = 2130903248;
			
			public const int wst7_detail_viewpager = 2130903249;
			
			public const int wst7_search_input = 2130903250;
			
			public const int wst7_search_list_row = 2130903251;
			
			public const int wst7_search_result = 2130903252;
			
			/// <summary>
			/// An instance holds nothing. Layouts are read as R.layout.activity_dashboard and
			/// similar.
			/// </summary>
			public layout()
			{
			}
		}
		
		/// <summary>
		/// Menu IDs in v11 and v14 pairs, from 2131492864 to 2131492879. Each v14 ID is one above
		/// its v11 partner. This class holds no version check, so choosing between the two members
		/// of a pair is the caller's job.
		/// </summary>
		public sealed class menu
		{
			
			public const int abo_result_menue_v11 = 2131492864;
			
			public const int abo_result_menue_v14 = 2131492865;
			
			public const int bsp_result_menue_v11 = 2131492866;
			
			public const int bsp_result_menue_v14 = 2131492867;
			
			public const int ekl0_edit_result_menue_v11 = 2131492868;
			
			public const int ekl0_edit_result_menue_v14 = 2131492869;
			
			public const int ekl0_view_result_menue_v11 = 2131492870;
			
			public const int ekl0_view_result_menue_v14 = 2131492871;
			
			public const int ekl_result_menue_v11 = 2131492872;
			
			public const int ekl_result_menue_v14 = 2131492873;
			
			public const int ekp0_view_result_menue_v11 = 2131492874;
			
			public const int ekp0_view_result_menue_v14 = 2131492875;
			
			public const int ekp_result_menue_v11 = 2131492876;
			
			public const int ekp_result_menue_v14 = 2131492877;
			
			public const int wst7_detail_navi_menue_v11 = 2131492878;
			
			public const int wst7_detail_navi_menue_v14 = 2131492879;
			
			/// <summary>
			/// Instances carry no data. Menus are read through the type.
			/// </summary>
			public menu()
			{
			}
		}
		
		public sealed class @string
		{
			
			public const int abo_result_empty_description = 2131296540;
			
			public const int action_abo_check_ingredients = 2131296541;
			
			public const int action_abo_ingredients_checked = 2131296542;
			
			public const int action_abo_ingredients_refreshing = 2131296543;
			
			public const int action_abolist = 2131296409;
			
			public const int action_add_ekl = 2131296406;
			
			public const int action_add_ekp = 2131296405;
			
			public const int action_add_ell = 2131296404;
			
			public const int action_add_lkd = 2131296407;
			
			public const int action_baskets = 2131296276;
			
			public const int action_bsp_add_2_basket = 2131296356;
			
			public const int action_bsp_coldstore_clear = 2131296298;
			
			public const int action_bsp_coldstore_collection = 2131296294;
			
			public const int action_bsp_remove_from_basket = 2131296293;
			
			public const int action_bst_checkout = 2131296279;
			
			public const int action_bst_checkout_now = 2131296280;
			
			public const int action_bst_checkout_short = 2131296281;
			
			public const int action_bst_remove = 2131296282;
			
			public const int action_bst_remove_warning = 2131296283;
			
			public const int action_cancel = 2131296437;
			
			public const int action_check_lkd = 2131296408;
			
			public const int action_demo = 2131296440;
			
			public const int action_discard_changes = 2131296401;
			
			public const int action_edit = 2131296400;
			
			public const int action_ekp0_view_add_2_basket = 2131296353;
			
			public const int action_ekp0_view_lkd_select = 2131296355;
			
			public const int action_ekp_add_2_basket = 2131296351;
			
			public const int action_ekp_more = 2131296350;
			
			public const int action_eks_add_2_basket = 2131296284;
			
			public const int action_login = 2131296391;
			
			public const int action_logout = 2131296393;
			
			public const int action_myarticles = 2131296390;
			
			/// <summary>
			/// 2131296399, a different resource from id.action_new (2131165597) despite the shared
			/// name.
			/// </summary>
			public const int action_new = 2131296399;
			
			public const int action_rating_description = 2131296545;
			
			public const int action_rating_later = 2131296547;
			
			public const int action_rating_never = 2131296548;
			
			/// <summary>
			/// The rating strings take five consecutive IDs in the order title 2131296544,
			/// description, yes, later, never (2131296548).
			/// </summary>
			public const int action_rating_title = 2131296544;
			
			public const int action_rating_yes = 2131296546;
			
			public const int action_register = 2131296395;
			
			public const int action_resetpwd = 2131296394;
			
			public const int action_save_changes = 2131296402;
			
			public const int action_search = 2131296389;
			
			public const int action_settings = 2131296387;
			
			public const int action_shoppinglists = 2131296403;
			
			public const int action_sign_in_short = 2131296392;
			
			public const int action_updaterecommendation_description = 2131296562;
			
			public const int action_updaterecommendation_later = 2131296564;
			
			/// <summary>
			/// The update recommendation strings take 2131296561 to 2131296564 in the order title,
			/// description, yes, later.
			/// </summary>
			public const int action_updaterecommendation_title = 2131296561;
			
			public const int action_updaterecommendation_yes = 2131296563;
			
			public const int action_updates = 2131296388;
			
			public const int action_web_switch = 2131296396;
			
			public const int action_web_switch_copy = 2131296398;
			
			public const int action_web_switch_email = 2131296397;
			
			public const int action_wst4wgr_add_2_basket = 2131296358;
			
			public const int action_wst4wgr_details = 2131296410;
			
			public const int action_wst7_detail_add_2_basket = 2131296538;
			
			public const int activity_bsp_coldstore_title = 2131296295;
			
			public const int activity_bsp_coldstore_transfer_msg = 2131296297;
			
			public const int activity_bsp_submit_title = 2131296296;
			
			public const int addekl_description = 2131296384;
			
			public const int addekp_description = 2131296385;
			
			public const int addell_description = 2131296381;
			
			public const int addlkd_description = 2131296382;
			
			public const int app_description = 2131296378;
			
			/// <summary>
			/// 2131296386. app_name2 is a separate string at 2131296256, so the two names cannot be
			/// swapped.
			/// </summary>
			public const int app_name = 2131296386;
			
			public const int app_name2 = 2131296256;
			
			public const int bsp_added_2_basket = 2131296357;
			
			public const int bsp_result_empty_description = 2131296277;
			
			public const int bsp_result_list_quick_order_hint = 2131296291;
			
			public const int bsp_result_list_quick_order_searching = 2131296292;
			
			public const int bsp_result_submit_confirmation_hdr = 2131296290;
			
			public const int bsp_result_submit_remark_hdr = 2131296289;
			
			public const int bsp_result_submit_select_ldate_hdr = 2131296287;
			
			public const int bsp_result_submit_select_ldate_tour = 2131296288;
			
			public const int bst_result_empty_description = 2131296274;
			
			public const int checklkd_description = 2131296383;
			
			public const int customer_no_lbl_short = 2131296439;
			
			public const int dashboard_article_above_limit = 2131296320;
			
			public const int dashboard_article_below_limit = 2131296318;
			
			public const int dashboard_article_limit_msg = 2131296322;
			
			public const int dashboard_articles_above_limit = 2131296321;
			
			public const int dashboard_articles_below_limit = 2131296319;
			
			public const int dashboard_articles_limit_msg = 2131296323;
			
			public const int dashboard_articles_limit_msg_2 = 2131296324;
			
			public const int dashboard_header_ingredient_updates = 2131296305;
			
			public const int dashboard_header_no_ingredient_updates = 2131296307;
			
			public const int dashboard_header_no_wstprse_updates = 2131296308;
			
			public const int dashboard_header_wstprse_updates = 2131296306;
			
			public const int dashboard_price_is_being_watched = 2131296300;
			
			public const int dashboard_prices_are_being_watched = 2131296299;
			
			public const int dashboard_prices_are_being_watched_0 = 2131296301;
			
			public const int dashboard_product_is_being_watched = 2131296303;
			
			public const int dashboard_products_are_being_watched = 2131296302;
			
			public const int dashboard_products_are_being_watched_0 = 2131296304;
			
			public const int dashboard_updated_lbl_days_greater_1 = 2131296309;
			
			public const int dashboard_updated_lbl_days_greater_1_0h = 2131296311;
			
			public const int dashboard_updated_lbl_days_greater_1_1h = 2131296310;
			
			public const int dashboard_updated_lbl_hours_greater_1 = 2131296312;
			
			public const int dashboard_updated_lbl_hours_greater_10m = 2131296314;
			
			public const int dashboard_updated_lbl_hours_greater_11m = 2131296313;
			
			public const int dashboard_updated_lbl_minutes_0 = 2131296317;
			
			public const int dashboard_updated_lbl_minutes_1 = 2131296316;
			
			public const int dashboard_updated_lbl_minutes_greater_1 = 2131296315;
			
			public const int drawer_close = 2131296377;
			
			public const int drawer_open = 2131296376;
			
			public const int ekl0_create_edit_category_description = 2131296329;
			
			public const int ekl0_create_edit_category_hint = 2131296331;
			
			public const int ekl0_create_edit_category_title = 2131296330;
			
			public const int ekl0_create_new_category_description = 2131296326;
			
			public const int ekl0_create_new_category_hint = 2131296328;
			
			public const int ekl0_create_new_category_title = 2131296327;
			
			public const int ekl0_result_empty_description = 2131296325;
			
			/// <summary>
			/// The string 2131296336. layout.ekl0_select_ekl, the layout of the same name, is
			/// 2130903132.
			/// </summary>
			public const int ekl0_select_ekl = 2131296336;
			
			public const int ekl0_select_ekl_check_preferred = 2131296335;
			
			public const int ekl0result_action_startedit = 2131296334;
			
			public const int ekl0result_action_startnew = 2131296333;
			
			public const int ekl_result_empty_description = 2131296332;
			
			public const int ekl_select_ekl = 2131296337;
			
			public const int ekp0_add_to_watchlist = 2131296344;
			
			public const int ekp0_added_to_watchlist = 2131296343;
			
			public const int ekp0_added_to_watchlist_x = 2131296345;
			
			public const int ekp0_result_empty_description = 2131296340;
			
			public const int ekp0_search_and_add_articles = 2131296341;
			
			public const int ekp0_view_added_2_basket = 2131296354;
			
			public const int ekp0_view_articles = 2131296342;
			
			public const int ekp0result_action_startedit = 2131296349;
			
			public const int ekp0result_add_article_by_search = 2131296347;
			
			public const int ekp0result_add_article_selection = 2131296346;
			
			public const int ekp_added_2_basket = 2131296352;
			
			public const int ekp_copy_2_order = 2131296338;
			
			public const int ekp_result_empty_description = 2131296348;
			
			public const int eks_accept_prse_changes = 2131296370;
			
			public const int eks_added_2_basket = 2131296285;
			
			/// <summary>
			/// The string 2131296362. layout.eks_detail_empty_no_lkds_description shares the name
			/// but is 2130903163.
			/// </summary>
			public const int eks_detail_empty_no_lkds_description = 2131296362;
			
			/// <summary>
			/// The string 2131296363. The layout with this name is 2130903164.
			/// </summary>
			public const int eks_detail_empty_no_wst_rows_description = 2131296363;
			
			public const int eks_detail_list_picker_esa_off = 2131296374;
			
			public const int eks_detail_list_picker_esa_value = 2131296375;
			
			public const int eks_detail_list_toggle_bst_monitor_progress_lbl = 2131296286;
			
			public const int eks_detail_list_toggle_esp_monitor_progress_lbl = 2131296373;
			
			public const int eks_detail_list_toggle_monitor_is_being_monitored = 2131296371;
			
			public const int eks_detail_list_toggle_monitor_not_being_monitored = 2131296372;
			
			public const int eks_detail_notify_prse_difference_edit = 2131296364;
			
			public const int eks_detail_notify_prse_difference_turn_off_notification = 2131296367;
			
			public const int eks_detail_unit_pack = 2131296365;
			
			public const int eks_detail_unit_trading = 2131296366;
			
			public const int etPasswordHint = 2131296433;
			
			public const int etTimoutTooManyAttempts = 2131296434;
			
			public const int etUsernameHint = 2131296432;
			
			/// <summary>
			/// The help header and paragraph strings run consecutively group by group, from
			/// help103_header at 2131296444 to help84_p6 at 2131296469, in the order 103, 126, 38,
			/// 47, 84.
			/// </summary>
			public const int help103_header = 2131296444;
			
			public const int help103_p1 = 2131296445;
			
			public const int help103_p2 = 2131296446;
			
			public const int help103_p3 = 2131296447;
			
			public const int help103_p4 = 2131296448;
			
			public const int help103_p5 = 2131296449;
			
			public const int help126_header = 2131296450;
			
			public const int help126_p1 = 2131296451;
			
			public const int help126_p2 = 2131296452;
			
			public const int help126_p3 = 2131296453;
			
			public const int help126_p4 = 2131296454;
			
			public const int help126_p5 = 2131296455;
			
			public const int help38_header = 2131296456;
			
			public const int help38_p1 = 2131296457;
			
			public const int help38_p2 = 2131296458;
			
			public const int help38_p3 = 2131296459;
			
			public const int help47_header = 2131296460;
			
			public const int help47_p1 = 2131296461;
			
			public const int help47_p2 = 2131296462;
			
			public const int help47_p3 = 2131296463;
			
			public const int help84_header = 2131296464;
			
			public const int help84_p1 = 2131296465;
			
			public const int help84_p2 = 2131296466;
			
			public const int help84_p3 = 2131296467;
			
			public const int help84_p5 = 2131296468;
			
			public const int help84_p6 = 2131296469;
			
			public const int label_AlarmBootReceiver = 2131296554;
			
			/// <summary>
			/// The eight label_ strings fill 2131296553 to 2131296560. Their values do not follow
			/// name order: AlarmReceiver comes before AlarmBootReceiver.
			/// </summary>
			public const int label_AlarmReceiver = 2131296553;
			
			public const int label_ConnectivityReceiver = 2131296555;
			
			public const int label_MonitorService = 2131296559;
			
			public const int label_OrderService = 2131296560;
			
			public const int label_PRDXService = 2131296557;
			
			public const int label_PrinsService = 2131296556;
			
			public const int label_ReportService = 2131296558;
			
			public const int lif_result_empty_description = 2131296470;
			
			/// <summary>
			/// The string 2131296472. layout.lif_select_ell is 2130903173.
			/// </summary>
			public const int lif_select_ell = 2131296472;
			
			public const int lif_select_ell_check_preferred = 2131296476;
			
			public const int lif_select_ell_short = 2131296474;
			
			/// <summary>
			/// The string 2131296471. layout.lif_select_lkd is 2130903175.
			/// </summary>
			public const int lif_select_lkd = 2131296471;
			
			public const int lif_select_lkd_check_preferred = 2131296475;
			
			public const int lif_select_lkd_short = 2131296473;
			
			public const int lif_select_lst = 2131296477;
			
			public const int no = 2131296436;
			
			public const int per_name_guest = 2131296441;
			
			public const int prd_detail_common_diettypes_lbl = 2131296482;
			
			public const int prd_detail_common_general_cashnCarry = 2131296529;
			
			public const int prd_detail_common_general_category = 2131296522;
			
			public const int prd_detail_common_general_directDistribution = 2131296528;
			
			public const int prd_detail_common_general_header = 2131296530;
			
			public const int prd_detail_common_general_manufacturer_group = 2131296520;
			
			public const int prd_detail_common_general_manufacturer_subgroup = 2131296521;
			
			public const int prd_detail_common_general_onlineShopping = 2131296527;
			
			public const int prd_detail_common_general_prins_group = 2131296518;
			
			public const int prd_detail_common_general_prins_subgroup = 2131296519;
			
			public const int prd_detail_common_general_remaining_life = 2131296524;
			
			public const int prd_detail_common_general_shelf_life = 2131296525;
			
			public const int prd_detail_common_general_sources = 2131296523;
			
			public const int prd_detail_common_general_specializedWholesaleTrade = 2131296526;
			
			public const int prd_detail_common_loading_progress_lbl = 2131296535;
			
			public const int prd_detail_common_palette_dimension = 2131296497;
			
			public const int prd_detail_common_palette_handling = 2131296493;
			
			public const int prd_detail_common_palette_header = 2131296491;
			
			public const int prd_detail_common_palette_num_layers_palette = 2131296496;
			
			public const int prd_detail_common_palette_num_trading_units_layer = 2131296495;
			
			public const int prd_detail_common_palette_num_trading_units_palette = 2131296494;
			
			public const int prd_detail_common_palette_typ = 2131296492;
			
			public const int prd_detail_common_palette_weight = 2131296498;
			
			public const int prd_detail_common_preparations_lbl = 2131296481;
			
			public const int prd_detail_common_storage_instructions_lbl = 2131296480;
			
			public const int prd_detail_common_trading_unit_brutto_weight = 2131296512;
			
			public const int prd_detail_common_trading_unit_dimension = 2131296516;
			
			public const int prd_detail_common_trading_unit_drained_weight = 2131296514;
			
			public const int prd_detail_common_trading_unit_grams_factor = 2131296517;
			
			public const int prd_detail_common_trading_unit_gtin = 2131296511;
			
			public const int prd_detail_common_trading_unit_header = 2131296508;
			
			public const int prd_detail_common_trading_unit_info = 2131296510;
			
			public const int prd_detail_common_trading_unit_netto_weight = 2131296513;
			
			public const int prd_detail_common_trading_unit_package_weight = 2131296515;
			
			public const int prd_detail_common_trading_unit_typ = 2131296509;
			
			public const int prd_detail_common_unit_pack_2tradingunit = 2131296502;
			
			public const int prd_detail_common_unit_pack_brutto_weight = 2131296503;
			
			public const int prd_detail_common_unit_pack_dimension = 2131296507;
			
			public const int prd_detail_common_unit_pack_drained_weight = 2131296505;
			
			public const int prd_detail_common_unit_pack_gtin = 2131296501;
			
			public const int prd_detail_common_unit_pack_header = 2131296499;
			
			public const int prd_detail_common_unit_pack_netto_weight = 2131296504;
			
			public const int prd_detail_common_unit_pack_package_weight = 2131296506;
			
			public const int prd_detail_common_unit_pack_typ = 2131296500;
			
			public const int prd_detail_ingredients_acknowledge_header_txt = 2131296489;
			
			public const int prd_detail_ingredients_acknowledge_msg_txt = 2131296490;
			
			public const int prd_detail_ingredients_additivelabels_lbl = 2131296487;
			
			public const int prd_detail_ingredients_additives_lbl = 2131296488;
			
			public const int prd_detail_ingredients_allergens_lbl = 2131296484;
			
			public const int prd_detail_ingredients_allergensalba_lbl = 2131296485;
			
			public const int prd_detail_ingredients_lbl = 2131296483;
			
			public const int prd_detail_ingredients_nutrients_lbl = 2131296486;
			
			public const int pref_Search_PRD_PRINS_Too = 2131296263;
			
			public const int pref_Search_PRD_PRINS_Too_summary = 2131296264;
			
			public const int pref_Search_WSTX4AS_C_ELLOnly = 2131296261;
			
			public const int pref_Search_WSTX4AS_C_ELLOnly_summary = 2131296262;
			
			public const int pref_WST7TabletMode = 2131296265;
			
			public const int pref_WST7TabletMode_summary = 2131296266;
			
			public const int pref_apptheme = 2131296267;
			
			public const int pref_apptheme_default = 2131296272;
			
			public const int pref_apptheme_summary = 2131296268;
			
			/// <summary>
			/// The key 2131296259 and its summary 2131296260 are consecutive. The default is named
			/// pref_codebases_sellyorder_default (2131296271), so code must use each name exactly
			/// as written.
			/// </summary>
			public const int pref_codebase_sellyorder = 2131296259;
			
			public const int pref_codebase_sellyorder_summary = 2131296260;
			
			public const int pref_codebases_sellyorder_default = 2131296271;
			
			public const int pref_monitorintervalfactor = 2131296269;
			
			public const int pref_monitorintervalfactor_default = 2131296273;
			
			public const int pref_monitorintervalfactor_summary = 2131296270;
			
			public const int registration_description = 2131296379;
			
			public const int resetpwd_description = 2131296380;
			
			public const int scanner_DEFAULT_MESSAGE = 2131296550;
			
			public const int scanner_DEFAULT_NO = 2131296552;
			
			/// <summary>
			/// The scanner_ strings take 2131296549 to 2131296552 in the order title, message, yes,
			/// no. The voice_ set repeats that order at 2131296565 to 2131296568.
			/// </summary>
			public const int scanner_DEFAULT_TITLE = 2131296549;
			
			public const int scanner_DEFAULT_YES = 2131296551;
			
			/// <summary>
			/// Nine strings in three groups of three, from 2131296569 to 2131296577. Within each
			/// group the suffixes _1, _2 and _3 give consecutive IDs.
			/// </summary>
			public const int sellyapp_fc_day_hours_1 = 2131296569;
			
			public const int sellyapp_fc_day_hours_2 = 2131296570;
			
			public const int sellyapp_fc_day_hours_3 = 2131296571;
			
			public const int sellyapp_fc_hours_minutes_1 = 2131296572;
			
			public const int sellyapp_fc_hours_minutes_2 = 2131296573;
			
			public const int sellyapp_fc_hours_minutes_3 = 2131296574;
			
			public const int sellyapp_fc_minutes_1 = 2131296575;
			
			public const int sellyapp_fc_minutes_2 = 2131296576;
			
			public const int sellyapp_fc_minutes_3 = 2131296577;
			
			public const int title_activity_bsp_result = 2131296278;
			
			public const int title_activity_bst_result = 2131296275;
			
			public const int title_activity_dashboard = 2131296414;
			
			public const int title_activity_ekl0_result = 2131296419;
			
			public const int title_activity_ekl0_result_browse = 2131296417;
			
			public const int title_activity_ekl0_result_select = 2131296412;
			
			public const int title_activity_ekl_result = 2131296425;
			
			public const int title_activity_ekp0_result = 2131296427;
			
			public const int title_activity_ekp0_result_browse = 2131296418;
			
			public const int title_activity_ekp0_result_select = 2131296413;
			
			public const int title_activity_ekp_result = 2131296426;
			
			public const int title_activity_eks_detail = 2131296428;
			
			public const int title_activity_lif_result = 2131296424;
			
			public const int title_activity_loading = 2131296422;
			
			public const int title_activity_login = 2131296411;
			
			public const int title_activity_prd_detail_common = 2131296420;
			
			public const int title_activity_prd_detail_ingredients = 2131296421;
			
			public const int title_activity_settings = 2131296258;
			
			public const int title_activity_updated_ingredients = 2131296430;
			
			public const int title_activity_watched_ingredients = 2131296429;
			
			public const int title_activity_wst4wgr_details = 2131296431;
			
			public const int title_activity_wst7_detail = 2131296423;
			
			public const int title_activity_wst7_search = 2131296415;
			
			public const int title_activity_wst7_search_result = 2131296416;
			
			public const int voice_DEFAULT_MESSAGE = 2131296566;
			
			public const int voice_DEFAULT_NO = 2131296568;
			
			public const int voice_DEFAULT_TITLE = 2131296565;
			
			public const int voice_DEFAULT_YES = 2131296567;
			
			public const int warning_info_msg = 2131296257;
			
			public const int wst4wgr_added_2_basket = 2131296359;
			
			public const int wst4wgr_search_hint = 2131296360;
			
			public const int wst4wgr_wgr_0_primary_label = 2131296361;
			
			public const int wst7_detail_added_2_basket = 2131296539;
			
			public const int wst7_detail_ingredients_are_being_monitored = 2131296536;
			
			public const int wst7_detail_ingredients_are_not_being_monitored = 2131296537;
			
			public const int wst7_detail_plb_lbl_ido = 2131296532;
			
			public const int wst7_detail_plb_lbl_inclme = 2131296533;
			
			public const int wst7_detail_plb_lbl_metoo = 2131296531;
			
			public const int wst7_detail_plb_lbl_require = 2131296534;
			
			public const int wst7_detail_wstprses_are_being_monitored = 2131296368;
			
			public const int wst7_detail_wstprses_are_not_being_monitored = 2131296369;
			
			public const int wst7_row_per_lbl = 2131296438;
			
			public const int wst7_search_input_hint = 2131296442;
			
			public const int wst7_search_no_results = 2131296443;
			
			public const int wst7detail_menue_list_ingredient_lbl = 2131296478;
			
			public const int wst7detail_menue_list_prdcommoninfo_lbl = 2131296479;
			
			public const int wst7detail_navi_action_startedit_ekl0 = 2131296339;
			
			/// <summary>
			/// 2131296435, with no at 2131296436. These are separate from the rating, scanner and
			/// voice yes/no strings.
			/// </summary>
			public const int yes = 2131296435;
			
			public @string()
			{
			}
		}
		
		/// <summary>
		/// Style IDs. As with dimen, many styles come as plain, 075, 15 and 2 variants with
		/// unrelated numbers. TextAppearance_Large is 2131230771, and its variants are 2131230849,
		/// 2131230814 and 2131230735, so the 2 variant is the lowest of the four.
		/// </summary>
		public sealed class style
		{
			
			public const int Acknowledge_Ingredients_Checkbox_Background = 2131230781;
			
			public const int Acknowledge_Ingredients_Checkbox_Background075 = 2131230858;
			
			public const int Acknowledge_Ingredients_Checkbox_Background15 = 2131230823;
			
			public const int Acknowledge_Ingredients_Checkbox_Background2 = 2131230744;
			
			public const int Acknowledge_Wstprse_Checkbox_Background = 2131230782;
			
			public const int Acknowledge_Wstprse_Checkbox_Background075 = 2131230859;
			
			public const int Acknowledge_Wstprse_Checkbox_Background15 = 2131230824;
			
			public const int Acknowledge_Wstprse_Checkbox_Background2 = 2131230745;
			
			/// <summary>
			/// 2131230724. The four AppTheme size styles follow: Regular 2131230726, SemiLarge
			/// 2131230727, Large 2131230728, SemiSmall 2131230729.
			/// </summary>
			public const int AppBaseTheme = 2131230724;
			
			/// <summary>
			/// An int style ID, 2131230725. styleable.AppTheme has the same name but is an int[] of
			/// attribute IDs, so the two are never interchangeable.
			/// </summary>
			public const int AppTheme = 2131230725;
			
			public const int AppThemeLarge = 2131230728;
			
			public const int AppThemeRegular = 2131230726;
			
			public const int AppThemeSemiLarge = 2131230727;
			
			public const int AppThemeSemiSmall = 2131230729;
			
			public const int Dash_Update_Info = 2131230806;
			
			public const int Dash_Update_Info_Checked = 2131230810;
			
			public const int Dash_Update_Info_Checked075 = 2131230882;
			
			public const int Dash_Update_Info_Checked15 = 2131230847;
			
			public const int Dash_Update_Info_Checked2 = 2131230768;
			
			public const int Dash_Update_Info_Ingredient = 2131230807;
			
			public const int Dash_Update_Info_Ingredient075 = 2131230879;
			
			public const int Dash_Update_Info_Ingredient15 = 2131230844;
			
			public const int Dash_Update_Info_Ingredient2 = 2131230765;
			
			public const int Dash_Update_Info_Neutral = 2131230809;
			
			public const int Dash_Update_Info_Neutral075 = 2131230881;
			
			public const int Dash_Update_Info_Neutral15 = 2131230846;
			
			public const int Dash_Update_Info_Neutral2 = 2131230767;
			
			public const int Dash_Update_Info_Wstprse = 2131230808;
			
			public const int Dash_Update_Info_Wstprse075 = 2131230880;
			
			public const int Dash_Update_Info_Wstprse15 = 2131230845;
			
			public const int Dash_Update_Info_Wstprse2 = 2131230766;
			
			public const int DefaultAutoCompleteTextViewStyle = 2131230780;
			
			public const int DefaultAutoCompleteTextViewStyle075 = 2131230856;
			
			public const int DefaultAutoCompleteTextViewStyle15 = 2131230821;
			
			public const int DefaultAutoCompleteTextViewStyle2 = 2131230743;
			
			public const int DefaultButton = 2131230778;
			
			public const int DefaultImageButton = 2131230779;
			
			public const int DefaultImageButton075 = 2131230857;
			
			public const int DefaultImageButton15 = 2131230822;
			
			public const int DefaultImageButton2 = 2131230742;
			
			public const int DefaultSpinnerDropDownItemStyle = 2131230734;
			
			public const int DefaultSpinnerItemStyle = 2131230733;
			
			public const int Error_Message_Container = 2131230801;
			
			public const int Error_Message_Container075 = 2131230877;
			
			public const int Error_Message_Container15 = 2131230842;
			
			public const int Error_Message_Container2 = 2131230763;
			
			public const int Icon_InList_Background = 2131230783;
			
			public const int Icon_InList_Background075 = 2131230860;
			
			public const int Icon_InList_Background15 = 2131230825;
			
			public const int Icon_InList_Background2 = 2131230746;
			
			public const int Icon_InList_Foreground = 2131230784;
			
			public const int Icon_InList_Foreground075 = 2131230861;
			
			public const int Icon_InList_Foreground15 = 2131230826;
			
			public const int Icon_InList_Foreground2 = 2131230747;
			
			public const int Icon_InList_Half_LContainer = 2131230790;
			
			public const int Icon_InList_Half_LContainer075 = 2131230867;
			
			public const int Icon_InList_Half_LContainer15 = 2131230832;
			
			public const int Icon_InList_Half_LContainer2 = 2131230753;
			
			public const int Icon_InList_Half_RContainer = 2131230791;
			
			public const int Icon_InList_Half_RContainer075 = 2131230868;
			
			public const int Icon_InList_Half_RContainer15 = 2131230833;
			
			public const int Icon_InList_Half_RContainer2 = 2131230754;
			
			public const int Icon_InList_Half_TContainer = 2131230792;
			
			public const int Icon_InList_Half_TContainer075 = 2131230869;
			
			public const int Icon_InList_Half_TContainer15 = 2131230834;
			
			public const int Icon_InList_Half_TContainer2 = 2131230755;
			
			public const int Icon_Large_Background = 2131230785;
			
			public const int Icon_Large_Background075 = 2131230862;
			
			public const int Icon_Large_Background15 = 2131230827;
			
			public const int Icon_Large_Background2 = 2131230748;
			
			public const int Icon_Large_Foreground = 2131230786;
			
			public const int Icon_Large_Foreground075 = 2131230863;
			
			public const int Icon_Large_Foreground15 = 2131230828;
			
			public const int Icon_Large_Foreground2 = 2131230749;
			
			public const int Icon_Large_Half_LContainer = 2131230787;
			
			public const int Icon_Large_Half_LContainer075 = 2131230864;
			
			public const int Icon_Large_Half_LContainer15 = 2131230829;
			
			public const int Icon_Large_Half_LContainer2 = 2131230750;
			
			public const int Icon_Large_Half_RContainer = 2131230788;
			
			public const int Icon_Large_Half_RContainer075 = 2131230865;
			
			public const int Icon_Large_Half_RContainer15 = 2131230830;
			
			public const int Icon_Large_Half_RContainer2 = 2131230751;
			
			public const int Icon_Large_Half_TContainer = 2131230789;
			
			public const int Icon_Large_Half_TContainer075 = 2131230866;
			
			public const int Icon_Large_Half_TContainer15 = 2131230831;
			
			public const int Icon_Large_Half_TContainer2 = 2131230752;
			
			public const int InfoMessageButton = 2131230803;
			
			public const int List_Empty_Description_Stub = 2131230802;
			
			public const int List_Empty_Description_Stub075 = 2131230878;
			
			public const int List_Empty_Description_Stub15 = 2131230843;
			
			public const int List_Empty_Description_Stub2 = 2131230764;
			
			/// <summary>
			/// Unlike most styles, its plain, 15 and 2 variants are consecutive (2131230730 to
			/// 2131230732). The 075 variant, 2131230884, is the highest style ID.
			/// </summary>
			public const int Loading_Progress_Bar = 2131230730;
			
			public const int Loading_Progress_Bar075 = 2131230884;
			
			public const int Loading_Progress_Bar15 = 2131230731;
			
			public const int Loading_Progress_Bar2 = 2131230732;
			
			public const int Module_Drawer_Layout = 2131230811;
			
			public const int Module_Drawer_Layout075 = 2131230883;
			
			public const int Module_Drawer_Layout15 = 2131230848;
			
			public const int Module_Drawer_Layout2 = 2131230769;
			
			/// <summary>
			/// 2131230813. DefaultSpinnerDropDownItemStyle (2131230734) is a separate style despite
			/// the similar name.
			/// </summary>
			public const int MyDefaultSpinnerDropDownItemStyle = 2131230813;
			
			public const int MyDefaultSpinnerItemStyle = 2131230812;
			
			/// <summary>
			/// 2131230720, the lowest style ID. The three NPWidget number picker styles follow at
			/// 2131230721 to 2131230723.
			/// </summary>
			public const int NPWidget = 2131230720;
			
			public const int NPWidget_Holo_Light_NumberPicker = 2131230723;
			
			public const int NPWidget_Holo_NumberPicker = 2131230722;
			
			public const int NPWidget_NumberPicker = 2131230721;
			
			public const int Shape_PLB_Counter = 2131230797;
			
			public const int Shape_PLB_Counter075 = 2131230874;
			
			public const int Shape_PLB_Counter15 = 2131230839;
			
			public const int Shape_PLB_Counter2 = 2131230760;
			
			public const int Shape_Pin_Ingredients = 2131230793;
			
			public const int Shape_Pin_Ingredients_Small = 2131230795;
			
			public const int Shape_Pin_Ingredients_Small075 = 2131230872;
			
			public const int Shape_Pin_Ingredients_Small15 = 2131230837;
			
			public const int Shape_Pin_Ingredients_Small2 = 2131230758;
			
			public const int Shape_Pin_Ingredients075 = 2131230870;
			
			public const int Shape_Pin_Ingredients15 = 2131230835;
			
			public const int Shape_Pin_Ingredients2 = 2131230756;
			
			public const int Shape_Pin_Wstprse = 2131230794;
			
			public const int Shape_Pin_Wstprse_Small = 2131230796;
			
			public const int Shape_Pin_Wstprse_Small075 = 2131230873;
			
			public const int Shape_Pin_Wstprse_Small15 = 2131230838;
			
			public const int Shape_Pin_Wstprse_Small2 = 2131230759;
			
			public const int Shape_Pin_Wstprse075 = 2131230871;
			
			public const int Shape_Pin_Wstprse15 = 2131230836;
			
			public const int Shape_Pin_Wstprse2 = 2131230757;
			
			public const int TextAppearance = 2131230770;
			
			public const int TextAppearance_Large = 2131230771;
			
			public const int TextAppearance_Large075 = 2131230849;
			
			public const int TextAppearance_Large15 = 2131230814;
			
			public const int TextAppearance_Large2 = 2131230735;
			
			public const int TextAppearance_Medium = 2131230772;
			
			public const int TextAppearance_Medium_Inverse = 2131230773;
			
			public const int TextAppearance_Medium_Inverse075 = 2131230851;
			
			public const int TextAppearance_Medium_Inverse15 = 2131230816;
			
			public const int TextAppearance_Medium_Inverse2 = 2131230737;
			
			public const int TextAppearance_Medium075 = 2131230850;
			
			public const int TextAppearance_Medium15 = 2131230815;
			
			public const int TextAppearance_Medium2 = 2131230736;
			
			public const int TextAppearance_Small = 2131230774;
			
			public const int TextAppearance_Small_Inverse = 2131230775;
			
			public const int TextAppearance_Small_Inverse075 = 2131230853;
			
			public const int TextAppearance_Small_Inverse15 = 2131230818;
			
			public const int TextAppearance_Small_Inverse2 = 2131230739;
			
			public const int TextAppearance_Small_Semi = 2131230776;
			
			public const int TextAppearance_Small_Semi075 = 2131230854;
			
			public const int TextAppearance_Small_Semi15 = 2131230819;
			
			public const int TextAppearance_Small_Semi2 = 2131230740;
			
			public const int TextAppearance_Small_Very = 2131230777;
			
			public const int TextAppearance_Small_Very075 = 2131230855;
			
			public const int TextAppearance_Small_Very15 = 2131230820;
			
			public const int TextAppearance_Small_Very2 = 2131230741;
			
			public const int TextAppearance_Small075 = 2131230852;
			
			public const int TextAppearance_Small15 = 2131230817;
			
			public const int TextAppearance_Small2 = 2131230738;
			
			public const int Update_Info = 2131230798;
			
			public const int Update_Info_Ingredient = 2131230799;
			
			public const int Update_Info_Ingredient075 = 2131230875;
			
			public const int Update_Info_Ingredient15 = 2131230840;
			
			public const int Update_Info_Ingredient2 = 2131230761;
			
			public const int Update_Info_Wstprse = 2131230800;
			
			public const int Update_Info_Wstprse075 = 2131230876;
			
			public const int Update_Info_Wstprse15 = 2131230841;
			
			public const int Update_Info_Wstprse2 = 2131230762;
			
			public const int WST7DetailsMonitorButton = 2131230805;
			
			public const int WarningMessageButton = 2131230804;
			
			/// <summary>
			/// An instance holds nothing. Styles are read through the type.
			/// </summary>
			public style()
			{
			}
		}
		
		/// <summary>
		/// Three XML resource IDs, consecutive from 2131034112. A caller picks one of the three by
		/// name.
		/// </summary>
		public sealed class xml
		{
			
			public const int preferences_debug = 2131034112;
			
			public const int preferences_phone = 2131034113;
			
			public const int preferences_tablet = 2131034114;
			
			/// <summary>
			/// Holds no state. XML resources are read through the type.
			/// </summary>
			public xml()
			{
			}
		}
		
		/// <summary>
		/// Attribute groups for styled reads. Each int[] lists attribute IDs from the attr class in
		/// ascending order, and each const below names a slot in one array. Reading index
		/// AppTheme_ShapePinWstprse (14) of AppTheme gives 2130771986 + 14 = 2130772000, which is
		/// attr.ShapePinWstprse. The arrays are static readonly, so they are created once when
		/// styleable is first used. The index constants, by contrast, are copied into callers at
		/// compile time, so array order and indexes only stay aligned if they change together and
		/// callers are rebuilt.
		/// </summary>
		public sealed class styleable
		{
			
			/// <summary>
			/// 31 attribute IDs from 2130771986 to 2130772016 with no gaps, so element i holds
			/// 2130771986 + i, and valid indexes are 0 to 30.
			/// </summary>
			public static readonly int[] AppTheme = new int[] {
					2130771986,
					2130771987,
					2130771988,
					2130771989,
					2130771990,
					2130771991,
					2130771992,
					2130771993,
					2130771994,
					2130771995,
					2130771996,
					2130771997,
					2130771998,
					2130771999,
					2130772000,
					2130772001,
					2130772002,
					2130772003,
					2130772004,
					2130772005,
					2130772006,
					2130772007,
					2130772008,
					2130772009,
					2130772010,
					2130772011,
					2130772012,
					2130772013,
					2130772014,
					2130772015,
					2130772016};
			
			/// <summary>
			/// 18 consecutive attribute IDs from 2130772017 to 2130772034. Indexes run from 0 to
			/// 17, so DragSortListView_use_default_controller (17) is the last valid one.
			/// </summary>
			public static readonly int[] DragSortListView = new int[] {
					2130772017,
					2130772018,
					2130772019,
					2130772020,
					2130772021,
					2130772022,
					2130772023,
					2130772024,
					2130772025,
					2130772026,
					2130772027,
					2130772028,
					2130772029,
					2130772030,
					2130772031,
					2130772032,
					2130772033,
					2130772034};
			
			/// <summary>
			/// 10 IDs from 2130771976 to 2130771985, with indexes 0 to 9. attr.numberPickerStyle,
			/// at 2130771975, sits just below the first element and is not part of the array.
			/// </summary>
			public static readonly int[] NumberPicker = new int[] {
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
			
			/// <summary>
			/// 7 IDs from 2130771968 to 2130771974, the lowest attribute IDs in the class. Indexes
			/// run from 0 to 6.
			/// </summary>
			public static readonly int[] SlidingUpPanelLayout = new int[] {
					2130771968,
					2130771969,
					2130771970,
					2130771971,
					2130771972,
					2130771973,
					2130771974};
			
			/// <summary>
			/// 12 IDs from 2130772035 to 2130772046, with indexes 0 to 11. The first element comes
			/// right after DragSortListView's last, so the five arrays together cover one run from
			/// 2130771968 to 2130772046 that leaves out only 2130771975.
			/// </summary>
			public static readonly int[] SwipeListView = new int[] {
					2130772035,
					2130772036,
					2130772037,
					2130772038,
					2130772039,
					2130772040,
					2130772041,
					2130772042,
					2130772043,
					2130772044,
					2130772045,
					2130772046};
			
			/// <summary>
			/// The index constants are listed in name order, not slot order. This one is 24, while
			/// the next line holds 25 and the one after that drops to 22.
			/// </summary>
			public const int AppTheme_AcknowledgeIngredientsCheckboxBackground = 24;
			
			public const int AppTheme_AcknowledgeWstprseCheckboxBackground = 25;
			
			public const int AppTheme_DashUpdateInfoChecked = 22;
			
			public const int AppTheme_DashUpdateInfoIngredient = 19;
			
			public const int AppTheme_DashUpdateInfoNeutral = 21;
			
			public const int AppTheme_DashUpdateInfoWstprse = 20;
			
			public const int AppTheme_DefaultLoadingProgressBar = 29;
			
			public const int AppTheme_DefaultModuleDrawerLayout = 28;
			
			/// <summary>
			/// 30 is the highest valid AppTheme index. Any value of 31 or more would read past the
			/// 31-element array.
			/// </summary>
			public const int AppTheme_DefaultWST7DetailsMonitorButton = 30;
			
			public const int AppTheme_ErrorMessageContainer = 26;
			
			public const int AppTheme_IconInListBackgroundHalfLeft = 10;
			
			public const int AppTheme_IconInListBackgroundHalfRight = 11;
			
			public const int AppTheme_IconInListBackgroundHalfTop = 12;
			
			public const int AppTheme_IconInListBackgroundView = 3;
			
			public const int AppTheme_IconInListForegroundView = 4;
			
			public const int AppTheme_IconLargeBackgroundHalfLeft = 7;
			
			public const int AppTheme_IconLargeBackgroundHalfRight = 8;
			
			public const int AppTheme_IconLargeBackgroundHalfTop = 9;
			
			public const int AppTheme_IconLargeBackgroundView = 5;
			
			public const int AppTheme_IconLargeForegroundView = 6;
			
			public const int AppTheme_ListEmptyDescriptionStub = 27;
			
			public const int AppTheme_ShapePLBCounter = 23;
			
			public const int AppTheme_ShapePinIngredients = 13;
			
			public const int AppTheme_ShapePinIngredientsSmall = 15;
			
			public const int AppTheme_ShapePinWstprse = 14;
			
			public const int AppTheme_ShapePinWstprseSmall = 16;
			
			public const int AppTheme_UpdateInfoIngredient = 17;
			
			public const int AppTheme_UpdateInfoWstprse = 18;
			
			/// <summary>
			/// Index 2. It appears after the uppercase AppTheme_ names because lowercase letters
			/// sort after uppercase, not because of its slot.
			/// </summary>
			public const int AppTheme_mListPreferredItemHeightSmall = 2;
			
			/// <summary>
			/// Index 0, the first slot of AppTheme, holding 2130771986.
			/// </summary>
			public const int AppTheme_textAppearanceSemiSmall = 0;
			
			public const int AppTheme_textAppearanceVerySmall = 1;
			
			/// <summary>
			/// Index 16. DragSortListView[16] = 2130772017 + 16 = 2130772033, the value of
			/// attr.click_remove_id.
			/// </summary>
			public const int DragSortListView_click_remove_id = 16;
			
			public const int DragSortListView_collapsed_height = 0;
			
			public const int DragSortListView_drag_enabled = 10;
			
			public const int DragSortListView_drag_handle_id = 14;
			
			public const int DragSortListView_drag_scroll_start = 1;
			
			public const int DragSortListView_drag_start_mode = 13;
			
			public const int DragSortListView_drop_animation_duration = 9;
			
			public const int DragSortListView_fling_handle_id = 15;
			
			public const int DragSortListView_float_alpha = 6;
			
			public const int DragSortListView_float_background_color = 3;
			
			public const int DragSortListView_max_drag_scroll_speed = 2;
			
			public const int DragSortListView_remove_animation_duration = 8;
			
			public const int DragSortListView_remove_enabled = 12;
			
			public const int DragSortListView_remove_mode = 4;
			
			public const int DragSortListView_slide_shuffle_speed = 7;
			
			public const int DragSortListView_sort_enabled = 11;
			
			public const int DragSortListView_track_drag_sort = 5;
			
			/// <summary>
			/// 17 is the highest valid DragSortListView index. Any value of 18 or more would read
			/// past the 18-element array.
			/// </summary>
			public const int DragSortListView_use_default_controller = 17;
			
			/// <summary>
			/// Index 8. NumberPicker[8] = 2130771976 + 8 = 2130771984, the value of
			/// attr.internalLayout.
			/// </summary>
			public const int NumberPicker_internalLayout = 8;
			
			public const int NumberPicker_internalMaxHeight = 5;
			
			public const int NumberPicker_internalMaxWidth = 7;
			
			public const int NumberPicker_internalMinHeight = 4;
			
			public const int NumberPicker_internalMinWidth = 6;
			
			public const int NumberPicker_selectionDivider = 1;
			
			public const int NumberPicker_selectionDividerHeight = 2;
			
			public const int NumberPicker_selectionDividersDistance = 3;
			
			public const int NumberPicker_solidColor = 0;
			
			/// <summary>
			/// 9 is the highest valid NumberPicker index for its 10 elements.
			/// </summary>
			public const int NumberPicker_virtualButtonPressedDrawable = 9;
			
			public const int SlidingUpPanelLayout_dragView = 5;
			
			public const int SlidingUpPanelLayout_fadeColor = 3;
			
			public const int SlidingUpPanelLayout_flingVelocity = 4;
			
			/// <summary>
			/// 6 is the highest valid SlidingUpPanelLayout index. SlidingUpPanelLayout[6] =
			/// 2130771968 + 6 = 2130771974, which is attr.overlay.
			/// </summary>
			public const int SlidingUpPanelLayout_overlay = 6;
			
			/// <summary>
			/// Index 0, holding 2130771968, the value of attr.panelHeight.
			/// </summary>
			public const int SlidingUpPanelLayout_panelHeight = 0;
			
			public const int SlidingUpPanelLayout_paralaxOffset = 2;
			
			public const int SlidingUpPanelLayout_shadowHeight = 1;
			
			public const int SwipeListView_swipeActionLeft = 8;
			
			public const int SwipeListView_swipeActionRight = 9;
			
			public const int SwipeListView_swipeAnimationTime = 1;
			
			public const int SwipeListView_swipeBackView = 6;
			
			public const int SwipeListView_swipeCloseAllItemsWhenMoveList = 4;
			
			public const int SwipeListView_swipeDrawableChecked = 10;
			
			/// <summary>
			/// 11 is the highest valid SwipeListView index. SwipeListView[11] = 2130772035 + 11 =
			/// 2130772046.
			/// </summary>
			public const int SwipeListView_swipeDrawableUnchecked = 11;
			
			public const int SwipeListView_swipeFrontView = 5;
			
			public const int SwipeListView_swipeMode = 7;
			
			public const int SwipeListView_swipeOffsetLeft = 2;
			
			public const int SwipeListView_swipeOffsetRight = 3;
			
			/// <summary>
			/// Index 0. SwipeListView[0] is 2130772035, the value of attr.swipeOpenOnLongPress.
			/// </summary>
			public const int SwipeListView_swipeOpenOnLongPress = 0;
			
			/// <summary>
			/// An instance carries nothing. The arrays and indexes are static and read through the
			/// type.
			/// </summary>
			public styleable()
			{
			}
		}
	}
}
