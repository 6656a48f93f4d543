/*
 * Loads BSP4MNC items into the base search model and can insert a header item before each new
 * group name. Splitting happens only when both the constructor flag and the per-call splitWgr are
 * true. Otherwise the list and selection go to the base model unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using android.text;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.lists
{
    public class BSP4MNCSearchModel : DefaultSearchModel<BSP4MNC, MNC>
    {
        
        /// <summary>
        /// Set once in the constructor and checked before the per-call flag on every addAll.
        /// </summary>
        private bool IsSupportWGRSplitting { get; set; }

        public BSP4MNCSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext, bool supportWGRSplitting) : base(foodApp, _dataBeanContext)
        {
            IsSupportWGRSplitting = supportWGRSplitting;
        }

        public void addAll(ICollection<BSP4MNC> asList, BSP4MNC selected, MNC pk, bool splitWgr)
        {
            if (!IsSupportWGRSplitting)
            {
                base.addAll(asList, selected, pk);
                return;
            }
            if (!splitWgr)
            {
                base.addAll(asList, selected, pk);
                return;
            }
            J2CVector<BSP4MNC> l = new J2CVector<BSP4MNC>();
            IEnumerator<BSP4MNC> i = asList.GetEnumerator();
            // The sentinel start value makes the first named item open a group. grpId numbers the
            // headers from 0.
            var grpName = "$$$$dummy$$$$";
            var grpId = 0;
            // A header item can't stay selected, so a header passed in is dropped and a later
            // default may replace it.
            BSP4MNC theSelect = ((selected != null) && (selected.RemarkOrHeader == false)) ? selected : null;

            while (i.MoveNext())
            {
                // Items with an empty or null group name get no header and leave grpName as it
                // was. For g1, "", g1, only the first item gets a header.
                if (TextUtils.isEmpty(i.Current.quickOrderGrpName))
                {
                    l.Add(i.Current);
                    continue;
                }

                // Only consecutive runs are merged. For g1, g2, g1, three headers are inserted
                // because the name changes each time.
                if (i.Current.quickOrderGrpName.Equals(grpName))
                {
                    l.Add(i.Current);
                    continue;
                }
                grpName = i.Current.quickOrderGrpName;
                // The header is built from the current item's group type, id and name, with the
                // running grpId as its first argument. It goes directly before that item.
                l.Add(new BSP4MNC(grpId, i.Current, i.Current.quickOrderGrpType, i.Current.quickOrderGrpId, i.Current.quickOrderGrpName, true));
                l.Add(i.Current);
                // With no usable selection, the first item that opens a group becomes selected.
                // Ungrouped items before it are never chosen this way.
                if (theSelect == null)
                {
                    theSelect = i.Current;
                }
                grpId++;
            }

            // The list with headers and the adjusted selection replace the originals in the base
            // call.
            base.addAll(l, theSelect, pk);
        }

    }
}
