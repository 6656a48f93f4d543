using System;
using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The pages of the updated and of the watched products (the app has no activity type for them).</summary>
	public class Updates4IngredientsActivity
	{
	}

	public class Watched4IngredientsActivity
	{
	}

	/// <summary>The service side of a page showing articles: the prefetches the page starts for the articles in view.</summary>
	public class ArticlePageServices<E, F> : DefaultServiceActivity<E, F> where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
	{
		public ArticlePageServices(FoodApp app) : base(app)
		{
		}

		/// <summary>The page's query of both statistics (QUERY_EKSSTATISTICS, QUERY_ABOSTATISTICS).</summary>
		public void fetchStatistics()
		{
			fetchEKSStatisticsService("host.report.service.query.eks.statistics");
			fetchABOStatisticsService("host.report.service.query.abo.statistics");
		}
	}

	public partial class Host
	{
		// the open page of watched or updated products, as the page's UI keeps it
		private WST7ViewDetails4ABOTransaction aboPage;
		private bool aboPageUpdates;

		// issue 18: watched products ABO
		private void WatchedCommands()
		{
			// `open` is shared with other jobs' pages: this one takes "watched" and "updates" and hands the rest on
			pages["watched"] = w => OpenABOPage(false);
			pages["updates"] = w => OpenABOPage(true);
			commands["watch"] = w => ABOMenuAction(w, ServerEventType4FoodAppConst.PRDABO_P_ABO_DML, true);
			commands["unwatch"] = w => ABOMenuAction(w, ServerEventType4FoodAppConst.PRDABO_P_ABO_DML, false);
			commands["ack"] = w => ABOMenuAction(w, ServerEventType4FoodAppConst.PRDABO_P_ABO_DML_ACKN, false);
		}

		/// <summary>Opens the page of the updated or the watched products the way the dashboard does, and prints its rows.</summary>
		private void OpenABOPage(bool updates)
		{
			PrepareServerTransaction pst = ((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction();
			if (updates)
			{
				pst.startUpdates4IngredientsActivity(new Intent(App, typeof(Updates4IngredientsActivity)), null);
			}
			else
			{
				pst.startWatched4IngredientsActivity(new Intent(App, typeof(Watched4IngredientsActivity)), null);
			}
			Platform.Settle();
			// the page shows the app's ABO model through its own transaction
			aboPage?.commit();
			aboPageUpdates = updates;
			aboPage = new WST7ViewDetails4ABOTransaction(App, null, updates ? typeof(Updates4IngredientsActivity) : typeof(Watched4IngredientsActivity), updates ? "updates" : "watched", false);
			int count = aboPage.FilteredModel.size();
			Platform.Settle();
			Platform.Print((updates ? "updated" : "watched") + " products: " + count);
			foreach (ABO abo in aboPage.FilteredModel.List)
			{
				PrintABO(abo);
			}
		}

		private void PrintABO(ABO abo)
		{
			string state = (abo.State & ABO.STATE_UNSUBSCRIBED) != 0 ? "not watched" : (abo.State & 1) != 0 ? "changed" : "watched";
			Platform.Print("  " + abo.PrdIdStr + " " + abo.Name + " | " + abo.LIFName + " | " + abo.BSTNr + " | " + state
				+ " | " + DateTimeOffset.FromUnixTimeMilliseconds(abo.ageInMillis).ToString("yyyy-MM-dd"));
		}

		/// <summary>The article's menu action (watch/unwatch: PRDABO_P_ABO_DML, ack: _ACKN), then the list of the open page again.</summary>
		private void ABOMenuAction(string[] w, ServerEventType4FoodApp action, bool watch)
		{
			BrarivanArticle article = w.Length > 1 ? FindABOArticle(w[1]) : null;
			if (article == null)
			{
				Platform.Print("article not found: " + (w.Length > 1 ? w[1] : "(none)"));
				return;
			}
			bool watched = article.ABO0 != null && article.ABO0.Subscription;
			if (action == ServerEventType4FoodAppConst.PRDABO_P_ABO_DML && watched == watch)
			{
				Platform.Print(article.Name + ": " + (watched ? "already watched" : "not watched"));
				return;
			}
			if (action == ServerEventType4FoodAppConst.PRDABO_P_ABO_DML_ACKN && article.PRD0 == null)
			{
				Platform.Print(article.Name + ": product data not loaded, nothing to acknowledge");
				return;
			}
			WST7ViewDetails4ABOTransaction menu = aboPage ?? new WST7ViewDetails4ABOTransaction(App, null, typeof(Watched4IngredientsActivity), "watched", false);
			menu.OnDataBeanMenuAction(article, null, new FoodAppMenueAction(action, MenuActionDescriptor.TOGGLE_ACTION, w[0]));
			Platform.Settle();
			Platform.Print(article.Name + ": " + (article.ABO0 == null ? "?" : article.ABO0.Subscription ? "watched" : "not watched"));
			OpenABOPage(aboPageUpdates);
		}

		/// <summary>An article in view (the open ABO page, the app's ABO model, the article lists) by product id, article number, id or gtin.</summary>
		private BrarivanArticle FindABOArticle(string key)
		{
			bool Match(BrarivanArticle a) => a != null && !a.RemarkOrHeader && (a.PrdIdStr == key || a.BSTNr == key
				|| (a.WST0 != null && (a.WST0.id.toPlainString() == key || a.WST0.ean == key)));
			if (aboPage != null)
			{
				ABO abo = aboPage.FilteredModel.List.FirstOrDefault(Match);
				if (abo != null)
				{
					return abo;
				}
			}
			return FindABOIn(App.PresentationModel.ABOSearchModel, Match) ?? FindABOIn(App.PresentationModel.WST4WGRSearchModel, Match)
				?? FindABOIn(App.PresentationModel.WST4ExtendedSearchModel, Match) ?? FindABOIn(App.PresentationModel.ArticleListModel, Match) ?? FindABOIn(App.PresentationModel.BSPSearchModel, Match);
		}

		/// <summary>The matching article of an article list; its watch state is looked up first (QUERY_ABOS4PRD) as the list's page does.</summary>
		private E FindABOIn<E, F>(SearchModelIf<E, F> model, Func<BrarivanArticle, bool> match) where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
		{
			E item = model.List.FirstOrDefault(e => match(e as BrarivanArticle));
			if (item != null && !(item is ABO) && (((BrarivanArticle)item).ABO0 == null || ((BrarivanArticle)item).ABO0.NotYetChecked))
			{
				new ArticlePageServices<E, F>(App).prefetchABOService(item, "host.order.service.fetch.abos.4.prd", model, null);
				Platform.Settle();
			}
			return item;
		}
	}
}
