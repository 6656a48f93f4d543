/*
 * Single callback, onRPCPostExecute, of the listener type that RPCRunnable accepts through its
 * property.
 */
namespace weldedex.brarivan.transfer
{
    public interface RPCRunnableListener
    {
        void onRPCPostExecute();
    }
}
