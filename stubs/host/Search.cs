// Host part (stand-in for the phone's UI, not in the repo): the article search of the goods-group page and the extended article search page.
using System;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The extended article search page (the app names no activity type for it).</summary>
	public class WST4SearchActivity
	{
	}

	public partial class Host
	{
		private WSTDetails4ExtendedSearchTransaction extendedSearchTransaction;

		// search TEXT: the search of the goods-group page with its article (WST7) search; open wst4search [N]: the extended
		// search page, opened for the Nth supplier of `suppliers` (from 0) if given; xsearch TEXT: the extended search on that
		// page; xfilter lif|lrz|wgr N: narrows it by the Nth filter shown (from 0); xalt ID: the page's "find alternative" on
		// hit ID
		private void SearchCommands()
		{
			commands["search"] = w =>
			{
				string text = string.Join(" ", w.Skip(1));
				WST4WGRDetails4WGRTransaction tx = WGRTransaction();
				WST7ViewDetails4WST4WGRTransaction view = tx.getViewDetailsTransaction();
				_ = view.FilteredModel;
				tx.ObservedArtSearch = text;
				bool started = tx.doPerformSearch(text, true);
				Platform.Settle();
				if (!started)
				{
					// the goods-group search did not start; the page's article search runs all the same
					Platform.Print("search not started (one search in 2.5 s)");
				}
				else
				{
					foreach (WST wst in view.FilteredModel.List.Where(x => x is WSTHelp || !x.RemarkOrHeader))
					{
						Platform.Print(wst is WSTHelp help ? "  " + help.message : "  " + wst.bstnr + " " + wst.name + " | " + wst.pake + " | " + wst.prse + " " + wst.wrgcode);
					}
				}
				Platform.Print("  article search" + (App.PresentationModel.WST7SearchMarkedDown ? " (marked down)" : "") + ":");
				foreach (WST wst in view.ObservedBrarivanArticleExtendedSearchModel.Cast<WST>().Where(x => !x.RemarkOrHeader))
				{
					Platform.Print("  " + Hit(wst));
				}
				Platform.Print("  status: " + view.ObservedTransactionStatus?.Message);
			};
			pages["wst4search"] = w =>
			{
				extendedSearchTransaction?.rollback();
				extendedSearchTransaction = null;
				LIF lif = w.Length > 2 ? App.PresentationModel.ELLSearchModel.getItem(int.Parse(w[2])) : null;
				if (w.Length > 2 && lif == null)
				{
					Platform.Print("no supplier " + w[2]);
					return;
				}
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startWST4SearchActivity(new Intent(App, typeof(WST4SearchActivity)), lif);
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
				int n = int.Parse(w[2]);
				switch (w[1])
				{
					case "lif":
						LIF lif = n >= 0 && n < tx.ELLSearchModel.size() ? tx.ELLSearchModel.getItem(n) : null;
						if (lif == null)
						{
							Platform.Print("no supplier " + n);
							return;
						}
						tx.ObservedELLSelected = lif;
						break;
					case "lrz":
						LRZ lrz = n >= 0 && n < tx.LRZSearchModel.size() ? tx.LRZSearchModel.getItem(n) : null;
						if (lrz == null)
						{
							Platform.Print("no brand " + n);
							return;
						}
						tx.ObservedLRZSelected = lrz;
						break;
					default:
						WGR wgr = n >= 0 && n < tx.WGRSearchModel.size() ? tx.WGRSearchModel.getItem(n) : null;
						if (wgr == null)
						{
							Platform.Print("no goods group " + n);
							return;
						}
						tx.ObservedWGRSelected = wgr;
						break;
				}
				Platform.Settle();
				PrintHits(tx.getViewDetailsTransaction().ObservedTransactionStatus);
			};
			commands["xalt"] = w =>
			{
				if (HitMenuAction(w, (view, hit) => view.getDataBeanMenuActions(hit, DataBeanMenuActionEvent.LEFT_CELL_SWIPED).First(a => a.Descriptor == MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE)))
				{
					PrintHits(ExtendedSearchTransaction().getViewDetailsTransaction().ObservedTransactionStatus);
				}
			};
		}

		/// <summary>The page transaction of the extended search page on screen.</summary>
		private WSTDetails4ExtendedSearchTransaction ExtendedSearchTransaction()
		{
			RequirePage(typeof(WST4SearchActivity));
			if (extendedSearchTransaction == null)
			{
				LIF lif = Platform.CurrentPage.Intent.getParcelableExtra(PrepareServerTransaction.navigate_param_page_activity_bean) as LIF;
				extendedSearchTransaction = new WSTDetails4ExtendedSearchTransaction(App, null, typeof(WST4SearchActivity), "search", lif, null);
				_ = extendedSearchTransaction.getViewDetailsTransaction().FilteredModel;
				extendedSearchTransaction.getViewDetailsTransaction().setBrandshopInvokeHandler(Platform.CurrentPage);
			}
			return extendedSearchTransaction;
		}

		/// <summary>Sends a menu action of the extended search page (made from the page and the hit) for the hit with the id given in w[1] in the page's own list; false if no such hit.</summary>
		private bool HitMenuAction(string[] w, Func<WSTViewDetails4ExtendedSearchTransaction, WST, IFoodAppMenueAction> action)
		{
			WSTViewDetails4ExtendedSearchTransaction view = ExtendedSearchTransaction().getViewDetailsTransaction();
			WST hit = view.FilteredModel.List.FirstOrDefault(x => !x.RemarkOrHeader && x.id.toPlainString() == (w.Length > 1 ? w[1] : null));
			if (hit == null)
			{
				Platform.Print("no hit " + (w.Length > 1 ? w[1] : "(none)"));
				return false;
			}
			view.OnDataBeanMenuAction(hit, null, action(view, hit));
			Platform.Settle();
			return true;
		}

		private static string Hit(WST wst)
		{
			return wst.id.toPlainString() + " " + wst.name + " | " + wst.lifname + " | " + wst.prse + " " + wst.wrgcode + "/" + wst.pake;
		}

		/// <summary>The hits of the article search (article, supplier, price), the filters that came back and the status text.</summary>
		private void PrintHits(ITransactionStatus status)
		{
			foreach (WST wst in App.PresentationModel.WST4ExtendedSearchModel.List)
			{
				Platform.Print(wst is WSTHelp help ? "  " + help.message : wst is WST4LIFHeader ? "  [" + wst.lifname + "]" : "  " + Hit(wst));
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
