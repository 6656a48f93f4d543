/*
 * Lets the Android runtime's TypeManager map Java class names in one package to managed types.
 * RegisterPackages hands TypeManager the package path with a lookup delegate. When a class is
 * requested, that delegate fills the mapping table on first use and passes it to Lookup, which
 * resolves the matching managed type name and loads the type.
 */
using System;

using Android.Runtime;

namespace Java.Interop {
	class __TypeRegistrations {

		/// <summary>
		/// Stays null until the first lookup, then is filled and reused.
		/// </summary>
		static string[] package_com_dalvanix_swipelistview_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages(
					new []{
						"com/dalvanix/swipelistview",
					},
					new Converter<string, Type> [] {
						lookup_com_dalvanix_swipelistview_package,
					});
		}

	    private static Converter<string, Type> cachedLookup;
		static Type Lookup (string[] mappings, string javaType)
		{
			// If no mapping exists for javaType, null is returned instead of an exception.
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null)
				return null;
			return Type.GetType (t);
		}

		static Type lookup_com_dalvanix_swipelistview_package (string klass)
		{
			// Each entry pairs a Java class path with a managed type name, separated by a colon.
			if (package_com_dalvanix_swipelistview_mappings == null)
				package_com_dalvanix_swipelistview_mappings = new string[]{
					"com/dalvanix/swipelistview/BaseSwipeListViewListener:DalvaNix.SwipeListView.BaseSwipeListViewListener",
					"com/dalvanix/swipelistview/BuildConfig:DalvaNix.SwipeListView.BuildConfig",
					"com/dalvanix/swipelistview/SwipeListView:DalvaNix.SwipeListView.SwipeListView",
					"com/dalvanix/swipelistview/SwipeListViewTouchListener:DalvaNix.SwipeListView.SwipeListViewTouchListener",
					"com/dalvanix/swipelistview/SwipeListViewTouchListener$PendingDismissData:DalvaNix.SwipeListView.SwipeListViewTouchListener/PendingDismissData",
				};
			return Lookup (package_com_dalvanix_swipelistview_mappings, klass);
		}
	}
}
