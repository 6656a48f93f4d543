// Part of the host stand-in for the phone (see Host.cs): the shopping-list pages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The pages of the lists' positions and of editing the lists (the app has no activity type for them).</summary>
	public class EKP4EKLActivity
	{
	}

	public class EditEKLActivity
	{
	}

	public partial class Host
	{
		// the open list pages, as their UI keeps them
		private EKP4EKLDetails4EKLTransaction eklPage;
		private EKLEditTransaction eklEditPage;

		// shopping lists EKL/EKP
		// open ekp4ekl: the lists of the selected supplier and account and the selected list's positions; select ekl|supplier|account N
		// on that page (N from 0, or a list id); open editekl: the lists to edit, from the lists page; ekl new NAME, ekl rename N NAME,
		// ekl copy N, ekl remove N on the edit page; addtolist ARTICLE LIST: an article (number, id or gtin) shown on the page on
		// screen (lists, assortment, search or price updates) into list LIST. Each prints the lists and the positions after the change.
		private void ListsCommands()
		{
			pages["ekp4ekl"] = w => OpenEKP4EKLPage();
			pages["editekl"] = w => OpenEditEKLPage();
			foreach (string list in new[] { "ekl", "supplier", "account" })
			{
				selections[list] = w => SelectOnEKP4EKLPage(w[1], w[2]);
			}
			commands["ekl"] = w => EditEKL(w);
			commands["addtolist"] = w => AddToList(w);
		}

		private PrepareServerTransaction Prepare()
		{
			return ((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction();
		}

		private bool OnPage(Type page)
		{
			return Platform.CurrentPage != null && Platform.CurrentPage.PageType == page;
		}

		/// <summary>The dashboard's way to the lists page (supplier, account and list chosen on the server as needed).</summary>
		private void OpenEKP4EKLPage()
		{
			eklPage?.commit();
			eklPage = null;
			Prepare().startEKP4EKLActivity(new Intent(App, typeof(EKP4EKLActivity)));
			Platform.Settle();
			if (!OnPage(typeof(EKP4EKLActivity)))
			{
				return;
			}
			eklPage = new EKP4EKLDetails4EKLTransaction(App, App.PresentationModel.EKLSearchModel.Selected, typeof(EKP4EKLActivity), "lists", false);
			_ = eklPage.FilteredModel;
			PrintLists();
		}

		private void SelectOnEKP4EKLPage(string what, string key)
		{
			RequirePage(typeof(EKP4EKLActivity));
			int.TryParse(key, out int n);
			switch (what)
			{
				case "ekl":
					EKL ekl = FindEKL(eklPage.EKLSearchModel4LKD, key);
					if (ekl == null)
					{
						Platform.Print("no list " + key);
						return;
					}
					eklPage.ObservedEKLSelected = ekl;
					break;
				case "supplier":
					if (n < 0 || n >= eklPage.ELLSearchModel.size())
					{
						Platform.Print("no supplier " + key);
						return;
					}
					eklPage.ObservedELLSelected = eklPage.ELLSearchModel.getItem(n);
					break;
				default:
					if (n < 0 || n >= eklPage.LKDSearchModel.size())
					{
						Platform.Print("no account " + key);
						return;
					}
					eklPage.ObservedLKDSelected = eklPage.LKDSearchModel.getItem(n);
					break;
			}
			Platform.Settle();
			PrintLists();
		}

		/// <summary>A list by position (from 0) or id.</summary>
		private static EKL FindEKL(SearchModelIf<EKL, LIF> model, string key)
		{
			EKL byId = model.List.FirstOrDefault(e => e.id.toPlainString() == key);
			return byId ?? (int.TryParse(key, out int n) && n >= 0 && n < model.size() ? model.getItem(n) : null);
		}

		/// <summary>The lists page's way to the edit page, with the lists page's selected list.</summary>
		private void OpenEditEKLPage()
		{
			eklEditPage?.commit();
			eklEditPage = null;
			if (!OnPage(typeof(EKP4EKLActivity)))
			{
				OpenEKP4EKLPage();
			}
			if (eklPage == null)
			{
				return;
			}
			Prepare().startEditEKLActivity(new Intent(App, typeof(EditEKLActivity)), App.PresentationModel.EKLSearchModel.Selected);
			Platform.Settle();
			if (!OnPage(typeof(EditEKLActivity)))
			{
				return;
			}
			NewEditPage();
		}

		/// <summary>The edit page's transaction on the lists of the lists page, as the server sent them last.</summary>
		private void NewEditPage()
		{
			eklEditPage?.commit();
			eklEditPage = new EKLEditTransaction(App, App.PresentationModel.EKLSearchModel.Selected, typeof(EditEKLActivity), "edit lists");
			_ = eklEditPage.FilteredModel;
			eklEditPage.SetBaseTransaction(eklPage, eklPage.getViewDetailsTransaction());
			PrintEditLists();
		}

		/// <summary>The edit page's menu actions new, rename, copy and remove, saved at once (EKL_DML).</summary>
		private void EditEKL(string[] w)
		{
			if (w.Length < 2 || !new[] { "new", "rename", "copy", "remove" }.Contains(w[1]))
			{
				Platform.Print("usage: ekl new NAME | rename N NAME | copy N | remove N");
				return;
			}
			RequirePage(typeof(EditEKLActivity));
			SearchModelIf<EKL, LIF> lists = eklEditPage.FilteredModel;
			if (w[1] == "new")
			{
				EKL proto = eklEditPage.EKLNewPrototyp;
				if (proto == null)
				{
					Platform.Print("no supplier selected");
					return;
				}
				proto.Name = string.Join(" ", w.Skip(2));
				eklEditPage.OnDataBeanMenuAction(proto, null, eklEditPage.EKLNEWACTION);
			}
			else
			{
				EKL ekl = w.Length > 2 ? FindEKL(lists, w[2]) : null;
				if (ekl == null)
				{
					Platform.Print("no list " + (w.Length > 2 ? w[2] : "(none)"));
					return;
				}
				switch (w[1])
				{
					case "rename":
						// the rename dialog gets its copy of the list as the page hands beans on, through an Intent
						Intent dialog = new Intent();
						dialog.putExtra(PrepareServerTransaction.navigate_param_page_activity_bean, ekl);
						EKL renamed = (EKL)dialog.getParcelableExtra(PrepareServerTransaction.navigate_param_page_activity_bean);
						renamed.Name = string.Join(" ", w.Skip(3));
						eklEditPage.OnDataBeanMenuAction(ekl, renamed, new FoodAppMenueAction(ServerEventType4FoodAppConst.EKL_DML, MenuActionDescriptor.EKL_RENAME, "rename"));
						break;
					case "copy":
						eklEditPage.OnDataBeanMenuAction(ekl, new EKLNew(ekl), new FoodAppMenueAction(ServerEventType4FoodAppConst.EKL_DML, MenuActionDescriptor.EKL_COPY, "copy"));
						break;
					default:
						eklEditPage.OnDataBeanMenuAction(ekl, null, new FoodAppMenueAction(ServerEventType4FoodAppConst.EKL_DML, MenuActionDescriptor.EKL_REMOVE, "remove"));
						break;
				}
			}
			if (!eklEditPage.ObservedAnyDataBeanModifications)
			{
				Platform.Print("nothing changed");
			}
			eklEditPage.applyDataBeanModifications();
			Platform.Settle();
			NewEditPage();
		}

		/// <summary>The article detail menu's "add to list" (EKP_DML), on the article view of the page on screen.</summary>
		private void AddToList(string[] w)
		{
			if (w.Length < 3)
			{
				Platform.Print("usage: addtolist ARTICLE LIST");
				return;
			}
			bool Match(BrarivanArticle a) => a != null && !a.RemarkOrHeader && (a.BSTNr == w[1] || (a.WST0 != null && (a.WST0.id.toPlainString() == w[1] || a.WST0.ean == w[1])));
			(IEnumerable<BrarivanArticle> Shown, IDataBeanMenuActionHandler Menu) page = OnPage(typeof(EKP4EKLActivity)) && eklPage != null ? (App.PresentationModel.EKPSearchModel.List, eklPage.getViewDetailsTransaction())
				: OnPage(typeof(WST4WGRActivity)) && wgrTransaction != null ? (App.PresentationModel.WST4WGRSearchModel.List.Concat(App.PresentationModel.WST4ExtendedSearchModel.List), wgrTransaction.getViewDetailsTransaction())
				: OnPage(typeof(WST4SearchActivity)) && extendedSearchTransaction != null ? (App.PresentationModel.WST4ExtendedSearchModel.List, extendedSearchTransaction.getViewDetailsTransaction())
				: OnPage(typeof(EKP0PrseUpdatedActivity)) && prseUpdatedPage != null ? (App.PresentationModel.EKP0SearchModel.List, prseUpdatedPage) : (Enumerable.Empty<BrarivanArticle>(), null);
			BrarivanArticle article = page.Shown.FirstOrDefault(Match);
			EKL ekl = FindEKL(App.PresentationModel.EKLSearchModel, w[2]);
			if (article == null || ekl == null)
			{
				Platform.Print(article == null ? "article not shown: " + w[1] : "no list " + w[2]);
				return;
			}
			page.Menu.OnDataBeanMenuAction(ekl, article, new FoodAppMenueAction(ServerEventType4FoodAppConst.EKP_DML, MenuActionDescriptor.ADD_2_EKL, "add to list"));
			Platform.Settle();
			Platform.Print(article.Name + " added to " + ekl.Name);
			PrintLists();
		}

		/// <summary>The lists (the lists page's filtered model when it is open), the selected one marked, and its positions.</summary>
		private void PrintLists()
		{
			SearchModelIf<EKL, LIF> lists = eklPage != null ? eklPage.EKLSearchModel4LKD : App.PresentationModel.EKLSearchModel;
			LIF lif = lists.Parent;
			LKD lkd = eklPage?.LKDSearchModel.Selected;
			Platform.Print("lists of " + (lif != null ? lif.name : "(no supplier)") + (lkd != null ? ", account " + lkd.nr : "") + ": " + lists.size());
			int pos = 0;
			foreach (EKL ekl in lists.List)
			{
				Platform.Print("  " + pos++ + (ekl.Equals(lists.Selected) ? " * " : "   ") + ekl.id.toPlainString() + " " + ekl.Name);
			}
			EKPSearchModel ekps = App.PresentationModel.EKPSearchModel;
			Platform.Print("positions of " + (ekps.Parent != null ? ekps.Parent.Name : "(no list)") + ": " + ekps.size());
			foreach (EKP ekp in ekps.List)
			{
				PrintPosition(ekp);
			}
		}

		private void PrintPosition(BrarivanArticle a)
		{
			WST wst = a.WST0;
			Platform.Print("  " + a.BSTNr + " " + a.Name + " | " + (a.IsPosME ? a.PosME.ToString() : "-") + " | "
				+ (wst != null && wst.prse.HasValue ? wst.prse.Value.ToString("0.00", CultureInfo.InvariantCulture) + " " + wst.wrgcode : "-"));
		}

		private void PrintEditLists()
		{
			SearchModelIf<EKL, LIF> lists = eklEditPage.FilteredModel;
			Platform.Print("lists to edit of " + (lists.Parent != null ? lists.Parent.name : "(no supplier)") + ": " + lists.size());
			int pos = 0;
			foreach (EKL ekl in lists.List)
			{
				Platform.Print("  " + pos++ + " " + ekl.id.toPlainString() + " " + ekl.Name);
			}
		}
	}
}
