using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.j2pcl.math;

namespace FoodAppHost
{
	/// <summary>The brand-shop page (the app names no activity type for it).</summary>
	public class BrandShopActivity
	{
	}

	public partial class Host
	{
		private PRD4LRZDetails4LRZTransaction brandShopTransaction;

		// issue 13: catalogue and brand products (PRD_PRINS)
		// open brandshop: the brand-shop page; catalogue TEXT: the catalogue search on it (all makers);
		// select lrz N: the products of the Nth brand shown (0: the blank entry)
		private void CatalogueCommands()
		{
			pages["brandshop"] = w =>
			{
				brandShopTransaction?.rollback();
				brandShopTransaction = null;
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startBrandShopActivity(new Intent(App, typeof(BrandShopActivity)));
			};
			commands["catalogue"] = w =>
			{
				PRD4LRZDetails4LRZTransaction tx = BrandShopTransaction();
				string text = string.Join(" ", w.Skip(1));
				// a new search on the page: no brand chosen, the brands come back with it
				App.PresentationModel.LRZ4ERZSearchModel.clear(false);
				WST7ViewDetails4PRD4LRZTransaction view = tx.getViewDetailsTransaction();
				_ = view.FilteredModel;
				view.ObservedArtSearch = text;
				if (!tx.doPerformSearch(text, true, false, null))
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

		/// <summary>The page transaction of the brand-shop page (opened first if another page is showing), with the maker chosen.</summary>
		private PRD4LRZDetails4LRZTransaction BrandShopTransaction()
		{
			if (Platform.CurrentPage == null || Platform.CurrentPage.PageType != typeof(BrandShopActivity))
			{
				Run("open brandshop");
			}
			if (brandShopTransaction == null)
			{
				if (App.PresentationModel.ERZSearchModel.Selected == null)
				{
					// the app reads no maker list: the page searches the catalogue of all makers
					ERZ all = new ERZ(BigDecimal.ZERO, "all makers", null, false);
					App.PresentationModel.ERZSearchModel.add(all, false);
					App.PresentationModel.ERZSearchModel.Selected = all;
				}
				brandShopTransaction = new PRD4LRZDetails4LRZTransaction(App, null, typeof(BrandShopActivity), "brand shop");
				_ = brandShopTransaction.FilteredModel;
			}
			return brandShopTransaction;
		}

		/// <summary>The products (PRD4LRZ) and the brands (LRZ4ERZ) that came back.</summary>
		private void PrintCatalogue(PRD4LRZDetails4LRZTransaction tx)
		{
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
