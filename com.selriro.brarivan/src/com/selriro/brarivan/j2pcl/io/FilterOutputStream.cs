/*
 * An output stream that passes each call to the given stream.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	public class FilterOutputStream : OutputStream
	{
		public FilterOutputStream(Stream stream) : base(stream)
		{
		}
	}
}
