/*
 * Declares a network-address type whose static lookups and both properties return null, so callers
 * must handle null; the public hostName field is not read by the HostName property.
 */
using System;

namespace com.selriro.brarivan.j2pcl.net
{
    public class InetAddress
    {
        public string hostName;
        public static InetAddress anyLocalAddress()
        {
            return null;
        }
        public static InetAddress getByName(String hostname)
        {
            return null;
        }


        public virtual string HostName
        {
            get
            {
                return null;
            }
        }

        public virtual string HostAddress
        {
            get
            {
                return null;
            }
        }
    }
}
