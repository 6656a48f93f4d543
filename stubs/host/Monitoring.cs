// Stand-in for the phone host's part in monitoring (not in the repo): the alarm, the statistics, the price watches (ESP).
using System;
using System.Linq;
using System.Threading.Tasks;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.j2pcl.util;

namespace FoodAppHost
{
	/// <summary>The service side of the dashboard: its query of the statistics, under its own actions (as WST7ViewDetailsTransaction makes them).</summary>
	public class DashboardServices : DefaultServiceActivity<WST, WST>
	{
		private readonly string requestid = FoodAppUtils.nextUniqueID().ToString();

		public DashboardServices(FoodApp app) : base(app)
		{
		}

		/// <summary>The page's query of both statistics (QUERY_EKSSTATISTICS, QUERY_ABOSTATISTICS).</summary>
		public void fetchStatistics()
		{
			fetchEKSStatisticsService("host.report.service.query.eks.statistics." + requestid);
			fetchABOStatisticsService("host.report.service.query.abo.statistics." + requestid);
		}
	}

	public partial class Host
	{
		// statistics, accounts, report rows
		// alarm: the armed alarm goes off: the background app (AlarmReceiverApp) refreshes the statistics, then the dashboard
		// queries them; statistics: the app's price and product statistics; accounts: the supplier accounts mirrored into wst.db;
		// reportrows ARTICLE: the price watches (ESP) of an article on the page on screen; reportaccept ARTICLE: its current prices
		// become the reference prices; reportwatch|reportunwatch ARTICLE ACCOUNT: a watch of one account started or stopped;
		// reportlimit ARTICLE ACCOUNT PERCENT: the alarm limit of a watch
		private void MonitoringCommands()
		{
			commands["alarm"] = w =>
			{
				if (Platform.Alarm == null)
				{
					Platform.Print("no alarm set");
					return;
				}
				AlarmReceiverApp receiver = new AlarmReceiverApp(App.getSQLiteIPlatform(), App.getMSDistributionChannel(), Platform);
				bool started = AlarmReceiverApp.handleAlarm(receiver);
				Task<bool> changed = Task.Run(receiver.waitForStatisticsChanged);
				Platform.Settle();
				Platform.Print(!started ? "alarm: statistics are current, nothing to refresh" : changed.IsCompleted && changed.Result ? "alarm: statistics refreshed" : "alarm: no statistics came back");
				receiver.cancelWaitForStatistics();
				commands["statistics"](w);
			};
			// statistics: the statistics as the dashboard queries them (from the report service's cache, else the server)
			commands["statistics"] = w =>
			{
				DashboardServices services = new DashboardServices(App);
				services.fetchStatistics();
				Platform.Settle();
				services.onDestroy();
				PrintMonitorStatistics();
			};
			// boot: the system's BOOT_COMPLETED, delivered to the app's AlarmBootReceiver
			commands["boot"] = w => new AlarmBootReceiver().onReceive(App, new Intent("android.intent.action.BOOT_COMPLETED", null));
			commands["accounts"] = w => PrintMirroredAccounts();
			commands["reportrows"] = w => PrintESPRows(w.ElementAtOrDefault(1));
			commands["reportaccept"] = w => ESPMenuAction(w, ServerEventType4FoodAppConst.ESP_DML_WITHINEKSDETAIL_FRAGMENT, MenuActionDescriptor.ACKN_ACTION, null);
			commands["reportwatch"] = w => ESPMenuAction(w, ServerEventType4FoodAppConst.ESP_DML_WITHINEKSDETAIL_FRAGMENT, MenuActionDescriptor.TOGGLE_ACTION, e => e.BeeingMonitored = true);
			commands["reportunwatch"] = w => ESPMenuAction(w, ServerEventType4FoodAppConst.ESP_DML_WITHINEKSDETAIL_FRAGMENT, MenuActionDescriptor.TOGGLE_ACTION, e => e.BeeingMonitored = false);
			commands["reportlimit"] = w => ESPMenuAction(w, ServerEventType4FoodAppConst.ESA_DML_WITHINEKSDETAIL_FRAGMENT, MenuActionDescriptor.TOGGLE_ACTION,
				e => e.LimitChange = double.Parse(w.ElementAtOrDefault(3) ?? "0", System.Globalization.CultureInfo.InvariantCulture));
		}

