/*
 * A server event carries its type and request properties. An RPCInvoker reports it finished with a
 * success flag, and callers can await it through wait with a millisecond timeout.
 * ServerEventListener receives events.
 */
using System.Threading.Tasks;

namespace com.selriro.brarivan.app.transfer
{
    using com.selriro.brarivan.j2pcl.lang;

    using weldedex.brarivan.transfer;

    public interface ServerEvent
    {
        ServerEventType EventType { get; }
        Property[] RequestProperties { get; }
        void finished(RPCInvoker ainvoker, bool success);

        System.Threading.Tasks.Task<ServerEvent> wait( RPCInvoker ainvoker, long timeoutInMillis);

        bool Success { get; }

        bool IsFinished { get; }
    }

    public interface ServerEventListener
    {
        void handleServerEvent(ServerEvent e);
    }
}
