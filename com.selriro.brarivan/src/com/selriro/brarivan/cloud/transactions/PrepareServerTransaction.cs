/*
 * Gets the server into the right state before each screen's Intent is started, and keeps only one
 * navigation running at a time. Each public start method claims a single pending-Intent slot,
 * removes every registered consumer, records its own name on the Intent and runs a prepare step. A
 * prepare step either starts the activity at once, or registers one consumer, sends a
 * DefaultServerEvent and hands a WaitForServerEventAndClearConsumer to the app. The consumer's
 * callback starts the activity and releases the slot. The waiter handles failure, a single retry
 * once credentials exist, and releasing the slot.
 */
using android.content;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
namespace com.selriro.brarivan.cloud.transactions
{
	using TextUtils = android.text.TextUtils;
	/// <summary>
	/// All state is the pending-Intent slot plus one field per consumer kind. Callback paths end
	/// either in clearPendingIntent followed by doStartNextActivity, or in the waiter releasing the
	/// slot.
	/// </summary>
	public class PrepareServerTransaction
	{
		private com.selriro.brarivan.cloud.consumer.EKL0RefreshConsumer ekl0RefreshConsumer;
		/// <summary>
		/// Each consumer field holds the one live consumer of its kind, or null. Register methods
		/// replace it, and remove methods unregister it and null it. Consumers compare themselves
		/// with their field so that stale callbacks are ignored.
		/// </summary>
		private com.selriro.brarivan.cloud.consumer.ELLSelectConsumer eklSelectConsumer;
		private com.selriro.brarivan.cloud.consumer.ELLSelectConsumer lstSelectConsumer;
		private com.selriro.brarivan.cloud.consumer.BST4BSPSelectConsumer bstSelectConsumer;
		private com.selriro.brarivan.cloud.consumer.EKL04EKPSelectConsumer ekl04EKPSelectConsumer;

		private com.selriro.brarivan.cloud.consumer.ABOConsumer aboListRefreshConsumer;
		/// <summary>
		/// Held by the toolkit's DataConsumer base type; the nested helper classes below fill these
		/// fields and compare themselves against them.
		/// </summary>
		private weldedex.brarivan.toolkit.DataConsumer bsp4mncListRefreshConsumer;
		private weldedex.brarivan.toolkit.DataConsumer wst4mncListRefreshConsumer;
		private weldedex.brarivan.toolkit.DataConsumer editeklListRefreshConsumer;
		private weldedex.brarivan.toolkit.DataConsumer wst4searchListRefreshConsumer;
		private weldedex.brarivan.toolkit.DataConsumer sellyreportListRefreshConsumer;
		private weldedex.brarivan.toolkit.DataConsumer sellyreportHtmlRefreshConsumer;
		private weldedex.brarivan.toolkit.DataConsumer brandshopListRefreshConsumer;
		private weldedex.brarivan.toolkit.DataConsumer lgp4lgbListRefreshConsumer;
		private const string LOGTAG = "PrepareServerTransaction";

		private static readonly string REPORT_SERVICE_QUERY_EKSSTATISTICS = "report.service.result.msg.query.eks.statistics.from.dash";
		private static readonly string REPORT_SERVICE_QUERY_ABOSTATISTICS = "report.service.result.msg.query.abo.statistics.from.dash";
		/// <summary>
		/// Intent extra key. When its value is "silent", a queued follow-up Intent is started once
		/// this one completes. The ingredient flows then also pass false as executeRequest's second
		/// argument and skip marking the ABO lists as selected.
		/// </summary>
		public const string navigate_param_page_activity_modifier = "page.navigate.activity.modifier";
		/// <summary>
		/// Intent extra key under which a queued Intent is stored inside the pending one. A later
		/// queue request overwrites it, so at most one follow-up is kept.
		/// </summary>
		public const string navigate_param_page_activity_followup = "page.navigate.activity.followup";
		/// <summary>
		/// Intent extra key for the bean given to an entry method. The follow-up and retry
		/// dispatchers read it back and cast it to the type their entry method expects.
		/// </summary>
		public const string navigate_param_page_activity_bean = "page.navigate.activity.bean";
		/// <summary>
		/// Set to true by startELLResult when a select consumer reports failure; the next activity
		/// is still started, carrying this flag.
		/// </summary>
		public const string navigate_param_page_ell_config_recommended = "page.navigate.activity.ell.config.recommended";
		/// <summary>
		/// Set by the BSP4MNC consumer to the service id's text when the user has no
		/// SELLYPING_FOOD_INSPECTION service in a valid period.
		/// </summary>
		public const string navigate_param_page_apply_s4u_recommended = "page.navigate.activity.apply.s4u.recommended";

