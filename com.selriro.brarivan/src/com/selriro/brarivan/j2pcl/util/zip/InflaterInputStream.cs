using com.selriro.brarivan.j2pcl.io;
using System.IO;

namespace com.selriro.brarivan.j2pcl.util.zip
{
    /// <summary>
    /// Filter input stream over a .NET Stream, used as the base of GZIPInputStream.
    /// </summary>
    public class InflaterInputStream : FilterInputStream
    {
        public InflaterInputStream(Stream _stream) : base(_stream)
        {
        }
    }
}
