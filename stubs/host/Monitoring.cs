using System;
using System.Linq;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.util;

namespace FoodAppHost
{
	public partial class Host
	{
		// issue 22: statistics, accounts, report rows
		// alarm: the armed alarm goes off (the background entry AlarmReceiverApp.handleAlarm), then the statistics;
		// statistics: the app's price and product statistics; accounts: the supplier accounts mirrored into wst.db;
		// reportrows ARTICLE: the price watch rows (ESP) of an article in view
		private void MonitoringCommands()
		{
			commands["alarm"] = w =>
			{
				if (Platform.Alarm == null)
				{
					Platform.Print("no alarm set");
					return;
				}
				bool started = AlarmReceiverApp.handleAlarm(App);
				Platform.Settle();
				Platform.Print(started ? "alarm: statistics refreshed" : "alarm: statistics are current, nothing to refresh");
				PrintMonitorStatistics();
			};
			// statistics: the statistics as a page queries them (from the report service's cache, else the server)
			commands["statistics"] = w =>
			{
				new ArticlePageServices<WST, WST>(App).fetchStatistics();
				Platform.Settle();
				PrintMonitorStatistics();
			};
			commands["accounts"] = w => PrintMirroredAccounts();
			commands["reportrows"] = w => PrintESPRows(w.Length > 1 ? w[1] : null);
			// reportaccept ARTICLE: the article menu's accept (ESP DML): the current prices become the reference prices
			commands["reportaccept"] = w =>
			{
				WST wst = PrintESPRows(w.Length > 1 ? w[1] : null);
				EKS eks = wst?.EKSList?.FirstOrDefault(e => e.ESP != null);
				if (eks == null)
				{
					Platform.Print(wst == null ? "" : "no report rows to accept");
					return;
				}
				new com.selriro.brarivan.cloud.transactions.WST7ViewDetails4ABOTransaction(App, null, typeof(Watched4IngredientsActivity), "article", false)
					.OnDataBeanMenuAction(wst, eks, new FoodAppMenueAction(ServerEventType4FoodAppConst.ESP_DML_WITHINEKSDETAIL_FRAGMENT, MenuActionDescriptor.ACKN_ACTION, w[0]));
				Platform.Settle();
				commands["statistics"](w);
			};
		}

		private void PrintMonitorStatistics()
		{
			EKSStatistics eks = App.PresentationModel.EKSStatistics;
			ABOStatistics abo = App.PresentationModel.ABOStatistics;
			Platform.Print("prices: " + (eks == FoodAppConstant.EKSStatisticDummy ? "(not read)" : eks.watchedArticleCount + " watched, " + eks.updatedArticleCount + " changed"));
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

		/// <summary>The article's report rows as its list's page fetches them (QUERY_ESPS4WST), then the rows the app keeps for it.</summary>
		private WST PrintESPRows(string key)
		{
			bool found = EspFetch(App.PresentationModel.WST4WGRSearchModel, key) || EspFetch(App.PresentationModel.WST4ExtendedSearchModel, key)
				|| EspFetch(App.PresentationModel.ArticleListModel, key) || EspFetch(App.PresentationModel.BSPSearchModel, key);
			if (!found)
			{
				Platform.Print("article not found: " + (key ?? "(none)"));
				return null;
			}
			Platform.Settle();
			WST wst = App.PresentationModel.WST4WGRSearchModel.List.Cast<BrarivanArticle>().Concat(App.PresentationModel.WST4ExtendedSearchModel.List)
				.Concat(App.PresentationModel.ArticleListModel.List).Concat(App.PresentationModel.BSPSearchModel.List).Select(a => a?.WST0).First(w => w != null && (w.id.toPlainString() == key || w.BSTNr == key || w.ean == key));
			Platform.Print("report rows of " + wst.BSTNr + " " + wst.Name + ": " + (wst.EKSList == null ? 0 : wst.EKSList.Count));
			foreach (EKS eks in wst.EKSList ?? new J2CVector<EKS>())
			{
				ESP esp = eks.ESP;
				Platform.Print("  " + eks.lkd?.nr + " | " + (esp == null ? "not watched" : esp.espsoll + " -> " + esp.espist + (esp.ESAPrz != null ? " | limit " + esp.ESAPrz + "%" : "")));
			}
			return wst;
		}

		private bool EspFetch<E, F>(SearchModelIf<E, F> model, string key) where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
		{
			E item = model.List.FirstOrDefault(e => e is BrarivanArticle a && a.WST0 != null && (a.WST0.id.toPlainString() == key || a.BSTNr == key || a.WST0.ean == key));
			if (item == null)
			{
				return false;
			}
			new ArticlePageServices<E, F>(App).prefetchESPService(item, "host.report.service.fetch.esps.4.wst", model, null);
			return true;
		}
	}
}
