/*
 * Abstract activity base that adds only a protected constructor to DefaultActivity.
 */
namespace com.selriro.brarivan.cloud
{
	public abstract class DashboardActivity :  DefaultActivity
	{

		protected DashboardActivity()
		{
		}

		
	}
}
