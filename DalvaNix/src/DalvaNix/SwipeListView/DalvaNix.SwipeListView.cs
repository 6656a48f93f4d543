/*
 * Lets managed code call a Java swipe-list listener through JNI and lets Java calls reach a
 * managed listener, besides exposing Java build constants and defining read-only argument objects
 * for each callback's values. The invoker holds a global reference to the wrapped object's runtime
 * class. Each outgoing method looks up its method ID against that class on first use, caches it,
 * and calls Java with the arguments packed as JValue. Each static n_ method takes a JNI
 * environment and a Java handle, finds the managed listener for that handle and forwards the
 * arguments. Its Get...Handler method builds the wrapping delegate once and caches it.
 */
using System;
using Android.Runtime;

namespace DalvaNix.SwipeListView
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']"
    [global::Android.Runtime.RegisterAttribute ("com/dalvanix/swipelistview/BuildConfig", DoNotGenerateAcw=true)]
    public sealed class BuildConfig : global::Java.Lang.Object {
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
        [Register ("APPLICATION_ID")]
        public const string ApplicationId = (string) "com.dalvanix.swipelistview";
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
        [Register ("BUILD_TYPE")]
        public const string BuildType = (string) "release";
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/field[@name='DEBUG']"
        [Register ("DEBUG")]
        public const bool Debug = (bool) false;
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/field[@name='FLAVOR']"
        [Register ("FLAVOR")]
        public const string Flavor = (string) "";
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/field[@name='PACKAGE_NAME']"
        [Obsolete ("deprecated")]
        [Register ("PACKAGE_NAME")]
        public const string PackageName = (string) "com.dalvanix.swipelistview";
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
        [Register ("VERSION_CODE")]
        public const int VersionCode = (int) 1;
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
        [Register ("VERSION_NAME")]
        public const string VersionName = (string) "";
        /// <summary>
        /// Wraps an existing Java object handle instead of creating a new one; transfer tells the
        /// base Java.Lang.Object how to treat ownership of the reference passed in.
        /// </summary>
        internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
        
        /// <summary>
        /// Cached JNI class handle; it stays zero until class_ref is first read and is then reused
        /// by every later read.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                // JNIEnv.FindClass with a ref argument looks the class up only while
                // java_class_handle is zero and stores the result there, so repeated reads cost no
                // lookup.
                return JNIEnv.FindClass ("com/dalvanix/swipelistview/BuildConfig", ref java_class_handle);
            }
        }
        
        /// <summary>
        /// Together with ThresholdType, tells the base Java.Lang.Object which Java class and which
        /// managed type this binding stands for.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }
        
        protected override global::System.Type ThresholdType {
            get { return typeof (BuildConfig); }
        }
        
        /// <summary>
        /// Method ID of the no-argument Java constructor; it is fetched on the first construction
        /// and shared by every later instance.
        /// </summary>
        static IntPtr id_ctor;
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.dalvanix.swipelistview']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        public BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a Java object is already attached to this instance, the constructor stops here,
            // so no second Java object is allocated for the same managed peer.
            if (Handle != IntPtr.Zero)
                return;
            
            if (GetType () != typeof (BuildConfig)) {
                SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "()V", new JValue [0]),
                        JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "()V", new JValue [0]);
                return;
            }

            // The constructor ID is resolved lazily against class_ref, which itself triggers the
            // class lookup on first use.
            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            // StartCreateInstance allocates the Java object and returns a local reference.
            // TransferLocalRef hands that reference to SetHandle, which takes ownership of it, so
            // the constructor does not delete it itself.
            SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor),
                    JniHandleOwnership.TransferLocalRef);
            // Creation is split in two so the managed peer is attached to Handle before the Java
            // constructor body runs; calling this before SetHandle would leave Handle zero.
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
        }
        
    }

    // Metadata.xml XPath interface reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']"
    [global::Android.Runtime.Register ("com/dalvanix/swipelistview/SwipeListViewListener", DoNotGenerateAcw=true)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
    internal class ISwipeListViewListenerInvoker : global::Java.Lang.Object, ISwipeListViewListener {
        
        /// <summary>
        /// Class handle of the listener interface, looked up once when the type is initialised;
        /// Validate tests every incoming handle against it.
        /// </summary>
        static IntPtr java_class_ref = JNIEnv.FindClass ("com/dalvanix/swipelistview/SwipeListViewListener");
        
        /// <summary>
        /// Global reference to the wrapped object's actual runtime class, which may be any class
        /// implementing the interface. All method IDs below are resolved against it, and Dispose
        /// releases it.
        /// </summary>
        IntPtr class_ref;
        
        /// <summary>
        /// Validate runs inside the base-constructor argument, so a handle of the wrong type throws
        /// before the base class takes ownership of it.
        /// </summary>
        public ISwipeListViewListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            // GetObjectClass returns a local reference that is only valid for the current JNI
            // frame. Promoting it to a global reference keeps it usable across calls, and deleting
            // the local one afterwards keeps the local reference table from filling up.
            IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
            class_ref = JNIEnv.NewGlobalRef (local_ref);
            JNIEnv.DeleteLocalRef (local_ref);
        }

        /// <summary>
        /// Returns the managed listener for a Java handle through the base GetObject&lt;T&gt;; the
        /// new modifier hides the inherited static GetObject so callers get the interface type
        /// directly.
        /// </summary>
        public static new ISwipeListViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return global::Java.Lang.Object.GetObject<ISwipeListViewListener> (handle, transfer);
        }
        
        /// <summary>
        /// Throws InvalidCastException when the handle does not point to an instance of the
        /// listener interface; the message names the object's real Java class and the expected
        /// interface. On success the same handle is passed through unchanged.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                            JNIEnv.GetClassNameFromInstance (handle), "com.dalvanix.swipelistview.SwipeListViewListener"));
            return handle;
        }
        
        /// <summary>
        /// The class reference is deleted only when set and then zeroed, so running Dispose a
        /// second time does not delete it twice. The base Dispose runs last, after this instance's
        /// own reference is gone.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// Reports the wrapped object's runtime class rather than the interface class; after
        /// Dispose this returns zero.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }
        
        protected override global::System.Type ThresholdType {
            get { return typeof (ISwipeListViewListenerInvoker); }
        }
        
        /// <summary>
        /// Method IDs are per instance because they belong to class_ref, which differs per wrapped
        /// class. Callback delegates are static because they hold no instance state.
        /// </summary>
        IntPtr id_onChangeSwipeMode_I;
        static Delegate cb_onChangeSwipeMode_I;
        /// <summary>
        /// Builds, on first request only, a delegate around n_OnChangeSwipeMode_I through
        /// JNINativeWrapper.CreateDelegate and keeps it in a static field, so every request returns
        /// the same delegate.
        /// </summary>
        static Delegate GetOnChangeSwipeMode_IHandler ()
        {
            if (cb_onChangeSwipeMode_I == null)
                cb_onChangeSwipeMode_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_OnChangeSwipeMode_I);
            return cb_onChangeSwipeMode_I;
        }
        
        /// <summary>
        /// DoNotTransfer leaves the Java caller's reference untouched while the managed listener is
        /// fetched. The listener's int result is returned straight back to Java.
        /// </summary>
        static int n_OnChangeSwipeMode_I (IntPtr jnienv, IntPtr native__this, int position)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.OnChangeSwipeMode (position);
        }
        
        public int OnChangeSwipeMode (int position)
        {
            if (id_onChangeSwipeMode_I == IntPtr.Zero)
                id_onChangeSwipeMode_I = JNIEnv.GetMethodID (class_ref, "onChangeSwipeMode", "(I)I");
            return JNIEnv.CallIntMethod (Handle, id_onChangeSwipeMode_I, new JValue (position));
        }
        
        /// <summary>
        /// Same lazy pattern for a method taking an int and a boolean; Z in the JNI signature marks
        /// the boolean.
        /// </summary>
        IntPtr id_onChoiceChanged_IZ;
        static Delegate cb_onChoiceChanged_IZ;
        static Delegate GetOnChoiceChanged_IZHandler ()
        {
            if (cb_onChoiceChanged_IZ == null)
                cb_onChoiceChanged_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_OnChoiceChanged_IZ);
            return cb_onChoiceChanged_IZ;
        }
        
        /// <summary>
        /// position and selected arrive already converted to int and bool and are forwarded in the
        /// same order.
        /// </summary>
        static void n_OnChoiceChanged_IZ (IntPtr jnienv, IntPtr native__this, int position, bool selected)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnChoiceChanged (position, selected);
        }
        
        /// <summary>
        /// Both arguments are packed as JValue in signature order; a mismatch with (IZ)V would pass
        /// the wrong values to Java.
        /// </summary>
        public void OnChoiceChanged (int position, bool selected)
        {
            if (id_onChoiceChanged_IZ == IntPtr.Zero)
                id_onChoiceChanged_IZ = JNIEnv.GetMethodID (class_ref, "onChoiceChanged", "(IZ)V");
            JNIEnv.CallVoidMethod (Handle, id_onChoiceChanged_IZ, new JValue (position), new JValue (selected));
        }
        
        /// <summary>
        /// Same pattern for a method with no arguments and no result, whose signature is ()V.
        /// </summary>
        IntPtr id_onChoiceEnded;
        static Delegate cb_onChoiceEnded;
        static Delegate GetOnChoiceEndedHandler ()
        {
            if (cb_onChoiceEnded == null)
                cb_onChoiceEnded = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnChoiceEnded);
            return cb_onChoiceEnded;
        }
        
        /// <summary>
        /// No arguments to convert, so only the listener is looked up before the call.
        /// </summary>
        static void n_OnChoiceEnded (IntPtr jnienv, IntPtr native__this)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnChoiceEnded ();
        }
        
        public void OnChoiceEnded ()
        {
            if (id_onChoiceEnded == IntPtr.Zero)
                id_onChoiceEnded = JNIEnv.GetMethodID (class_ref, "onChoiceEnded", "()V");
            JNIEnv.CallVoidMethod (Handle, id_onChoiceEnded);
        }
        
        /// <summary>
        /// No-argument callback, handled like the one above with its own method ID and delegate.
        /// </summary>
        IntPtr id_onChoiceStarted;
        static Delegate cb_onChoiceStarted;
        static Delegate GetOnChoiceStartedHandler ()
        {
            if (cb_onChoiceStarted == null)
                cb_onChoiceStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnChoiceStarted);
            return cb_onChoiceStarted;
        }
        
        static void n_OnChoiceStarted (IntPtr jnienv, IntPtr native__this)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnChoiceStarted ();
        }
        
        public void OnChoiceStarted ()
        {
            if (id_onChoiceStarted == IntPtr.Zero)
                id_onChoiceStarted = JNIEnv.GetMethodID (class_ref, "onChoiceStarted", "()V");
            JNIEnv.CallVoidMethod (Handle, id_onChoiceStarted);
        }
        
        /// <summary>
        /// Callback taking only a position, with signature (I)V.
        /// </summary>
        IntPtr id_onClickBackView_I;
        static Delegate cb_onClickBackView_I;
        static Delegate GetOnClickBackView_IHandler ()
        {
            if (cb_onClickBackView_I == null)
                cb_onClickBackView_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnClickBackView_I);
            return cb_onClickBackView_I;
        }
        
        static void n_OnClickBackView_I (IntPtr jnienv, IntPtr native__this, int position)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnClickBackView (position);
        }
        
        /// <summary>
        /// The position is passed as-is; no range check happens here, so any int reaches the Java
        /// method.
        /// </summary>
        public void OnClickBackView (int position)
        {
            if (id_onClickBackView_I == IntPtr.Zero)
                id_onClickBackView_I = JNIEnv.GetMethodID (class_ref, "onClickBackView", "(I)V");
            JNIEnv.CallVoidMethod (Handle, id_onClickBackView_I, new JValue (position));
        }
        
        /// <summary>
        /// Same single-int shape as the previous callback, with a separate method ID and delegate.
        /// </summary>
        IntPtr id_onClickFrontView_I;
        static Delegate cb_onClickFrontView_I;
        static Delegate GetOnClickFrontView_IHandler ()
        {
            if (cb_onClickFrontView_I == null)
                cb_onClickFrontView_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_OnClickFrontView_I);
            return cb_onClickFrontView_I;
        }
        
        static void n_OnClickFrontView_I (IntPtr jnienv, IntPtr native__this, int position)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnClickFrontView (position);
        }
        
        public void OnClickFrontView (int position)
        {
            if (id_onClickFrontView_I == IntPtr.Zero)
                id_onClickFrontView_I = JNIEnv.GetMethodID (class_ref, "onClickFrontView", "(I)V");
            JNIEnv.CallVoidMethod (Handle, id_onClickFrontView_I, new JValue (position));
        }
        
        /// <summary>
        /// Same int-and-boolean shape as the choice-change callback, with its own method ID and
        /// delegate.
        /// </summary>
        IntPtr id_onClosed_IZ;
        static Delegate cb_onClosed_IZ;
        static Delegate GetOnClosed_IZHandler ()
        {
            if (cb_onClosed_IZ == null)
                cb_onClosed_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_OnClosed_IZ);
            return cb_onClosed_IZ;
        }
        
        static void n_OnClosed_IZ (IntPtr jnienv, IntPtr native__this, int position, bool selected)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnClosed (position, selected);
        }
        
        public void OnClosed (int position, bool selected)
        {
            if (id_onClosed_IZ == IntPtr.Zero)
                id_onClosed_IZ = JNIEnv.GetMethodID (class_ref, "onClosed", "(IZ)V");
            JNIEnv.CallVoidMethod (Handle, id_onClosed_IZ, new JValue (position), new JValue (selected));
        }
        
        /// <summary>
        /// The only callback taking an array, so its argument crosses JNI as an object handle
        /// rather than a primitive.
        /// </summary>
        IntPtr id_onDismiss_arrayI;
        static Delegate cb_onDismiss_arrayI;
        static Delegate GetOnDismiss_arrayIHandler ()
        {
            if (cb_onDismiss_arrayI == null)
                cb_onDismiss_arrayI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnDismiss_arrayI);
            return cb_onDismiss_arrayI;
        }
        
        /// <summary>
        /// GetArray copies the Java int[] into a new managed array. After the listener returns,
        /// CopyArray writes the managed array back, so any element the listener changes is seen by
        /// the Java caller. The copy-back is skipped when the managed array is null.
        /// </summary>
        static void n_OnDismiss_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_reverseSortedPositions)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            int[] reverseSortedPositions = (int[]) JNIEnv.GetArray (native_reverseSortedPositions, JniHandleOwnership.DoNotTransfer, typeof (int));
            __this.OnDismiss (reverseSortedPositions);
            if (reverseSortedPositions != null)
                JNIEnv.CopyArray (reverseSortedPositions, native_reverseSortedPositions);
        }
        
        /// <summary>
        /// NewArray copies the managed array into a new Java array before the call. Afterwards, for
        /// a non-null argument, the Java contents are copied back into the caller's array and the
        /// local reference is deleted. For example, a caller passing {4, 2, 0} ends with whatever
        /// values the Java method left in those three slots.
        /// </summary>
        public void OnDismiss (int[] reverseSortedPositions)
        {
            if (id_onDismiss_arrayI == IntPtr.Zero)
                id_onDismiss_arrayI = JNIEnv.GetMethodID (class_ref, "onDismiss", "([I)V");
            IntPtr native_reverseSortedPositions = JNIEnv.NewArray (reverseSortedPositions);
            JNIEnv.CallVoidMethod (Handle, id_onDismiss_arrayI, new JValue (native_reverseSortedPositions));
            if (reverseSortedPositions != null) {
                JNIEnv.CopyArray (native_reverseSortedPositions, reverseSortedPositions);
                JNIEnv.DeleteLocalRef (native_reverseSortedPositions);
            }
        }
        
        /// <summary>
        /// No-argument callback with the usual lazily cached method ID and static delegate.
        /// </summary>
        IntPtr id_onFirstListItem;
        static Delegate cb_onFirstListItem;
        static Delegate GetOnFirstListItemHandler ()
        {
            if (cb_onFirstListItem == null)
                cb_onFirstListItem = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnFirstListItem);
            return cb_onFirstListItem;
        }
        
        static void n_OnFirstListItem (IntPtr jnienv, IntPtr native__this)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnFirstListItem ();
        }
        
        public void OnFirstListItem ()
        {
            if (id_onFirstListItem == IntPtr.Zero)
                id_onFirstListItem = JNIEnv.GetMethodID (class_ref, "onFirstListItem", "()V");
            JNIEnv.CallVoidMethod (Handle, id_onFirstListItem);
        }
        
        /// <summary>
        /// Same no-argument pattern, kept separate because each Java method needs its own method
        /// ID.
        /// </summary>
        IntPtr id_onLastListItem;
        static Delegate cb_onLastListItem;
        static Delegate GetOnLastListItemHandler ()
        {
            if (cb_onLastListItem == null)
                cb_onLastListItem = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnLastListItem);
            return cb_onLastListItem;
        }
        
        static void n_OnLastListItem (IntPtr jnienv, IntPtr native__this)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnLastListItem ();
        }
        
        public void OnLastListItem ()
        {
            if (id_onLastListItem == IntPtr.Zero)
                id_onLastListItem = JNIEnv.GetMethodID (class_ref, "onLastListItem", "()V");
            JNIEnv.CallVoidMethod (Handle, id_onLastListItem);
        }
        
        /// <summary>
        /// Another no-argument callback using the same lazy lookup.
        /// </summary>
        IntPtr id_onListChanged;
        static Delegate cb_onListChanged;
        static Delegate GetOnListChangedHandler ()
        {
            if (cb_onListChanged == null)
                cb_onListChanged = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnListChanged);
            return cb_onListChanged;
        }
        
        static void n_OnListChanged (IntPtr jnienv, IntPtr native__this)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnListChanged ();
        }
        
        public void OnListChanged ()
        {
            if (id_onListChanged == IntPtr.Zero)
                id_onListChanged = JNIEnv.GetMethodID (class_ref, "onListChanged", "()V");
            JNIEnv.CallVoidMethod (Handle, id_onListChanged);
        }
        
        /// <summary>
        /// Callback with an int and a float; F in the signature (IF)V marks the float.
        /// </summary>
        IntPtr id_onMove_IF;
        static Delegate cb_onMove_IF;
        static Delegate GetOnMove_IFHandler ()
        {
            if (cb_onMove_IF == null)
                cb_onMove_IF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, float>) n_OnMove_IF);
            return cb_onMove_IF;
        }
        
        /// <summary>
        /// x arrives as a float and is forwarded without rounding or scaling.
        /// </summary>
        static void n_OnMove_IF (IntPtr jnienv, IntPtr native__this, int position, float x)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnMove (position, x);
        }
        
        public void OnMove (int position, float x)
        {
            if (id_onMove_IF == IntPtr.Zero)
                id_onMove_IF = JNIEnv.GetMethodID (class_ref, "onMove", "(IF)V");
            JNIEnv.CallVoidMethod (Handle, id_onMove_IF, new JValue (position), new JValue (x));
        }
        
        /// <summary>
        /// Int-and-boolean callback whose boolean is named toRight; the value is passed through
        /// unchanged in both directions.
        /// </summary>
        IntPtr id_onOpened_IZ;
        static Delegate cb_onOpened_IZ;
        static Delegate GetOnOpened_IZHandler ()
        {
            if (cb_onOpened_IZ == null)
                cb_onOpened_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_OnOpened_IZ);
            return cb_onOpened_IZ;
        }
        
        static void n_OnOpened_IZ (IntPtr jnienv, IntPtr native__this, int position, bool toRight)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnOpened (position, toRight);
        }
        
        public void OnOpened (int position, bool toRight)
        {
            if (id_onOpened_IZ == IntPtr.Zero)
                id_onOpened_IZ = JNIEnv.GetMethodID (class_ref, "onOpened", "(IZ)V");
            JNIEnv.CallVoidMethod (Handle, id_onOpened_IZ, new JValue (position), new JValue (toRight));
        }
        
        /// <summary>
        /// Int-and-boolean callback whose boolean is named right.
        /// </summary>
        IntPtr id_onStartClose_IZ;
        static Delegate cb_onStartClose_IZ;
        static Delegate GetOnStartClose_IZHandler ()
        {
            if (cb_onStartClose_IZ == null)
                cb_onStartClose_IZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, bool>) n_OnStartClose_IZ);
            return cb_onStartClose_IZ;
        }
        
        static void n_OnStartClose_IZ (IntPtr jnienv, IntPtr native__this, int position, bool right)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnStartClose (position, right);
        }
        
        public void OnStartClose (int position, bool right)
        {
            if (id_onStartClose_IZ == IntPtr.Zero)
                id_onStartClose_IZ = JNIEnv.GetMethodID (class_ref, "onStartClose", "(IZ)V");
            JNIEnv.CallVoidMethod (Handle, id_onStartClose_IZ, new JValue (position), new JValue (right));
        }
        
        /// <summary>
        /// The only callback with three arguments: two ints and a boolean, in signature (IIZ)V.
        /// </summary>
        IntPtr id_onStartOpen_IIZ;
        static Delegate cb_onStartOpen_IIZ;
        static Delegate GetOnStartOpen_IIZHandler ()
        {
            if (cb_onStartOpen_IIZ == null)
                cb_onStartOpen_IIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, bool>) n_OnStartOpen_IIZ);
            return cb_onStartOpen_IIZ;
        }
        
        /// <summary>
        /// position, action and right are forwarded in the same order they arrive.
        /// </summary>
        static void n_OnStartOpen_IIZ (IntPtr jnienv, IntPtr native__this, int position, int action, bool right)
        {
            ISwipeListViewListener __this = global::Java.Lang.Object.GetObject<ISwipeListViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnStartOpen (position, action, right);
        }
        
        /// <summary>
        /// The three JValue arguments must follow the (IIZ)V order; swapping position and action
        /// would still match the types, so such a mistake would go unnoticed at the call.
        /// </summary>
        public void OnStartOpen (int position, int action, bool right)
        {
            if (id_onStartOpen_IIZ == IntPtr.Zero)
                id_onStartOpen_IIZ = JNIEnv.GetMethodID (class_ref, "onStartOpen", "(IIZ)V");
            JNIEnv.CallVoidMethod (Handle, id_onStartOpen_IIZ, new JValue (position), new JValue (action), new JValue (right));
        }
        
    }

    /// <summary>
    /// Read-only holder for a position and a selected flag: both are fixed in the constructor and
    /// exposed only through getters.
    /// </summary>
    public class ChoiceChangedEventArgs : EventArgs
    {
        private int position;

        private bool selected;

        public ChoiceChangedEventArgs(int position, bool selected)
        {
            this.position = position;
            this.selected = selected;
        }

        public int Position
        {
            get { return position; }
        }

        public bool Selected
        {
            get { return selected; }
        }
    }

    /// <summary>
    /// Same shape as ChoiceChangedEventArgs but a separate type, so handlers of the two callbacks
    /// cannot be mixed up.
    /// </summary>
    public class ClosedEventArgs : EventArgs
    {
        private int position;

        private bool selected;

        public ClosedEventArgs(int position, bool selected)
        {
            this.position = position;
            this.selected = selected;
        }

        public int Position
        {
            get { return position; }
        }

        public bool Selected
        {
            get { return selected; }
        }
    }

    /// <summary>
    /// Keeps the array reference it is given, not a copy, so later changes to that array show
    /// through ReverseSortedPositions and the reverse. A null array is stored as null.
    /// </summary>
    public class DismissEventArgs : EventArgs
    {
        private int[] reverseSortedPositions;

        public DismissEventArgs(int[] reverseSortedPositions)
        {
            this.reverseSortedPositions = reverseSortedPositions;
        }

        public int[] ReverseSortedPositions
        {
            get { return reverseSortedPositions; }
        }
    }

    /// <summary>
    /// Carries a position and a float x exactly as received; no range or unit conversion is
    /// applied.
    /// </summary>
    public class MoveEventArgs : EventArgs
    {
        private int position;

        private float x;

        public MoveEventArgs(int position, float x)
        {
            this.position = position;
            this.x = x;
        }

        public int Position
        {
            get { return position; }
        }

        public float X
        {
            get { return x; }
        }
    }

    /// <summary>
    /// Read-only pair of a position and the toRight flag, both set only in the constructor.
    /// </summary>
    public class OpenedEventArgs : EventArgs
    {
        private int position;

        private bool toRight;

        public OpenedEventArgs(int position, bool toRight)
        {
            this.position = position;
            this.toRight = toRight;
        }

        public int Position
        {
            get { return position; }
        }

        public bool ToRight
        {
            get { return toRight; }
        }
    }

    /// <summary>
    /// Read-only pair of a position and the right flag, both set only in the constructor.
    /// </summary>
    public class StartCloseEventArgs : EventArgs
    {
        private int position;

        private bool right;

        public StartCloseEventArgs(int position, bool right)
        {
            this.position = position;
            this.right = right;
        }

        public int Position
        {
            get { return position; }
        }

        public bool Right
        {
            get { return right; }
        }
    }

    /// <summary>
    /// Holds two ints and a boolean; action is stored as a raw int, with no check or mapping to
    /// named values.
    /// </summary>
    public class StartOpenEventArgs : EventArgs
    {
        private int position;

        private int action;

        private bool right;

        public StartOpenEventArgs(int position, int action, bool right)
        {
            this.position = position;
            this.action = action;
            this.right = right;
        }

        public int Position
        {
            get { return position; }
        }

        public int Action
        {
            get { return action;}
        }

        public bool Right
        {
            get { return right; }
        }
    }

    /// <summary>
    /// Carries only the position of a front-view click; it has the same layout as
    /// ClickBackViewEventArgs but is a distinct type.
    /// </summary>
    public class ClickFrontViewEventArgs : EventArgs
    {
        private int position;

        public ClickFrontViewEventArgs(int position)
        {
            this.position = position;
        }

        public int Position
        {
            get { return position; }
        }
    }

    /// <summary>
    /// Carries only the position of a back-view click, fixed when the object is built.
    /// </summary>
    public class ClickBackViewEventArgs : EventArgs
    {
        private int position;

        public ClickBackViewEventArgs(int position)
        {
            this.position = position;
        }

        public int Position
        {
            get { return position; }
        }
    }

}
