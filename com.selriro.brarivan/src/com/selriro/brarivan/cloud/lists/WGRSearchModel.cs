/*
 * Search model for WGR items under an LST parent that also carries query criteria: an article
 * search text and two grouping settings.
 */
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.cloud.lists
{
    public class WGRSearchModel : DefaultSearchModel<WGR, LST>
    {
        public WGRSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext)
            : base(foodApp, _dataBeanContext)
        {
        }

		/**
		 * custom Query criteria
		 */
		public virtual string ArtSearch {
			get { 
				return artSearch;
			}
			// Null is stored as an empty string, so readers never get null.
			set {
				if (value == null) {
					value = "";
				}
				artSearch = value;
			}
		}
		private string artSearch = "";
        /**
		 * custom search criteria
		 */
        public bool IsGrouped
        {
            get;
            set;
        }
        /**
		 * custom search criteria
		 */
        public int PSWGrouped
        {
            get;
            set;
        }
    }
}
