/*
 * An IOException for interrupted input or output, optionally with a message.
 */
namespace com.selriro.brarivan.j2pcl.io
{
	public class InterruptedIOException : IOException
	{
		public InterruptedIOException()
		{
		}

		public InterruptedIOException(string message) : base(message)
		{
		}
	}
}
