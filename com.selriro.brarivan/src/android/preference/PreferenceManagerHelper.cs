namespace android.preference
{
    using System;
    using android.content;

    public interface PreferenceManagerHelper
    {
        // All of these MUST conform to their android.preference.PreferenceManager counter-parts
        SharedPreferences getDefaultSharedPreferences(Context context);
        void setDefaultValues(Context context, Int32 resId, Boolean readAgain);
    }
}
