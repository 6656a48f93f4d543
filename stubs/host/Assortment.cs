// Stand-in for the phone (part of the host, Host.cs): the goods-group page's commands and what they print.
using System;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.adapter;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The goods-group page (the app names no activity type for it).</summary>
	public class WST4WGRActivity
	{
	}

	public partial class Host
	{
		private WST4WGRDetails4WGRTransaction wgrTransaction;
		private SearchSuggestionAdapter suggestionAdapter;

		// browse the assortment by goods group, search suggestions; the suppliers of the signed-in user
		// suppliers: the suppliers (ELLSearchModel) with the selected account; open wst4wgr: the goods-group page from the
		// dashboard; select ell|lkd|lst|wgr N: the Nth supplier, account, assortment or goods group shown on that page (from 0);
		// artsearch [TEXT]: the article search of the page; more: the next page of articles, if the page's list has more (the
		// articles printed are the page's list); suggest TEXT: search suggestions
		private void AssortmentCommands()
		{
			commands["suppliers"] = w => PrintSuppliers();
			pages["wst4wgr"] = w => OpenWST4WGRPage();
			foreach (string list in new[] { "ell", "lkd", "lst", "wgr" })
			{
				selections[list] = w => SelectOnWST4WGRPage(w[1], int.Parse(w[2]));
			}
			commands["artsearch"] = w =>
			{
				WST4WGRDetails4WGRTransaction tx = WGRTransaction();
				string text = string.Join(" ", w.Skip(1));
				tx.ObservedArtSearch = text;
				if (!tx.doPerformSearch(text, false))
				{
					Platform.Print("search not started (one search in 2.5 s)");
					return;
				}
				Platform.Settle();
				PrintAssortment(tx);
			};
			commands["more"] = w =>
			{
				WST4WGRDetails4WGRTransaction tx = WGRTransaction();
				WST4WGRSearchModel wsts = App.PresentationModel.WST4WGRSearchModel;
				ISupportIncrementalLoading list = (ISupportIncrementalLoading)tx.ObservedBrarivanArticleSearchModel;
				if (!list.HasMoreItems)
				{
					Platform.Print("no more articles (" + wsts.FetchCount + " of " + wsts.RealArtCount + ")");
					return;
				}
				list.LoadMoreItemsAsync(0);
				Platform.Settle();
				PrintAssortment(tx);
			};
			commands["suggest"] = w =>
			{
				string text = string.Join(" ", w.Skip(1));
				suggestionAdapter ??= new SearchSuggestionAdapter(App);
				suggestionAdapter.performSuggestionLookup(text);
				Platform.Settle();
				if (text != App.PresentationModel.CurrentSearchSuggestionPattern)
				{
					Platform.Print("suggestions for '" + text + "': none");
					return;
				}
				Platform.Print("suggestions for '" + text + "': " + string.Join(", ", App.PresentationModel.SearchSuggestionListModel));
			};
		}

		/// <summary>The dashboard's way to the goods-group page: supplier and assortment chosen on the server as needed.</summary>
		private void OpenWST4WGRPage()
		{
			wgrTransaction?.rollback();
			wgrTransaction = null;
			((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startWST4WGRActivity(new Intent(App, typeof(WST4WGRActivity)));
			Platform.Settle();
			if (Platform.CurrentPage == null || Platform.CurrentPage.PageType != typeof(WST4WGRActivity))
			{
				return;
			}
			PrintAssortment(WGRTransaction());
		}

		/// <summary>The page transaction of the goods-group page on screen.</summary>
		private WST4WGRDetails4WGRTransaction WGRTransaction()
		{
			RequirePage(typeof(WST4WGRActivity));
			if (wgrTransaction == null)
			{
				wgrTransaction = new WST4WGRDetails4WGRTransaction(App, App.PresentationModel.WGRSearchModel.Selected, typeof(WST4WGRActivity), "assortment");
				_ = wgrTransaction.FilteredModel;
				_ = wgrTransaction.getViewDetailsTransaction().FilteredModel;
			}
			return wgrTransaction;
		}

		private void SelectOnWST4WGRPage(string list, int n)
		{
			WST4WGRDetails4WGRTransaction tx = WGRTransaction();
			switch (list)
			{
				case "ell":
					LIF lif = n >= 0 && n < tx.ELLSearchModel.size() ? tx.ELLSearchModel.getItem(n) : null;
					if (lif == null)
					{
						Platform.Print("no supplier " + n);
						return;
					}
					tx.ObservedELLSelected = lif;
					break;
				case "lkd":
					LKD lkd = n >= 0 && n < tx.LKDSearchModel.size() ? tx.LKDSearchModel.getItem(n) : null;
					if (lkd == null)
					{
						Platform.Print("no account " + n);
						return;
					}
					tx.ObservedLKDSelected = lkd;
					break;
				case "lst":
					LST lst = n >= 0 && n < tx.LSTSearchModel.size() ? tx.LSTSearchModel.getItem(n) : null;
					if (lst == null)
					{
						Platform.Print("no assortment " + n);
						return;
					}
					tx.ObservedLSTSelected = lst;
					break;
				default:
					WGR wgr = n >= 0 && n < tx.FilteredModel.size() ? tx.FilteredModel.getItem(n) : null;
					if (wgr == null)
					{
						Platform.Print("no goods group " + n);
						return;
					}
					tx.ObservedWGRSelected = wgr;
					break;
			}
			Platform.Settle();
			PrintAssortment(tx);
		}

		/// <summary>The page's choices, its goods groups (name, article count), the range last fetched and the page's list of articles (name, unit, price).</summary>
		private void PrintAssortment(WST4WGRDetails4WGRTransaction tx)
		{
			Platform.Print("supplier: " + tx.ELLSearchModel.Selected?.name + " | account: " + tx.LKDSearchModel.Selected?.nr + " | assortment: " + tx.LSTSearchModel.Selected?.name
				+ (string.IsNullOrEmpty(tx.ObservedArtSearch) ? "" : " | search: " + tx.ObservedArtSearch));
			for (int i = 0; i < tx.FilteredModel.size(); i++)
			{
				WGR wgr = tx.FilteredModel.getItem(i);
				Platform.Print((wgr.Equals(tx.FilteredModel.Selected) ? "* " : "  ") + "group " + i + " " + wgr.name + " | " + Math.Max(0, wgr.countwst) + " articles");
			}
			WST4WGRSearchModel wsts = App.PresentationModel.WST4WGRSearchModel;
			Platform.Print("articles " + (wsts.FetchOffset + 1) + "-" + wsts.FetchCount + " of " + wsts.RealArtCount + ":");
			foreach (WST wst in tx.ObservedBrarivanArticleSearchModel.Where(x => !x.RemarkOrHeader))
			{
				Platform.Print("  " + wst.bstnr + " " + wst.name + " | " + wst.pake + " | " + wst.prse + " " + wst.wrgcode);
			}
		}

		/// <summary>The ELLSearchModel rows: id, name, selected account (* marks the selected supplier).</summary>
		private void PrintSuppliers()
		{
			ELLSearchModel model = App.PresentationModel.ELLSearchModel;
			Platform.Print("suppliers: " + model.size());
			for (int i = 0; i < model.size(); i++)
			{
				LIF lif = model.getItem(i);
				LKD lkd = lif.CurrentlySelectedLKD;
				Platform.Print((lif.Equals(model.Selected) ? "* " : "  ") + lif.id + " " + lif.name
					+ " | account " + (lkd != null ? lkd.id + " " + lkd.nr + " " + lkd.info : "-")
					+ " | accounts " + (lif.LKDs != null ? lif.LKDs.Length : 0));
			}
		}
	}
}
