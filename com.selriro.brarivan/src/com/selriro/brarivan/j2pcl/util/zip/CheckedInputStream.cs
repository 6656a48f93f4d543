/*
 * Filter input stream over a .NET Stream, adding no checksum logic.
 */
using com.selriro.brarivan.j2pcl.io;
using System.IO;

namespace com.selriro.brarivan.j2pcl.util.zip
{
    public class CheckedInputStream : FilterInputStream
    {
        public CheckedInputStream(Stream _stream) : base(_stream)
        {
        }
    }
}
