using System;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.lists;

namespace com.selriro.brarivan.cloud.consumer
{
	public class ABOConsumer4PRD : ABOConsumer
	{
		private readonly Callback callback;



		/// <summary>
		/// creates Consumer for retrieving remote ABOLIST- casually used for graphical search
		/// </summary>
		public ABOConsumer4PRD(FoodApp brarivanApp, string prdId, ABOSearchModel resultmodel, Callback callback, bool clearresultmodel) : base(brarivanApp, prdId, resultmodel, clearresultmodel, 0, null, false)
		{
			this.callback = callback;
		}

		public override void executeResponse()
		{
			try
			{
				//return if callback refuses to accept data for consumption
				//	use this as an obstacle for a following network request
				if (callback != null && !callback.onConsumerPreExecution())
				{
					return;
				}

				//execute base
				base.executeResponse();
			}
			catch (Exception ex)
			{
				sellyapplet.handleException(ex);
			}
			finally
			{
				// the callback should typically finish/reset the wait cursor
				if (callback != null)
				{
					callback.onConsumerPostExecution();
				}
			}
		}

		public interface Callback
		{
			//return false to cancel execution
			bool onConsumerPreExecution();

			//will be called always
			void onConsumerPostExecution();
		}
	}
}
