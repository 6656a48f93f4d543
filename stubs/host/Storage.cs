// Stand-in for the phone (part of the host, Host.cs): the storage page's commands and what they print.
using System;
using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The storage page (the app names no activity type for it).</summary>
	public class LGP4LGBActivity
	{
	}

	public partial class Host
	{
		private LGP4LGBDetails4LGBTransaction storagePage;

		// storage lists LGO/LGB/LGS/LGP
		// open lgp4lgb: the storage page; select lgo|lgs|lgb|lgplif|lgplkd N: the Nth entry of the page's locations,
		// shelves, areas, suppliers, accounts (as printed); lgp: print; lgp search TEXT: the page's article search;
		// lgp next: the next page of positions, if the page's list has more; lgp refresh: the page's refresh; setlgp POS QTY:
		// a position's quantity (POS: its number or id in the page's list), then the page's refresh. Each prints the lists and
		// the positions of the page's list after it.
		private void StorageCommands()
		{
			pages["lgp4lgb"] = w =>
			{
				storagePage?.rollback();
				storagePage = null;
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startLGP4LGBActivity(new Intent(App, typeof(LGP4LGBActivity)));
				Platform.Settle();
				PrintStorage();
			};
			foreach (string list in new[] { "lgo", "lgs", "lgb", "lgplif", "lgplkd" })
			{
				selections[list] = w =>
				{
					LGP4LGBDetails4LGBTransaction page = StoragePage();
					int n = w.Length > 2 && int.TryParse(w[2], out int i) ? i : -1;
					bool found = list switch
					{
						"lgo" => Select(page.LGOSearchModel.getItem(n), v => page.ObservedLGOSelected = v),
						"lgs" => Select(page.LGSSearchModel.getItem(n), v => page.ObservedLGSSelected = v),
						"lgb" => Select(page.LGBSearchModel.getItem(n), v => page.ObservedLGBSelected = v),
						"lgplif" => Select(page.ELLSearchModel.getItem(n), v => page.ObservedELLSelected = v),
						_ => Select(page.LKDSearchModel.getItem(n), v => page.ObservedLKDSelected = v),
					};
					if (!found)
					{
						Platform.Print("no " + list + " " + (w.Length > 2 ? w[2] : "(none)"));
						return;
					}
					Platform.Settle();
					PrintStorage();
				};
			}
			commands["lgp"] = w =>
			{
				LGP4LGBDetails4LGBTransaction page = StoragePage();
				string sub = w.Length > 1 ? w[1] : "";
				if (sub == "search")
				{
					string text = string.Join(" ", w.Skip(2));
					page.getViewDetailsTransaction().ObservedArtSearch = text;
					page.doPerformSearch(text, false);
				}
				else if (sub == "next")
				{
					ISupportIncrementalLoading list = (ISupportIncrementalLoading)page.ObservedBrarivanArticleSearchModel;
					if (list.HasMoreItems)
					{
						list.LoadMoreItemsAsync(0);
					}
				}
				else if (sub == "refresh")
				{
					page.executeSelection(page.LGBSearchModel.Selected);
				}
				Platform.Settle();
				PrintStorage();
			};
			commands["setlgp"] = w =>
			{
				LGP4LGBDetails4LGBTransaction page = StoragePage();
				LGP lgp = w.Length > 2 ? page.ObservedBrarivanArticleSearchModel.FirstOrDefault(p => p.Ordinal.ToString() == w[1] || p.id.toPlainString() == w[1]) : null;
				if (lgp == null)
				{
					Platform.Print("usage: setlgp POS QTY (POS: a position's number or id as printed)");
					return;
				}
				page.getViewDetailsTransaction().ObservedPropertyChanged(lgp, "Added2PosME", w[2]);
				Platform.Settle();
				page.executeSelection(page.LGBSearchModel.Selected);
				Platform.Settle();
				PrintStorage();
			};
		}

		private static bool Select<T>(T item, Action<T> select) where T : class
		{
			if (item == null)
			{
				return false;
			}
			select(item);
			return true;
		}

		/// <summary>The open storage page's transaction, made as the page makes it when it opens.</summary>
		private LGP4LGBDetails4LGBTransaction StoragePage()
		{
			RequirePage(typeof(LGP4LGBActivity));
			if (storagePage == null)
			{
				storagePage = new LGP4LGBDetails4LGBTransaction(App, null, typeof(LGP4LGBActivity), "storage", true);
				_ = storagePage.FilteredModel;
				_ = storagePage.getViewDetailsTransaction().FilteredModel;
			}
			return storagePage;
		}

		private void PrintStorage()
		{
			if (Platform.CurrentPage == null || Platform.CurrentPage.PageType != typeof(LGP4LGBActivity))
			{
				return;
			}
			LGP4LGBDetails4LGBTransaction page = StoragePage();
			PrintPicker("suppliers", page.ELLSearchModel.List, page.ELLSearchModel.Selected, l => l.name);
			PrintPicker("accounts", page.LKDSearchModel.List, page.LKDSearchModel.Selected, l => l.nr);
			PrintPicker("locations", page.LGOSearchModel.List, page.LGOSearchModel.Selected, l => l.Name);
			PrintPicker("shelves", page.LGSSearchModel.List, page.LGSSearchModel.Selected, l => l.Name);
			PrintPicker("areas", page.LGBSearchModel.List, page.LGBSearchModel.Selected, l => l.Name);
			var model = App.PresentationModel.LGPSearchModel;
			Platform.Print("positions " + model.FetchOffset + "-" + model.FetchCount + " of " + model.RealArtCount
				+ (string.IsNullOrEmpty(model.ArtSearch) ? "" : " for '" + model.ArtSearch + "'") + ":");
			foreach (LGP p in page.ObservedBrarivanArticleSearchModel)
			{
				Platform.Print("  " + p.Ordinal + ". [" + p.id.toPlainString() + "] " + p.Name + " | qty " + p.PosME + " | " + p.lgoname
					+ (string.IsNullOrEmpty(p.lgbname) ? "" : " / " + p.lgbname) + (p.lgsId.toPlainString() == "0" ? "" : " / shelf " + p.lgsId.toPlainString()));
			}
		}

		private void PrintPicker<T>(string title, IEnumerable<T> items, T selected, Func<T, string> name)
		{
			Platform.Print(title + ": " + (items.Any() ? string.Join("  ", items.Select((x, i) => i + " " + name(x) + (ReferenceEquals(x, selected) ? "*" : ""))) : "(none)"));
		}
	}
}
