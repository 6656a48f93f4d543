/*
 * I/O exception for malformed URLs, built either without a message or with a detail message.
 */
using System;
using com.selriro.brarivan.j2pcl.io;

namespace com.selriro.brarivan.j2pcl.net
{
    public class MalformedURLException : IOException
    {
        public MalformedURLException()
        {
        }
        public MalformedURLException(String msg) : base(msg)
        {
        }
    }
}
