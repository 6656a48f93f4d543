using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.receiver;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.j2pcl.util;

using android.text;

namespace com.selriro.brarivan.cloud.transactions
{
	/// <summary>
	///  WST4WGRDetailsTransaction , default implementation for single detail content transactions, e.g. for different
	///  IDataSynchronozationService ... 
	/// </summary>
	public abstract class WST4WGRDetailsTransaction<E,F,G> : DefaultTransaction,DataConsumerObserver<E>
		where E: SelectableDataBean
		where F: BrarivanDataBeanIf
		where G: BrarivanArticle
	{
		protected internal readonly FoodApp sellyapp;
		protected internal SearchModelIf<E,F> filteredModel;
		private E[] initselected;

		 protected internal WST4WGRDetailsTransaction(FoodApp sellyapp, TransactionType4FoodApp type, E aselected, Type caller, string title):base(type, title, caller)
		  {
			 this.sellyapp = sellyapp;
			 this.initselected = new E[]{aselected};
		  }

		  /// <summary>
		  /// initial selected can be set only once during initializing commit and further calls are ignored
		  /// user selected is regaining responsibility for 'selected' 
		  /// </summary>
		 public virtual E Selected
		 {
			 get
			 {
				if(initselected!=null)
					 Selected = initselected[0];
				return SearchModel.Selected;
			 }
			 set
			 {
				SearchModel.Selected = value;
				initselected = null;
			 }
		 }


		  /// overide this if you need Updates from List 
		  protected internal virtual bool SearchModelObserver
		  {
			  get
			  {
				return false;
			  }
		  }

		  protected internal abstract SearchModelIf<E,F> SearchModel {get;}


		  /// <summary>
		  /// overide this if you need Updates from List
		  /// You have to assign the filterModel to selected ! 
		  /// </summary>
		protected internal virtual void fillFilteredModel(SearchModelIf<E,F> destModel2, BeanTransporter<E> filter)
		{
			sellyapp.PresentationModel.transferListElements(SearchModel,destModel2,filter);
			destModel2.Selected = Selected;
			if(destModel2.Selected == null && !destModel2.Empty)
			{
				destModel2.Selected = destModel2.getItem(0);
				Selected = destModel2.Selected;
			}
			destModel2.notifyDataHasChanged();

		}


		protected internal abstract SearchModelIf<E,F> createAndFillFilteredModel(); 

		/// <summary>
		///  Get observed Elements 
		/// @return
		/// </summary>
		public SearchModelIf<E,F> FilteredModel
		{
			get
			{
				if(filteredModel == null)
				{
					filteredModel = createAndFillFilteredModel();
					if(SearchModelObserver)
						SearchModel.registerObserver(this);
				}
				return filteredModel;
			}
		}

		public override void commit()
		{
			base.commit();
			SearchModel.unregisterObserver(this);
		}

		public override void rollback()
		{
			base.rollback();
			SearchModel.unregisterObserver(this);
		}

		public string getTransactionModule()
		{
			return sellyapp.PresentationModel.TransactionModule;
		}

		public string getUsrIdStr()
		{
			if(sellyapp.UserCredentials == null)
				return null;
			return sellyapp.UserCredentials.USR_ID.toPlainString();
		}


		public abstract void notifyDataSetChanged(J2CList<E> observedList);

		public abstract ObservableCollection<G> ObservedBrarivanArticleSearchModel {get;}

		public abstract G ObservedBrarivanArticleSelected{get;set;}

		public abstract LIF ObservedELLSelected{get;set;}

		public abstract LKD ObservedLKDSelected{get;set;}
	}


}
