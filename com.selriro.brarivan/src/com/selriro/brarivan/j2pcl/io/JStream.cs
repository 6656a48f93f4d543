/*
 * Delegates every Stream member to one wrapped stream, which subclasses reach through getStream.
 * Disposing a JStream also disposes the wrapped stream, unless a subclass overrides Dispose the
 * way ByteArrayOutputStream does to keep its buffer readable.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	/// <summary>
	/// The base of the Java streams: a System.IO.Stream that hands each call on to the stream it wraps.
	/// </summary>
	public class JStream : Stream
	{
		private readonly Stream stream;

		public JStream(Stream stream)
		{
			this.stream = stream;
		}

		public Stream getStream()
		{
			return stream;
		}

		public override bool CanRead => stream.CanRead;
		public override bool CanSeek => stream.CanSeek;
		public override bool CanWrite => stream.CanWrite;
		public override long Length => stream.Length;

		public override long Position
		{
			get { return stream.Position; }
			set { stream.Position = value; }
		}

		public override void Flush()
		{
			stream.Flush();
		}

		/// <summary>
		/// Returns what the wrapped stream returns, 0 at its end; InputStream.read turns that into
		/// -1.
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			return stream.Read(buffer, offset, count);
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			return stream.Seek(offset, origin);
		}

		public override void SetLength(long value)
		{
			stream.SetLength(value);
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			stream.Write(buffer, offset, count);
		}

		protected override void Dispose(bool disposing)
		{
			// The wrapped stream is disposed only on explicit disposal, not from a finalizer.
			if (disposing)
			{
				stream.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
