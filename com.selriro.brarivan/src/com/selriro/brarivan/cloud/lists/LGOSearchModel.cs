/*
 * Binds DefaultSearchModel to LGO for both type arguments, with a settable filter id and two flags
 * read from it.
 */
using System;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.lists {
	public class LGOSearchModel : DefaultSearchModel<LGO, LGO> {
		public LGOSearchModel (FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base (foodApp, _dataBeanContext){ }
		
		public BigDecimal SELECTED_FILTER_ID { get; set; }
		
		public bool isAll { get { return SELECTED_FILTER_ID == null; } }
		/// <summary>
		/// Setting the id to BigDecimal.ZERO makes isNone true and isAll false; setting null makes
		/// isAll true.
		/// </summary>
		public bool isNone { get { return BigDecimal.ZERO.Equals (SELECTED_FILTER_ID); } }
	}

}
