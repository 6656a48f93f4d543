/*
 * Runnable that accepts an RPCRunnableListener through a write-only property.
 */
using com.selriro.brarivan.j2pcl.lang;


namespace weldedex.brarivan.transfer
{
    public interface RPCRunnable : Runnable
    {
        RPCRunnableListener RPCRunnableListener { set; }
    }
}
