using System;
using Android.Runtime;

namespace DalvaNix.SwipeListView {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']"
	[Register ("com/dalvanix/swipelistview/SwipeListViewListener", "", "DalvaNix.SwipeListView.ISwipeListViewListenerInvoker")]
	public interface ISwipeListViewListener : IJavaObject, IDisposable {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onChangeSwipeMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onChangeSwipeMode", "(I)I", "GetOnChangeSwipeMode_IHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		int OnChangeSwipeMode (int position);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onChoiceChanged' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("onChoiceChanged", "(IZ)V", "GetOnChoiceChanged_IZHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnChoiceChanged (int position, bool selected);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onChoiceEnded' and count(parameter)=0]"
		[Register ("onChoiceEnded", "()V", "GetOnChoiceEndedHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnChoiceEnded ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onChoiceStarted' and count(parameter)=0]"
		[Register ("onChoiceStarted", "()V", "GetOnChoiceStartedHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnChoiceStarted ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onClickBackView' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onClickBackView", "(I)V", "GetOnClickBackView_IHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnClickBackView (int position);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onClickFrontView' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("onClickFrontView", "(I)V", "GetOnClickFrontView_IHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnClickFrontView (int position);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onClosed' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("onClosed", "(IZ)V", "GetOnClosed_IZHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnClosed (int position, bool selected);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onDismiss' and count(parameter)=1 and parameter[1][@type='int[]']]"
		[Register ("onDismiss", "([I)V", "GetOnDismiss_arrayIHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnDismiss (int[] reverseSortedPositions);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onFirstListItem' and count(parameter)=0]"
		[Register ("onFirstListItem", "()V", "GetOnFirstListItemHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnFirstListItem ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onLastListItem' and count(parameter)=0]"
		[Register ("onLastListItem", "()V", "GetOnLastListItemHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnLastListItem ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onListChanged' and count(parameter)=0]"
		[Register ("onListChanged", "()V", "GetOnListChangedHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnListChanged ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onMove' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='float']]"
		[Register ("onMove", "(IF)V", "GetOnMove_IFHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnMove (int position, float x);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onOpened' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("onOpened", "(IZ)V", "GetOnOpened_IZHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnOpened (int position, bool toRight);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onStartClose' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("onStartClose", "(IZ)V", "GetOnStartClose_IZHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnStartClose (int position, bool right);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.dalvanix.swipelistview']/interface[@name='SwipeListViewListener']/method[@name='onStartOpen' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("onStartOpen", "(IIZ)V", "GetOnStartOpen_IIZHandler:DalvaNix.SwipeListView.ISwipeListViewListenerInvoker, DalvaNix.SwipeListView")]
		void OnStartOpen (int position, int action, bool right);

	}
}
