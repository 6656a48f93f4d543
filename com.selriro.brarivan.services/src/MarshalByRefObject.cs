/*
 * The local base that AppDomain and the Isolated<T> constraint resolve to.
 */
namespace com.selriro.brarivan.services
{
	public abstract class MarshalByRefObject
	{
		public abstract object InitializeLifetimeService();
	}
}
