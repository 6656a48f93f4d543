/*
 * An input stream that passes each call to the given stream.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	public class FilterInputStream : InputStream
	{
		public FilterInputStream(Stream stream) : base(stream)
		{
		}
	}
}
