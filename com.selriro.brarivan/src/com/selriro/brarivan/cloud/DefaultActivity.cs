/*
 * Abstract activity base that ties each screen to one selected app instance and sends most context
 * services to the shared brarivanApp object. onCreate first takes item 0 of the app instance
 * search model, then tries to replace it with the instance saved in the state bundle. onResume
 * sends the user to StartActivity when no instance is set, after first dropping the credentials if
 * a restart is recommended. Subclasses hook in through onCreate0 and onResume0, which run only
 * when an instance is present. Exceptions from those hooks go to the application's handler instead
 * of escaping.
 */
using System;
using android.os;
using android.content.pm;
using android.content;
using android.content.res;
using android.util;
using com.selriro.brarivan.app.common;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud
{

	public abstract class DefaultActivity : DefaultBrarivanFragmentActivity<FoodAppPresentationModel, FoodApp>
	{

		/// <summary>
		/// A one-element array serves as both the holder and the lock target, so get and set
		/// synchronize on a fixed object even while the stored instance changes or is null.
		/// </summary>
		private readonly com.selriro.brarivan.cloud.beans.AppInstance[] currentAppInstance = new com.selriro.brarivan.cloud.beans.AppInstance[1] ;


		

		protected DefaultActivity() : base()
		{
		}

		/// <summary>
		/// Sealed so every subclass passes through the instance check; subclasses put their resume
		/// work in onResume0.
		/// </summary>
		protected internal sealed override void onResume()
		{
			base.onResume();
			// Clearing the instance here makes the null check below redirect to StartActivity, so
			// a recommended switch always ends on the start screen.
			if (brarivanApp.UserCredentials != null && brarivanApp.SwitchToStartRecommended)
			{
				setCurrentAppInstance(null);
				brarivanApp.clearUserCredentials();
			}
			if (getCurrentAppInstance() == null)
			{
				Intent startActivityIntent = new Intent(this,typeof(StartActivity));
				startActivity(startActivityIntent);
				// Returning here means onResume0 never runs without a current instance.
				return;
			}
			try
			{
				onResume0();
			}
			catch (Exception e0)
			{
				brarivanApp.handleException(e0);
			}
		}

		protected internal sealed override void onCreate(Bundle savedInstanceState)
		{
			base.onCreate(savedInstanceState);

			// Default choice, replaced below when saved state holds an instance.
			setCurrentAppInstance(brarivanApp.PresentationModel.AppInstanceSearchModel.getItem(0));
			if (savedInstanceState != null)
			{
				try
				{
					// A failure while reading or casting the parcelable lands in the catch, which
					// clears the instance rather than keeping item 0.
					com.selriro.brarivan.cloud.beans.AppInstance appInstanceStateToRestore = (com.selriro.brarivan.cloud.beans.AppInstance)(object) savedInstanceState.getParcelable("activity.instance.state.app.instance");
					setCurrentAppInstance(brarivanApp.PresentationModel.AppInstanceSearchModel.getItem(appInstanceStateToRestore));
				}
				catch (Exception e0)
				{
					// With no instance, onCreate0 is skipped, and the next onResume redirects to
					// StartActivity.
					setCurrentAppInstance(null);
					brarivanApp.handleException(e0);
				}
			}
			if (getCurrentAppInstance() == null)
			{
				// onCreate0 is skipped, so subclasses can rely on a non-null instance inside it.
				return;
			}
			try
			{
				onCreate0(savedInstanceState);
			}
			catch (Exception e0)
			{
				brarivanApp.handleException(e0);
			}
		}



		protected virtual void onCreate0(Bundle savedInstanceState)
		{
		}

		protected virtual void onResume0()
		{
		}

		/// <summary>
		/// Reads under the same lock as the setter and may return null.
		/// </summary>
		public com.selriro.brarivan.cloud.beans.AppInstance getCurrentAppInstance()
		{
			lock (currentAppInstance)
			{
				return currentAppInstance[0] ;
			}
		}

		private void setCurrentAppInstance(com.selriro.brarivan.cloud.beans.AppInstance instance)
		{
			lock (currentAppInstance)
			{
				currentAppInstance[0] = instance ;
			}
		}

		/// <summary>
		/// Empty override; progress pane toggles have no effect here.
		/// </summary>
		public override void onProgressPaneToggle(bool flag)
		{
		}

		public override ComponentName ComponentName {
			get {
				// Built from the application context with the runtime subclass type, so each
				// concrete activity reports its own class.
				return new ComponentName(brarivanApp, GetType());
			}
		}

		public override PackageManager PackageManager {
			get {
				return brarivanApp.PackageManager;
			}
		}

		public override string PackageName {
			get {
				return brarivanApp.PackageName;
			}
		}

		public override Resources Resources {
			get {
				return brarivanApp.Resources;
			}
		}
		public sealed override IDeferredPlatformHandler DeferredPlatformHandler {
			get {
				return brarivanApp.DeferredPlatformHandler;
			}
		}

		/// <summary>
		/// This and the overrides below hand the call to brarivanApp. Resources, services,
		/// receivers, broadcasts and preferences therefore come from the application, not from this
		/// activity.
		/// </summary>
		public override string getString(int i)
		{
			return brarivanApp.getString(i);
		}

		public override string getString(string resid)
		{
			return brarivanApp.getString(resid);
		}

		public override object getSystemService(string str)
		{
			return brarivanApp.getSystemService(str);
		}

		public override Intent registerReceiver(BroadcastReceiver br, IntentFilter @if)
		{
			return brarivanApp.registerReceiver(br, @if);
		}

		public override void sendBroadcast(Intent i)
		{
			brarivanApp.sendBroadcast(i);
		}

		public override ComponentName startService(Intent i)
		{
			return brarivanApp.startService(i);
		}

		public override bool stopService(Intent i)
		{
			return brarivanApp.stopService(i);
		}

		public override void unregisterReceiver(BroadcastReceiver br)
		{
			brarivanApp.unregisterReceiver(br);
		}

		public override SharedPreferences getSharedPreferences(string str, int i)
		{
			return brarivanApp.getSharedPreferences(str, i);
		}

		public override void sendServiceBroadcast2Receiver(Intent i)
		{
			brarivanApp.sendServiceBroadcast2Receiver(i);
		}

		public override object getSQLiteIPlatform()
		{
			return brarivanApp.getSQLiteIPlatform();
		}

		public override SharedPreferences getDefaultSharedPreferences()
		{
			return brarivanApp.getDefaultSharedPreferences();
		}

		public override void setDefaultSharedPreferencesValues(int resId, bool readAgain)
		{
			brarivanApp.setDefaultSharedPreferencesValues(resId, readAgain);
		}


	}



}
