// Part of the host stand-in (the phone): the cold-store page.
using System;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The cold-store page (the app names no activity type for it).</summary>
	public class ColdStoreActivity
	{
	}

	public partial class Host
	{
		// the cold-store page's transaction, as the page's UI keeps it
		private BSP4BSTDetails4ColdStoreTransaction coldStorePage;
		// the cold-store records the basket page found for its supplier and account (offered for transfer)
		private BSPSearchModel coldStoreRecordsFound;

		// cold store: record items offline, look them up, transfer them
		// open coldstore: the cold-store page (local data only); record GTIN|TEXT [QTY]: a scan (one more; QTY sets the
		// quantity); records: the records of the page's supplier and account by group; clearrecords: clears them;
		// transfer: on the basket page of the same supplier and account, uploads the records found and prints the basket.
		private void ColdStoreCommands()
		{
			pages["coldstore"] = w => OpenColdStorePage();
			commands["record"] = w =>
			{
				WST7ViewDetails4ColdStoreTransaction records = ColdStorePage().getViewDetailsTransaction();
				string search = w.Length > 1 ? w[1] : "";
				if (!ColdStorePage().doPerformSearch(search, 0))
				{
					Platform.Print("not recorded");
				}
				Platform.Settle();
				BSP bsp = records.FilteredModel.List.FirstOrDefault(b => !b.RemarkOrHeader && b.quickorderSearch == search);
				if (bsp != null && w.Length > 2)
				{
					records.ObservedPropertyChanged(bsp, "Added2BasketME", w[2]);
					Platform.Settle();
				}
				PrintColdStoreRecords();
			};
			commands["records"] = w =>
			{
				ColdStorePage();
				PrintColdStoreRecords();
			};
			commands["clearrecords"] = w =>
			{
				ColdStorePage().doColdstoreClearRecords();
				Platform.Settle();
				PrintColdStoreRecords();
			};
			// network off|on: the phone without and with a connection; the system delivers the change to the app's ConnectivityReceiver
			commands["network"] = w =>
			{
				Platform.Online = w.Length < 2 || w[1] != "off";
				Platform.Print("network: " + (Platform.Online ? "on" : "off"));
				new ConnectivityReceiver().onReceive(App, new Intent("android.net.conn.CONNECTIVITY_CHANGE", null));
			};
			commands["transfer"] = w =>
			{
				BasketPage();
				if (coldStoreRecordsFound == null || coldStoreRecordsFound.Empty)
				{
					Platform.Print("no cold-store records for this basket");
					return;
				}
				if (!basketPage.doTransferColdStoreRecords(coldStoreRecordsFound))
				{
					Platform.Print("transfer not started");
				}
				Platform.Settle();
				PrintBasket();
			};
		}

		/// <summary>Opens the cold-store page the way the dashboard does, builds the page's transaction and prints the records.</summary>
		private void OpenColdStorePage()
		{
			coldStorePage?.commit();
			coldStorePage = null;
			((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startColdStoreActivity(new Intent(App, typeof(ColdStoreActivity)));
			Platform.Settle();
			if (Platform.CurrentPage != null && Platform.CurrentPage.PageType == typeof(ColdStoreActivity))
			{
				coldStorePage = new BSP4BSTDetails4ColdStoreTransaction(App, null, typeof(ColdStoreActivity), "cold store", new QuickOrderPrinter(Platform, "recorded"));
				_ = coldStorePage.FilteredModel;
				_ = coldStorePage.getViewDetailsTransaction().FilteredModel;
				PrintColdStoreRecords();
			}
		}

		/// <summary>The cold-store page's transaction, with the cold-store page on screen.</summary>
		private BSP4BSTDetails4ColdStoreTransaction ColdStorePage()
		{
			RequirePage(typeof(ColdStoreActivity));
			return coldStorePage ?? throw new InvalidOperationException("the cold-store page did not open");
		}

		/// <summary>Keeps the records the basket page found, as its transfer button does, and says how many.</summary>
		internal void OfferColdStoreRecords(BSPSearchModel records)
		{
			coldStoreRecordsFound = records;
			Platform.Print("cold-store records to transfer: " + records.List.Count(b => !b.RemarkOrHeader));
		}

		/// <summary>The page's supplier and account, then its records by group, one a line.</summary>
		private void PrintColdStoreRecords()
		{
			if (coldStorePage == null)
			{
				return;
			}
			Platform.Print("cold store: " + (coldStorePage.ELLSearchModel.Selected?.name ?? "(no supplier)") + " / " + (coldStorePage.LKDSearchModel.Selected?.nr ?? "(no account)"));
			string group = null;
			foreach (BSP b in coldStorePage.getViewDetailsTransaction().FilteredModel.List.Where(b => !b.RemarkOrHeader))
			{
				if (b.quickOrderGrpName != group || group == null)
				{
					group = b.quickOrderGrpName ?? "";
					Platform.Print("  group " + (group.Length > 0 ? group : "(none)") + ":");
				}
				Platform.Print("    record " + b.id.toPlainString() + ": " + b.quickorderSearch + " -> " + (b.WST0 != null && b.WST0.bstnr != null ? b.WST0.bstnr + " " : "") + b.Name + " | " + b.getME());
			}
		}
	}

	/// <summary>What the basket page offers when the cold store holds records for its supplier and account.</summary>
	public class ColdStoreRecordsOffer : ColdStoreRecordTransferHandler
	{
		private readonly Host host;

		public ColdStoreRecordsOffer(Host host)
		{
			this.host = host;
		}

		public void onColdStoreRecordsFound(BSPSearchModel bspModel)
		{
			host.OfferColdStoreRecords(bspModel);
		}
	}
}
