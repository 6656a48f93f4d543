// Part of the host stand-in (the phone): the report pages.
using System;
using System.Collections.Generic;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.transactions;

namespace FoodAppHost
{
	/// <summary>The report page (the app names no activity type for it).</summary>
	public class BrarivanReportActivity
	{
	}

	/// <summary>A report's HTML page (the app names no activity type for it).</summary>
	public class BrarivanReportHTMLActivity
	{
	}

	public partial class Host
	{
		private WSTDetails4BrarivanReportTransaction reportPage;

		// reports
		// open report: the report page, which asks the report service for its filter lists; report range|period|ekg|ekf|lif|lfk|wgr|wug N:
		// the Nth entry of that filter list (as printed), which queries again; open reporthtml N: the Nth report row (as printed) is
		// queried, then its HTML page opens at the report host's address. Each prints the filter lists and the report rows.
		private void ReportsCommands()
		{
			pages["report"] = w =>
			{
				reportPage?.rollback();
				reportPage = null;
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startBrarivanReportActivity(new Intent(App, typeof(BrarivanReportActivity)));
				Platform.Settle();
				if (Platform.CurrentPage?.PageType != typeof(BrarivanReportActivity))
				{
					return;
				}
				ReportPage().doPerformSearch();
				Platform.Settle();
				PrintReports();
			};
			pages["reporthtml"] = w =>
			{
				WSTDetails4BrarivanReportTransaction page = ReportPage();
				ReportREPORT report = w.Length > 2 && int.TryParse(w[2], out int n) ? page.getViewDetailsTransaction().FilteredModel.getItem(n) : null;
				if (report == null || report.uri == null)
				{
					Platform.Print("no report " + (w.Length > 2 ? w[2] : "(none)") + (report != null ? " (a heading)" : ""));
					return;
				}
				page.doPerformSearch(report);
				Platform.Settle();
				ReportQUERY query = page.CurrentReportQUERY;
				string address = (query != null ? query.host : App.ReportHost) + report.uri;
				Intent intent = new Intent(App, typeof(BrarivanReportHTMLActivity));
				intent.putExtra("report.uri", address);
				((DefaultXamarinActivity)App.CurrentActivity).getPrepareServerTransaction().startBrarivanReportHTMLActivity(intent);
				Platform.Settle();
				Platform.Print("address: " + Platform.CurrentPage?.Intent.getStringExtra("report.uri"));
			};
			commands["report"] = w =>
			{
				WSTDetails4BrarivanReportTransaction page = ReportPage();
				int n = w.Length > 2 && int.TryParse(w[2], out int i) ? i : -1;
				bool found = (w.Length > 1 ? w[1] : "") switch
				{
					"range" => Select(page.ReportRangeSearchModel.getItem(n), v => page.ObservedReportRANGESelected = v),
					"period" => Select(page.ReportPeriodSearchModel.getItem(n), v => page.ObservedReportPERIODSelected = v),
					"ekg" => Select(page.EKGSearchModel.getItem(n), v => page.ObservedEKGSelected = v),
					"ekf" => Select(page.EKFSearchModel.getItem(n), v => page.ObservedEKFSelected = v),
					"lif" => Select(page.ELLSearchModel.getItem(n), v => page.ObservedELLSelected = v),
					"lfk" => Select(page.LKDSearchModel.getItem(n), v => page.ObservedLKDSelected = v),
					"wgr" => Select(page.WGRSearchModel.getItem(n), v => page.ObservedWGRSelected = v),
					"wug" => Select(page.WUGSearchModel.getItem(n), v => page.ObservedWUGSelected = v),
					_ => false,
				};
				if (!found)
				{
					Platform.Print("usage: report range|period|ekg|ekf|lif|lfk|wgr|wug N (N: an entry as printed)");
					return;
				}
				Platform.Settle();
				PrintReports();
			};
		}

		/// <summary>The report page's transaction, with the report page on screen, made as the page makes it when it opens.</summary>
		private WSTDetails4BrarivanReportTransaction ReportPage()
		{
			RequirePage(typeof(BrarivanReportActivity));
			if (reportPage == null)
			{
				reportPage = new WSTDetails4BrarivanReportTransaction(App, null, typeof(BrarivanReportActivity), "reports", null);
				_ = reportPage.FilteredModel;
				_ = reportPage.getViewDetailsTransaction().FilteredModel;
			}
			return reportPage;
		}

		private void PrintReports()
		{
			WSTDetails4BrarivanReportTransaction page = ReportPage();
			PrintPicker("ranges", page.ReportRangeSearchModel.List, page.ReportRangeSearchModel.Selected, x => x.name);
			PrintPicker("periods", page.ReportPeriodSearchModel.List, page.ReportPeriodSearchModel.Selected, x => x.name);
			PrintPicker("EKG", page.EKGSearchModel.List, page.EKGSearchModel.Selected, x => x.name);
			PrintPicker("EKF", page.EKFSearchModel.List, page.EKFSearchModel.Selected, x => x.name);
			PrintPicker("suppliers", page.ELLSearchModel.List, page.ELLSearchModel.Selected, x => x.name);
			PrintPicker("accounts", page.LKDSearchModel.List, page.LKDSearchModel.Selected, x => x.nr + (string.IsNullOrEmpty(x.info) || x.info == x.nr ? "" : " (" + x.info + ")"));
			PrintPicker("goods groups", page.WGRSearchModel.List, page.WGRSearchModel.Selected, x => x.name);
			PrintPicker("subgroups", page.WUGSearchModel.List, page.WUGSearchModel.Selected, x => x.name);
			Platform.Print("reports:");
			int i = 0;
			foreach (ReportREPORT r in page.getViewDetailsTransaction().FilteredModel.List)
			{
				Platform.Print("  " + i++ + (r.remark ? " == " + r.name + " ==" : " " + r.name + " | " + r.uri));
			}
		}
	}
}
