/*
 * Socket address type that adds no members to SocketAddress.
 */
namespace com.selriro.brarivan.j2pcl.net
{
    public class InetSocketAddress : SocketAddress
    {
    }
}
