// Part of the host stand-in for the phone (see Host.cs): the commands of the food-inspection pages.
using System;
using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The food-inspection article page (the app names no activity type for it).</summary>
	public class WST4MNCActivity
	{
	}

	/// <summary>The food-inspection page with the items to inspect (the app names no activity type for it).</summary>
	public class BSP4MNCActivity
	{
	}

	public partial class Host
	{
		private WST4MNCDetails4FITransaction wst4mncTransaction;
		private BSP4MNCDetails4FITransaction bsp4mncTransaction;

		// food inspection
		// open wst4mnc: the inspection article page (its components); fisearch TEXT: the article search on it;
		// fiadd ARTICLE COMPONENT: adds a hit to the items to inspect under the component (swipe menu);
		// open bsp4mnc: the inspection page with the items, their allergens and additives;
		// plb ARTICLE [ALLERGEN…]: the item's product-data menu: a PLB request, or the complaint dialog marking the allergens;
		// protocol: builds and sends the test protocol, prints the server's answer and the report as the page shows them;
		// complain ARTICLE ALLERGEN…: a product-data complaint from the hit list of the extended search page (opened as by
		// productinfo): the row's complaint menu, and the dialog's send if the app opens the dialog
		private void InspectionCommands()
		{
			pages["wst4mnc"] = w =>
			{
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startWST4MNCActivity(new Intent(App, typeof(WST4MNCActivity)), null);
				Platform.Settle();
				wst4mncTransaction?.rollback();
				wst4mncTransaction = null;
				Platform.Print("  components: " + string.Join(", ", WST4MNC().ObservedMNCSearchModel.Select(m => m.Name)));
			};
			pages["bsp4mnc"] = w =>
			{
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startBSP4MNCActivity(new Intent(App, typeof(BSP4MNCActivity)), null);
				Platform.Settle();
				bsp4mncTransaction?.rollback();
				bsp4mncTransaction = null;
				if (Platform.CurrentPage?.PageType == typeof(BSP4MNCActivity))
				{
					string recommended = Platform.CurrentPage.Intent.getStringExtra(PrepareServerTransaction.navigate_param_page_apply_s4u_recommended);
					Platform.Print("  subscription recommended: " + (recommended ?? "no"));
					BSP4MNC();
					Platform.Settle();
					PrintInspectionItems();
				}
			};
			commands["fisearch"] = w =>
			{
				WST4MNCDetails4FITransaction tx = WST4MNC();
				if (!tx.doPerformSearch(string.Join(" ", w.Skip(1)), true, 0))
				{
					Platform.Print("search not started");
					return;
				}
				Platform.Settle();
				foreach (BrarivanArticle a in tx.getViewDetailsTransaction().FilteredModel.List.Where(a => a != null && !a.RemarkOrHeader))
				{
					Platform.Print("  " + a.BSTNr + " " + a.Name + " | " + a.LIFName + Product(a.PRD0));
				}
			};
			commands["fiadd"] = w =>
			{
				WST7ViewDetails4WST4MNCTransaction tx = WST4MNC().getViewDetailsTransaction();
				BrarivanArticle article = tx.FilteredModel.List.FirstOrDefault(a => a != null && !a.RemarkOrHeader && w[1].Equals(a.BSTNr, StringComparison.OrdinalIgnoreCase));
				string component = string.Join(" ", w.Skip(2));
				MNC mnc = App.PresentationModel.MNCSearchModel.List.FirstOrDefault(m => m.Name.StartsWith(component, StringComparison.OrdinalIgnoreCase));
				if (article == null || mnc == null || component.Length == 0)
				{
					Platform.Print(article == null ? w[1] + ": not in the hit list" : "no such component: " + component);
					return;
				}
				IFoodAppMenueAction add = tx.getDataBeanMenuActions(article, DataBeanMenuActionEvent.ON_LEFT_SWIPE_CELL).First(a => a.Descriptor == MenuActionDescriptor.ADD_2_BSP4MNC);
				tx.OnDataBeanMenuAction(article, mnc, add);
				Platform.Settle();
				Platform.Print("  status: " + tx.ObservedTransactionStatus?.Message);
			};
			commands["plb"] = w =>
			{
				WST7ViewDetails4BSP4MNCTransaction tx = BSP4MNC().getViewDetailsTransaction();
				BSP4MNC item = tx.FilteredModel.List.FirstOrDefault(b => b != null && !b.RemarkOrHeader && w[1].Equals(b.BSTNr, StringComparison.OrdinalIgnoreCase));
				if (item == null)
				{
					Platform.Print(w[1] + ": not an item to inspect");
					return;
				}
				IFoodAppMenueAction plb = tx.getDataBeanMenuActions(item, DataBeanMenuActionEvent.LONGCLICK_ACTION).First(a => a.Id == ServerEventType4FoodAppConst.WST7_R_PLB_INS);
				Platform.Print("  menu: " + plb.Descriptor);
				tx.OnDataBeanMenuAction(item, null, plb);
				if (plb.Descriptor != MenuActionDescriptor.PLB_INS)
				{
					ComplainDialog(item, w.Skip(2).ToArray());
					PrintInspectionItems();
					return;
				}
				Platform.Settle();
				Platform.Print("  status: " + tx.ObservedTransactionStatus?.Message);
			};
			commands["protocol"] = w =>
			{
				BSP4MNCDetails4FITransaction tx = BSP4MNC();
				tx.createTestProtocolXML();
				Platform.Settle();
				Platform.Print("  server's answer: protocol " + (tx.ObservedSubmittedProtocolIDAsStr ?? "(none)") + ", confirmed " + tx.ObservedCanConfirmCompletedProtocol);
				foreach (IfBSP4MNCReportEntry e in App.PresentationModel.BSP4MNCReport)
				{
					Platform.Print("  report: " + e.EntryType + " " + e.Message);
				}
			};
			commands["complain"] = w =>
			{
				BrarivanArticle article = FindProductArticle(w[1]);
				if (article == null)
				{
					return;
				}
				WSTViewDetails4ExtendedSearchTransaction view = ExtendedSearchTransaction().getViewDetailsTransaction();
				view.ObservedBrarivanArticleSelected = (WST)article;
				Platform.Settle();
				// the row's complaint menu: the app opens the complaint dialog (the page's handler) if it finds the article's product
				ComplainDialogHandler dialog = new ComplainDialogHandler(this, w.Skip(2).ToArray());
				view.setPRDXComplainHandler(dialog);
				view.OnDataBeanMenuAction(article, null, new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_R_PLB_INS, MenuActionDescriptor.PRDX_PLB_INS_COMPLAIN_DLG, App.Resources.getString("action_menu_plb_ins_complain")));
				Platform.Settle();
				if (!dialog.Opened)
				{
					Platform.Print("  the app opened no complaint dialog");
				}
			};
		}

		/// <summary>The complaint dialog of the article search page, opened by the app through the page's handler: played
		/// with the allergens given, then its send, the app's complaint action.</summary>
		private class ComplainDialogHandler : IPRDXComplainHandler
		{
			private readonly Host host;
			private readonly string[] allergens;
			public bool Opened;

			public ComplainDialogHandler(Host host, string[] allergens)
			{
				this.host = host;
				this.allergens = allergens;
			}

			public void OnComplain4PRDX(IList<object> beans, IDataBeanMenuActionHandler handler, IFoodAppMenueAction beanaction)
			{
				Opened = true;
				BrarivanArticle article = (BrarivanArticle)beans[0];
				host.ComplainDialog(article, allergens);
				handler.OnDataBeanMenuAction(article, null, new FoodAppMenueAction(ServerEventType4FoodAppConst.WST7_R_PLB_INS, MenuActionDescriptor.PRDX_PLB_INS_COMPLAIN, host.App.Resources.getString("action_menu_plb_ins_complain")));
				// the app's complaint consumer has no callback: its answer reaches no page
				host.Platform.Print("  complaint handed to the app");
			}
		}

		/// <summary>Plays the complaint dialog: marks the named allergens of the product (and the allergens attribute)
		/// as complained; names the product does not list (all of them without product data) go into the remark.</summary>
		private void ComplainDialog(BrarivanArticle article, string[] allergens)
		{
			PRD complained = article.PRD0 != null ? new PRD(article.PRD0.PrdIdStr, article.PRD0.XML, false) : null;
			PRD.Allergen[] listed = complained != null ? complained.Allergens.Cast<PRD.Allergen>().ToArray() : new PRD.Allergen[0];
			foreach (PRD.Allergen a in listed)
			{
				a.Checked = allergens.Any(n => n.Equals(a.shortName, StringComparison.OrdinalIgnoreCase));
			}
			string[] undeclared = allergens.Where(n => !listed.Any(a => n.Equals(a.shortName, StringComparison.OrdinalIgnoreCase))).ToArray();
			article.PrdxComplainedAllergens = complained;
			article.ComplainedAboutAttribute(2, true);
			article.ComplainRemark = undeclared.Length > 0 ? "not declared: " + string.Join(", ", undeclared) : null;
		}

		/// <summary>The page transaction of the inspection article page on screen.</summary>
		private WST4MNCDetails4FITransaction WST4MNC()
		{
			RequirePage(typeof(WST4MNCActivity));
			if (wst4mncTransaction == null)
			{
				wst4mncTransaction = new WST4MNCDetails4FITransaction(App, null, typeof(WST4MNCActivity), "food inspection");
				_ = wst4mncTransaction.getViewDetailsTransaction().FilteredModel;
				_ = wst4mncTransaction.FilteredModel;
			}
			return wst4mncTransaction;
		}

		/// <summary>The page transaction of the inspection page on screen.</summary>
		private BSP4MNCDetails4FITransaction BSP4MNC()
		{
			RequirePage(typeof(BSP4MNCActivity));
			if (bsp4mncTransaction == null)
			{
				bsp4mncTransaction = new BSP4MNCDetails4FITransaction(App, null, typeof(BSP4MNCActivity), "food inspection");
				_ = bsp4mncTransaction.FilteredModel;
				_ = bsp4mncTransaction.getViewDetailsTransaction().FilteredModel;
			}
			return bsp4mncTransaction;
		}

		/// <summary>The items to inspect by component, with their product's allergens and additives and complaints.</summary>
		private void PrintInspectionItems()
		{
			BSP4MNC[] items = BSP4MNC().getViewDetailsTransaction().FilteredModel.List.Where(b => b != null).ToArray();
			if (items.Length == 0)
			{
				Platform.Print("  no items to inspect");
			}
			foreach (BSP4MNC b in items)
			{
				Platform.Print(b.RemarkOrHeader ? "  [" + b.quickOrderGrpName + "]" : "    " + b.BSTNr + " " + b.Name + " | " + b.LIFName + Product(b.PRD0)
					+ (b.PrdxComplainedAllergens != null ? " | complained: " + string.Join(", ", b.PrdxComplainedAllergens.Allergens.Cast<PRD.Allergen>().Where(a => a.Checked).Select(a => a.shortName)) + " " + b.ComplainRemark : ""));
			}
		}

		private static string Product(PRD prd)
		{
			return prd == null ? " | no product information"
				: " | allergens: " + string.Join(", ", prd.Allergens.Cast<PRD.Allergen>().Select(a => a.shortName + (a.flag != 0 ? " (traces)" : "")))
				+ " | additives: " + string.Join(", ", prd.DeclaredAdditives.Cast<PRD.Additive>().Select(a => a.additiveShort));
		}
	}
}
