namespace com.selriro.brarivan.cloud.model
{
    public static class BrarivanDevice
    {
        /// <summary>
        /// Used internally to denote if the app is a phone or a tablet. Needed for V3 designed app to expose
        /// different screenshots on the iTunes store.
        /// </summary>
        /// <value>The idiom.</value>
        public static BrarivanTargetIdiom Idiom { get; set; }

        /// <summary>
        /// Gets or sets the os.
        /// </summary>
        /// <value>The os.</value>
        public static BrarivanTargetPlatform OS { get; set; }

        /// <summary>
        /// Gets or sets the os version.
        /// </summary>
        /// <value>The os version.</value>
        public static BrarivanOSVersion OSVersion { get; set; }

        #region ANDROID
        
        /// <summary>
        /// Used in Android for (very naive) resizing (see AndroidUI.renderActivity()).
        /// Value must be greater than zero.
        /// </summary>
        /// <value>The android scale factor.</value>
        public static float AndroidScaleFactor
        {
            get { return _AndroidScaleFactor; }
            set
            {
                if (value <= 0) return;
                _AndroidScaleFactor = value;
            }
        }        
        #endregion

        private static float _AndroidScaleFactor = 1;

        /// <summary><see cref="ExppContentFragmentHandler.ListViewRow_Swipe_Enabled"/></summary>
        public static bool ContentFragmentHandler_ListViewRow_Swipe_Enabled { get { return OS != BrarivanTargetPlatform.iOS || OSVersion == BrarivanOSVersion.MIN_IOS_8_2; } }

        /// <summary><see cref="ExppContentFragmentHandler.CustomNavigationBar_Enabled"/></summary>
        public static bool ContentFragmentHandler_CustomNavigationBar_Enabled { get { return OS == BrarivanTargetPlatform.WinPhone || OS == BrarivanTargetPlatform.Windows; } }

        /// <summary><see cref="ExppContentFragmentHandler.PopToRootOnWindowsFix"/></summary>
        public static bool ContentFragmentHandler_PopToRootOnWindowsFix { get { return OS == BrarivanTargetPlatform.WinPhone || OS == BrarivanTargetPlatform.Windows; } }

        /// <summary><see cref="ExppContentFragmentHandler.NativeScrollView_DiscardContentFix"/></summary>
        public static bool ContentFragmentHandler_NativeScrollView_DiscardContentFix { get { return false; } }

        /// <summary><see cref="ExppContentFragmentHandler.ComboboxWPF_ItemCount5Hack"/></summary>
        public static bool ContentFragmentHandler_ComboboxWPF_ItemCount5Hack
        {
            get
            {
                switch (OS)
                {
                    case BrarivanTargetPlatform.WinPhone: return true;
                    case BrarivanTargetPlatform.Windows: return Idiom == BrarivanTargetIdiom.Phone;
                    default: return false;
                }
            }
        }

        /// <summary><see cref="ExppContentFragmentHandler.ShowDataMenuActionsInToolBar_Windows"/></summary>
        public static bool ContentFragmentHandler_ShowDataMenuActionsInToolBar_Windows
        {
            get
            {
                switch (OS)
                {
                    case BrarivanTargetPlatform.WinPhone: return true;
                    case BrarivanTargetPlatform.Windows: return true;
                    default: return false;
                }
            }
        }

        /// <summary><see cref="ExppContentFragmentHandler.ComboboxIphone_IgnoreItemEvent_Hack"/></summary>
        public static bool ContentFragmentHandler_ComboboxIphone_IgnoreItemEvent_Hack { get { return OS == BrarivanTargetPlatform.iOS; } }

        /// <summary><see cref="ExppContentFragmentHandler.IsScanningSupportedOnPlatform"/></summary>
        public static bool ContentFragmentHandler_IsScanningSupportedOnPlatform { get { return OS != BrarivanTargetPlatform.WinPhone && OS != BrarivanTargetPlatform.Windows; } }

        /// <summary><see cref="ExppContentFragmentHandler.NavigationOnLeftSidePossible"/></summary>
        public static bool ContentFragmentHandler_NavigationOnLeftSidePossible { get { return OS == BrarivanTargetPlatform.Windows && (Idiom == BrarivanTargetIdiom.Desktop || Idiom == BrarivanTargetIdiom.Tablet); } }

    }
}
