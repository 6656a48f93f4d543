/*
 * Holds integer resource IDs grouped by resource kind in nested classes, so code can refer to
 * animations, arrays, drawables, view IDs, strings, styles and XML files by name. Within each
 * group every value is distinct. The values are not always in declaration order (see array, id and
 * string), so code must look them up by field name, never by position or by adding to another ID.
 * The fields are static ints that other code reads directly.
 */
namespace com.selriro.brarivan.toolkit
{
    public class R
    {
        /// <summary>
        /// IDs of animation resources, in declaration order.
        /// </summary>
        public sealed class anim
        {
            public static int error_msg_container_fadein = 0x7f030000;
            public static int error_msg_container_fadeout = 0x7f030001;
            public static int fadein = 0x7f030002;
            public static int fadein_fake = 0x7f030003;
            public static int fadeout = 0x7f030004;
            public static int fadeout_fake = 0x7f030005;
            public static int push_left_in = 0x7f030006;
            public static int push_left_out = 0x7f030007;
            public static int push_right_in = 0x7f030008;
            public static int push_right_out = 0x7f030009;
            public static int rotation = 0x7f03000a;
            public static int slide_down_out = 0x7f03000b;
            public static int slide_up_in = 0x7f03000c;
        }
        /// <summary>
        /// IDs of string-array resources; the values are not in declaration order.
        /// </summary>
        public sealed class array
        {
            public static int pref_appthemes_entries = 0x7f060001;
            public static int pref_appthemes_values = 0x7f060004;
            public static int pref_codebases_sellyorder_entries = 0x7f060000;
            public static int pref_codebases_sellyorder_values = 0x7f060003;
            public static int pref_monitorintervalfactors_entries = 0x7f060002;
            public static int pref_monitorintervalfactors_values = 0x7f060005;
        }
        /// <summary>
        /// No attribute IDs are declared.
        /// </summary>
        public sealed class attr
        {
        }
        /// <summary>
        /// Holds one drawable ID.
        /// </summary>
        public sealed class drawable
        {
            public static int ic_wst7ph = 0x7f020000;
        }
        /// <summary>
        /// IDs of views; the switcher comes before the container in value order.
        /// </summary>
        public sealed class id
        {
            public static int activity_progress_pane_container = 0x7f080001;
            public static int activity_progress_pane_switcher = 0x7f080000;
            public static int activity_warning_msg_box = 0x7f080002;
        }
 
        /// <summary>
        /// Named with @ because string is a C# keyword; the IDs are not in declaration order.
        /// </summary>
        public sealed class @string
        {
            public static int app_name2 = 0x7f050000;
            public static int pref_Search_PRD_PRINS_Too = 0x7f050007;
            public static int pref_Search_PRD_PRINS_Too_summary = 0x7f050008;
            public static int pref_Search_WSTX4AS_C_ELLOnly = 0x7f050005;
            public static int pref_Search_WSTX4AS_C_ELLOnly_summary = 0x7f050006;
            public static int pref_WST7TabletMode = 0x7f050009;
            public static int pref_WST7TabletMode_summary = 0x7f05000a;
            public static int pref_apptheme = 0x7f05000b;
            public static int pref_apptheme_default = 0x7f050010;
            public static int pref_apptheme_summary = 0x7f05000c;
            public static int pref_codebase_sellyorder = 0x7f050003;
            public static int pref_codebase_sellyorder_summary = 0x7f050004;
            public static int pref_codebases_sellyorder_default = 0x7f05000f;
            public static int pref_monitorintervalfactor = 0x7f05000d;
            public static int pref_monitorintervalfactor_default = 0x7f050011;
            public static int pref_monitorintervalfactor_summary = 0x7f05000e;
            public static int title_activity_settings = 0x7f050002;
            public static int warning_info_msg = 0x7f050001;
        }
 
        /// <summary>
        /// IDs of the two app styles.
        /// </summary>
        public sealed class style
        {
            public static int AppBaseTheme = 0x7f070000;
            public static int AppTheme = 0x7f070001;
        }
        /// <summary>
        /// IDs of the three preference XML files.
        /// </summary>
        public sealed class xml
        {
            public static int preferences_debug = 0x7f040000;
            public static int preferences_phone = 0x7f040001;
            public static int preferences_tablet = 0x7f040002;
        }
    }
}
