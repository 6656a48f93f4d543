using com.selriro.brarivan.j2pcl.io;

namespace com.selriro.brarivan.j2pcl.util.zip
{
    /// <summary>
    /// I/O exception for zip errors, created with or without a message.
    /// </summary>
    public class ZipException : IOException
    {
        public ZipException()
        {
        }
        public ZipException(string s) : base(s)
        {
        }
    }
}
