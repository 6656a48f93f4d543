// Part of the host stand-in for the phone (see Host.cs): the basket page and its quick order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The basket page (the app names no activity type for it).</summary>
	public class BSP4BSTDetailsActivity
	{
	}

	public partial class Host
	{
		// the basket page's transaction, as the page's UI keeps it
		private WST7ViewDetails4BSPTransaction basketPage;

		// basket and orders, quick order
		// open bsp4bst: the basket page of the supplier and account selected (another basket: `open wst4wgr`, `select ell|lkd N`,
		// then `open bsp4bst`); baskets: the user's baskets;
		// tobasket ARTICLE [QTY]: an article (number, id or GTIN) of the list of the page on screen (basket, assortment or extended
		// search page) into the basket through that page's swipe actions, one more or QTY; on the basket page: setqty POS QTY,
		// remove POS, note POS TEXT: a basket position (id or article number); quickorder GTIN|NUMBER: the page's quick order.
		// Each prints the basket after the change.
		private void BasketCommands()
		{
			pages["bsp4bst"] = w => OpenBasketPage();
			commands["baskets"] = w => PrintBaskets();
			commands["basket"] = w => PrintBasket();
			commands["tobasket"] = w =>
			{
				(IDataBeanMenuActionHandler page, BrarivanArticle article) = BasketArticleOnPage(w[1]);
				if (article == null)
				{
					Platform.Print("article " + w[1] + " is not in the list of the page on screen (" + Platform.CurrentPage.PageType.Name + ")");
					return;
				}
				// the row's swipe actions: "Add 1 to basket", or "Set quantity in basket" and then the quantity typed
				MenuActionDescriptor descriptor = w.Length > 2 ? MenuActionDescriptor.SET_BSPME : MenuActionDescriptor.INCR_BSP_ME;
				IFoodAppMenueAction action = page.getDataBeanMenuActions(article, DataBeanMenuActionEvent.LEFT_CELL_SWIPED)?.FirstOrDefault(a => a.Descriptor == descriptor);
				if (action == null)
				{
					Platform.Print("the page offers no " + descriptor + " for " + article.Name);
					return;
				}
				page.OnDataBeanMenuAction(article, null, action);
				Platform.Settle();
				if (w.Length > 2)
				{
					((IObservedBrarivanDataBeanPropertyChannel)page).ObservedPropertyChanged(article, "Added2BasketME", w[2]);
					Platform.Settle();
				}
				PrintBasket();
			};
			commands["setqty"] = w =>
			{
				BSP bsp = FindBasketPosition(w[1]);
				if (bsp != null)
				{
					BasketPage().ObservedPropertyChanged(bsp, "Added2BasketME", w[2]);
					Platform.Settle();
				}
				PrintBasket();
			};
			commands["remove"] = w =>
			{
				BSP bsp = FindBasketPosition(w[1]);
				if (bsp != null)
				{
					BasketMenuAction(bsp, MenuActionDescriptor.DELETE_BSP);
					Platform.Settle();
				}
				PrintBasket();
			};
			commands["note"] = w =>
			{
				BSP bsp = FindBasketPosition(w[1]);
				if (bsp != null)
				{
					bsp.BSPTInfoValue = string.Join(" ", w.Skip(2));
					BasketMenuAction(bsp, MenuActionDescriptor.EDIT1_BSPTINFO);
					Platform.Settle();
				}
				PrintBasket();
			};
			commands["quickorder"] = w =>
			{
				if (!BasketPage().doPerformSearch(string.Join(" ", w.Skip(1)), false, 0))
				{
					Platform.Print("quick order not started");
				}
				Platform.Settle();
				PrintBasket();
			};
		}

		/// <summary>Opens the basket page the way the dashboard does, then builds the page's transaction (ended when the page closes) and prints the basket.</summary>
		private void OpenBasketPage()
		{
			basketPage?.commit();
			basketPage = null;
			((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startBSP4BSTActivity(new Intent(App, typeof(BSP4BSTDetailsActivity)), null);
			Platform.Settle();
			if (Platform.CurrentPage != null && Platform.CurrentPage.PageType == typeof(BSP4BSTDetailsActivity))
			{
				coldStoreRecordsFound = null;
				basketPage = new WST7ViewDetails4BSPTransaction(App, null, typeof(BSP4BSTDetailsActivity), "basket", new QuickOrderPrinter(Platform, "quick order"), new ColdStoreRecordsOffer(this));
				basketPage.registerBSPDMLListener();
				Platform.CurrentPage.Closed += basketPage.commit;
				_ = basketPage.FilteredModel;
				PrintBasket();
			}
		}

		/// <summary>The basket page's transaction, with the basket page on screen.</summary>
		private WST7ViewDetails4BSPTransaction BasketPage()
		{
			RequirePage(typeof(BSP4BSTDetailsActivity));
			return basketPage ?? throw new InvalidOperationException("the basket page did not open");
		}

		private void BasketMenuAction(BrarivanArticle article, MenuActionDescriptor descriptor)
		{
			BasketPage().OnDataBeanMenuAction(article, null, new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, descriptor, descriptor.ToString()));
		}

		/// <summary>A basket position by its id or its article number.</summary>
		private BSP FindBasketPosition(string key)
		{
			BSP bsp = BasketPage().FilteredModel.List.FirstOrDefault(b => b.id.toPlainString() == key || b.BSTNr == key);
			if (bsp == null)
			{
				Platform.Print("no basket position " + key);
			}
			return bsp;
		}

		/// <summary>The page on screen that puts articles into the basket (basket, assortment or extended search page) and the article
		/// (number, id or GTIN) in that page's own list.</summary>
		private (IDataBeanMenuActionHandler page, BrarivanArticle article) BasketArticleOnPage(string key)
		{
			bool Matches(BrarivanArticle a) => a != null && !a.RemarkOrHeader && a.WST0 != null && (a.WST0.id.toPlainString() == key || a.WST0.bstnr == key || a.WST0.ean == key);
			RequirePage(typeof(BSP4BSTDetailsActivity), typeof(WST4WGRActivity), typeof(WST4SearchActivity));
			switch (Platform.CurrentPage.PageType.Name)
			{
				case nameof(BSP4BSTDetailsActivity):
					WST7ViewDetails4BSPTransaction basket = BasketPage();
					return (basket, basket.FilteredModel.List.FirstOrDefault(Matches));
				case nameof(WST4WGRActivity):
					WST7ViewDetails4WST4WGRTransaction wgr = WGRTransaction().getViewDetailsTransaction();
					return (wgr, wgr.FilteredModel.List.Cast<BrarivanArticle>().Concat(wgr.ObservedBrarivanArticleExtendedSearchModel).FirstOrDefault(Matches));
				default:
					WSTViewDetails4ExtendedSearchTransaction search = ExtendedSearchTransaction().getViewDetailsTransaction();
					return (search, search.FilteredModel.List.FirstOrDefault(Matches));
			}
		}

		private void PrintBaskets()
		{
			foreach (BST bst in App.PresentationModel.BSTSearchModel.List)
			{
				Platform.Print("  basket " + bst.id.toPlainString() + ": " + bst.lifname + " / " + bst.lfknr + " | " + bst.stmp + " | " + bst.StrSum + " " + bst.WrgCode);
			}
		}

		/// <summary>The basket: its header (supplier, account, positions, the basket's sum) and its positions, one a line.</summary>
		private void PrintBasket()
		{
			BST bst = App.PresentationModel.BSPSearchModel.Parent;
			if (bst == null)
			{
				Platform.Print("basket: none");
				return;
			}
			List<BSP> positions = App.PresentationModel.BSPSearchModel.List.Where(b => !b.RemarkOrHeader && b.WST0 != null).ToList();
			Platform.Print("basket " + bst.id.toPlainString() + ": " + bst.lifname + " / " + bst.lfknr + ", " + positions.Count + " positions, sum " + bst.StrSum + " " + bst.WrgCode);
			foreach (BSP b in positions)
			{
				Platform.Print("  pos " + b.id.toPlainString() + ": " + b.BSTNr + " " + b.Name + " | " + b.getME() + " " + b.WST0.PAKE + " x "
					+ (b.PRSE ?? 0).ToString("0.00", CultureInfo.InvariantCulture) + " = " + (b.PosVal ?? 0).ToString("0.00", CultureInfo.InvariantCulture) + (b.HasBSPTInfoValue ? " | note: " + b.BSPTInfoValue : ""));
			}
		}
	}

	/// <summary>What the basket page shows of a quick order: the added position or the no-result message.</summary>
	public class QuickOrderPrinter : QuickOrderObserver
	{
		private readonly Platform platform;
		private readonly string label;

		public QuickOrderPrinter(Platform platform, string label)
		{
			this.platform = platform;
			this.label = label;
		}

		public void onNotifyQuickOrder(BSP absp, string originalSearch)
		{
			platform.Print(label + " " + originalSearch + ": position " + absp.id.toPlainString() + (absp.WST0 != null && absp.WST0.name != null ? " " + absp.WST0.name : ""));
		}

		public void onNotifyQuickOrderNoResults(ITransactionStatus status)
		{
			platform.Print(label + ": " + status.Message);
		}

		public void onNotifyBSPTRemovedOrder(BSP absp)
		{
		}
	}
}
