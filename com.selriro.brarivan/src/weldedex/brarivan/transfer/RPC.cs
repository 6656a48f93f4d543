/*
 * Posts a Container through an RPCInvoker with an RPCListener and returns a Container; dismiss is
 * a separate operation.
 */
using weldedex.brarivan.transfer;
using com.selriro.brarivan.j2pcl.net;



namespace weldedex.brarivan.transfer
{
    public interface RPC
    {
        void dismiss();
        Container postContainer(RPCInvoker applet, Container objs, RPCListener rpcListener);
    }
}
