/*
 * Binds DefaultSearchModel to LGS for both type arguments and adds a filter id with two derived
 * flags.
 */
using System;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class LGSSearchModel : DefaultSearchModel<LGS, LGS> {
		public LGSSearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
		
		public BigDecimal SELECTED_FILTER_ID { get; set; }
		
		/// <summary>
		/// Both flags re-read SELECTED_FILTER_ID on each get, so they follow every set.
		/// </summary>
		public bool isAll { get { return SELECTED_FILTER_ID == null; } }
		public bool isNone { get { return BigDecimal.ZERO.Equals (SELECTED_FILTER_ID); } }
	}

}
