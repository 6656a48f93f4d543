/*
 * Interrupted-I/O exception for socket timeouts; both constructors pass straight to the base
 * class.
 */
using System;
using com.selriro.brarivan.j2pcl.io;

namespace com.selriro.brarivan.j2pcl.net
{
    public class SocketTimeoutException : InterruptedIOException
    {
        public SocketTimeoutException(String msg) : base(msg)
        {
        }
        public SocketTimeoutException() : base()
        {
        }
    }
}
