using System;
using System.Globalization;
using System.Linq;
using android.content;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.transactions;
using com.selriro.brarivan.j2pcl.util;

namespace FoodAppHost
{
	/// <summary>The page of the list articles whose price changed (the app has no activity type for it).</summary>
	public class EKP0PrseUpdatedActivity
	{
	}

	public partial class Host
	{
		private WST7ViewDetails4EKP0PrseUpdatedTransaction prseUpdatedPage;

		// issue 19: price updates of the articles in lists
		// open priceupdates: the dashboard's page of the list articles whose price changed (the price-change list, id in the
		// price statistics), each with the price when listed (from the statistics, if watched) and now
		private void PriceUpdatesCommands()
		{
			pages["priceupdates"] = w => OpenPriceUpdatesPage();
		}

		private void OpenPriceUpdatesPage()
		{
			prseUpdatedPage?.commit();
			prseUpdatedPage = null;
			Prepare().startEKP0PrseUpdatedActivity(new Intent(App, typeof(EKP0PrseUpdatedActivity)), null);
			Platform.Settle();
			if (!OnPage(typeof(EKP0PrseUpdatedActivity)))
			{
				return;
			}
			EKSStatistics stats = App.PresentationModel.EKSStatistics;
			J2CVector<WSTPRSEUpdated> updated = new J2CVector<WSTPRSEUpdated>(stats.wstPrseUpdatedList);
			prseUpdatedPage = new WST7ViewDetails4EKP0PrseUpdatedTransaction(App, null, typeof(EKP0PrseUpdatedActivity), "price updates", false,
				App.PresentationModel.EKL0SearchModel, new LKDSearchModel(App, null), App.PresentationModel.ELLSearchModel, updated, true);
			SearchModelIf<EKP, EKL> rows = prseUpdatedPage.FilteredModel;
			Platform.Print("price updates (list " + stats.wstPrseUpdatedEKLId.toPlainString() + "): " + rows.size());
			foreach (EKP ekp in rows.List)
			{
				WSTPRSEUpdated u = updated.FirstOrDefault(p => p.wstId.Equals(ekp.WST0.id));
				string F(double? d) => d.HasValue ? d.Value.ToString("0.00", CultureInfo.InvariantCulture) : "-";
				Platform.Print("  " + ekp.BSTNr + " " + ekp.Name + " | " + ekp.WST0.lifname + " | was " + F(u?.PrseSoll) + " | now " + F(ekp.WST0.prse) + " " + ekp.WST0.wrgcode);
			}
		}
	}
}
