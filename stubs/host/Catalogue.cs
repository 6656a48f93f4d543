// Host part (stand-in for the phone's UI, not in the repo): the brand-shop page, opened from an article for its maker, and its catalogue search.
using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The brand-shop page (the app names no activity type for it).</summary>
	public class BrandShopActivity
	{
	}

	/// <summary>The host's pages open the brand shop for the maker of an article (menu action PRDX_BROWSE_BRANDSHOP4ERZ).</summary>
	public partial class Page : IBrandshopInvokeHandler
	{
		public void OnBrowseBrandshop4ERZ(IList<object> beans, IDataBeanMenuActionHandler handler, IFoodAppMenueAction beanaction)
		{
			BrarivanArticle article = (BrarivanArticle)beans[0];
			if (string.IsNullOrEmpty(article.ErzIdStr))
			{
				((Platform)DefaultPageCreationManager.getDeferredPageCreator()).Print(article.Name + ": the article names no maker");
				return;
			}
			ERZ erz = new ERZ(FoodAppUtils.makeId(article.ErzIdStr), null, null, false);
			ERZSearchModel makers = brarivanApp.PresentationModel.ERZSearchModel;
			if (makers.getItem(erz) == null)
			{
				makers.add(erz, false);
			}
			makers.Selected = erz;
			getPrepareServerTransaction().startBrandShopActivity(new Intent(brarivanApp, typeof(BrandShopActivity)));
		}
	}

	public partial class Host
	{
		private PRD4LRZDetails4LRZTransaction brandShopTransaction;
		private Page brandShopPage;

		// xbrandshop ID: the brand shop of hit ID's maker, from the extended search page; open brandshop: the brand-shop page
		// from the dashboard; catalogue TEXT: the catalogue search on it, with the brand selected there; select lrz N: the
		// products of the Nth brand shown (0: the blank entry)
		private void CatalogueCommands()
		{
			commands["xbrandshop"] = w => HitMenuAction(w, (view, hit) => new FoodAppMenueAction(ServerEventType4FoodAppConst.PRD7_SEARCH, MenuActionDescriptor.PRDX_BROWSE_BRANDSHOP4ERZ, "brand shop"));
			pages["brandshop"] = w => ((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startBrandShopActivity(new Intent(App, typeof(BrandShopActivity)));
			commands["catalogue"] = w =>
			{
				PRD4LRZDetails4LRZTransaction tx = BrandShopTransaction();
				string text = string.Join(" ", w.Skip(1));
				tx.getViewDetailsTransaction().ObservedArtSearch = text;
				if (!tx.doPerformSearch(text, true, false, tx.ObservedLRZSelected))
				{
					Platform.Print("catalogue search not started" + (App.PresentationModel.PrinsSearchMarkedDown ? " (catalogue search marked down)" : ""));
					return;
				}
				Platform.Settle();
				PrintCatalogue(tx);
			};
			selections["lrz"] = w =>
			{
				if (w.Length < 3)
				{
					Platform.Print("usage: select lrz N");
					return;
				}
				PRD4LRZDetails4LRZTransaction tx = BrandShopTransaction();
				LRZ lrz = tx.LRZSearchModel.getItem(int.Parse(w[2]));
				if (lrz == null)
				{
					Platform.Print("no brand " + w[2]);
					return;
				}
				tx.ObservedLRZSelected = lrz;
				Platform.Settle();
				PrintCatalogue(tx);
			};
		}

		/// <summary>The page transaction of the brand-shop page on screen.</summary>
		private PRD4LRZDetails4LRZTransaction BrandShopTransaction()
		{
			RequirePage(typeof(BrandShopActivity));
			if (brandShopPage != Platform.CurrentPage)
			{
				brandShopPage = Platform.CurrentPage;
				brandShopTransaction = new PRD4LRZDetails4LRZTransaction(App, null, typeof(BrandShopActivity), "brand shop");
				brandShopPage.Closed += brandShopTransaction.rollback;
				_ = brandShopTransaction.FilteredModel;
				_ = brandShopTransaction.getViewDetailsTransaction().FilteredModel;
			}
			return brandShopTransaction;
		}

		/// <summary>The maker, the products (PRD4LRZ) and the brands (LRZ4ERZ) that came back.</summary>
		private void PrintCatalogue(PRD4LRZDetails4LRZTransaction tx)
		{
			Platform.Print("  maker: " + App.PresentationModel.ERZSearchModel.Selected?.id);
			foreach (ABO abo in App.PresentationModel.PRD4LRZSearchModel.List)
			{
				Platform.Print("  " + abo.PrdIdStr + " " + abo.Name + " | " + abo.mrkName + " | " + abo.LIFName + " | " + abo.BSTNr + " | " + abo.EAN13);
			}
			if (App.PresentationModel.PRD4LRZSearchModel.size() == 0)
			{
				Platform.Print("  (no products)");
			}
			Platform.Print("  brands: " + string.Join(", ", App.PresentationModel.LRZ4ERZSearchModel.List.Select(l => l.name + (l.Equals(tx.ObservedLRZSelected) ? " (selected)" : ""))));
		}
	}
}
