using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.j2pcl.math;

namespace FoodAppHost
{
	/// <summary>The extended article search page (the app names no activity type for it).</summary>
	public class WST4SearchActivity
	{
	}

	public partial class Host
	{
		private WSTViewDetails4ExtendedSearchTransaction searchTransaction;
		private WSTDetails4ExtendedSearchTransaction extendedSearchTransaction;

		// issue 12: article search and extended search
		// search TEXT: the article (WST7) search of the main view; open wst4search: the extended search page;
		// xsearch TEXT: the extended search on that page; xfilter lif|lrz|wgr N: narrows it by the Nth filter shown
		private void SearchCommands()
		{
			commands["search"] = w =>
			{
				string text = string.Join(" ", w.Skip(1));
				searchTransaction?.commit();
				searchTransaction = new WSTViewDetails4ExtendedSearchTransaction(App, null, null, null, null, null);
				if (!searchTransaction.doPerformWST7Search(text, false, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, null, null, null, text, 100)))
				{
					Platform.Print("search not started" + (App.PresentationModel.WST7SearchMarkedDown ? " (article search marked down)" : ""));
					return;
				}
				Platform.Settle();
				PrintHits(searchTransaction.ObservedTransactionStatus);
			};
			pages["wst4search"] = w =>
			{
				extendedSearchTransaction?.rollback();
				extendedSearchTransaction = null;
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startWST4SearchActivity(new Intent(App, typeof(WST4SearchActivity)), null);
			};
			commands["xsearch"] = w =>
			{
				WSTDetails4ExtendedSearchTransaction tx = ExtendedSearchTransaction();
				if (!tx.getViewDetailsTransaction().doPerformSearch(string.Join(" ", w.Skip(1)), true, 0, null))
				{
					Platform.Print("search not started");
					return;
				}
				Platform.Settle();
				PrintHits(tx.getViewDetailsTransaction().ObservedTransactionStatus);
			};
			commands["xfilter"] = w =>
			{
				WSTDetails4ExtendedSearchTransaction tx = ExtendedSearchTransaction();
				int n = int.Parse(w[2]) - 1;
				switch (w[1])
				{
					case "lif":
						tx.ObservedELLSelected = tx.ELLSearchModel.getItem(n);
						break;
					case "lrz":
						tx.ObservedLRZSelected = tx.LRZSearchModel.getItem(n);
						break;
					default:
						tx.ObservedWGRSelected = tx.WGRSearchModel.getItem(n);
						break;
				}
				Platform.Settle();
				PrintHits(tx.getViewDetailsTransaction().ObservedTransactionStatus);
			};
		}

		/// <summary>The page transaction of the extended search page (opened first if another page is showing).</summary>
		private WSTDetails4ExtendedSearchTransaction ExtendedSearchTransaction()
		{
			if (Platform.CurrentPage == null || Platform.CurrentPage.PageType != typeof(WST4SearchActivity))
			{
				Run("open wst4search");
			}
			if (extendedSearchTransaction == null)
			{
				LIF lif = Platform.CurrentPage.Intent.getParcelableExtra(PrepareServerTransaction.navigate_param_page_activity_bean) as LIF;
				extendedSearchTransaction = new WSTDetails4ExtendedSearchTransaction(App, null, typeof(WST4SearchActivity), "search", lif, null);
			}
			return extendedSearchTransaction;
		}

		/// <summary>The hits of the article search (article, supplier, price), the filters that came back and the status text.</summary>
		private void PrintHits(ITransactionStatus status)
		{
			foreach (WST wst in App.PresentationModel.WST4ExtendedSearchModel.List)
			{
				Platform.Print(wst is WSTHelp help ? "  " + help.message : wst is WST4LIFHeader ? "  [" + wst.lifname + "]" : "  " + wst.id.toPlainString() + " " + wst.name + " | " + wst.lifname + " | " + wst.prse + " " + wst.wrgcode + "/" + wst.pake);
			}
			Platform.Print("  suppliers: " + string.Join(", ", App.PresentationModel.LIF4ExtendedSearchModel.List.Select(l => l.name)));
			Platform.Print("  brands: " + string.Join(", ", App.PresentationModel.LRZ4ExtendedSearchModel.List.Select(l => l.name)));
			Platform.Print("  goods groups: " + string.Join(", ", App.PresentationModel.WGR4ExtendedSearchModel.List.Select(g => g.name)));
			if (status != null)
			{
				Platform.Print("  status: " + status.Message);
			}
		}
	}
}
