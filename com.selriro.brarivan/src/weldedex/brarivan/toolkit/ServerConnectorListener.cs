/*
 * Extends RPCListener with onReturnFromRPC, which receives a ServerConnectorEvent.
 */
using weldedex.brarivan.transfer;

namespace weldedex.brarivan.toolkit
{
    public interface ServerConnectorListener : RPCListener
    {
        void onReturnFromRPC(ServerConnectorEvent e);
    }

}
