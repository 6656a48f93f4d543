/*
 * Exposes the data-bean context that an object is bound to.
 */
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.beans
{
	public interface IBrarivanDataBeanBindable
	{
		IBrarivanDataBeanContext DataBeanContext { get; }
	}
}
