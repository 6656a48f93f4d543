/*
 * Bridges listener callbacks arriving from a Java peer object to .NET delegates. Each callback
 * reads its own public delegate field, wraps the arguments in a matching event-args object where
 * there are any, and invokes the delegate with the sender captured at construction. A callback
 * whose field is null does nothing, except OnChangeSwipeMode, which then returns 0. __IsEmpty lets
 * a caller check whether any of the delegate fields is still set.
 */
using System;

using Android.Runtime;
using Android.Views;

namespace DalvaNix.SwipeListView {

	/// <summary>
	/// The registered Java class name must match the name passed to StartCreateInstance in the
	/// constructor, so the peer created here is of this registered type.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/com/dalvanix/swipelistview/SwipeListViewListenerImplementor")]
	internal sealed class ISwipeListViewListenerImplementor : global::Java.Lang.Object, global::DalvaNix.SwipeListView.ISwipeListViewListener
	{
		/// <summary>
		/// Passed as the first argument to every EventHandler callback; OnChangeSwipeModeHandler
		/// never receives it.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance creates the Java object through its no-argument "()V" constructor,
		/// and TransferLocalRef hands that local reference to the base object.
		/// </summary>
		public ISwipeListViewListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/dalvanix/swipelistview/SwipeListViewListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			// Needs Handle, so it can only run after the base constructor has taken the reference;
			// it then completes the Java-side construction.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}

		public SwipeListViewOnChangeSwipeModeHandler OnChangeSwipeModeHandler;
		public int OnChangeSwipeMode (int position)
		{
			// With no handler the result is default(int), so a caller receives 0 rather than an
			// exception.
			return OnChangeSwipeModeHandler != null ? OnChangeSwipeModeHandler (position) : default(int);
		}

		public EventHandler <ChoiceChangedEventArgs> OnChoiceChangedHandler;
		public void OnChoiceChanged (int position, bool selected)
		{
			// Every callback below follows this same rule: an unset field means the callback is
			// silently ignored.
			if (OnChoiceChangedHandler != null)
				OnChoiceChangedHandler (sender, new ChoiceChangedEventArgs (position, selected));
		}

		public EventHandler OnChoiceEndedHandler;
		public void OnChoiceEnded ()
		{
			if (OnChoiceEndedHandler != null)
				OnChoiceEndedHandler (sender, new EventArgs ());
		}

		public EventHandler OnChoiceStartedHandler;
		public void OnChoiceStarted ()
		{
			if (OnChoiceStartedHandler != null)
				OnChoiceStartedHandler (sender, new EventArgs ());
		}

		public EventHandler <ClickBackViewEventArgs> OnClickBackViewHandler;
		public void OnClickBackView (int position)
		{
			if (OnClickBackViewHandler != null)
				OnClickBackViewHandler (sender, new ClickBackViewEventArgs (position));
		}

		public EventHandler <ClickFrontViewEventArgs> OnClickFrontViewHandler;
		public void OnClickFrontView (int position)
		{
			if (OnClickFrontViewHandler != null)
				OnClickFrontViewHandler (sender, new ClickFrontViewEventArgs (position));
		}

		public EventHandler <ClosedEventArgs> OnClosedHandler;
		public void OnClosed (int position, bool selected)
		{
			if (OnClosedHandler != null)
				OnClosedHandler (sender, new ClosedEventArgs (position, selected));
		}

		public EventHandler <DismissEventArgs> OnDismissHandler;
		/// <summary>
		/// The array is passed into DismissEventArgs unchanged, with no copy or sort here.
		/// </summary>
		public void OnDismiss (int[] reverseSortedPositions)
		{
			if (OnDismissHandler != null)
				OnDismissHandler (sender, new DismissEventArgs (reverseSortedPositions));
		}

		public EventHandler OnFirstListItemHandler;
		public void OnFirstListItem ()
		{
			if (OnFirstListItemHandler != null)
				OnFirstListItemHandler (sender, new EventArgs ());
		}

		public EventHandler OnLastListItemHandler;
		public void OnLastListItem ()
		{
			if (OnLastListItemHandler != null)
				OnLastListItemHandler (sender, new EventArgs ());
		}

		public EventHandler OnListChangedHandler;
		public void OnListChanged ()
		{
			if (OnListChangedHandler != null)
				OnListChangedHandler (sender, new EventArgs ());
		}

		public EventHandler <MoveEventArgs> OnMoveHandler;
		public void OnMove (int position, float x)
		{
			if (OnMoveHandler != null)
				OnMoveHandler (sender, new MoveEventArgs (position, x));
		}

		public EventHandler <OpenedEventArgs> OnOpenedHandler;
		public void OnOpened (int position, bool toRight)
		{
			if (OnOpenedHandler != null)
				OnOpenedHandler (sender, new OpenedEventArgs (position, toRight));
		}

		public EventHandler <StartCloseEventArgs> OnStartCloseHandler;
		public void OnStartClose (int position, bool right)
		{
			if (OnStartCloseHandler != null)
				OnStartCloseHandler (sender, new StartCloseEventArgs (position, right));
		}

		public EventHandler <StartOpenEventArgs> OnStartOpenHandler;
		/// <summary>
		/// The action value is forwarded as received, without interpretation.
		/// </summary>
		public void OnStartOpen (int position, int action, bool right)
		{
			if (OnStartOpenHandler != null)
				OnStartOpenHandler (sender, new StartOpenEventArgs (position, action, right));
		}

		/// <summary>
		/// Returns true only when all fifteen delegate fields are null. A null value throws
		/// NullReferenceException at the first field access.
		/// </summary>
		internal static bool __IsEmpty (ISwipeListViewListenerImplementor value)
		{
			return value.OnChangeSwipeModeHandler == null &&
				value.OnChoiceChangedHandler == null &&
				value.OnChoiceEndedHandler == null &&
				value.OnChoiceStartedHandler == null &&
				value.OnClickBackViewHandler == null &&
				value.OnClickFrontViewHandler == null &&
				value.OnClosedHandler == null &&
				value.OnDismissHandler == null &&
				value.OnFirstListItemHandler == null &&
				value.OnLastListItemHandler == null &&
				value.OnListChangedHandler == null &&
				value.OnMoveHandler == null &&
				value.OnOpenedHandler == null &&
				value.OnStartCloseHandler == null &&
				value.OnStartOpenHandler == null;
		}
	}
}
