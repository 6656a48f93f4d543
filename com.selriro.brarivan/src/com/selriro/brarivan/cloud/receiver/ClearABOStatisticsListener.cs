/*
 * Handles a server event in three steps. It marks the ABO selection and the ABO statistics as no
 * longer selected on the server, then starts the report service with the callback that clears ABO
 * statistics.
 */
namespace com.selriro.brarivan.cloud.receiver
{

	using ServerEvent = com.selriro.brarivan.app.transfer.ServerEvent;
	using ServerEventListener = com.selriro.brarivan.app.transfer.ServerEventListener;
	using FoodApp = com.selriro.brarivan.cloud.app.FoodApp;
	using ServerEventType4FoodAppConst = com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst;
	using InitServiceCallbackClearABOStatistics = com.selriro.brarivan.cloud.model.FoodAppServices.InitServiceCallbackClearABOStatistics;

	public class ClearABOStatisticsListener : ServerEventListener
	{

		private const string LOGTAG = nameof(ClearABOStatisticsListener);

		private readonly FoodApp sellyapplet;

		public ClearABOStatisticsListener(FoodApp sellyapplet)
		{
			this.sellyapplet = sellyapplet;
		}

		/// <summary>
		/// The event argument is not read; every event routed here triggers the same reset.
		/// </summary>
		public virtual void handleServerEvent(ServerEvent e)
		{
			sellyapplet.PresentationModel.setABOSelectedOnServerYet(false, false);
			sellyapplet.PresentationModel.ABOStatisticsSelectedOnServerYet = false;
			sellyapplet.Services.startReportService(new InitServiceCallbackClearABOStatistics());
		}
	}

}
