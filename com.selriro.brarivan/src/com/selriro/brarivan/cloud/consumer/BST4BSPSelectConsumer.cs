/*
 * Reads a server-selected BST id from one response array. When that id matches what the client has
 * open, it selects the BST in the BST model and reports success to a subclass. Subclasses
 * implement onBSTSelectedOnServer for success and onConsumerFailed for every other outcome. Both
 * models are notified before the failure callback runs.
 */
namespace com.selriro.brarivan.cloud.consumer
{
	using System;
	using com.selriro.brarivan.cloud.app;
	using com.selriro.brarivan.cloud.beans;
	using com.selriro.brarivan.cloud.lists;
	using com.selriro.brarivan.cloud.model;
	using com.selriro.brarivan.j2pcl.math;
	using com.selriro.brarivan.j2pcl.util;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using BST = com.selriro.brarivan.cloud.beans.BST;

	using Property = weldedex.brarivan.transfer.Property;
	using DataConsumer = weldedex.brarivan.toolkit.DataConsumer;

	public abstract class BST4BSPSelectConsumer : DataConsumer
	{
		private readonly FoodApp brarivanApp;

		/// <summary>
		/// this means the BST was selected on the server!
		/// </summary>
		protected internal abstract void onBSTSelectedOnServer(BST bst4bsp);

		protected internal abstract void onConsumerFailed();

		public BST4BSPSelectConsumer(FoodApp brarivanApp)
		{
			this.brarivanApp = brarivanApp;

			fieldDefaultResponseProperties = new Property[] {new Property("_WSTXX", TypeHelper.TYPEOF_S_A, "WSTXROW_E_BSK_TV_PING")};
			fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

		public override void executeResponse()
		{
			// True means not yet succeeded. It turns false only right before
			// onBSTSelectedOnServer, so every early return or earlier exception ends in
			// onConsumerFailed. An exception thrown by onBSTSelectedOnServer itself does not.
			bool calledOnSuccess = true;
			try
			{
				string[] ids = (string[])fieldResponseProperties[0].Value;

				// Only the first element is used. A null or empty array gives a null id, which
				// returns early below.
				BigDecimal id = (ids != null && ids.Length > 0) ? FoodAppUtils.makeId(ids[0]) : null;

				BSTSearchModel bstmodel = brarivanApp.PresentationModel.BSTSearchModel;

				BST buybst = com.selriro.brarivan.cloud.beans.BST.instance(id, bstmodel.List);
				BST current_bsp4bst = brarivanApp.PresentationModel.BST4BSPSearchModel;
				BSPSearchModel bspmodel = brarivanApp.PresentationModel.BSPSearchModel;

				if(id == null || BigDecimal.ZERO.Equals(id))
				{
					return;
				}

				// When BSP rows are already loaded, the server's BST must be the one they belong
				// to; otherwise the current selection is left alone.
				if(!bspmodel.Empty)
				{
					if(current_bsp4bst == null)
					{
						return;
					}
					if(!current_bsp4bst.Equals(buybst))
					{
						return;
					}
				}

				//if bspmodel is not empty the case that the user has selected something else is checked 3 lines above
				bstmodel.Selected = bstmodel.getItem(buybst);

				if(bspmodel.Empty)
				{
					bspmodel.clear(bstmodel.Selected);
				}
				// Read again after the selection and clear, and success still requires it to equal
				// buybst.
				BST currentbsp4bst = brarivanApp.PresentationModel.BST4BSPSearchModel;
				if(currentbsp4bst == null)
				{
					return;
				}
				if(!currentbsp4bst.Equals(buybst))
				{
					return;
				}

				calledOnSuccess = false;
				onBSTSelectedOnServer(currentbsp4bst);
			}
			catch(Exception ex)
			{
				brarivanApp.handleException(ex);
			}
			finally
			{
				brarivanApp.PresentationModel.BSTSearchModel.notifyDataHasChanged();
				brarivanApp.PresentationModel.BSPSearchModel.notifyDataHasChanged();
				if(calledOnSuccess)
				{
					onConsumerFailed();
				}
			}
		}
	}
}
