/*
 * Exposes a Java calendar library's callback interfaces and a range-state enum to C#. For
 * IDayViewAdapter, a Java object reaching managed code is wrapped by IDayViewAdapterInvoker. That
 * wrapper checks the object's type, keeps a global reference to its runtime class and looks up the
 * Java method ID on first use. Calls from Java into a managed implementation go the other way. The
 * Register attribute names a handler by string, and that handler returns a cached delegate that
 * turns raw JNI handles into managed objects before calling MakeCellView.
 */
using System;
using Android.Runtime;
using JavaObject = Java.Lang.Object;
using JavaException = Java.Lang.Exception;

namespace Square.TimesSquare {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.squareup.timessquare']/interface[@name='CalendarCellDecorator']"
	[Register ("com/squareup/timessquare/CalendarCellDecorator", "", "Square.TimesSquare.ICalendarCellDecoratorInvoker")]
	public interface ICalendarCellDecorator : IJavaObject {
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.timessquare']/interface[@name='CalendarCellDecorator']/method[@name='decorate' and count(parameter)=2 and parameter[1][@type='com.squareup.timessquare.CalendarCellView'] and parameter[2][@type='java.util.Date']]"
		[Register ("decorate", "(Lcom/squareup/timessquare/CalendarCellView;Ljava/util/Date;)V", "GetDecorate_Lcom_squareup_timessquare_CalendarCellView_Ljava_util_Date_Handler:Square.TimesSquare.ICalendarCellDecoratorInvoker, Square.AndroidTimesSquare")]
		void Decorate (Square.TimesSquare.CalendarCellView calendarCellView, Java.Util.Date date);
	}

	public enum RangeState {
		None,
		First,
		Middle,
		Last,
	}

	[global::Android.Runtime.Register ("com/squareup/timessquare/DayViewAdapter", DoNotGenerateAcw=true)]
	internal class IDayViewAdapterInvoker : global::Java.Lang.Object, global::Square.TimesSquare.IDayViewAdapter {
		/// <summary>
		/// Resolved once per process; Validate uses it to check the Java type of each incoming
		/// handle.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/squareup/timessquare/DayViewAdapter");
		/// <summary>
		/// Global reference to the wrapped object's actual runtime class, which may be a subclass;
		/// method IDs are looked up against it.
		/// </summary>
		IntPtr class_ref;

		public static Square.TimesSquare.IDayViewAdapter GetObject (IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<Square.TimesSquare.IDayViewAdapter> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Rejects handles whose object does not implement the Java interface, so a wrong
			// handle fails here instead of at the first method call.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
						JNIEnv.GetClassNameFromInstance (handle), "com.squareup.timessquare.DayViewAdapter"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Reset to zero after deletion so a repeated Dispose does not delete the same global
			// reference twice.
			if (class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (class_ref);
			class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
		
		public IDayViewAdapterInvoker (IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is only valid in the current JNI
			// frame. It is promoted to a global one so it survives later calls, and the local is
			// then freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Uses the runtime class from the constructor rather than the static interface class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IDayViewAdapterInvoker); }
		}

		/// <summary>
		/// Built once on first request and then reused for every later registration.
		/// </summary>
		static Delegate cb_makeCellView_Lcom_squareup_timessquare_CalendarCellView_;
#pragma warning disable 0169
		static Delegate GetMakeCellView_Lcom_squareup_timessquare_CalendarCellView_Handler ()
		{
			if (cb_makeCellView_Lcom_squareup_timessquare_CalendarCellView_ == null)
				cb_makeCellView_Lcom_squareup_timessquare_CalendarCellView_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_MakeCellView_Lcom_squareup_timessquare_CalendarCellView_);
			return cb_makeCellView_Lcom_squareup_timessquare_CalendarCellView_;
		}

		static void n_MakeCellView_Lcom_squareup_timessquare_CalendarCellView_ (IntPtr jnienv, IntPtr native__this, IntPtr native_parent)
		{
			// Both handles are borrowed from the Java caller, so DoNotTransfer leaves their
			// ownership with Java.
			global::Square.TimesSquare.IDayViewAdapter __this = global::Java.Lang.Object.GetObject<global::Square.TimesSquare.IDayViewAdapter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Square.TimesSquare.CalendarCellView parent = global::Java.Lang.Object.GetObject<global::Square.TimesSquare.CalendarCellView> (native_parent, JniHandleOwnership.DoNotTransfer);
			__this.MakeCellView (parent);
		}
#pragma warning restore 0169

		IntPtr id_makeCellView_Lcom_squareup_timessquare_CalendarCellView_;
		public unsafe void MakeCellView (global::Square.TimesSquare.CalendarCellView parent)
		{
			// Looked up lazily and cached per wrapper instance, so only the first call pays for
			// the JNI lookup.
			if (id_makeCellView_Lcom_squareup_timessquare_CalendarCellView_ == IntPtr.Zero)
				id_makeCellView_Lcom_squareup_timessquare_CalendarCellView_ = JNIEnv.GetMethodID (class_ref, "makeCellView", "(Lcom/squareup/timessquare/CalendarCellView;)V");
			// One stack slot for the single parameter; it lives only for this call, which is
			// enough because CallVoidMethod returns before the frame ends.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (parent);
			JNIEnv.CallVoidMethod (Handle, id_makeCellView_Lcom_squareup_timessquare_CalendarCellView_, __args);
		}
	}

	[Register ("com/squareup/timessquare/DayViewAdapter", "", "Square.TimesSquare.IDayViewAdapterInvoker")]
	public interface IDayViewAdapter : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.squareup.timessquare']/interface[@name='DayViewAdapter']/method[@name='makeCellView' and count(parameter)=1 and parameter[1][@type='com.squareup.timessquare.CalendarCellView']]"
		[Register ("makeCellView", "(Lcom/squareup/timessquare/CalendarCellView;)V", "GetMakeCellView_Lcom_squareup_timessquare_CalendarCellView_Handler:Square.TimesSquare.IDayViewAdapterInvoker, Square.AndroidTimesSquare")]
		void MakeCellView (Square.TimesSquare.CalendarCellView parent);
	}
}
