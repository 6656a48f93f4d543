/*
 * Writes gzip-compressed data through a GZipStream and skips a flush when no bytes were written
 * since the last flush.
 */
using com.selriro.brarivan.j2pcl.io;
using System.IO.Compression;

namespace com.selriro.brarivan.j2pcl.util.zip
{
    public class GZIPOutputStream : DeflaterOutputStream
    {
        private bool flushOnce = true;
        private bool flushedYet;
        private readonly GZipStream gs;
        public GZIPOutputStream(OutputStream @out) : base(new GZipStream(@out, CompressionMode.Compress))
        {
            gs = (GZipStream) getStream();
        }
        /// <summary>
        /// With flushOnce set, a second Flush with no data in between returns early; for example,
        /// write 10 bytes, flush, flush again: only the first reaches the stream.
        /// </summary>
        public override void Flush()
        {
            if (flushOnce && flushedYet)
            {
                return;
            }
            flushedYet = true;
            base.Flush();
        }
        sealed override public void Write(byte[] buffer, int offset, int count)
        {
            // A zero-length write leaves the flag set, so it does not re-enable flushing.
            if (count > 0)
            {
                flushedYet = false;
            }
            base.Write(buffer, offset, count);
        }
    }
}
