using System;
using System.Linq;
using android.content;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.db;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace FoodAppHost
{
	public partial class Host
	{
		private WSTViewDetails4ExtendedSearchTransaction productTransaction;

		// issue 17: product information PRDX
		// productinfo ARTICLE…: finds each article (order number or name) with the article search, selects it in the
		// hit list (which prefetches its product information) and prints its allergens and additives and whether they came
		// from the server or from the local cache prdx.db; prdx cleanup [DAYS]: removes the cached products older than DAYS
		// (default: the maximum age) and prints the DB statistics; prdx wakeup: wakes the service
		private void ProductInfoCommands()
		{
			commands["productinfo"] = w =>
			{
				long start = DateTimeHelperClass.CurrentUnixTimeMillis();
				foreach (string article in w.Skip(1))
				{
					BrarivanArticle hit = FindProductArticle(article);
					if (hit == null)
					{
						continue;
					}
					productTransaction.ObservedBrarivanArticleSelected = (WST)hit;
					Platform.Settle();
					PrintProduct(hit, start);
				}
				string stats = App.PresentationModel.PRDXDBStatisticsStatusMsg;
				if (stats != null)
				{
					Platform.Print("  prdx.db: " + stats);
				}
			};
			commands["prdx"] = w =>
			{
				string cmd = w.Length > 1 ? w[1] : "";
				if (cmd != "cleanup" && cmd != "wakeup")
				{
					Platform.Print("usage: prdx cleanup [DAYS] | prdx wakeup");
					return;
				}
				long maxage = w.Length > 2 ? long.Parse(w[2]) * 86400000L : FoodAppConstant.PRDX_MAXDB_AGE;
				App.Services.startPRDXService(new PRDXCommand(cmd == "cleanup" ? ServerEventType4FoodAppEnum.PRDX_SERVICE_REMOVE_MAXDB_ENTRIES : ServerEventType4FoodAppEnum.PRDX_SERVICE_WAKEUP, DateTimeHelperClass.CurrentUnixTimeMillis() - maxage));
				Platform.Settle();
				if (cmd == "cleanup")
				{
					SharedPreferences stats = App.getSharedPreferences(FoodAppConstant.PRDX_STATISTICS_PREF_KEY, 0);
					string p = "prdx.service.persistent.statistics.";
					Platform.Print("prdx.db: " + stats.getLong(p + "count", 0) + " products, " + stats.getInt(p + "removed", 0) + " removed");
				}
			};
		}

		/// <summary>Runs the article search for the text and returns the hit with that order number or name.</summary>
		private BrarivanArticle FindProductArticle(string text)
		{
			if (productTransaction == null)
			{
				productTransaction = new WSTViewDetails4ExtendedSearchTransaction(App, null, null, null, null, null);
			}
			productTransaction.doPerformWST7Search(text, false, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, null, null, null, text, 100));
			Platform.Settle();
			WST[] hits = productTransaction.FilteredModel.List.Where(a => a != null && !a.RemarkOrHeader && a.WST0 != null).ToArray();
			WST hit = hits.FirstOrDefault(a => text.Equals(a.BSTNr, StringComparison.OrdinalIgnoreCase))
				?? hits.FirstOrDefault(a => a.Name != null && a.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
			if (hit == null)
			{
				Platform.Print(text + ": no such article");
			}
			return hit;
		}

		/// <summary>The article's product: allergens and additives, and its source (fetched during this command, or cached before).</summary>
		private void PrintProduct(BrarivanArticle a, long start)
		{
			PRD prd = a.PRD0;
			if (prd == null)
			{
				Platform.Print(a.BSTNr + " " + a.Name + ": no product information" + (string.IsNullOrEmpty(a.PrdIdStr) ? "" : " (product " + a.PrdIdStr + ")"));
				return;
			}
			long stmp = CachedSince(prd.PrdIdStr);
			Platform.Print(a.BSTNr + " " + a.Name + ": product " + prd.PrdIdStr + " from " + (stmp >= start ? "server" : stmp > 0 ? "cache" : "the list (loaded before)"));
			Platform.Print("  allergens: " + string.Join(", ", prd.Allergens.Cast<PRD.Allergen>().Select(x => x.shortName + (x.flag != 0 ? " (traces)" : ""))));
			Platform.Print("  additives: " + string.Join(", ", prd.DeclaredAdditives.Cast<PRD.Additive>().Select(x => x.additiveShort + " " + x.additiveName + " (" + x.additiveClass + ")")));
		}

		/// <summary>The time the product was stored in the local cache prdx.db, 0 if it is not there.</summary>
		private long CachedSince(string prdId)
		{
			PRDXDBHelper helper = new PRDXDBHelper(App);
			try
			{
				android.database.Cursor c = helper.ReadableDatabase.query<PRDXContract>("prdx", new[] { "_id", "stmp" }, "_id = ?", new[] { prdId }, null, null, null);
				long stmp = 0;
				if (c.Count > 0)
				{
					c.moveToFirst();
					stmp = c.getLong(c.getColumnIndex("stmp"));
				}
				c.close();
				return stmp;
			}
			finally
			{
				helper.close();
			}
		}

		private class PRDXCommand : StartServiceCallback
		{
			private readonly ServerEventType4FoodAppEnum cmd;
			private readonly long param;

			public PRDXCommand(ServerEventType4FoodAppEnum cmd, long param)
			{
				this.cmd = cmd;
				this.param = param;
			}

			public void onStartService(Intent intent)
			{
				intent.putExtra("prdx.service.cmd", cmd.ToString());
				intent.putExtra("prdx.query.params", param);
			}
		}
	}
}
