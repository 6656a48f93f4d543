/*
 * Drives a report list view whose entries are refreshed through a background report service.
 * createAndFillFilteredModel seeds a ReportReportSearchModel with the fixed entries.
 * doPerformSearch hands this transaction as observer to the nested service activity. That activity
 * registers one broadcast receiver under a per-instance action name and starts the service with
 * the command, that reply action and the optional query. onNotifyReportPeriodEntitiesChanged is
 * the entry point for results: it rebuilds the list from the query's report names and forwards the
 * query to the outer observer. commit releases the filtered model and its observable view, after
 * which search and notification calls return early.
 */
using System;
using com.selriro.brarivan.cloud.app;
using android.content;
using android.os;

using android.widget;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using Activity = android.app.Activity;
using Bundle = android.os.Bundle;
using IntentFilter = android.content.IntentFilter;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace com.selriro.brarivan.cloud.transactions
{

	using ReportPERIOD = com.selriro.brarivan.cloud.beans.ReportPERIOD;
	using ReportREPORT = com.selriro.brarivan.cloud.beans.ReportREPORT;
	using ReportQUERY = com.selriro.brarivan.cloud.beans.ReportQUERY;
	using BrarivanDataBeanIf = com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf;
	using PRD = com.selriro.brarivan.cloud.beans.PRD;
	using BrarivanArticle = com.selriro.brarivan.cloud.beans.BrarivanArticle;
	using IFoodAppMenueAction = com.selriro.brarivan.cloud.model.IFoodAppMenueAction;
	using BrarivanReportServiceBroadcastReceiver = com.selriro.brarivan.cloud.receiver.BrarivanReportServiceBroadcastReceiver;
	using ServerEventType4FoodAppEnum = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum;
	using BrarivanDevice = com.selriro.brarivan.cloud.model.BrarivanDevice;

	public class WSTViewDetails4BrarivanReportTransaction : WST7ViewDetails2Transaction<ReportREPORT, ReportPERIOD>,INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel, BrarivanReportObserver
	{

		/// <summary>
		/// Cached view of the filtered model, fetched on first read and cleared in commit.
		/// </summary>
		private ObservableCollection<ReportREPORT> _observedReportREPORTModel;


		/// <summary>
		/// Created lazily on first read of SearchModel and then reused.
		/// </summary>
		private SearchModelIf<ReportREPORT, ReportPERIOD> dummySearchModel ;

		/// <summary>
		/// Optional observer that receives each forwarded result notification; it may be null.
		/// </summary>
		private readonly BrarivanReportObserver _outerReportObserver;

		/// <summary>
		/// Each transaction creates its own service activity, which gives it a unique reply action.
		/// </summary>
		public WSTViewDetails4BrarivanReportTransaction(FoodApp sellyapp, ReportREPORT aselected, Type caller, string title, BrarivanReportObserver reportObserver):base(sellyapp,TransactionType4FoodApp.WST7VIEWDETAILS4SELLYREPORT_TRANSACTION,aselected,caller, title, new WST7ViewDetails4BrarivanReportServiceActivity(sellyapp))
		{
			this._outerReportObserver = reportObserver;
		}

		protected internal override SearchModelIf<ReportREPORT, ReportPERIOD> SearchModel
		{
			get
			{
				if (dummySearchModel == null)
				{
					dummySearchModel = new DummySearchModel(sellyapp, this);
				}
				return dummySearchModel;
			}
		}




		protected internal override SearchModelIf<ReportREPORT, ReportPERIOD> createAndFillFilteredModel()
		{
			// A null query seeds only the fixed entries, without the Top/Flop sections.
			var @ref = new ReportReportSearchModel(sellyapp, this);
			updateFilteredModel0(@ref, null);
			return @ref;
		}

		private void updateFilteredModel(ReportQUERY aquery)
		{
            // Notifications are suppressed during clear and refill so observers see one change.
            // The finally block restores the old flag and notifies once, even if the rebuild
            // throws.
            bool notifyFilteredModelData = this.filteredModel.NotifyObservers;
			try
			{
			    this.filteredModel.NotifyObservers = false;
                ((com.selriro.brarivan.cloud.lists.SearchModel)this.filteredModel).clear() ;
			    updateFilteredModel0((ReportReportSearchModel)this.filteredModel, aquery);
			    return;
			}
            catch (Exception ex)
            {
                sellyapp.handleException(ex);
                return;
			}
			finally
			{
			    this.filteredModel.NotifyObservers = notifyFilteredModelData;
                this.filteredModel.notifyDataHasChanged() ;
			}
		}

		/// <summary>
		/// Appends entries in this order: the "order" header, then rows for indices 0, 1, 4 and 5.
		/// If names are present, header 2 is followed by a "Top" row per name and header 3 by a
		/// "Flop" row per name. Last come the "wek" header and the same four rows with the fifth
		/// constructor flag false. Indices 2 and 3 are skipped in the fixed loops because their
		/// titles and URIs serve the Top/Flop sections. With names A and B the count is 5+3+3+5 =
		/// 16 entries, each with a fresh unique id.
		/// </summary>
		private void updateFilteredModel0(ReportReportSearchModel destModel, ReportQUERY aquery)
		{

            // Headers pass a null URI and true as the fourth argument; the rows below pass a URI
            // and false.
            destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.Resources.getString("report_title_order"), null, true, true, -1), false);
            for (int i=0; i < 6; i++)
			{
				if (i != 2 && i != 3)
				{
                    destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.Resources.getString("report_title_" + i), sellyapp.Resources.getString("report_uri_" + i), false, true, -1), false);
				}
			}



			// The Top/Flop sections appear only when the query carries at least one report name.
			if (aquery != null && aquery.reportNames != null && aquery.reportNames.Length > 0)
			{

                destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.Resources.getString("report_title_2"), null, true, true, -1), false);

				for (int i = 0; i < aquery.reportNames.Length; i++)
				{
                    // The last argument ties the row to its position in reportNames; the fixed
                    // rows use -1.
                    destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), "Top " + (aquery.reportNames[i]), sellyapp.Resources.getString("report_uri_2"), false, true, i), false);
				}

                destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.Resources.getString("report_title_3"), null, true, true, -1), false);
				for (int i = 0; i < aquery.reportNames.Length; i++)
				{
                    destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), "Flop " + (aquery.reportNames[i]), sellyapp.Resources.getString("report_uri_3"), false, true, i), false);
				}
			}






            // The second block repeats the fixed rows but passes false as the fifth argument.
            destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.Resources.getString("report_title_wek"), null, true, false, -1), false);

			for (int i=0; i < 6; i++)
			{
				if (i != 2 && i != 3)
				{
                    destModel.add(new ReportREPORT(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), sellyapp.Resources.getString("report_title_" + i), sellyapp.Resources.getString("report_uri_" + i), false, false, -1), false);
				}
			}

		}




		public override void notifyDataSetChanged(J2CList<ReportREPORT> observedList)
		{

		}

		/// <summary>
		/// Base commit runs first. Then this transaction stops observing the model, the observable
		/// view is dismissed, and both references are dropped, so filteredModel is null afterwards.
		/// </summary>
		public override void commit()
		{
			base.commit();
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((ReportReportSearchModel)filteredModel).dismissObservableViewModel();
				_observedReportREPORTModel = null;
				filteredModel = null;
			}
		}
		/// <summary>
		/// Lazily taken from the filtered model, which must still be set (before commit) when first
		/// read.
		/// </summary>
		public ObservableCollection<ReportREPORT> ObservedBrarivanArticleSearchModel
		{
			get
			{
				if (_observedReportREPORTModel == null)
				{
					_observedReportREPORTModel = ((ReportReportSearchModel)filteredModel).ObservableViewModel;
				}
				return _observedReportREPORTModel;
			}
		}

		public ReportREPORT ObservedBrarivanArticleSelected
		{
			// Assignments are ignored; the selection is always read from the filtered model.
			set
			{

			}
			get
			{
				return filteredModel.Selected;
			}
		}

		/// <summary>
		/// Does nothing after commit. Otherwise it raises a property change first, then starts the
		/// service with this transaction as the observer.
		/// </summary>
		public void doPerformSearch(ReportQUERY aquery)
		{
			try
			{
				if (filteredModel == null)
				{
					return;
				}
				OnPropertyChanged("onDoPerformBrarivanReportSearch");

				((WST7ViewDetails4BrarivanReportServiceActivity)serviceActivity).startReportQueryPeriodEntitiesService(this, aquery);

			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		public void onNotifyReportPeriodEntitiesChanged(ReportQUERY aquery)
		{
			try
			{
				// The property change fires before the null check, so it is raised even after
				// commit.
				OnPropertyChanged("onNotifyBrarivanReportSearchSucceeded");
				if (filteredModel == null)
				{
					return;
				}
				// The list is rebuilt before the outer observer is told, so the outer observer
				// sees the refreshed entries.
				updateFilteredModel(aquery);

				if (_outerReportObserver != null)
				{
					_outerReportObserver.onNotifyReportPeriodEntitiesChanged(aquery);
				}
			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{

			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{

			}
			catch (Exception ex)
			{
				sellyapp.handleException(ex);
			}
		}

		/// <summary>
		/// Offers no menu actions.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			return null;
		}

		/// <summary>
		/// Wraps starting the report service and receiving its reply broadcast for one transaction
		/// instance.
		/// </summary>
		private class WST7ViewDetails4BrarivanReportServiceActivity : DefaultServiceActivity<ReportREPORT, ReportPERIOD>
		{

			private readonly FoodApp sellyapp;

			/// <summary>
			/// Supplies the receiver that the base registration installs, built from the app and
			/// the observer set on the callback.
			/// </summary>
			private class ServiceBroadcastReceiverCallback : FoodAppServices.Callback
			{
				public android.content.BroadcastReceiver createReceiver(string msgselector)
				{
					return new BrarivanReportServiceBroadcastReceiver(BrarivanApp, ReportObserver);
				}

				public FoodApp BrarivanApp{ get; set;}
				public BrarivanReportObserver ReportObserver{ get; set;}
			}

			/// <summary>
			/// Makes registration a one-time step; the observer from the first call is the one
			/// kept.
			/// </summary>
			private bool serviceReceiverRegistered = false;
			private readonly string _msgaction;

			/// <summary>
			/// Prefix of the reply action. The constructor appends a unique id, so each instance
			/// listens on its own action string.
			/// </summary>
			private const string REPORT_SERVICE_FETCH_PERIOD_ENTITIES_P = "report.service.result.msg.sellyreport.fetch.entities.from.WSTViewDetails4BrarivanReportTransaction.";

			public WST7ViewDetails4BrarivanReportServiceActivity(FoodApp sellyapp) :base(sellyapp)
			{
				this.sellyapp = sellyapp;
				_msgaction = REPORT_SERVICE_FETCH_PERIOD_ENTITIES_P + BigDecimal.valueOf(FoodAppUtils.nextUniqueID()).toPlainString();
			}

			/// <summary>
			/// Repeated searches reuse the receiver registered on the first call instead of adding
			/// more.
			/// </summary>
			private void registerServiceBroadcastReceiver(string actionMsg,BrarivanReportObserver reportObserver)
			{
				if (serviceReceiverRegistered)
				{
					return;
				}
				serviceReceiverRegistered = true;
				base.registerServiceBroadcastReceiver(actionMsg, new ServiceBroadcastReceiverCallback(){ BrarivanApp= sellyapp, ReportObserver=reportObserver },true);
			}

			private class ReportServiceStartServiceCallback : StartServiceCallback
			{
				public string MsgAction{ get; set;}
				public ReportQUERY Query{ get; set;}

				/// <summary>
				/// The intent carries the command name, the reply action the receiver listens on,
				/// and the query as a Parcelable when present.
				/// </summary>
				public void onStartService(Intent intent)
				{
					intent.putExtra("report.service.cmd", ConvertX.ToString(ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_PERIOD_ENTITIES.ToString()));
					intent.putExtra("report.service.result.msg", MsgAction);
					if (Query != null)
					{
						intent.putExtra("report.service.query.params", (Parcelable)Query);
					}
				}

			}

			/// <summary>
			/// The receiver is registered before the service starts so that a reply can be picked
			/// up.
			/// </summary>
			public void startReportQueryPeriodEntitiesService(BrarivanReportObserver reportObserver, ReportQUERY aquery)
			{
				registerServiceBroadcastReceiver(_msgaction,reportObserver);
				sellyapp.Services.startReportService(new ReportServiceStartServiceCallback(){ MsgAction=_msgaction, Query=aquery});
			}
		}

		/// <summary>
		/// Plain DefaultSearchModel with no additions, returned by the SearchModel property.
		/// </summary>
		private sealed class DummySearchModel : DefaultSearchModel<ReportREPORT, ReportPERIOD>
		{

			public DummySearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
			{

			}

		}
	}

}
