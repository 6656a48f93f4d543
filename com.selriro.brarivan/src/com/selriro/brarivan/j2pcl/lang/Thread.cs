/*
 * Java's Thread.sleep: blocks the calling thread for the given milliseconds.
 */
namespace com.selriro.brarivan.j2pcl.lang
{
	public static class Thread
	{
		public static void sleep(long millis)
		{
			System.Threading.Thread.Sleep((int)millis);
		}
	}
}
