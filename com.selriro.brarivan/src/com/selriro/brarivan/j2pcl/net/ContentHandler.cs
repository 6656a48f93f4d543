namespace com.selriro.brarivan.j2pcl.net
{
    /// <summary>
	/// The abstract superclass of all content handlers. Content handlers are
	/// responsible for generating the local format of a resource corresponding to
	/// its <code>MIME type</code>.
	/// </summary>
	public abstract class ContentHandler
	{
	}
}
