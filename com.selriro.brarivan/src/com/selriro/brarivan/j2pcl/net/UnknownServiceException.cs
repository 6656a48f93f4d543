using System;
using com.selriro.brarivan.j2pcl.io;

namespace com.selriro.brarivan.j2pcl.net
{
    public class UnknownServiceException : IOException
    {
        public UnknownServiceException() : base()
        {
        }
        /// <summary>
        /// Create a <code>UnknowServiceException</code> with the specified <i>detail</i> message.
        /// </summary>
        /// <param name="msg"> detail message
        /// 
        /// @since JDK1.1 </param>
        public UnknownServiceException(String msg) : base(msg)
        {
        }
    }
}
