// Stand-in for the phone host's pages of the watched and the updated products (not in the repo), and the page on screen's articles.
using System;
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

	public partial class Host
	{
		// the open page of watched or updated products, as the page's UI keeps it
		private WST7ViewDetails4ABOTransaction aboPage;
		private bool aboPageUpdates;

		// watched products ABO
		private void WatchedCommands()
		{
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
			// the page shows the app's ABO model through its own transaction, ended when the page closes
			aboPageUpdates = updates;
			aboPage = new WST7ViewDetails4ABOTransaction(App, null, updates ? typeof(Updates4IngredientsActivity) : typeof(Watched4IngredientsActivity), updates ? "updates" : "watched", false);
			Platform.CurrentPage.Closed += aboPage.commit;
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
			(IDataBeanMenuActionHandler page, BrarivanArticle article) = ArticleOnPage(w.ElementAtOrDefault(1));
			if (article == null)
			{
				Platform.Print("article not found on this page: " + (w.Length > 1 ? w[1] : "(none)"));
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
			page.OnDataBeanMenuAction(article, null, new FoodAppMenueAction(action, MenuActionDescriptor.TOGGLE_ACTION, w[0]));
			Platform.Settle();
			Platform.Print(article.Name + ": " + (article.ABO0 == null ? "?" : article.ABO0.Subscription ? "watched" : "not watched"));
			OpenABOPage(aboPageUpdates);
		}

		/// <summary>The transaction of the page on screen and its article (product id, article number, id or gtin), tapped as the page's UI does:
		/// the page then fetches the article's watches (ABO, ESP) under its own actions.</summary>
		private (IDataBeanMenuActionHandler page, BrarivanArticle article) ArticleOnPage(string key)
		{
			switch (Platform.CurrentPage?.PageType.Name)
			{
				case nameof(Watched4IngredientsActivity):
				case nameof(Updates4IngredientsActivity):
					return Tap(aboPage, aboPage.FilteredModel, key, a => aboPage.ObservedBrarivanArticleSelected = a);
				case nameof(WST4WGRActivity) when wgrTransaction != null:
					WST7ViewDetails4WST4WGRTransaction wgr = wgrTransaction.getViewDetailsTransaction();
					return Tap(wgr, wgr.FilteredModel, key, a => wgr.ObservedBrarivanArticleSelected = a);
				case nameof(WST4SearchActivity) when extendedSearchTransaction != null:
					WSTViewDetails4ExtendedSearchTransaction search = extendedSearchTransaction.getViewDetailsTransaction();
					return Tap(search, search.FilteredModel, key, a => search.ObservedBrarivanArticleSelected = a);
				case nameof(EKP4EKLActivity) when eklPage != null:
					WST7ViewDetails4EKPTransaction ekp = eklPage.getViewDetailsTransaction();
					return Tap(ekp, ekp.FilteredModel, key, a => ekp.ObservedBrarivanArticleSelected = a);
				case nameof(EKP0PrseUpdatedActivity) when prseUpdatedPage != null:
					return Tap(prseUpdatedPage, prseUpdatedPage.FilteredModel, key, a => prseUpdatedPage.ObservedBrarivanArticleSelected = a);
				case nameof(BSP4BSTDetailsActivity) when basketPage != null:
					return Tap(basketPage, basketPage.FilteredModel, key, a => basketPage.ObservedBrarivanArticleSelected = a);
				default:
					return (null, null);
			}
		}

		private (IDataBeanMenuActionHandler, BrarivanArticle) Tap<E, F>(IDataBeanMenuActionHandler page, SearchModelIf<E, F> model, string key, Action<E> tap) where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
		{
			E item = model.List.FirstOrDefault(e => e is BrarivanArticle a && !a.RemarkOrHeader && (a.PrdIdStr == key || a.BSTNr == key
				|| (a.WST0 != null && (a.WST0.id.toPlainString() == key || a.WST0.ean == key))));
			if (item != null)
			{
				tap(item);
				Platform.Settle();
			}
			return (page, item as BrarivanArticle);
		}
	}
}
