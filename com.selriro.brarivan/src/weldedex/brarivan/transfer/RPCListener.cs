/*
 * Failure callbacks for an RPC, each given the RPCEvent: network exception, backend exception,
 * invalidated session, or no network available.
 */
using weldedex.brarivan.transfer;



namespace weldedex.brarivan.transfer
{
    public interface RPCListener
    {
        void onNetworkException(RPCEvent rpcevent);
        void onBackendException(RPCEvent rpcevent);
        void onSessionInvalidated(RPCEvent rpcevent);
        void onNoNetworkAvailable(RPCEvent rpcevent);
    }
}
