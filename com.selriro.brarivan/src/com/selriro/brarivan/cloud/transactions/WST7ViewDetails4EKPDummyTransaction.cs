/*
 * Supplies an EKP detail transaction with a search model and service activity that add no
 * behaviour of their own to their base classes. It exposes the EKPSearchModel's observable view
 * model and selection as properties for binding. commit unregisters from that model, dismisses its
 * view model and drops both cached references. Menu actions, property changes and data-set changes
 * are accepted and ignored, and no menu actions are offered.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using weldedex.brarivan.transfer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;



using ArrayList = com.selriro.brarivan.j2pcl.util.J2CVector<object>;
using HashMap = com.selriro.brarivan.j2pcl.util.Hashtable<object, object>;
using List = System.Collections.IList;
using Vector = com.selriro.brarivan.j2pcl.util.J2CVector<object>;


namespace com.selriro.brarivan.cloud.transactions{
	using com.selriro.brarivan.j2pcl.util;
	using com.selriro.brarivan.cloud.beans;
	using EKL = com.selriro.brarivan.cloud.beans.EKL;
	using com.selriro.brarivan.cloud.model;
	using DefaultSearchModel = com.selriro.brarivan.cloud.lists.DefaultSearchModel<com.selriro.brarivan.cloud.beans.EKP, com.selriro.brarivan.cloud.beans.EKL>;
	using SearchModelIf = com.selriro.brarivan.cloud.lists.SearchModelIf<com.selriro.brarivan.cloud.beans.EKP, com.selriro.brarivan.cloud.beans.EKL>;
	using EKPSearchModel = com.selriro.brarivan.cloud.lists.EKPSearchModel;
	using com.selriro.brarivan.cloud.app;

	
	
	public class WST7ViewDetails4EKPDummyTransaction:WST7ViewDetails2Transaction<EKP, EKL>, INotifyPropertyChanged, com.selriro.brarivan.cloud.beans.IBrarivanDataBeanContext, com.selriro.brarivan.cloud.beans.IDataBeanMenuActionHandler, com.selriro.brarivan.cloud.beans.IObservedBrarivanDataBeanPropertyChannel
	{
		
		/// <summary>
		/// Caches the filtered model's ObservableViewModel after the first read and is cleared on
		/// commit.
		/// </summary>
		private ObservableCollection<EKP> _observedEKPModel;
		
		public WST7ViewDetails4EKPDummyTransaction(FoodApp sellyapp, EKP aselected, Type caller, string title):base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4EKPDUMMY_TRANSACTION, aselected, caller, title, new WST7ViewDetails4EKPServiceActivity(sellyapp))
		{
		}
		
		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		protected internal override SearchModelIf<EKP, EKL> SearchModel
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
		private SearchModelIf<EKP, EKL> dummySearchModel;
		
		/// <summary>
		/// Adds nothing to DefaultSearchModel; it exists only as the concrete search model returned
		/// above.
		/// </summary>
		private sealed class DummySearchModel:DefaultSearchModel
		{
			public DummySearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext):base(foodApp, _dataBeanContext)
			{
			}
		}
		
		/// <summary>
		/// Passed to the base constructor; it only keeps its own reference to the app.
		/// </summary>
		private class WST7ViewDetails4EKPServiceActivity:DefaultServiceActivity<EKP, EKL>
		{
			private readonly FoodApp sellyapp;
			
			public WST7ViewDetails4EKPServiceActivity(FoodApp sellyapp):base(sellyapp)
			{
				this.sellyapp = sellyapp;
			}
		}
		
		
		/// <summary>
		/// Returns an empty EKPSearchModel. The getters below cast the filtered model to this type.
		/// </summary>
		protected internal override SearchModelIf<EKP, EKL> createAndFillFilteredModel()
		{
			return new EKPSearchModel(sellyapp, this);
		}
		
		public override void  notifyDataSetChanged(J2CList<EKP> observedList)
		{
		}
		
		
		/// <summary>
		/// The base commit runs first. The cleanup then runs only if a filtered model exists, so a
		/// second commit does nothing further.
		/// </summary>
		public override void commit()
		{
			base.commit();
			if (filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((EKPSearchModel) filteredModel).dismissObservableViewModel();
				_observedEKPModel = null;
				filteredModel = null;
			}
		}
		
		/// <summary>
		/// Reads the view model from the filtered model on first use, so the filtered model must be
		/// set before that first read.
		/// </summary>
		public ObservableCollection<com.selriro.brarivan.cloud.beans.EKP> ObservedBrarivanArticleSearchModel
		{
			get
			{
				if (_observedEKPModel == null)
				{
					_observedEKPModel = ((EKPSearchModel) filteredModel).ObservableViewModel;
				}
				return _observedEKPModel;
			}
			
		}
		
		/// <summary>
		/// Reads the filtered model's selection; values that are set are ignored.
		/// </summary>
		public com.selriro.brarivan.cloud.beans.EKP ObservedBrarivanArticleSelected
		{
			get
			{
				return filteredModel.Selected;
			}
			
			set
			{
			}
			
		}
		
		/// <summary>
		/// Accepts every action and does nothing with it.
		/// </summary>
		public override void  OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}
		
		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}
		
		
		/// <summary>
		/// Offers no menu actions for any source or event.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			return null;
		}
	}
}
