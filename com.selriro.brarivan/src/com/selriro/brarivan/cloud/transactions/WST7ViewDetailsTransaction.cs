/*
 * Abstract base for a details transaction that shows a filtered copy of a search model and tracks,
 * per row of that copy, one int status for each of five prefetch services. Reading FilteredModel
 * builds the copy once, sizes the status arrays to it, may register this as an observer of the
 * search model, and starts prefetches for one chosen bean. Each prefetch call passes a result key
 * made of a fixed prefix plus a request id taken in the constructor, along with the status array
 * for that service. Commit and rollback destroy the service activity and unregister from the
 * search model.
 */
using System;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.transactions
{

	public abstract class WST7ViewDetailsTransaction<E, F> : com.selriro.brarivan.cloud.transactions.DefaultTransaction, com.selriro.brarivan.cloud.consumer.DataConsumerObserver<E>
		where E : com.selriro.brarivan.cloud.beans.SelectableDataBean
		where F : com.selriro.brarivan.cloud.beans.BrarivanDataBeanIf
	{

		/// <summary>
		/// Prefixes only; the constructor appends the request id to each one to form the readonly
		/// keys below.
		/// </summary>
		private const string PRDX_SERVICE_FETCH_PRDX_4_ARTICLE_LIST_P = "prdx.query.result.msg.prdx.fetch.wst7.details.from.WST7ViewDetailsTransaction.";

		private const string ORDER_SERVICE_FETCH_PLB_4_ARTICLE_LIST_P = "order.query.result.msg.plb.fetch.wst7.details.from.WST7ViewDetailsTransaction.";

		private const string REPORT_SERVICE_FETCH_LKDS_4LIF_P = "report.service.result.msg.lif.fetch.lkd.list.from.WST7ViewDetailsTransaction.";

		private const string REPORT_SERVICE_FETCH_ESPS_4_WST_P = "report.service.result.msg.wst.fetch.esp.list.from.WST7ViewDetailsTransaction.";

		private const string ORDER_SERVICE_FETCH_ABOS_4_PRD_P = "order.query.result.msg.prd.fetch.abo.list.from.WST7ViewDetailsTransaction.";

		private const string REPORT_SERVICE_QUERY_EKSSTATISTICS_P = "report.service.result.msg.query.eks.statistics.from.WST7ViewDetailsTransaction.";

		private const string REPORT_SERVICE_QUERY_ABOSTATISTICS_P = "report.service.result.msg.query.abo.statistics.from.WST7ViewDetailsTransaction.";

		/// <summary>
		/// Per-instance result keys, each equal to its prefix plus the request id, so two
		/// transactions of this type pass different keys to the same services.
		/// </summary>
		private readonly string PRDX_SERVICE_FETCH_PRDX_4_ARTICLE_LIST;

		private readonly string ORDER_SERVICE_FETCH_PLB_4_ARTICLE_LIST;

		private readonly string REPORT_SERVICE_FETCH_LKDS_4LIF;

		private readonly string REPORT_SERVICE_FETCH_ESPS_4_WST;

		private readonly string ORDER_SERVICE_FETCH_ABOS_4_PRD;

		private readonly string REPORT_SERVICE_QUERY_EKSSTATISTICS;

		private readonly string REPORT_SERVICE_QUERY_ABOSTATISTICS;

		protected internal readonly FoodApp sellyapp;

		protected internal readonly DefaultServiceActivity<E, F> serviceActivity;

		protected internal SearchModelIf<E, F> filteredModel;

		/// <summary>
		/// Indexes into filteredModelStatus; STATUS_COUNT sizes that array, so adding a service
		/// means a new index below it and raising the count.
		/// </summary>
		public const int STATUS_PRDX = 0;
		public const int STATUS_PLB = 1;
		public const int STATUS_LKD = 2;
		public const int STATUS_ESP = 3;
		public const int STATUS_ABO = 4;
		private const int STATUS_COUNT = 5;
		public abstract void notifyDataSetChanged(J2CList<E> observedList);


		protected internal abstract SearchModelIf<E, F> SearchModel { get; }

		protected internal abstract SearchModelIf<E, F> createAndFillFilteredModel();


		/// <summary>
		/// Holds one array per STATUS_* index, each as long as FilteredModel.size() after
		/// initializeStatus; the arrays themselves are handed to the service activity, so writes
		/// there show up here.
		/// </summary>
		protected internal readonly int[][] filteredModelStatus = new int[STATUS_COUNT][];

		/// <summary>
		/// Selected is set through the abstract SearchModel, so a subclass's override runs from
		/// this constructor before the subclass constructor body has executed.
		/// </summary>
		protected internal WST7ViewDetailsTransaction(FoodApp sellyapp, TransactionType4FoodApp type, E aselected, Type caller, string title, DefaultServiceActivity<E, F> serviceActivity) : base(type, title, caller)
		{
			var requestid = BigDecimal.valueOf(FoodAppUtils.nextUniqueID()).toPlainString();
			PRDX_SERVICE_FETCH_PRDX_4_ARTICLE_LIST = PRDX_SERVICE_FETCH_PRDX_4_ARTICLE_LIST_P + requestid;
			ORDER_SERVICE_FETCH_PLB_4_ARTICLE_LIST = ORDER_SERVICE_FETCH_PLB_4_ARTICLE_LIST_P + requestid;
			REPORT_SERVICE_FETCH_LKDS_4LIF = REPORT_SERVICE_FETCH_LKDS_4LIF_P + requestid;
			REPORT_SERVICE_FETCH_ESPS_4_WST = REPORT_SERVICE_FETCH_ESPS_4_WST_P + requestid;
			ORDER_SERVICE_FETCH_ABOS_4_PRD = ORDER_SERVICE_FETCH_ABOS_4_PRD_P + requestid;
			REPORT_SERVICE_QUERY_EKSSTATISTICS = REPORT_SERVICE_QUERY_EKSSTATISTICS_P + requestid;
			REPORT_SERVICE_QUERY_ABOSTATISTICS = REPORT_SERVICE_QUERY_ABOSTATISTICS_P + requestid;
			this.sellyapp = sellyapp;
			this.serviceActivity = serviceActivity;
			if (serviceActivity != null)
			{
				serviceActivity.CurrentTransaction = this;
			}

			Selected = aselected;
			try
			{
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}

		/// <summary>
		/// Keeps existing values when the model grew or kept its size: old length 3 and size 5
		/// gives the 3 old values plus 2 zeros. If the model shrank, say to size 2, or the slot is
		/// null, a new zeroed int[2] replaces it and earlier values are lost.
		/// </summary>
		protected internal virtual void initializeStatus()
		{
			for (var i = 0; i < STATUS_COUNT; i++)
			{
				// Calling FilteredModel here does not recurse, because its getter assigns
				// filteredModel before it calls this method.
				var size = FilteredModel.size();
				if ((filteredModelStatus[i] != null) && (size >= filteredModelStatus[i].Length))
				{
					J2CVector<int> stat = new J2CVector<int>();
					stat.addAll(filteredModelStatus[i]);
					stat.addAll(new int[size - filteredModelStatus[i].Length]);
					filteredModelStatus[i] = stat.ToArray();
				}
				else
				{
					filteredModelStatus[i] = new int[size];
				}
			}
		}

		/// <summary>
		/// Nulling every slot first forces the fresh-array branch, so all statuses start at zero at
		/// the current size.
		/// </summary>
		public virtual void resetStatus()
		{
			for (var i = 0; i < STATUS_COUNT; i++)
			{
				filteredModelStatus[i] = null;
			}
			initializeStatus();
		}

		/// <summary>
		/// Returns the live array, not a copy; statusSelector must be one of
		/// STATUS_PRDX..STATUS_ABO or the index throws.
		/// </summary>
		public virtual int[] getModelStatus(int statusSelector)
		{
			return filteredModelStatus[statusSelector];
		}

		/// <summary>
		/// Prefetches only one bean: the model's selection if it is in the model, otherwise the
		/// first non-null bean that is not a remark or header. If no bean qualifies, the old value,
		/// possibly null, is passed on. Any exception goes to handleException.
		/// </summary>
		protected internal virtual void prefetchModelServices()
		{
			try
			{
				if (serviceActivity == null)
				{
					return;
				}
				var model = FilteredModel;
				var selected = model.Selected;
				if ((selected == null) || (model.getItem(selected) == null))
				{
					for (var i = 0; i < model.size(); i++)
					{
						var bean = model.getItem(i);
						if ((bean != null) && !bean.RemarkOrHeader)
						{
							selected = bean;
							break;
						}

					}
				}
				serviceActivity.prefetchPRDXService(selected, PRDX_SERVICE_FETCH_PRDX_4_ARTICLE_LIST, model, filteredModelStatus[STATUS_PRDX]);
				serviceActivity.prefetchPLBService(selected, ORDER_SERVICE_FETCH_PLB_4_ARTICLE_LIST, model, filteredModelStatus[STATUS_PLB]);
				serviceActivity.prefetchLKDService(selected, REPORT_SERVICE_FETCH_LKDS_4LIF, model, filteredModelStatus[STATUS_LKD]);
				serviceActivity.prefetchESPService(selected, REPORT_SERVICE_FETCH_ESPS_4_WST, model, filteredModelStatus[STATUS_ESP]);
				serviceActivity.prefetchABOService(selected, ORDER_SERVICE_FETCH_ABOS_4_PRD, model, filteredModelStatus[STATUS_ABO]);
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}

		}

		/// <summary>
		/// Walks every bean in the model and, for each one, calls only the services whose flag is
		/// true, in the order PRDX, PLB, LKD, ESP, ABO.
		/// </summary>
		protected internal virtual void prefetchModelServicesComplete(bool b_prdx, bool b_plb, bool b_lkd, bool b_esp, bool b_abo)
		{
			try
			{
				if (serviceActivity == null)
				{
					return;
				}
				var model = FilteredModel;
				foreach (var bean in model.List)
				{
					if (b_prdx)
					{
						serviceActivity.prefetchPRDXService(bean, PRDX_SERVICE_FETCH_PRDX_4_ARTICLE_LIST, model, filteredModelStatus[STATUS_PRDX]);
					}

					if (b_plb)
					{
						serviceActivity.prefetchPLBService(bean, ORDER_SERVICE_FETCH_PLB_4_ARTICLE_LIST, model, filteredModelStatus[STATUS_PLB]);
					}
					if (b_lkd)
					{
						serviceActivity.prefetchLKDService(bean, REPORT_SERVICE_FETCH_LKDS_4LIF, model, filteredModelStatus[STATUS_LKD]);
					}

					if (b_esp)
					{
						serviceActivity.prefetchESPService(bean, REPORT_SERVICE_FETCH_ESPS_4_WST, model, filteredModelStatus[STATUS_ESP]);
					}

					if (b_abo)
					{
						serviceActivity.prefetchABOService(bean, ORDER_SERVICE_FETCH_ABOS_4_PRD, model, filteredModelStatus[STATUS_ABO]);
					}
				}
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}

		}

		/// <summary>
		/// Unlike the prefetch methods, passes no status array, so ESP status entries are not given
		/// to this call. Returns false when there is no service activity or the call throws.
		/// </summary>
		protected internal virtual bool refreshESPModelService(E bean)
		{
			try
			{
				if (serviceActivity == null)
				{
					return false;
				}


				var model = FilteredModel;
				return serviceActivity.prefetchESPService(bean, REPORT_SERVICE_FETCH_ESPS_4_WST, model, null);
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
			return false;
		}

		/// <summary>
		/// Does nothing and returns false once the transaction is committed or without a service
		/// activity.
		/// </summary>
		public virtual bool doPerformPrinsSearch(string asearch, bool forceExtendedSearch, PRD7Search prdSearch)
		{
			if (Commited)
			{
				return false;
			}
			if (serviceActivity == null)
			{
				return false;
			}
			return serviceActivity.doPerformPrinsSearch(asearch, forceExtendedSearch, prdSearch);
		}

		public virtual bool doPerformWST7Search(string asearch, bool forceExtendedSearch, WST7FISearch fiSearch)
		{
			if (Commited)
			{
				return false;
			}
			if (serviceActivity == null)
			{
				return false;
			}
			if (fiSearch == null)
			{
				// With no search supplied, builds one holding a new id, the search text and a
				// final 1, leaving the other fields null.
				fiSearch = new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), (string)null, (string)null, (string)null, (string)null, (string)null, (BigDecimal)null, (string)null, asearch, 1);
			}
			// Stored as the current search before delegating, so it stays recorded even when the
			// search returns false.
			sellyapp.PresentationModel.CurrentWST7FISearch = fiSearch;
			return serviceActivity.doPerformWST7Search(asearch, forceExtendedSearch, fiSearch);
		}

		/// <summary>
		/// Refers to the unfiltered SearchModel's selection, which fillFilteredModel reconciles
		/// with the filtered copy's own selection.
		/// </summary>
		public virtual E Selected
		{
			get
			{
				return SearchModel.Selected;
			}
			set
			{
				SearchModel.Selected = value;
			}
		}

		/// <summary>
		/// Returns false by default, so FilteredModel registers no observer; subclasses return true
		/// to receive notifyDataSetChanged.
		/// </summary>
		protected internal virtual bool SearchModelObserver
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Copies the beans that the filter lets through into destModel2. The destination keeps its
		/// selection if that bean is present; otherwise it takes SearchModel's. If that is still
		/// null and the destination is not empty, it takes the first item and writes it back so
		/// both models agree.
		/// </summary>
		protected internal virtual void fillFilteredModel(SearchModelIf<E, F> destModel2, BeanTransporter<E> filter)
		{
			sellyapp.PresentationModel.transferListElements(SearchModel, destModel2, filter);
			if ((destModel2.Selected == null) || (destModel2.getItem(destModel2.Selected) == null))
			{
				destModel2.Selected = Selected;
			}
			if ((destModel2.Selected == null) && !destModel2.Empty)
			{
				destModel2.Selected = destModel2.getItem(0);
				Selected = destModel2.Selected;
			}
			destModel2.notifyDataHasChanged();
		}

		/// <summary>
		/// Built lazily in this order: create, size the status arrays, register if observing,
		/// prefetch. Setting filteredModel back to null makes the next read rebuild all of it.
		/// </summary>
		public SearchModelIf<E, F> FilteredModel
		{
			get
			{
				if (filteredModel == null)
				{
					filteredModel = createAndFillFilteredModel();
					initializeStatus();

					if (SearchModelObserver)
					{
						SearchModel.registerObserver(this);
					}
					prefetchModelServices();

				}
				return filteredModel;
			}
		}

		/// <summary>
		/// Unregisters even when SearchModelObserver is false and no registration took place.
		/// </summary>
		public override void commit()
		{
			base.commit();
			if (serviceActivity != null)
			{
				serviceActivity.onDestroy();
			}
			SearchModel.unregisterObserver(this);
		}

		public override void rollback()
		{
			base.rollback();
			if (serviceActivity != null)
			{
				serviceActivity.onDestroy();
			}
			SearchModel.unregisterObserver(this);
		}

		public virtual bool doSynchronizeServer()
		{
			return false;
		}

		/// <summary>
		/// Default outputs are null with false, which callers can take as no modifications to
		/// report.
		/// </summary>
		public virtual bool getDataBeanModifications(BrarivanDataBeanIf bean, out J2CList<IFoodAppMenueAction> actions, out J2CList<BrarivanDataBeanIf> versions)
		{
			actions = null;
			versions = null;
			return false;
		}

		/// <summary>
		/// Both positions are -1 and the result is false when no position change is reported.
		/// </summary>
		public virtual bool getDataBeanChangedPositions(BrarivanDataBeanIf bean, out int oldpos, out int newpos)
		{
			oldpos = -1;
			newpos = -1;
			return false;
		}

		public string getTransactionModule()
		{
			return sellyapp.PresentationModel.TransactionModule;
		}

		/// <summary>
		/// Returns null without user credentials; otherwise the user id as a plain decimal string.
		/// </summary>
		public string getUsrIdStr()
		{
			if (sellyapp.UserCredentials == null)
			{
				return null;
			}
			return sellyapp.UserCredentials.USR_ID.toPlainString();
		}
	}

}
