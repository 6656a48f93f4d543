using System;
using com.selriro.brarivan.j2pcl.io;

namespace com.selriro.brarivan.j2pcl.net
{
    /// <summary>
    /// I/O exception for unknown hosts; the host text, when given, becomes the message.
    /// </summary>
    public class UnknownHostException : IOException
    {
        public UnknownHostException(String host) : base(host)
        {
        }
        public UnknownHostException() : base()
        {
        }
    }
}
