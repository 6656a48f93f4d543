/*
 * Handles a server event by marking the EKS statistics as not selected on the server, then
 * starting the report service with the callback that clears EKS statistics.
 */
using android.content;

namespace com.selriro.brarivan.cloud.receiver
{

	using ServerEvent = com.selriro.brarivan.app.transfer.ServerEvent;
	using ServerEventListener = com.selriro.brarivan.app.transfer.ServerEventListener;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;
	using InitServiceCallbackClearEKSStatistics = com.selriro.brarivan.cloud.model.FoodAppServices.InitServiceCallbackClearEKSStatistics;

	public class ClearEKSStatisticsListener : ServerEventListener
	{

		private const string LOGTAG = nameof(ClearEKSStatisticsListener);

		private readonly FoodApp sellyapplet;

		public ClearEKSStatisticsListener(FoodApp sellyapplet)
		{
			this.sellyapplet = sellyapplet;
		}

		public virtual void handleServerEvent(ServerEvent e)
		{
			// The flag is reset before the service is started, and the event argument itself is
			// not read.
			sellyapplet.PresentationModel.EKSStatisticsSelectedOnServerYet = false;
			sellyapplet.Services.startReportService(new InitServiceCallbackClearEKSStatistics());
		}
	}

}
