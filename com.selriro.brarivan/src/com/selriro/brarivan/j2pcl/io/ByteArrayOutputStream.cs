/*
 * Collects written bytes in a growable MemoryStream, 32 bytes to start by default, readable as a
 * sbyte array.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	public class ByteArrayOutputStream : OutputStream
	{
		private readonly MemoryStream buffer;

		public ByteArrayOutputStream() : this(32)
		{
		}

		public ByteArrayOutputStream(int size) : this(new MemoryStream(size))
		{
		}

		private ByteArrayOutputStream(MemoryStream buffer) : base(buffer)
		{
			this.buffer = buffer;
		}

		public virtual sbyte[] toByteArray()
		{
			// ToArray copies, so later writes do not change an array already returned.
			return (sbyte[])(object)buffer.ToArray();
		}

		public virtual int size()
		{
			return (int)buffer.Length;
		}

		/// <summary>Closing has no effect, as in Java: the bytes stay readable.</summary>
		protected override void Dispose(bool disposing)
		{
		}

		public virtual void writeTo(OutputStream @out)
		{
			buffer.WriteTo(@out);
		}
	}
}
