// Stand-in for the phone host's page of the list articles whose price changed (not in the repo).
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

		// price updates of the articles in lists
		// open priceupdates: the dashboard's page of the list articles whose price changed (the price-change list, id in the
		// price statistics), filtered by the page to the selected supplier's selected account and the changed prices
		private void PriceUpdatesCommands()
		{
			pages["priceupdates"] = w => OpenPriceUpdatesPage();
		}

		private void OpenPriceUpdatesPage()
		{
			Prepare().startEKP0PrseUpdatedActivity(new Intent(App, typeof(EKP0PrseUpdatedActivity)), null);
			Platform.Settle();
			if (!OnPage(typeof(EKP0PrseUpdatedActivity)))
			{
				return;
			}
			// the page's accounts are those of the selected supplier, the selected one preselected
			LIF lif = App.PresentationModel.ELLSearchModel.Selected;
			LKDSearchModel lkds = new LKDSearchModel(App, null);
			lkds.addAll(lif?.LKDs ?? new LKD[0], null, lif);
			lkds.Selected = lif?.CurrentlySelectedLKD;
			EKSStatistics stats = App.PresentationModel.EKSStatistics;
			prseUpdatedPage = new WST7ViewDetails4EKP0PrseUpdatedTransaction(App, null, typeof(EKP0PrseUpdatedActivity), "price updates", false,
				App.PresentationModel.EKL0SearchModel, lkds, App.PresentationModel.ELLSearchModel, new J2CVector<WSTPRSEUpdated>(stats.wstPrseUpdatedList), false);
			Platform.CurrentPage.Closed += prseUpdatedPage.commit;
			SearchModelIf<EKP, EKL> rows = prseUpdatedPage.FilteredModel;
			Platform.Settle();
			Platform.Print("price updates (list " + stats.wstPrseUpdatedEKLId.toPlainString() + ", " + lif?.name + " " + lkds.Selected?.nr + "): " + rows.size());
			foreach (EKP ekp in rows.List)
			{
				Platform.Print("  " + ekp.BSTNr + " " + ekp.Name + " | " + ekp.WST0.lifname + " | now " + ekp.WST0.prse + " " + ekp.WST0.wrgcode + " | change " + stats.getDiff4Article(ekp) + "%");
			}
		}
	}
}
