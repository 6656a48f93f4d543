/*
 * Filter output stream over a .NET Stream, adding no compression logic.
 */
using com.selriro.brarivan.j2pcl.io;
using System.IO;

namespace com.selriro.brarivan.j2pcl.util.zip
{
    public class DeflaterOutputStream : FilterOutputStream
    {
        public DeflaterOutputStream(Stream _stream) : base(_stream)
        {
        }
    }
}
