/*
 * Adds two list-shaping steps to the EKP search model: a no-results notice and a POSME help row.
 * Both scan List, skipping null and remark or header rows, then insert an EKPHelp with a fresh
 * unique ID at position 0. Calling either twice inserts a second row.
 */
using System;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.lists
{
    public class EKPSearchModel : DefaultSearchModel<EKP, EKL>
    {
        /// <summary>
        /// Per-instance guard so setHelpScreenShown runs only on the first insertion, while the
        /// help row itself is inserted on every qualifying call.
        /// </summary>
        private bool EKPPOSME_HELP_01Set;

        public EKPSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }

        /// <summary>
        /// Returns true after inserting the notice only when no non-null row is a real row, which
        /// includes an empty list; a blank token uses the generic text, else the trimmed token
        /// replaces {0}.
        /// </summary>
        public bool addNoResultsInfo(string searchtoken)
        {
            // set up infotopic
            bool ok = true;
            foreach (var ekp in List)
            {  // 1row might be remark or header
                if ((ekp != null) && !ekp.RemarkOrHeader)
                {
                    ok = false;
                    break;
                }
            }
            if (!ok)
            {
                return false;
            }

            // no results (add an inform to the list)
            List.Insert(0, new EKPHelp(FoodAppUtils.nextUniqueID(), FoodAppInfoTopics.INFO_EKP_NO_RESULTS, string.IsNullOrWhiteSpace(searchtoken) ? getFoodApp().Resources.getString("info_ekpnoresults_01") : getFoodApp().Resources.getString("info_ekpnoresults_x_01").Replace("{0}", searchtoken.Trim())));
            return true;
        }

        /// <summary>
        /// Inserts help only in edit mode, while the presentation model still requires that topic,
        /// and when at least one real row is POSME.
        /// </summary>
        public void addEKPPOSMEInfoHelp(bool isbspmeedit)
        {
            if (!isbspmeedit)
            {
                return;
            }

            // help required, for example type EKP-POSME product ?
            if (!getFoodApp().PresentationModel.isHelpScreenRequired(FoodAppHelpTopics.HELP_EKPPOSME_HELP_01))
            {
                return;
            }

            // there is no EKPPOSME-productEKP rows to show help
            bool ok = false;
            foreach (var ekp in List)
            {
                if ((ekp != null) && !ekp.RemarkOrHeader && (ekp.IsPosME))
                {
                    ok = true;
                    break;
                }
            }
            if (!ok)
            {
                return;
            }

            if (!EKPPOSME_HELP_01Set)
            {
                getFoodApp().PresentationModel.setHelpScreenShown(FoodAppHelpTopics.HELP_EKPPOSME_HELP_01);
                EKPPOSME_HELP_01Set = true;
            }

            // add help title
            List.Insert(0, new EKPHelp(FoodAppUtils.nextUniqueID(), FoodAppHelpTopics.HELP_EKPPOSME_HELP_01, getFoodApp().Resources.getString("help_ekpposme_help_01")));
        }
    }
}
