namespace com.selriro.brarivan.j2pcl.net
{
	/// <summary>
	/// java.net.URLStreamHandler: the type URLStreamHandlerFactory returns; no members are called.
	/// </summary>
	public abstract class URLStreamHandler
	{
	}
}
