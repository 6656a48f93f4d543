/*
 * Decompresses gzip data by wrapping the given input in a GZipStream before the filter base sees
 * it.
 */
using com.selriro.brarivan.j2pcl.io;
using System.IO.Compression;

namespace com.selriro.brarivan.j2pcl.util.zip
{
    public class GZIPInputStream : InflaterInputStream
    {
        public GZIPInputStream(InputStream @in) : base(new GZipStream(@in, CompressionMode.Decompress))
        {
        }
    }
}