		private void PrintMonitorStatistics()
		{
			EKSStatistics eks = App.PresentationModel.EKSStatistics;
			ABOStatistics abo = App.PresentationModel.ABOStatistics;
			Platform.Print("prices: " + (eks == FoodAppConstant.EKSStatisticDummy ? "(not read)" : eks.watchedArticleCount + " watched, " + eks.updatedArticleCount + " changed"
				+ " | lists: " + string.Join(", ", eks.wstPrseUpdatedEKLs.Select(l => l.id.toPlainString() + " (" + eks.getUpdatedEKPCount4EKL(l) + ")"))));
			foreach (WSTPRSEUpdated u in eks.wstPrseUpdatedList)
			{
				Platform.Print("  " + u.bstNr + " " + u.wstName + " | " + u.lfkNr + " | " + u.PrseSoll + " -> " + u.PrseIst
					+ (u.NotifyRequired4AboveLimt ? " | alarm: above limit" : u.NotifyRequired4BelowLimt ? " | alarm: below limit" : ""));
			}
			Platform.Print("products: " + (abo == FoodAppConstant.ABOStatisticDummy ? "(not read)" : abo.watchedProductCount + " watched, " + abo.updatedProductCount + " changed"));
			foreach (INGREDIENTUpdated u in abo.ingredientsUpdatedList)
			{
				Platform.Print("  " + u.prdId + " changed " + DateTimeOffset.FromUnixTimeMilliseconds(u.AgeInMillis).ToString("yyyy-MM-dd"));
			}
		}

		private void PrintMirroredAccounts()
		{
			foreach (LIF lif in App.PresentationModel.ELLLocalDBSearchModel.List)
			{
				Platform.Print("db: " + lif.id + " " + lif.name + ": " + string.Join(", ", (lif.LKDs ?? new LKD[0]).Select(k => k.nr + " " + k.info)));
			}
		}

		/// <summary>The article tapped on the page on screen (its transaction fetches the price watches under its own action), then the watches the app keeps for it.</summary>
		private BrarivanArticle PrintESPRows(string key)
		{
			BrarivanArticle article = ArticleOnPage(key).article;
			if (article?.WST0 == null)
			{
				Platform.Print("article not found on this page: " + (key ?? "(none)"));
				return null;
			}
			Platform.Settle();
			WST wst = article.WST0;
			Platform.Print("report rows of " + wst.BSTNr + " " + wst.Name + ": " + (wst.EKSList == null ? 0 : wst.EKSList.Count));
			foreach (EKS eks in wst.EKSList ?? new J2CVector<EKS>())
			{
				ESP esp = eks.ESP;
				Platform.Print("  " + eks.lkd?.nr + " | " + (esp == null || !eks.BeeingMonitored ? "not watched" : esp.espsoll + " -> " + esp.espist + (esp.ESAPrz != null ? " | limit " + esp.ESAPrz + "%" : "")));
			}
			return article;
		}

		/// <summary>The article menu's action on a price watch (all of the article's watches, or the one of ACCOUNT), through the page showing
		/// the article, then its watches and the statistics again.</summary>
		private void ESPMenuAction(string[] w, ServerEventType4FoodApp action, MenuActionDescriptor descriptor, Action<EKS> choice)
		{
			BrarivanArticle article = PrintESPRows(w.ElementAtOrDefault(1));
			EKS eks = article?.WST0.EKSList?.FirstOrDefault(e => choice == null ? e.ESP != null : e.lkd?.nr == w.ElementAtOrDefault(2));
			if (eks == null)
			{
				Platform.Print(article == null ? "" : "no report row " + (w.ElementAtOrDefault(2) ?? "to accept"));
				return;
			}
			choice?.Invoke(eks);
			ArticleOnPage(w[1]).page.OnDataBeanMenuAction(article, eks, new FoodAppMenueAction(action, descriptor, w[0]));
			Platform.Settle();
			PrintESPRows(w[1]);
			commands["statistics"](w);
		}
	}
}
