/*
 * Passes the address and invoker unchanged to URLConnection, adding nothing else.
 */
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.j2pcl.net
{
    public class HttpURLConnection : URLConnection
    {
        public HttpURLConnection (URL aurl, RPCInvoker ainvoker) : base(aurl, ainvoker)
        {
        }
    }
}
