// Part of the host stand-in for the phone (see Host.cs): the product-information commands.
using System;
using System.Linq;
using android.content;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.service;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.j2pcl.util;

namespace FoodAppHost
{
	public partial class Host
	{
		// product information PRDX
		// productinfo ARTICLE…: opens the extended search page (unless it is on screen), finds each article (order number
		// or name) with the page's search, selects it in the page's hit list (which prefetches its product information from
		// the local cache prdx.db or the server) and prints its allergens and additives; prdx cleanup [DAYS]: hands the
		// service the removal of the cached products older than DAYS (default: the maximum age); prdx wakeup: wakes the
		// service; each prints the service's answer, if it sends one, through a receiver registered the way the app
		// registers one (the prdx.db statistics the app keeps go to the server with the next sign-in)
		private void ProductInfoCommands()
		{
			commands["productinfo"] = w =>
			{
				foreach (string article in w.Skip(1))
				{
					BrarivanArticle hit = FindProductArticle(article);
					if (hit == null)
					{
						continue;
					}
					ExtendedSearchTransaction().getViewDetailsTransaction().ObservedBrarivanArticleSelected = (WST)hit;
					Platform.Settle();
					PrintProduct(hit);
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
				App.Services.registerServiceBroadcastReceiver(PRDXService.PRDX_SERVICE_RESULT_MSG, new PRDXAnswer(Platform));
				Platform.Print("prdx " + cmd + ": handed to the service");
				App.Services.startPRDXService(new PRDXCommand(cmd == "cleanup" ? ServerEventType4FoodAppEnum.PRDX_SERVICE_REMOVE_MAXDB_ENTRIES : ServerEventType4FoodAppEnum.PRDX_SERVICE_WAKEUP, DateTimeHelperClass.CurrentUnixTimeMillis() - maxage));
				Platform.Settle();
			};
		}

		/// <summary>Runs the search of the extended search page (opened first if another page is on screen) for the text
		/// and returns the hit of the page's list with that order number or name.</summary>
		private BrarivanArticle FindProductArticle(string text)
		{
			if (Platform.CurrentPage?.PageType != typeof(WST4SearchActivity))
			{
				Run("open wst4search");
			}
			WSTViewDetails4ExtendedSearchTransaction view = ExtendedSearchTransaction().getViewDetailsTransaction();
			if (!view.doPerformSearch(text, true, 0, null))
			{
				Platform.Print(text + ": search not started");
				return null;
			}
			Platform.Settle();
			WST[] hits = view.FilteredModel.List.Where(a => a != null && !a.RemarkOrHeader && a.WST0 != null).ToArray();
			WST hit = hits.FirstOrDefault(a => text.Equals(a.BSTNr, StringComparison.OrdinalIgnoreCase))
				?? hits.FirstOrDefault(a => a.Name != null && a.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
			if (hit == null)
			{
				Platform.Print(text + ": no such article");
			}
			return hit;
		}

		/// <summary>The article's product as the app holds it: allergens and additives.</summary>
		private void PrintProduct(BrarivanArticle a)
		{
			PRD prd = a.PRD0;
			if (prd == null)
			{
				Platform.Print(a.BSTNr + " " + a.Name + ": no product information" + (string.IsNullOrEmpty(a.PrdIdStr) ? "" : " (product " + a.PrdIdStr + ")"));
				return;
			}
			Platform.Print(a.BSTNr + " " + a.Name + ": product " + prd.PrdIdStr);
			Platform.Print("  allergens: " + string.Join(", ", prd.Allergens.Cast<PRD.Allergen>().Select(x => x.shortName + (x.flag != 0 ? " (traces)" : ""))));
			Platform.Print("  additives: " + string.Join(", ", prd.DeclaredAdditives.Cast<PRD.Additive>().Select(x => x.additiveShort + " " + x.additiveName + " (" + x.additiveClass + ")")));
		}

		/// <summary>Prints the PRDX service's answer to a command started without a result action of its own.</summary>
		private class PRDXAnswer : BroadcastReceiver, FoodAppServices.Callback
		{
			private readonly Platform platform;

			public PRDXAnswer(Platform platform)
			{
				this.platform = platform;
			}

			public BroadcastReceiver createReceiver(string msgselector)
			{
				return this;
			}

			public override void onReceive(Context context, Intent intent)
			{
				platform.Print("  service's answer: " + intent.getStringExtra(PRDXService.PRDX_SERVICE_RESULT_INFO) + (intent.getBooleanExtra(PRDXService.PRDX_SERVICE_RESULT_ISERROR, false) ? " (error)" : ""));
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
