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

		// issue 14: basket and orders, quick order
		// open bsp4bst: the basket page of the supplier and account selected (another basket: `open wst4wgr`, `select ell|lkd N`,
		// then `open bsp4bst`); baskets: the user's baskets;
		// tobasket ARTICLE [QTY]: an article (number, id or GTIN; from the basket or a loaded article list) into the basket,
		// one more or QTY; setqty POS QTY, remove POS, note POS TEXT: a basket position (id or article number); quickorder GTIN|NUMBER: the page's quick order.
		// Each prints the basket after the change.
		private void BasketCommands()
		{
			pages["bsp4bst"] = w => OpenBasketPage();
			commands["baskets"] = w => PrintBaskets();
			commands["basket"] = w => PrintBasket();
			commands["tobasket"] = w =>
			{
				BrarivanArticle article = FindBasketArticle(w[1]);
				if (article == null)
				{
					Platform.Print("article " + w[1] + " is neither in the basket nor in a loaded article list");
					return;
				}
				if (w.Length > 2)
				{
					BasketPage().ObservedPropertyChanged(article, "Added2BasketME", w[2]);
				}
				else
				{
					BasketMenuAction(article, MenuActionDescriptor.ADD_BSP);
				}
				Platform.Settle();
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

		/// <summary>Opens the basket page the way the dashboard does, then builds the page's transaction and prints the basket.</summary>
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
				_ = basketPage.FilteredModel;
				PrintBasket();
			}
		}

		/// <summary>The basket page's transaction; opens the page first when another page is showing.</summary>
		private WST7ViewDetails4BSPTransaction BasketPage()
		{
			if (basketPage == null || Platform.CurrentPage == null || Platform.CurrentPage.PageType != typeof(BSP4BSTDetailsActivity))
			{
				OpenBasketPage();
			}
			return basketPage ?? throw new InvalidOperationException("the basket page did not open");
		}

		private void BasketMenuAction(BrarivanArticle article, MenuActionDescriptor descriptor)
		{
			BasketPage().OnDataBeanMenuAction(article, null, new FoodAppMenueAction(ServerEventType4FoodAppConst.BSP_DML, descriptor, descriptor.ToString()));
		}

		/// <summary>A basket position by its id or its article number.</summary>
		private BSP FindBasketPosition(string key)
		{
			BSP bsp = App.PresentationModel.BSPSearchModel.List.FirstOrDefault(b => b.id.toPlainString() == key || b.BSTNr == key);
			if (bsp == null)
			{
				Platform.Print("no basket position " + key);
			}
			return bsp;
		}

		/// <summary>An article by number, id or GTIN: a basket position, else an article of a list the app has loaded.</summary>
		private BrarivanArticle FindBasketArticle(string key)
		{
			bool Matches(WST w) => w != null && (w.id.toPlainString() == key || w.bstnr == key || w.ean == key);
			BrarivanArticle article = App.PresentationModel.BSPSearchModel.List.FirstOrDefault(b => Matches(b.WST0));
			IEnumerable<WST> loaded = App.PresentationModel.WST4WGRSearchModel.List.Concat(App.PresentationModel.WST4ExtendedSearchModel.List);
			return article ?? loaded.FirstOrDefault(Matches);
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
