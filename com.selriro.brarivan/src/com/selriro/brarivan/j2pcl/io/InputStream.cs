using System.IO;
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.j2pcl.io
{
	/// <summary>
	/// java.io.InputStream over a System.IO.Stream: read gives -1 at the end of the stream.
	/// </summary>
	public abstract class InputStream : JStream, Closeable
	{
		protected InputStream(Stream stream) : base(stream)
		{
		}

		public virtual int read(sbyte[] buf)
		{
			int n = Read((byte[])(object)buf, 0, buf.Length);
			return n <= 0 && buf.Length > 0 ? -1 : n;
		}

		public virtual void close()
		{
			Dispose();
		}
	}
}
