/*
 * Reads a sbyte array, uncopied, through a read-only MemoryStream.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	public class ByteArrayInputStream : InputStream
	{
		public ByteArrayInputStream(sbyte[] buf) : base(new MemoryStream((byte[])(object)buf, false))
		{
		}
	}
}
