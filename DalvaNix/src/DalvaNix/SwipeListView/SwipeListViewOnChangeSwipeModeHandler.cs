/*
 * Delegate form of the listener's swipe-mode callback, returning an int.
 */
namespace DalvaNix.SwipeListView {
	public delegate int SwipeListViewOnChangeSwipeModeHandler (int position);
}
