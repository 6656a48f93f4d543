/*
 * Extends the generic search model for BSP items under a BST parent. When splitting is enabled
 * both at construction and for the call, addAll puts a BSPHeader before each item whose Group
 * differs from the last non-empty Group. It then passes that list and a chosen selection to the
 * base model. The other methods run on the filled List and insert extra rows in place.
 */
using System;
using System.Collections.Generic;
using android.text;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.lists
{
    public class BSPSearchModel : DefaultSearchModel<BSP, BST>
    {
        public bool HideBSPTInfo { get; set; }

        /// <summary>
        /// Marks the help topic as shown once per instance, even though addBSPTInfoHelp can insert
        /// the help row again on later calls.
        /// </summary>
        private bool BSPTINFO_HELP_01Set;

        private bool IsSupportWGRSplitting { get; set; }

        /// <summary>
        /// Starting value for the previous group, so the first item with a non-empty Group gets a
        /// header unless its Group is exactly this text.
        /// </summary>
        private const string dummySectionName = "$$$$dummy$$$$";

        public BSPSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext, bool supportWGRSplitting) : base(foodApp, _dataBeanContext)
        {
            IsSupportWGRSplitting = supportWGRSplitting;
        }

        public void addAll(ICollection<BSP> asList, BSP selected, BST pk, bool splitWgr)
        {
            if (!IsSupportWGRSplitting)
            {
                base.addAll(asList, selected, pk);
                return;
            }

            if (splitWgr == false)
            {
                base.addAll(asList, selected, pk);
                return;
            }

            J2CVector<BSP> bspList = new J2CVector<BSP>();


            IEnumerator<BSP> it = asList.GetEnumerator();
            String prevSectionName = dummySectionName;
            int secNr = 0;
            // Only a real item is kept as the selection. A null, remark or header selection is
            // replaced below by the first item that opens a group, so with groups [A, A, B] and no
            // selection, the first A item is selected.
            BSP pId = (selected != null && !selected.RemarkOrHeader) ? selected : null;

            while (it.MoveNext())
            {
                // Ungrouped items get no header and leave prevSectionName unchanged. With groups
                // A, empty, A, the second A item therefore gets no new header.
                if (TextUtils.isEmpty(it.Current.Group))
                {
                    bspList.Add(it.Current);
                }
                else if (it.Current.Group.Equals(prevSectionName))
                {
                    bspList.Add(it.Current);
                }
                else
                {
                    prevSectionName = it.Current.Group;
                    // The header carries the running section number and the quick-order type, id
                    // and name of the item that opens the group.
                    bspList.Add(new BSPHeader(secNr, it.Current, it.Current.quickOrderGrpType, it.Current.quickOrderGrpId, it.Current.quickOrderGrpName));
                    bspList.Add(it.Current);
                    if (pId == null)
                    {
                        pId = it.Current;
                    }
                    secNr++;
                }
            }
            base.addAll(bspList, pId, pk);
        }

        public void expandBSPTInfo()
        {
            // Walks backwards so each insert at i shifts only items already visited. The info row
            // goes before its item, which moves to i+1 and is not visited again.
            for (int i = List.Count - 1; i >= 0; i--)
            {
                BSP bsp = getItem(i);
                if (bsp.RemarkOrHeader)
                    continue;
                if (!bsp.HasBSPTInfoValue)
                    continue;
                List.Insert(i, new BSPTInfo(FoodAppUtils.nextUniqueID(), bsp));
            }
        }

        public void addBSPTInfoHelp()
        {
            if (HideBSPTInfo)
                return;
            if (!getFoodApp().PresentationModel.isHelpScreenRequired(FoodAppHelpTopics.HELP_BSPTINFO_HELP_01))
                return;
            // foundEditable becomes true at the first non-null item that is not a remark or
            // header, not unavailable and not deleted. If an item with IsBSPTInfoEditable1 comes
            // first, the loop stops with false and no help row is added.
            Boolean foundEditable = false;
            foreach (BSP bsp in List)
            {
                if (bsp != null)
                {
                    if (bsp.IsBSPTInfoEditable1)
                    {
                        break;
                    }
                    else if (!bsp.RemarkOrHeader && !bsp.IsUnavailable && !bsp.IsDeleted)
                    {
                        foundEditable = true;
                        break;
                    }
                }
            }
            if (!foundEditable)
                return;

            if (!BSPTINFO_HELP_01Set)
            {
                getFoodApp().PresentationModel.setHelpScreenShown(FoodAppHelpTopics.HELP_BSPTINFO_HELP_01);
                BSPTINFO_HELP_01Set = true;
            }


            // The help row goes to the top on every call that passes the checks above, whether or
            // not BSPTINFO_HELP_01Set was already true.
            List.Insert(0, new BSPTHelp(FoodAppUtils.nextUniqueID(), FoodAppHelpTopics.HELP_BSPTINFO_HELP_01, getFoodApp().Resources.getString("help_bsptinfo_help_01")));
        }

        public void addBSPTDeletedOrUnavailableInfo()
        {
            // Only the first qualifying item gets a notice, inserted just before it. Deleted is
            // tested before unavailable. Breaking straight after Insert stops the foreach over the
            // List it just changed.
            foreach (BSP bsp in List)
            {
                if (bsp != null)
                {
                    if (bsp.IsDeleted && bsp.Added2BasketME > 0)
                    {
                        List.Insert(getItemPos(bsp), new BSPTHelp(FoodAppUtils.nextUniqueID(), FoodAppInfoTopics.INFO_BSPT_DELETED, getFoodApp().Resources.getString("info_bsptdeleted_01")));
                        break;
                    }
                    else if (bsp.IsUnavailable && bsp.Added2BasketME > 0)
                    {
                        List.Insert(getItemPos(bsp), new BSPTHelp(FoodAppUtils.nextUniqueID(), FoodAppInfoTopics.INFO_BSPT_UNAVAILABLE, getFoodApp().Resources.getString("info_bsptunavailable_01")));
                        break;
                    }
                }
            }
        }
    }
}