		/// <summary>
		/// Event types each consumer is registered for. Each remove method passes the same array,
		/// so a consumer is always removed for the list it was registered with. The LST and EKL
		/// lists include the plain refresh event that prepareStartLST and prepareStartEKL send.
		/// </summary>
		private static readonly ServerEventType[] EVENTS4ELL4EKLSelect = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4EKL_FROMDASHBOARD_AND_ELL_REFRESH, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4EKL_FROMDASHBOARD, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EKL_REFRESH};
		private static readonly ServerEventType[] EVENTS4ELL4LSTSelect = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4LST_FROMDASHBOARD_AND_ELL_REFRESH, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4LST_FROMDASHBOARD, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.LST_REFRESH};
		/// <summary>
		/// The BST list has no plain refresh entry, because both BST requests use one of these two
		/// types.
		/// </summary>
		private static readonly ServerEventType[] EVENTS4ELL4BSTSelect = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4BST_FROMDASHBOARD_AND_ELL_REFRESH, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4BST_FROMDASHBOARD};
		/// <summary>
		/// Covers both event types that prepareStartEKP0 can send.
		/// </summary>
		private static readonly ServerEventType[] EVENTS4EKL04EKPSelect = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EKL0_SELECTED4EKP_FROMDASHBOARD};

		private static readonly ServerEventType[] EVENTS4EKL0Refresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EKL0_REFRESH};
		private static readonly ServerEventType[] EVENTS4ABOLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ABOLIST_REFRESH};
		private static readonly ServerEventType[] EVENTS4WST4MNCLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.WST4MNCLIST_REFRESH};
		private static readonly ServerEventType[] EVENTS4WST4SearchLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.WST4SearchLIST_REFRESH};
		private static readonly ServerEventType[] EVENTS4BSP4MNCLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP4MNCLIST_REFRESH};
		private static readonly ServerEventType[] EVENTS4EDITEKLLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EDITEKLLIST_REFRESH};
		private static readonly ServerEventType[] EVENTS4BrarivanReportLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BrarivanReportLIST_REFRESH};
		private static readonly ServerEventType[] EVENTS4BrarivanReportHTMLRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BrarivanReportHTML_REFRESH};
		private static readonly ServerEventType[] EVENTS4BrandShopLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BrandShopLIST_REFRESH};
		/// <summary>
		/// The LGP4LGB consumer listens for LGL_INITIALIZE, the type both of prepareStartLGP4LGB's
		/// requests use.
		/// </summary>
		private static readonly ServerEventType[] EVENTS4LGP4LGBLISTRefresh = new ServerEventType[] {com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.LGL_INITIALIZE};

		/// <summary>
		/// App facade supplying the presentation model, preferences, credentials, request
		/// execution, the current activity and exception handling.
		/// </summary>
		private readonly com.selriro.brarivan.cloud.app.FoodApp brarivanApp;

		/// <summary>
		/// Keeps the app only; consumers and the pending slot stay empty until an entry method
		/// runs.
		/// </summary>
		public PrepareServerTransaction(com.selriro.brarivan.cloud.app.FoodApp sellyapp)
		{
			brarivanApp = sellyapp;
		}

		/// <summary>
		/// Returns brarivanApp; the nested runnables and consumers reach the app through it.
		/// </summary>
		private FoodApp FoodApp4InnerClasses
		{
			get
			{
				return brarivanApp;
			}
		}

		/// <summary>
		/// One-element array used both as the lock object and as the slot holding the Intent whose
		/// navigation is in progress. Null means that no navigation is pending.
		/// </summary>
		private readonly Intent[] pendingIntent = new Intent[1];

		/// <summary>
		/// Reports, under the slot's lock, whether a navigation is currently in progress.
		/// </summary>
		public bool isIntentPending()
		{
			lock (pendingIntent)
			{
				return pendingIntent[0] != null;
			}
		}

		/// <summary>
		/// Claims the pending slot for intent, or queues it behind the Intent already pending.
		/// Returns true when the slot was empty or already held this same Intent; the retry path
		/// re-enters with the Intent it left pending. Returns false when intent was queued, and the
		/// caller then stops.
		/// </summary>
		private bool tryToSetIfNoOtherIntentIsPending(Intent intent, string entryFunc)
		{
			lock (pendingIntent)
			{
				if (pendingIntent[0] == null)
				{
					pendingIntent[0] = intent;
					return true;
				}
				else if (pendingIntent[0] != intent)
				{
					intent.putExtra("PrepareServerTransaction.entryFunction", entryFunc);
					pendingIntent[0].putExtra(navigate_param_page_activity_followup, (android.os.Parcelable) intent);
				}

				return pendingIntent[0] == intent;
			}
		}

		/// <summary>
		/// Releases the slot only if it still holds intent. With followUp true and the finished
		/// Intent marked "silent", the queued follow-up is taken out and started by its recorded
		/// entry method. Example: silent Intent A is pending and a call queues B with
		/// "startEKP4EKLActivity". A's details step then calls this with followUp true, the slot is
		/// cleared, and startEKP4EKLActivity(B) claims it afresh.
		/// </summary>
		private void clearPendingIntent(Intent intent, bool followUp)
		{
			lock (pendingIntent)
			{
				Intent followUpIntent = null;

				if (pendingIntent[0] == intent)
				{
					if (followUp && "silent".Equals(pendingIntent[0].getStringExtra(PrepareServerTransaction.navigate_param_page_activity_modifier)))
					{
						followUpIntent = (Intent) pendingIntent[0].getParcelableExtra(navigate_param_page_activity_followup);
					}

					// Cleared before the dispatch below, so the follow-up's entry method finds an
					// empty slot and its claim succeeds.
					pendingIntent[0] = null;
				}

				// The dispatch runs while the lock is still held. C# locks are re-entrant, so the
				// follow-up's own tryToSetIfNoOtherIntentIsPending on this thread does not block.
				if (followUpIntent != null)
				{
					string entryFunc = followUpIntent.getStringExtra("PrepareServerTransaction.entryFunction");

					if (entryFunc != null)
					{
						// Beans are read back from the follow-up's own bean extra. A name with no
						// case here, or a missing name, drops the follow-up.
						switch (entryFunc)
						{
							case "startWST4WGRActivity":
								startWST4WGRActivity(followUpIntent);
								break;
							case "startEKP4EKLActivity":
								startEKP4EKLActivity(followUpIntent);
								break;
							case "startLGP4LGBActivity":
								startLGP4LGBActivity(followUpIntent);
								break;
							case "startBSP4BSTActivity":
								startBSP4BSTActivity(followUpIntent, (BST)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startUpdates4IngredientsActivity":
								startUpdates4IngredientsActivity(followUpIntent, (BrarivanArticle)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startWatched4IngredientsActivity":
								startWatched4IngredientsActivity(followUpIntent, (BrarivanArticle)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startEKP0PrseUpdatedActivity":
								startEKP0PrseUpdatedActivity(followUpIntent, (BrarivanArticle)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startBSP4MNCActivity":
								startBSP4MNCActivity(followUpIntent, (MNC)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startWST4MNCActivity":
								startWST4MNCActivity(followUpIntent, (MNC)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startWST4SearchActivity":
								startWST4SearchActivity(followUpIntent, (LIF)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startBrarivanReportActivity":
								startBrarivanReportActivity(followUpIntent);
								break;
							case "startBrarivanReportHTMLActivity":
								startBrarivanReportHTMLActivity(followUpIntent);
								break;
							case "startBrandShopActivity":
								startBrandShopActivity(followUpIntent);
								break;
							case "startEditEKLActivity":
								startEditEKLActivity(followUpIntent, (EKL)followUpIntent.getParcelableExtra(navigate_param_page_activity_bean));
								break;
							case "startLogoutActivity":
								startLogoutActivity(followUpIntent);
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs after a request has been sent. It waits for the request's ServerEvent and queues
		/// consumer cleanup when the event finished without success. It re-enters the entry method
		/// once if credentials become available; otherwise it releases the pending slot without
		/// starting a follow-up.
		/// </summary>
		private class WaitForServerEventAndClearConsumer : Runnable
		{
			public WaitForServerEventAndClearConsumer(PrepareServerTransaction outerInstance, ServerEvent sevent, Intent intent)
			{
				this.outerInstance = outerInstance;
				this.sevent = sevent;
				this.intent = intent;
			}

			private readonly PrepareServerTransaction outerInstance;
			private readonly ServerEvent sevent;
			private readonly Intent intent;

			public void run()
			{
				bool success = false;

				try
				{
					// Passes 2500L as the wait limit. An exception from the wait is reported, and
					// the outcome is still read in finally.
					sevent.wait(outerInstance.FoodApp4InnerClasses, 2500L);
				}
				catch (Exception e)
				{
					outerInstance.FoodApp4InnerClasses.handleException(e);
				}
				finally
				{
					// The outcome always comes from the event's own flag, even when waiting threw.
					success = sevent.Success;

					// Only a finished, unsuccessful event queues the failure handler. If the wait
					// ends before the event finishes, the consumers stay registered.
					if (sevent.IsFinished && !success)
					{
						outerInstance.FoodApp4InnerClasses.invokeLater(new ServerEventFailedHandlerGUI(outerInstance, intent));
					}
				}

				// markTryAgain is set before the first retry, so a second failure of the same
				// Intent is not retried. entryFunc is set by each entry method and names the
				// method to re-enter.
				string markTryAgain = intent.getStringExtra("PrepareServerTransaction.markTryAgain");
				string entryFunc = intent.getStringExtra("PrepareServerTransaction.entryFunction");
				bool retryScheduled = false;

				if (!success && TextUtils.isEmpty(markTryAgain) && !TextUtils.isEmpty(entryFunc))
				{
					int waitCount = 0;

					// Marked before waiting, so the Intent counts as retried even when no retry
					// follows.
					intent.putExtra("PrepareServerTransaction.markTryAgain", "true");

					// Sleeps at least once. It keeps sleeping in steps of 100L while there are no
					// credentials and canAutoLogin returns true, for at most 120 steps (12000 in
					// total). Example: with credentials already present there is one sleep. With
					// no credentials and canAutoLogin false there is also one sleep, and no retry.
					do
					{
						Thread.sleep(100L);
						waitCount++;
					}
					while (waitCount < 120 && outerInstance.FoodApp4InnerClasses.UserCredentials == null && outerInstance.FoodApp4InnerClasses.canAutoLogin());

					// Retries only once credentials exist, re-entering the recorded entry method
					// through invokeLater with the same Intent.
					if (outerInstance.FoodApp4InnerClasses.UserCredentials != null)
					{
						outerInstance.FoodApp4InnerClasses.invokeLater(new ServerEventRetryHandlerGUI(outerInstance, intent, entryFunc));
						retryScheduled = true;
					}
				}

				// When a retry is scheduled, the slot keeps this Intent, which lets the re-entered
				// method's claim succeed. Otherwise the slot is released without a follow-up; if
				// navigation already released it, this call changes nothing.
				if (success || !retryScheduled)
				{
					outerInstance.clearPendingIntent(intent, false);
				}
			}
		}

		/// <summary>
		/// Queued by the waiter when a request finished without success. It unregisters every
		/// consumer; because each field becomes null, any consumer still called afterwards sees
		/// itself as stale and returns.
		/// </summary>
		private class ServerEventFailedHandlerGUI : Runnable
		{
			public ServerEventFailedHandlerGUI(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this.intent = intent;
			}

			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent intent;

			public void run()
			{
				try
				{
					outerInstance.clearAllConsumers();
				}
				catch (Exception e)
				{
					outerInstance.FoodApp4InnerClasses.handleException(e);
				}
			}
		}

		/// <summary>
		/// Queued by the waiter to run the entry method again with the same Intent. Because that
		/// Intent is still pending, its claim succeeds and the whole prepare step, including the
		/// server request, is repeated.
		/// </summary>
		private class ServerEventRetryHandlerGUI : Runnable
		{
			public ServerEventRetryHandlerGUI(PrepareServerTransaction outerInstance, Intent intent, string entryFunc)
			{
				this.outerInstance = outerInstance;
				this.intent = intent;
				this.entryFunc = entryFunc;
			}

			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent intent;
			private readonly string entryFunc;

			public void run()
			{
				try
				{
					// Mirrors the follow-up dispatch in clearPendingIntent. Beans come from the
					// Intent's bean extra, and a name without a case does nothing.
					switch (entryFunc)
					{
						case "startWST4WGRActivity":
							outerInstance.startWST4WGRActivity(intent);
							break;
						case "startEKP4EKLActivity":
							outerInstance.startEKP4EKLActivity(intent);
							break;
						case "startLGP4LGBActivity":
							outerInstance.startLGP4LGBActivity(intent);
							break;
						case "startBSP4BSTActivity":
							outerInstance.startBSP4BSTActivity(intent, (BST)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startUpdates4IngredientsActivity":
							outerInstance.startUpdates4IngredientsActivity(intent, (BrarivanArticle)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startWatched4IngredientsActivity":
							outerInstance.startWatched4IngredientsActivity(intent, (BrarivanArticle)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startEKP0PrseUpdatedActivity":
							outerInstance.startEKP0PrseUpdatedActivity(intent, (BrarivanArticle)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startBSP4MNCActivity":
							outerInstance.startBSP4MNCActivity(intent, (MNC)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startWST4MNCActivity":
							outerInstance.startWST4MNCActivity(intent, (MNC)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startWST4SearchActivity":
							outerInstance.startWST4SearchActivity(intent, (LIF)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startBrarivanReportActivity":
							outerInstance.startBrarivanReportActivity(intent);
							break;
						case "startBrarivanReportHTMLActivity":
							outerInstance.startBrarivanReportHTMLActivity(intent);
							break;
						case "startBrandShopActivity":
							outerInstance.startBrandShopActivity(intent);
							break;
						case "startEditEKLActivity":
							outerInstance.startEditEKLActivity(intent, (EKL)intent.getParcelableExtra(navigate_param_page_activity_bean));
							break;
						case "startLogoutActivity":
							outerInstance.startLogoutActivity(intent);
							break;
					}
				}
				catch (Exception e)
				{
					outerInstance.FoodApp4InnerClasses.handleException(e);
				}
			}
		}

		/// <summary>
		/// Pattern shared by the public entry methods: claim the slot, or queue behind the pending
		/// Intent and stop. Then unregister every consumer left from earlier navigations, record
		/// the entry method name for retry and follow-up dispatch, and run the prepare step.
		/// </summary>
		public void startWST4WGRActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startWST4WGRActivity"))
				{
					return;
				}

				clearAllConsumers();

				// Recorded on the claimed Intent here, because tryToSetIfNoOtherIntentIsPending
				// only tags Intents that it queues.
				intent.putExtra("PrepareServerTransaction.entryFunction", "startWST4WGRActivity");

				prepareStartLST(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Chooses among three paths: a full supplier and LST selection on the server; a plain
		/// LST_REFRESH whose response the LST consumer handles; or starting the screen at once when
		/// the presentation model needs neither.
		/// </summary>
		private void prepareStartLST(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enableWST4WGRConsumer();

				if (brarivanApp.PresentationModel.LSTSelectOnServerRequired)
				{
					selectLSTOnServer(intent);
				}
				else if (brarivanApp.PresentationModel.LSTRefreshRequired)
				{
					// The consumer is registered before the request is sent, so it is already in
					// place when the response arrives.
					registerLSTSelectConsumer(intent);

					DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.LST_REFRESH);

					brarivanApp.executeRequest(sevent);

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
				else
				{
					startBrowseLST(intent);
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Sends one request that switches the server into mobile EKL mode and selects the
		/// supplier, the customer by LFK number, and the LST from getLSTHistoryItem (given
		/// dummyLST). It then waits for the LST select consumer.
		/// </summary>
		private void selectLSTOnServer(Intent intent)
		{
			try
			{
				ELLSearchModel searchModel = brarivanApp.PresentationModel.ELLSearchModel;

				string @in;

				// Supplier id sources, in order: the model's selection if it is still in the list,
				// the only entry when the list has exactly one, then the saved preference.
				// Example: three entries, none selected and no preference leave @in null, so
				// "-101" is used.
				if (searchModel.Selected != null && searchModel.getItem(searchModel.Selected) != null)
				{
					@in = searchModel.Selected.id.toPlainString();
				}
				else if (searchModel.size() == 1)
				{
					@in = searchModel.getItem(0).id.toPlainString();
				}
				else
				{
					@in = brarivanApp.getPreference("i.ell.4.lif.preselected");
				}

				BigDecimal ell_id = FoodAppUtils.makeId(@in != null ? @in : "-101");
				// Read before the request. An empty list selects the event type that also
				// refreshes the supplier list.
				bool searchModelWasEmptyUponStartup = searchModel.Empty;

				registerLSTSelectConsumer(intent);

				LIF alif = LIF.instance(ell_id, searchModel.List);

				// A preferred LFK number set on the LIF wins over the currently selected LKD's
				// number. It is cleared right after, so it is used for one request only.
				string preferredLFKNr = alif.PreferredLFKNr != null ? alif.PreferredLFKNr : alif.CurrentlySelectedLKD != null ? alif.CurrentlySelectedLKD.nr : null;

				alif.PreferredLFKNr = null;

				DefaultServerEvent sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", ell_id), new Property("CUSTOMER_SELLYORDER", "SELECT_CUNO_BY_LFKNR", preferredLFKNr), new Property("SORTIMENT", "SET_LST_BY_ID", brarivanApp.PresentationModel.getLSTHistoryItem(alif, alif.CurrentlySelectedLKD, com.selriro.brarivan.cloud.model.FoodAppConstant.dummyLST).id)}, searchModelWasEmptyUponStartup ? com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4LST_FROMDASHBOARD_AND_ELL_REFRESH : com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4LST_FROMDASHBOARD);

				brarivanApp.executeRequest(sevent);

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Removes any earlier LST consumer first, so the null check below always passes and the
		/// new consumer is bound to this Intent.
		/// </summary>
		private void registerLSTSelectConsumer(Intent intent)
		{
			removeLSTSelectConsumer();

			if (lstSelectConsumer == null)
			{
				lstSelectConsumer = new ELLSelectConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(lstSelectConsumer, EVENTS4ELL4LSTSelect);
			}
		}

		/// <summary>
		/// LST select consumer bound to one Intent. Each callback first checks that it is still the
		/// registered LST consumer and returns otherwise, so a consumer replaced by a newer
		/// navigation cannot start a screen.
		/// </summary>
		private class ELLSelectConsumerAnonymousInnerClassHelper : com.selriro.brarivan.cloud.consumer.ELLSelectConsumer
		{
			public ELLSelectConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent) : base(outerInstance.FoodApp4InnerClasses)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
			}

			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			protected internal override void onELLSelectedOnServer(LIF alif, LKD alkd, bool expectationFailed)
			{
				if (outerInstance.lstSelectConsumer != this)
				{
				return;
				}

				// Unregistered before navigating, so later select events do not reach this
				// consumer again.
				outerInstance.removeLSTSelectConsumer();

				// Marks the LST as selected on the server in the presentation model before the
				// screen starts.
				outerInstance.FoodApp4InnerClasses.PresentationModel.LSTSelectedOnServerYet = true;

				outerInstance.startBrowseLST(_intent);
			}

			/// <summary>
			/// On failure the screen is still started, through startELLResult, with the ELL
			/// configuration flag set.
			/// </summary>
			protected internal override void onConsumerFailed()
			{
				if (outerInstance.lstSelectConsumer != this)
				{
				return;
				}

				outerInstance.removeLSTSelectConsumer();

				outerInstance.startELLResult(_intent);
			}
		}

		private void startBrowseLST(Intent intent)
		{
			try
			{
				startWST4WGRDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Unregisters with the same event list used at registration and nulls the field. That also
		/// makes the removed consumer see itself as stale if it is called later.
		/// </summary>
		private void removeLSTSelectConsumer()
		{
			if (lstSelectConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(lstSelectConsumer, EVENTS4ELL4LSTSelect);

				lstSelectConsumer = null;
			}
		}

		/// <summary>
		/// Releases the slot without running a follow-up, flags the Intent with
		/// navigate_param_page_ell_config_recommended and starts it.
		/// </summary>
		private void startELLResult(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, false);

				intent.putExtra(PrepareServerTransaction.navigate_param_page_ell_config_recommended, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Final step of the WST4WGR path. The follow-up's entry method runs inside
		/// clearPendingIntent, so it begins before this Intent's activity is started.
		/// </summary>
		private void startWST4WGRDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				var wgr = brarivanApp.PresentationModel.WGRSearchModel.Selected;

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Starts the Intent from the app's current activity. A failed cast or a null activity
		/// throws into the caller's catch, which passes the exception to handleException.
		/// </summary>
		private void doStartNextActivity(Intent intent)
		{
			((android.app.Activity)(object)brarivanApp.CurrentActivity).startActivity(intent);
		}

		/// <summary>
		/// Unregisters each of the thirteen consumer kinds this class registers and nulls their
		/// fields. Entry methods call it so that only the consumer of the new navigation can react.
		/// </summary>
		private void clearAllConsumers()
		{
			removeLSTSelectConsumer();
			removeEKLSelectConsumer();
			removeABOListRefreshConsumer();
			removeEKL04EKPSelectConsumer();
			removeBSTSelectConsumer();
			removeBSP4MNCListRefreshConsumer();
			removeWST4MNCListRefreshConsumer();
			removeEditEKLListRefreshConsumer();
			removeWST4SearchListRefreshConsumer();
			removeBrarivanReportListRefreshConsumer();
			removeBrarivanReportHTMLListRefreshConsumer();
			removeBrandShopListRefreshConsumer();
			removeLGP4LGBListRefreshConsumer();
		}

		/// <summary>
		/// Entry point for the EKP4EKL screen, following the same claim, clear, tag and prepare
		/// steps.
		/// </summary>
		public void startEKP4EKLActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startEKP4EKLActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startEKP4EKLActivity");

				prepareStartEKL(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Same three-way choice as prepareStartLST, but a plain EKL_REFRESH is sent when either
		/// the EKL or the EKP data needs refreshing.
		/// </summary>
		private void prepareStartEKL(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enableEKP4EKLConsumer();

				if (brarivanApp.PresentationModel.EKLSelectOnServerRequired)
				{
					selectEKLOnServer(intent);
				}
				else if (brarivanApp.PresentationModel.EKLRefreshRequired || brarivanApp.PresentationModel.EKPRefreshRequired)
				{
					registerEKLSelectConsumer(intent);

					DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EKL_REFRESH);

					brarivanApp.executeRequest(sevent);

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
				else
				{
					startBrowseEKL(intent);
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Same supplier and customer selection as selectLSTOnServer. The request instead sets the
		/// EKL from getEKLHistoryItem (given dummyEKL) and sends SET_LETZTE_BEARBEITETE_EKL with a
		/// null value.
		/// </summary>
		private void selectEKLOnServer(Intent intent)
		{
			try
			{
				ELLSearchModel searchModel = brarivanApp.PresentationModel.ELLSearchModel;

				string @in;

				if (searchModel.Selected != null && searchModel.getItem(searchModel.Selected) != null)
				{
					@in = searchModel.Selected.id.toPlainString();
				}
				else if (searchModel.size() == 1)
				{
					@in = searchModel.getItem(0).id.toPlainString();
				}
				else
				{
					@in = brarivanApp.getPreference("i.ell.4.lif.preselected");
				}

				BigDecimal ell_id = FoodAppUtils.makeId(@in != null ? @in : "-101");
				bool searchModelWasEmptyUponStartup = searchModel.Empty;

				registerEKLSelectConsumer(intent);

				LIF alif = LIF.instance(ell_id, searchModel.List);

				string preferredLFKNr = alif.PreferredLFKNr != null ? alif.PreferredLFKNr : alif.CurrentlySelectedLKD != null ? alif.CurrentlySelectedLKD.nr : null;

				alif.PreferredLFKNr = null;

				DefaultServerEvent sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", ell_id), new Property("CUSTOMER_SELLYORDER", "SELECT_CUNO_BY_LFKNR", preferredLFKNr), new Property("EKL", "SET_EKL_BY_ID", brarivanApp.PresentationModel.getEKLHistoryItem(alif, alif.CurrentlySelectedLKD, com.selriro.brarivan.cloud.model.FoodAppConstant.dummyEKL).id), new Property("EKL", "SET_LETZTE_BEARBEITETE_EKL", null)}, searchModelWasEmptyUponStartup ? com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4EKL_FROMDASHBOARD_AND_ELL_REFRESH : com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4EKL_FROMDASHBOARD);

				brarivanApp.executeRequest(sevent);

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Replaces any earlier EKL consumer with one bound to this Intent.
		/// </summary>
		private void registerEKLSelectConsumer(Intent intent)
		{
			removeEKLSelectConsumer();

			if (eklSelectConsumer == null)
			{
				eklSelectConsumer = new ELLSelectConsumerAnonymousInnerClassHelperEKL(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(eklSelectConsumer, EVENTS4ELL4EKLSelect);
			}
		}

		/// <summary>
		/// EKL counterpart of the LST consumer: the same staleness check, then
		/// EKLSelectedOnServerYet and the EKP4EKL screen, or startELLResult on failure.
		/// </summary>
		private class ELLSelectConsumerAnonymousInnerClassHelperEKL : com.selriro.brarivan.cloud.consumer.ELLSelectConsumer
		{
			public ELLSelectConsumerAnonymousInnerClassHelperEKL(PrepareServerTransaction outerInstance, Intent intent) : base(outerInstance.FoodApp4InnerClasses)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
			}

			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			protected internal override void onELLSelectedOnServer(LIF alif, LKD alkd, bool expectationFailed)
			{
				if (outerInstance.eklSelectConsumer != this)
				{
				return;
				}

				outerInstance.removeEKLSelectConsumer();

				outerInstance.FoodApp4InnerClasses.PresentationModel.EKLSelectedOnServerYet = true;

				outerInstance.startBrowseEKL(_intent);
			}

			protected internal override void onConsumerFailed()
			{
				if (outerInstance.eklSelectConsumer != this)
				{
				return;
				}

				outerInstance.removeEKLSelectConsumer();

				outerInstance.startELLResult(_intent);
			}
		}

		private void removeEKLSelectConsumer()
		{
			if (eklSelectConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(eklSelectConsumer, EVENTS4ELL4EKLSelect);

				eklSelectConsumer = null;
			}
		}

		private void startBrowseEKL(Intent intent)
		{
			try
			{
				startEKP4EKLDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Releases the slot, running the follow-up for silent Intents, and starts the EKP4EKL
		/// screen.
		/// </summary>
		private void startEKP4EKLDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				EKL ekl = brarivanApp.PresentationModel.EKLSearchModel.Selected;

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Entry point for the ingredient updates list. A non-null bean is stored in the bean
		/// extra, so the result step, a follow-up or a retry can read it back.
		/// </summary>
		public void startUpdates4IngredientsActivity(Intent intent, BrarivanArticle bean)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startUpdates4IngredientsActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startUpdates4IngredientsActivity");

				if (bean != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)bean);
				}

				prepareStartUpdates4Ingredients(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Watched counterpart of startUpdates4IngredientsActivity; the two differ only in the flag
		/// passed on.
		/// </summary>
		public void startWatched4IngredientsActivity(Intent intent, BrarivanArticle bean)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startWatched4IngredientsActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startWatched4IngredientsActivity");

				if (bean != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)bean);
				}

				prepareStartWatched4Ingredients(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Refreshes the ABO list only when the presentation model asks for an updated-list
		/// selection; otherwise the screen starts at once.
		/// </summary>
		private void prepareStartUpdates4Ingredients(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				if (brarivanApp.PresentationModel.UpdatedABOSelectOnServerRequired)
				{
					registerABOListRefreshConsumer(intent, true);

					DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ABOLIST_REFRESH);

					// The second argument is false only for Intents whose modifier is "silent".
					brarivanApp.executeRequest(sevent, !"silent".Equals(intent.getStringExtra(PrepareServerTransaction.navigate_param_page_activity_modifier)));

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
				else
				{
					startBrowseIngredients(intent, true);
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Same as prepareStartUpdates4Ingredients, with the watched-list condition and updatedonly
		/// false.
		/// </summary>
		private void prepareStartWatched4Ingredients(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				if (brarivanApp.PresentationModel.WatchedABOSelectOnServerRequired)
				{
					registerABOListRefreshConsumer(intent, false);

					DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ABOLIST_REFRESH);

					brarivanApp.executeRequest(sevent, !"silent".Equals(intent.getStringExtra(PrepareServerTransaction.navigate_param_page_activity_modifier)));

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
				else
				{
					startBrowseIngredients(intent, false);
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Replaces any earlier ABO consumer. updatedonly true gives typeBitAckn 1, and false gives
		/// 0.
		/// </summary>
		private void registerABOListRefreshConsumer(Intent intent, bool updatedonly)
		{
			removeABOListRefreshConsumer();

			if (aboListRefreshConsumer == null)
			{
				aboListRefreshConsumer = new ABOConsumerAnonymousInnerClassHelper4ABO(this, intent, updatedonly ? 1 : 0, updatedonly);
				brarivanApp.PresentationModel.registerServerEventConsumer(aboListRefreshConsumer, EVENTS4ABOLISTRefresh);
			}
		}

		/// <summary>
		/// ABO list consumer bound to one Intent and one list kind, built on the app's ABO search
		/// model.
		/// </summary>
		private class ABOConsumerAnonymousInnerClassHelper4ABO : com.selriro.brarivan.cloud.consumer.ABOConsumer
		{
			public ABOConsumerAnonymousInnerClassHelper4ABO(PrepareServerTransaction outerInstance, Intent intent, int typeBitAckn, bool updatedonly) : base(outerInstance.brarivanApp, null, outerInstance.brarivanApp.PresentationModel.ABOSearchModel, true, typeBitAckn, null, false)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				this.updatedonly = updatedonly;
			}

			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;
			private readonly bool updatedonly;

			/// <summary>
			/// Ignores responses once replaced. Otherwise it lets the base consumer process the
			/// response before unregistering and navigating.
			/// </summary>
			public override void executeResponse()
			{
				if (outerInstance.aboListRefreshConsumer != this)
				{
					return;
				}

				// Runs first, so the base consumer's handling is complete before the screen
				// starts.
				base.executeResponse();

				outerInstance.removeABOListRefreshConsumer();

				// Silent refreshes do not mark the lists as selected on the server. Otherwise the
				// flag pair passed is (false, true) for updates and (true, false) for watched.
				if (!"silent".Equals(_intent.getStringExtra(PrepareServerTransaction.navigate_param_page_activity_modifier)))
				{
					outerInstance.brarivanApp.PresentationModel.setABOSelectedOnServerYet(!updatedonly, updatedonly);
				}

				outerInstance.startBrowseIngredients(_intent, updatedonly);
			}
		}

		private void removeABOListRefreshConsumer()
		{
			if (aboListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(aboListRefreshConsumer, EVENTS4ABOLISTRefresh);

				aboListRefreshConsumer = null;
			}
		}

		private void startBrowseIngredients(Intent intent, bool updatedonly)
		{
			try
			{
			startIngredientsResult(intent, updatedonly);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Releases the slot with follow-up, selects the bean in the ABO search model when it is an
		/// ABO, and starts the screen. Other bean types, or a missing bean, leave the selection
		/// unchanged.
		/// </summary>
		private void startIngredientsResult(Intent intent, bool updatedonly)
		{
			try
			{
				clearPendingIntent(intent, true);

			BrarivanArticle abo = (BrarivanArticle)intent.getParcelableExtra(PrepareServerTransaction.navigate_param_page_activity_bean);

				if (abo != null && abo is ABO)
				{
					brarivanApp.PresentationModel.ABOSearchModel.Selected = (ABO)abo;
				}

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Entry point for the EKP0PrseUpdated screen; it stores the bean in the same way as the
		/// ingredient entry methods.
		/// </summary>
		public void startEKP0PrseUpdatedActivity(Intent intent, BrarivanArticle bean)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startEKP0PrseUpdatedActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startEKP0PrseUpdatedActivity");

				if (bean != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)bean);
				}

				prepareStartEKP0(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Always sends a request; this path has no shortcut straight to the screen.
		/// </summary>
		private void prepareStartEKP0(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				// registerEKL04EKPSelectConsumer only creates a consumer when the field is null.
				// The old consumer is removed first so that the new one is bound to this Intent.
				removeEKL04EKPSelectConsumer();

				registerEKL04EKPSelectConsumer(intent, true);

			DefaultServerEvent sevent;

				// Follows the bean, then its WST0, then that WST's LIF; any null along the way
				// leaves alif null.
				BrarivanArticle abo = (BrarivanArticle)intent.getParcelableExtra(PrepareServerTransaction.navigate_param_page_activity_bean);
				WST wst = abo != null ? abo.WST0 : null;
				LIF alif = wst != null ? wst.LIF : null;

				// Without a LIF, only the EKL is set, using EKSStatistics.wstPrseUpdatedEKLId.
				// With a LIF, the supplier and its selected LKD's customer number are set too,
				// under a different event type. Both types are in EVENTS4EKL04EKPSelect.
				if (alif == null)
				{
					sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("EKL", "SET_EKL_BY_ID", brarivanApp.PresentationModel.EKSStatistics.wstPrseUpdatedEKLId)}, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EKL0_SELECTED4EKP_FROMDASHBOARD);
				}
				else
				{
					sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", alif.id), new Property("CUSTOMER_SELLYORDER", "SELECT_CUNO_BY_LFKNR", alif.CurrentlySelectedLKD != null ? alif.CurrentlySelectedLKD.nr : null), new Property("EKL", "SET_EKL_BY_ID", brarivanApp.PresentationModel.EKSStatistics.wstPrseUpdatedEKLId)}, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED_FROMDASHBOARD_4EKP0PRSEUPDATED);
				}

				brarivanApp.executeRequest(sevent);

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void removeEKL04EKPSelectConsumer()
		{
			if (ekl04EKPSelectConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(ekl04EKPSelectConsumer, EVENTS4EKL04EKPSelect);

				ekl04EKPSelectConsumer = null;
			}
		}

		/// <summary>
		/// The callback is created first and given the consumer afterwards. The consumer takes the
		/// callback in its constructor, while the callback needs the consumer to test for
		/// staleness.
		/// </summary>
		private void registerEKL04EKPSelectConsumer(Intent intent, bool wtsprseupdatedmode)
		{
			if (ekl04EKPSelectConsumer == null)
			{
				EKL04EKPSelectConsumerCallback cb = new EKL04EKPSelectConsumerCallback(this, intent, wtsprseupdatedmode);

				ekl04EKPSelectConsumer = new EKL04EKPSelectConsumer(brarivanApp, cb);

				cb.ekl04EKPSelectConsumer = ekl04EKPSelectConsumer;

				brarivanApp.PresentationModel.registerServerEventConsumer(ekl04EKPSelectConsumer, EVENTS4EKL04EKPSelect);
			}
		}

		/// <summary>
		/// A callback rather than a consumer subclass: it compares the consumer it was handed with
		/// the outer field to ignore replaced consumers.
		/// </summary>
		private class EKL04EKPSelectConsumerCallback : com.selriro.brarivan.cloud.consumer.EKL04EKPSelectConsumer.Callback
		{
			public EKL04EKPSelectConsumerCallback(PrepareServerTransaction outerInstance, Intent intent, bool wtsprseupdatedmode)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				this.wtsprseupdatedmode = wtsprseupdatedmode;
			}

			private readonly PrepareServerTransaction outerInstance;

			public com.selriro.brarivan.cloud.consumer.EKL04EKPSelectConsumer ekl04EKPSelectConsumer {get;set;}

			private readonly bool wtsprseupdatedmode;
			private readonly Intent _intent;

			public void onConsumerExecuted(bool success, EKL compareEKL0)
			{
				if (outerInstance.ekl04EKPSelectConsumer != ekl04EKPSelectConsumer)
				{
					return;
				}

				outerInstance.removeEKL04EKPSelectConsumer();

				// Only success navigates. On failure nothing happens here, and the waiter decides
				// between a retry and releasing the slot.
				if (success)
				{
					// This class only registers the callback with wtsprseupdatedmode true.
					if (wtsprseupdatedmode)
					{
						outerInstance.startBrowseEKP0PrseUpdated(_intent);
					}
					else
					{
						outerInstance.startBrowseEKP0(outerInstance.brarivanApp.PresentationModel.EKL04EKP0SearchModel);
					}
				}
			}
		}

		private void startBrowseEKP0PrseUpdated(Intent intent)
		{
			try
			{
				startWST7Detail4EKP0PrseUpdated(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseEKP0(EKL aekl0)
		{
			try
			{

			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Releases the slot with follow-up, selects the bean in EKP0SearchModel when it is an EKP,
		/// and starts the screen.
		/// </summary>
		private void startWST7Detail4EKP0PrseUpdated(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

			BrarivanArticle abo = (BrarivanArticle)intent.getParcelableExtra(PrepareServerTransaction.navigate_param_page_activity_bean);

				if (abo != null && abo is EKP)
				{
					brarivanApp.PresentationModel.EKP0SearchModel.Selected = (EKP)abo;
				}

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Entry point for logout; no server event is awaited on this path.
		/// </summary>
		public void startLogoutActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startLogoutActivity"))
				{
					return;
				}
				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startLogoutActivity");

				prepareStartLogout(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Logs out through the app, then releases the slot (with follow-up for silent Intents) and
		/// starts the next screen.
		/// </summary>
		private void prepareStartLogout(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				brarivanApp.doLogout();

				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Entry point for the cold store screen, which sends no server request.
		/// </summary>
		public void startColdStoreActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startColdStoreActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startColdStoreActivity");

				prepareStartColdStore(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void prepareStartColdStore(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				startBrowseColdStore(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseColdStore(Intent intent)
		{
			try
			{
				startColdStoreDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Prepares the local selection only. It releases the slot and copies each supplier's
		/// selected LKD from the main supplier list onto the matching entry of the local database
		/// list. It then selects ELL4BSTSearchModel's LIF there.
		/// </summary>
		private void startColdStoreDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				LIF alif = brarivanApp.PresentationModel.ELL4BSTSearchModel;

				ELLSearchModel searchModel = brarivanApp.PresentationModel.ELLLocalDBSearchModel;

				// Null entries, and entries with no match in the local list, are skipped.
				foreach (LIF child in brarivanApp.PresentationModel.ELLSearchModel.List)
				{
					if (child == null)
					{
						continue;
					}

					LIF found = searchModel.getItem(child);

					if (found != null)
					{
						found.CurrentlySelectedLKD = child.CurrentlySelectedLKD;
					}
				}

				searchModel.Selected = alif;

				// If that leaves nothing selected and the list has entries, the first entry is
				// selected.
				if (searchModel.Selected == null && searchModel.size() > 0)
				{
					searchModel.Selected = searchModel.getItem(0);
				}

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Entry point for BSP4MNC; a non-null MNC is stored in the bean extra.
		/// </summary>
		public void startBSP4MNCActivity(Intent intent, MNC amnc)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startBSP4MNCActivity"))
				{
					return;
				}
				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startBSP4MNCActivity");

				if (amnc != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)amnc);
				}

				prepareStartBSP4MNC(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Always refreshes the BSP4MNC list, passing true as executeRequest's second argument.
		/// </summary>
		private void prepareStartBSP4MNC(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				registerBSP4MNCListRefreshConsumer(intent);

				DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BSP4MNCLIST_REFRESH);

				brarivanApp.executeRequest(sevent, true);

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseBSP4MNC(Intent intent)
		{
			try
			{
				startBSP4MNCDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBSP4MNCDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void registerBSP4MNCListRefreshConsumer(Intent intent)
		{
			removeBSP4MNCListRefreshConsumer();

			if (bsp4mncListRefreshConsumer == null)
			{
				bsp4mncListRefreshConsumer = new BSP4MNCConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(bsp4mncListRefreshConsumer, EVENTS4BSP4MNCLISTRefresh);
			}
		}

		/// <summary>
		/// BSP4MNC list consumer. It declares three default CUSTOMER_SELLYORDER response properties
		/// and a response array of the same length; the other DataConsumer helpers below declare
		/// the same three.
		/// </summary>
		private class BSP4MNCConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public BSP4MNCConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.bsp4mncListRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeBSP4MNCListRefreshConsumer();

				// Without credentials nothing is started, and the slot is left for the waiter to
				// retry or release.
				if (outerInstance.brarivanApp.UserCredentials != null)
				{
					S4U mnc = outerInstance.brarivanApp.UserCredentials.getService4Usr(U_SVC_ID.SELLYPING_FOOD_INSPECTION);

					// A missing service, or one outside its valid period, adds the
					// apply_s4u_recommended extra. A valid one copies its user and QLL ids into
					// the credentials before the screen starts.
					if (mnc == null || !mnc.IsValidPeriod)
					{
						_intent.putExtra(PrepareServerTransaction.navigate_param_page_apply_s4u_recommended, U_SVC_ID.SELLYPING_FOOD_INSPECTION.ToString());
					}
					else
					{
						outerInstance.brarivanApp.UserCredentials.USR_ID = mnc.usr_id_s;
						outerInstance.brarivanApp.UserCredentials.QLL_ID = mnc.qll_id;
					}

					outerInstance.startBrowseBSP4MNC(_intent);
				}
			}
		}

		private void removeBSP4MNCListRefreshConsumer()
		{
			if (bsp4mncListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(bsp4mncListRefreshConsumer, EVENTS4BSP4MNCLISTRefresh);

				bsp4mncListRefreshConsumer = null;
			}
		}

		/// <summary>
		/// Entry point for WST4MNC; a non-null MNC is stored in the bean extra.
		/// </summary>
		public void startWST4MNCActivity(Intent intent, MNC amnc)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startWST4MNCActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startWST4MNCActivity");

				if (amnc != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)amnc);
				}

				prepareStartWST4MNC(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Refreshes the list only when the app's SwitchToStartRecommended is true; otherwise the
		/// screen starts at once.
		/// </summary>
		private void prepareStartWST4MNC(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				if (brarivanApp.SwitchToStartRecommended)
				{
					registerWST4MNCListRefreshConsumer(intent);

					DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.WST4MNCLIST_REFRESH);

					brarivanApp.executeRequest(sevent, true);

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
				else
				{
					startBrowseWST4MNC(intent);
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseWST4MNC(Intent intent)
		{
			try
			{
				startWST4MNCDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startWST4MNCDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void registerWST4MNCListRefreshConsumer(Intent intent)
		{
			removeWST4MNCListRefreshConsumer();

			if (wst4mncListRefreshConsumer == null)
			{
				wst4mncListRefreshConsumer = new WST4MNCConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(wst4mncListRefreshConsumer, EVENTS4WST4MNCLISTRefresh);
			}
		}

		/// <summary>
		/// WST4MNC consumer with the same response properties; it starts the screen only when
		/// credentials exist.
		/// </summary>
		private class WST4MNCConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public WST4MNCConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.wst4mncListRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeWST4MNCListRefreshConsumer();

				if (outerInstance.brarivanApp.UserCredentials != null)
				{
					outerInstance.startBrowseWST4MNC(_intent);
				}
			}
		}

		private void removeWST4MNCListRefreshConsumer()
		{
			if (wst4mncListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(wst4mncListRefreshConsumer, EVENTS4WST4MNCLISTRefresh);

				wst4mncListRefreshConsumer = null;
			}
		}

		/// <summary>
		/// Entry point for BSP4BST. A non-null BST is stored in the bean extra and also passed on,
		/// so that selectBSTOnServer can take its supplier and LFK number.
		/// </summary>
		public void startBSP4BSTActivity(Intent intent, BST abst)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startBSP4BSTActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startBSP4BSTActivity");

				if (abst != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)abst);
				}

				prepareStartBST(intent, abst);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Either a full supplier selection on the server or, when that is not required, a request
		/// carrying only the _WSTXX ping property. Both paths wait for the BST consumer, so this
		/// screen is never started before a response.
		/// </summary>
		private void prepareStartBST(Intent intent, BST abst)
		{
			try
			{
				brarivanApp.PresentationModel.enablePureMobileConsumer();

				if (brarivanApp.PresentationModel.BSTSelectOnServerRequired)
				{
					selectBSTOnServer(intent, abst);
				}
				else
				{
					registerBSTSelectConsumer(intent);

					DefaultServerEvent sevent = new DefaultServerEvent(new Property[] {new Property("_WSTXX", "WSTXROW_E_BSK_TV_PING", null)}, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4BST_FROMDASHBOARD);

					brarivanApp.executeRequest(sevent);

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Like selectLSTOnServer, but a given BST's lifId takes priority for the supplier and its
		/// lfknr replaces the preferred customer number. The request ends with the _WSTXX ping
		/// property instead of an LST.
		/// </summary>
		private void selectBSTOnServer(Intent intent, BST abst)
		{
			try
			{
				ELLSearchModel searchModel = brarivanApp.PresentationModel.ELLSearchModel;

				string @in;

				if (abst != null)
				{
					@in = abst.lifId.toPlainString();
				}
				else if (searchModel.Selected != null && searchModel.getItem(searchModel.Selected) != null)
				{
					@in = searchModel.Selected.id.toPlainString();
				}
				else if (searchModel.size() == 1)
				{
					@in = searchModel.getItem(0).id.toPlainString();
				}
				else
				{
					@in = brarivanApp.getPreference("i.ell.4.lif.preselected");
				}

				BigDecimal ell_id = FoodAppUtils.makeId(@in != null ? @in : "-101");
				bool searchModelWasEmptyUponStartup = searchModel.Empty;

				registerBSTSelectConsumer(intent);

				LIF alif = LIF.instance(ell_id, searchModel.List);

				string preferredLFKNr = alif.PreferredLFKNr != null ? alif.PreferredLFKNr : alif.CurrentlySelectedLKD != null ? alif.CurrentlySelectedLKD.nr : null;

				alif.PreferredLFKNr = null;

				// Applied after PreferredLFKNr has been cleared, so the LIF's stored preference is
				// used up even when the BST's number is sent.
				if (abst != null)
				{
					preferredLFKNr = abst.lfknr;
				}

				DefaultServerEvent sevent = new DefaultServerEvent(new Property[] {new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("SUPPLIER", "SET_SUPPLIER_BY_ID", ell_id), new Property("CUSTOMER_SELLYORDER", "SELECT_CUNO_BY_LFKNR", preferredLFKNr), new Property("_WSTXX", "WSTXROW_E_BSK_TV_PING", null)}, searchModelWasEmptyUponStartup ? com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4BST_FROMDASHBOARD_AND_ELL_REFRESH : com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.ELL_SELECTED4BST_FROMDASHBOARD);

				brarivanApp.executeRequest(sevent);

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Replaces any earlier BST consumer with one bound to this Intent.
		/// </summary>
		private void registerBSTSelectConsumer(Intent intent)
		{
			removeBSTSelectConsumer();

			if (bstSelectConsumer == null)
			{
				bstSelectConsumer = new BST4BSPSelectConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(bstSelectConsumer, EVENTS4ELL4BSTSelect);
			}
		}

		/// <summary>
		/// BST consumer with the same staleness check as the select consumers. It marks
		/// BSTSelectedOnServerYet and starts the screen, or falls back to startELLResult on
		/// failure.
		/// </summary>
		private class BST4BSPSelectConsumerAnonymousInnerClassHelper : com.selriro.brarivan.cloud.consumer.BST4BSPSelectConsumer
		{
			public BST4BSPSelectConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent) : base(outerInstance.FoodApp4InnerClasses)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
			}

			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			protected internal override void onBSTSelectedOnServer(BST abst)
			{
				if (outerInstance.bstSelectConsumer != this)
				{
				return;
				}

				outerInstance.removeBSTSelectConsumer();

				outerInstance.FoodApp4InnerClasses.PresentationModel.BSTSelectedOnServerYet = true;

				outerInstance.startBrowseBST(_intent);
			}

			protected internal override void onConsumerFailed()
			{
				if (outerInstance.bstSelectConsumer != this)
				{
				return;
				}

				outerInstance.removeBSTSelectConsumer();

				outerInstance.startELLResult(_intent);
			}
		}

		private void removeBSTSelectConsumer()
		{
			if (bstSelectConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(bstSelectConsumer, EVENTS4ELL4BSTSelect);

				bstSelectConsumer = null;
			}
		}

		private void startBrowseBST(Intent intent)
		{
			try
			{
				startBSP4BSTDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Releases the slot with follow-up and starts the BSP4BST screen.
		/// </summary>
		private void startBSP4BSTDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				BST abst = brarivanApp.PresentationModel.BSTSearchModel.Selected;

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Runs the claim, clear and tag steps but starts no activity.
		/// </summary>
		public void startSellyorderApplet(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startSellyorderApplet"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startSellyorderApplet");

				prepareStartSellyorderApplet(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Only releases the slot, without a follow-up, from finally.
		/// </summary>
		private void prepareStartSellyorderApplet(Intent intent)
		{
			try
			{
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
			finally
			{
				clearPendingIntent(intent, false);
			}
		}

		/// <summary>
		/// Entry point for editing an EKL; a non-null EKL is stored in the bean extra.
		/// </summary>
		public void startEditEKLActivity(Intent intent, EKL aekl)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startEditEKLActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startEditEKLActivity");

				if (aekl != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)aekl);
				}

				prepareStartEditEKL(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Enables the EKP4EKL consumer and refreshes the edit list only when
		/// SwitchToStartRecommended is true.
		/// </summary>
		private void prepareStartEditEKL(Intent intent)
		{
			try
			{
				brarivanApp.PresentationModel.enableEKP4EKLConsumer();

				if (brarivanApp.SwitchToStartRecommended)
				{
					registerEditEKLListRefreshConsumer(intent);

					DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.EDITEKLLIST_REFRESH);

					brarivanApp.executeRequest(sevent, true);

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
				else
				{
					startBrowseEditEKL(intent);
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseEditEKL(Intent intent)
		{
			try
			{
				startEditEKLDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startEditEKLDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void registerEditEKLListRefreshConsumer(Intent intent)
		{
			removeEditEKLListRefreshConsumer();

			if (editeklListRefreshConsumer == null)
			{
				editeklListRefreshConsumer = new EDITEKLConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(editeklListRefreshConsumer, EVENTS4EDITEKLLISTRefresh);
			}
		}

		/// <summary>
		/// Edit list consumer; it starts the screen only when credentials exist.
		/// </summary>
		private class EDITEKLConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public EDITEKLConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.editeklListRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeEditEKLListRefreshConsumer();

				if (outerInstance.brarivanApp.UserCredentials != null)
				{
					outerInstance.startBrowseEditEKL(_intent);
				}
			}
		}

		private void removeEditEKLListRefreshConsumer()
		{
			if (editeklListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(editeklListRefreshConsumer, EVENTS4EDITEKLLISTRefresh);

				editeklListRefreshConsumer = null;
			}
		}

		/// <summary>
		/// Entry point for WST search; a non-null LIF is stored in the bean extra.
		/// </summary>
		public void startWST4SearchActivity(Intent intent, LIF alif)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startWST4SearchActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startWST4SearchActivity");

				if (alif != null)
				{
					intent.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, (android.os.Parcelable)alif);
				}

				prepareStartWST4Search(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Unlike the other prepare steps, this one enables no presentation-model consumer. The
		/// list is refreshed only when SwitchToStartRecommended is true.
		/// </summary>
		private void prepareStartWST4Search(Intent intent)
		{
			try
			{
				if (brarivanApp.SwitchToStartRecommended)
				{
					registerWST4SearchListRefreshConsumer(intent);

					DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.WST4SearchLIST_REFRESH);

					brarivanApp.executeRequest(sevent, true);

					brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
				}
				else
				{
					startBrowseWST4Search(intent);
				}
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseWST4Search(Intent intent)
		{
			try
			{
				startWST4SearchDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startWST4SearchDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void registerWST4SearchListRefreshConsumer(Intent intent)
		{
			removeWST4SearchListRefreshConsumer();

			if (wst4searchListRefreshConsumer == null)
			{
				wst4searchListRefreshConsumer = new WST4SearchConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(wst4searchListRefreshConsumer, EVENTS4WST4SearchLISTRefresh);
			}
		}

		/// <summary>
		/// WST search consumer; it starts the screen only when credentials exist.
		/// </summary>
		private class WST4SearchConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public WST4SearchConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.wst4searchListRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeWST4SearchListRefreshConsumer();

				if (outerInstance.brarivanApp.UserCredentials != null)
				{
					outerInstance.startBrowseWST4Search(_intent);
				}
			}
		}

		private void removeWST4SearchListRefreshConsumer()
		{
			if (wst4searchListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(wst4searchListRefreshConsumer, EVENTS4WST4SearchLISTRefresh);

				wst4searchListRefreshConsumer = null;
			}
		}

		/// <summary>
		/// Entry point for the report list screen.
		/// </summary>
		public void startBrarivanReportActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startBrarivanReportActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startBrarivanReportActivity");

				prepareStartBrarivanReport(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Always refreshes the report list before the screen starts.
		/// </summary>
		private void prepareStartBrarivanReport(Intent intent)
		{
			try
			{
				registerBrarivanReportListRefreshConsumer(intent);

				DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BrarivanReportLIST_REFRESH);

				brarivanApp.executeRequest(sevent, true);

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseBrarivanReport(Intent intent)
		{
			try
			{
				startBrarivanReportDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrarivanReportDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void registerBrarivanReportListRefreshConsumer(Intent intent)
		{
			removeBrarivanReportListRefreshConsumer();

			if (sellyreportListRefreshConsumer == null)
			{
				sellyreportListRefreshConsumer = new BrarivanReportConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(sellyreportListRefreshConsumer, EVENTS4BrarivanReportLISTRefresh);
			}
		}

		/// <summary>
		/// Report list consumer; it starts the screen only when credentials exist.
		/// </summary>
		private class BrarivanReportConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public BrarivanReportConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.sellyreportListRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeBrarivanReportListRefreshConsumer();

				if (outerInstance.brarivanApp.UserCredentials != null)
				{
					outerInstance.startBrowseBrarivanReport(_intent);
				}
			}
		}

		private void removeBrarivanReportListRefreshConsumer()
		{
			if (sellyreportListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(sellyreportListRefreshConsumer, EVENTS4BrarivanReportLISTRefresh);

				sellyreportListRefreshConsumer = null;
			}
		}

		/// <summary>
		/// Entry point for the HTML report screen.
		/// </summary>
		public void startBrarivanReportHTMLActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startBrarivanReportHTMLActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startBrarivanReportHTMLActivity");

				prepareStartBrarivanReportHTML(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Starts the screen directly; no server request is sent on this path.
		/// </summary>
		private void prepareStartBrarivanReportHTML(Intent intent)
		{
			try
			{
				startBrowseBrarivanReportHTML(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseBrarivanReportHTML(Intent intent)
		{
			try
			{
				startBrarivanReportHTMLDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrarivanReportHTMLDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Replaces any earlier HTML report consumer with one listening for
		/// BrarivanReportHTML_REFRESH.
		/// </summary>
		private void registerBrarivanReportHTMLListRefreshConsumer(Intent intent)
		{
			removeBrarivanReportHTMLListRefreshConsumer();

			if (sellyreportHtmlRefreshConsumer == null)
			{
				sellyreportHtmlRefreshConsumer = new BrarivanReportHTMLConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(sellyreportHtmlRefreshConsumer, EVENTS4BrarivanReportHTMLRefresh);
			}
		}

		/// <summary>
		/// HTML report consumer; it starts the HTML report screen only when credentials exist.
		/// </summary>
		private class BrarivanReportHTMLConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public BrarivanReportHTMLConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.sellyreportHtmlRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeBrarivanReportHTMLListRefreshConsumer();

				if (outerInstance.brarivanApp.UserCredentials != null)
				{
					outerInstance.startBrowseBrarivanReportHTML(_intent);
				}
			}
		}

		private void removeBrarivanReportHTMLListRefreshConsumer()
		{
			if (sellyreportHtmlRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(sellyreportHtmlRefreshConsumer, EVENTS4BrarivanReportHTMLRefresh);

				sellyreportHtmlRefreshConsumer = null;
			}
		}

		/// <summary>
		/// Entry point for the brand shop screen.
		/// </summary>
		public void startBrandShopActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startBrandShopActivity"))
				{
					return;
				}

				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startBrandShopActivity");

				prepareStartBrandShop(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Always refreshes the brand shop list before the screen starts.
		/// </summary>
		private void prepareStartBrandShop(Intent intent)
		{
			try
			{
				registerBrandShopListRefreshConsumer(intent);

				DefaultServerEvent sevent = new DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.BrandShopLIST_REFRESH);

				brarivanApp.executeRequest(sevent, true);

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseBrandShop(Intent intent)
		{
			try
			{
				startBrandShopDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrandShopDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void registerBrandShopListRefreshConsumer(Intent intent)
		{
			removeBrandShopListRefreshConsumer();

			if (brandshopListRefreshConsumer == null)
			{
				brandshopListRefreshConsumer = new BrandShopConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(brandshopListRefreshConsumer, EVENTS4BrandShopLISTRefresh);
			}
		}

		/// <summary>
		/// Brand shop consumer. Unlike the other DataConsumer helpers, it starts the screen without
		/// checking for credentials.
		/// </summary>
		private class BrandShopConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public BrandShopConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.brandshopListRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeBrandShopListRefreshConsumer();

				outerInstance.startBrowseBrandShop(_intent);
			}
		}

		private void removeBrandShopListRefreshConsumer()
		{
			if (brandshopListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(brandshopListRefreshConsumer, EVENTS4BrandShopLISTRefresh);

				brandshopListRefreshConsumer = null;
			}
		}

		/// <summary>
		/// Entry point for the LGP4LGB screen.
		/// </summary>
		public void startLGP4LGBActivity(Intent intent)
		{
			try
			{
				if (!tryToSetIfNoOtherIntentIsPending(intent, "startLGP4LGBActivity"))
				{
					return;
				}
				clearAllConsumers();

				intent.putExtra("PrepareServerTransaction.entryFunction", "startLGP4LGBActivity");

				prepareStartLGP4LGB(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		/// <summary>
		/// Always sends LGL_INITIALIZE with manual sort on and waits for the LGP4LGB consumer.
		/// </summary>
		private void prepareStartLGP4LGB(Intent intent)
		{
			try
			{
				registerLGP4LGBListRefreshConsumer(intent);

				DefaultServerEvent sevent;

				// When FetchOffset is above zero, the request first resets LGP and sets paging off
				// to true and then false, before turning manual sort on.
				if (brarivanApp.PresentationModel.LGPSearchModel.FetchOffset > 0)
				{
					sevent = new DefaultServerEvent(new Property[]{new Property("_LGL", "LGP_RESET", null), new Property("_LGL", "SET_LGP_IS_PAGINGOFF", true), new Property("_LGL", "SET_LGP_IS_PAGINGOFF", false), new Property("_LGL", "SET_LGP_IS_MANUAL_SORT", true)}, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.LGL_INITIALIZE);

					brarivanApp.executeRequest(sevent, true);
				}
				else
				{
					sevent = new DefaultServerEvent(new Property[]{new Property("_LGL", "SET_LGP_IS_MANUAL_SORT", true)}, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.LGL_INITIALIZE);

					brarivanApp.executeRequest(sevent, true);
				}

				brarivanApp.executeThread(new WaitForServerEventAndClearConsumer(this, sevent, intent));
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startBrowseLGP4LGB(Intent intent)
		{
			try
			{
				startLGP4LGBDetails(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void startLGP4LGBDetails(Intent intent)
		{
			try
			{
				clearPendingIntent(intent, true);

				doStartNextActivity(intent);
			}
			catch (Exception e)
			{
				brarivanApp.handleException(e);
			}
		}

		private void registerLGP4LGBListRefreshConsumer(Intent intent)
		{
			removeLGP4LGBListRefreshConsumer();

			if (lgp4lgbListRefreshConsumer == null)
			{
				lgp4lgbListRefreshConsumer = new LGP4LGBConsumerAnonymousInnerClassHelper(this, intent);
				brarivanApp.PresentationModel.registerServerEventConsumer(lgp4lgbListRefreshConsumer, EVENTS4LGP4LGBLISTRefresh);
			}
		}

		/// <summary>
		/// LGP4LGB consumer; it starts the screen only when credentials exist.
		/// </summary>
		private class LGP4LGBConsumerAnonymousInnerClassHelper : DataConsumer
		{
			public LGP4LGBConsumerAnonymousInnerClassHelper(PrepareServerTransaction outerInstance, Intent intent)
			{
				this.outerInstance = outerInstance;
				this._intent = intent;
				fieldDefaultResponseProperties = new Property[]{new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "USERNAME"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "LOGGED_ON"), new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_B_N, "REGISTERED")};
				fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
			}
			private readonly PrepareServerTransaction outerInstance;
			private readonly Intent _intent;

			public override void executeResponse()
			{
				if (outerInstance.lgp4lgbListRefreshConsumer != this)
				{
					return;
				}

				outerInstance.removeLGP4LGBListRefreshConsumer();

				if (outerInstance.brarivanApp.UserCredentials != null)
				{
					outerInstance.startBrowseLGP4LGB(_intent);
				}
			}
		}

		private void removeLGP4LGBListRefreshConsumer()
		{
			if (lgp4lgbListRefreshConsumer != null)
			{
				brarivanApp.PresentationModel.removeServerEventConsumer(lgp4lgbListRefreshConsumer, EVENTS4LGP4LGBLISTRefresh);

				lgp4lgbListRefreshConsumer = null;
			}
		}
	}

}
