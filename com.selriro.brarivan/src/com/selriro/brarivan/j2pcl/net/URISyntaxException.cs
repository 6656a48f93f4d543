using System;

namespace com.selriro.brarivan.j2pcl.net
{
    /// <summary>
    /// Exception for URI syntax errors, created only without a message.
    /// </summary>
    public class URISyntaxException : Exception
    {
        public URISyntaxException()
        {
        }
    }
}
