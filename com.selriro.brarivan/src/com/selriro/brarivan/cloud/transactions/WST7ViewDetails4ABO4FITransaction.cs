/*
 * Reuses the ABO details transaction with a separate search model, turns off the current-ELL
 * filter, and always refreshes when the observed list changes. For an article that carries an ABO0
 * it offers an empty, non-null menu action list. Incoming menu actions are dispatched by server
 * event type and descriptor: a PLB insert increments the count on the first PLB, sends a server
 * request and raises a property change, while the complain-dialog descriptor raises a different
 * property change. Failures in either path go to the app's exception handler.
 */
using System;

using  com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using  com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.app;

using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.app.transfer;

using System.Runtime.CompilerServices;
using android.text;
using com.selriro.brarivan.cloud.receiver;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.transactions
{
	/// <summary>
	/// </summary>
	public class WST7ViewDetails4ABO4FITransaction : WST7ViewDetails4ABOTransaction,PLBObserver
	{

		public  WST7ViewDetails4ABO4FITransaction(FoodApp sellyapp, ABO aselected, Type caller,string title, bool dashboardmode):base(sellyapp, aselected, caller, title, dashboardmode)
		{


		}

		/// <summary>
		/// Because SearchModel reads through this hook, the observer registration, the refill and
		/// the text search all run against this model instead of the default one.
		/// </summary>
		protected internal override ABOSearchModel getABOSearchModel()
		{
			return sellyapp.PresentationModel.ABOSearchModel4FI;
		}

		protected internal override bool isValidArticle4ExtendedSearch(BrarivanArticle bean)
		{
		   return base.isValidArticle4ExtendedSearch(bean);
		}


		protected internal override bool filterCurrentELL()
		{
			// Gegen Filterung im Sendeprozess
			return false;
		}

		/// <summary>
		/// Always true, so the inherited notifyDataSetChanged refills the list on every change,
		/// even outside dashboard mode, where the base method would skip the update.
		/// </summary>
		protected internal override bool needsUpdate()
		{
		   return true;
		}

		

		// return null if no menu items are availaible !!!!!!!!!!!! 
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			if(_source == null)return null;
			if(((BrarivanArticle)_source).ABO0 == null) return null;
		  // No actions are added, so an article with an ABO0 gets an empty list, while a null
		  // source or a missing ABO0 gets null.
		  J2CList<IFoodAppMenueAction> resultList =  new J2CVector<IFoodAppMenueAction>();
		  
		  return resultList;
		}
	
		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try{
				// The action is recorded before dispatch, and any exception thrown by either call
				// is passed to handleException rather than to the caller.
				setCurrentDataBeanMenuAction(masterBean, childBean, _action);
				_OnDataBeanMenuAction(masterBean,childBean,_action);
			}
			catch(System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}
	
		private void _OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{

			// Actions whose Id is not a ServerEventType4FoodApp, or that have no master bean, are
			// ignored.
			ServerEventType4FoodApp type = _action.Id is ServerEventType4FoodApp ? (ServerEventType4FoodApp)_action.Id : null;
			if(type == null)return;

			if(masterBean == null)return;

			BrarivanArticle article = masterBean is BrarivanArticle?(BrarivanArticle)masterBean:null;

			ServerEventType4FoodAppEnum enumValue = type.enumValue();

			// Only WST7_R_PLB_INS is handled, and each descriptor branch also needs the article's
			// ABO0; the complain branch also needs a non-empty PrdIdStr.
			if(enumValue == ServerEventType4FoodAppEnum.WST7_R_PLB_INS)
			{
				if(_action.Descriptor == MenuActionDescriptor.PLB_INS)
				{
					if(article != null && article.ABO0 != null)
						doPLBInsert(new PLB[]{new PLB(article.ABO0.wstId,0,1)});
				}
				else
				if(_action.Descriptor == MenuActionDescriptor.BSP4MNC_PLB_INS_COMPLAIN_DLG)
				{
					if(article != null && article.ABO0 != null && !TextUtils.isEmpty(article.PrdIdStr))
							onNotifyPLBComplainDialog(article.PrdIdStr);
				}
			}

		}
	
		public  void  doPLBInsert(PLB[] plb)
		{
			try
			{
				// Only plb[0] is used: its count is raised by one and CanRequest is set to 0
				// before the request is sent with that PLB's wstId, then listeners are notified.
				if(plb == null || plb.Length == 0)return;
				plb[0].PLBCount = plb[0].PLBCount + 1;
				plb[0].CanRequest = 0;
				sellyapp.executeRequest(new DefaultServerEvent(new weldedex.brarivan.transfer.Property[]{new weldedex.brarivan.transfer.Property("_WSTXX", "WSTXX_R_PLB_INS", plb[0].wstId.toPlainString())}, ServerEventType4FoodAppConst.WST7_R_PLB_INS), false);
				onNotifyPLBChanged();
			}
			catch(System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}

		public  void onNotifyPLBChanged()
		{
			// The property name is the method's name, so bound views can react to this exact
			// event.
			OnPropertyChanged("onNotifyPLBChanged");
		}

		private void  onNotifyPLBComplainDialog(string prdidstr)
		{
			OnPropertyChanged("onNotifyPLBComplainDialog");
		}

		public void clearPLBCache(PLB[] plbs)
		{
		}
	}


}
