/*
 * Abstract Java-style output stream over a wrapped Stream; flush, close and write map onto the
 * base Stream methods.
 */
using System;
using System.IO;
using com.selriro.brarivan.j2pcl.lang;
namespace com.selriro.brarivan.j2pcl.io
{


	using CharSequence = com.selriro.brarivan.j2pcl.lang.CharSequence;

	public abstract class OutputStream : JStream, Closeable, Flushable
	{
		protected internal OutputStream(Stream _stream) : base(_stream)
		{
		}
		
		public virtual void flush()
		{
			base.Flush();
		}
		public virtual void close()
		{
			base.Dispose();
		}
		public virtual void write(sbyte[] buf, int i, int count)
		{
			// The sbyte array is reinterpreted as byte[] through an object cast, a reference
			// conversion the runtime allows, so no copy is made.
			base.Write((byte[])(object)buf, i, count);
		}
		public virtual void write(int b)
		{
			// Only the low 8 bits are written; for example, 300 becomes 44.
			base.WriteByte(unchecked((byte)b));
		}
		public virtual void write(sbyte[] buff)
		{
			write(buff, 0, buff.Length);
		}
	}

}
