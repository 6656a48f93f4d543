/*
 * Binds DefaultSearchModel to LGB and LGO and adds a filter id that two derived flags read.
 */
using System;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class LGBSearchModel : DefaultSearchModel<LGB, LGO> {
		public LGBSearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
		
		public BigDecimal SELECTED_FILTER_ID { get; set; }
		
		public bool isAll { get { return SELECTED_FILTER_ID == null; } }
		/// <summary>
		/// An id such as 5 sets neither flag; only null sets isAll, and BigDecimal.ZERO sets
		/// isNone.
		/// </summary>
		public bool isNone { get { return BigDecimal.ZERO.Equals (SELECTED_FILTER_ID); } }
	}

}
