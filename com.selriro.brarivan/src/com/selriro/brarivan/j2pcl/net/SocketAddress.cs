/*
 * Abstract, serializable base for socket addresses, with no members.
 */
using com.selriro.brarivan.j2pcl.io;

namespace com.selriro.brarivan.j2pcl.net
{
    public abstract class SocketAddress : Serializable
    {
    }
}
