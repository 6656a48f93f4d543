/*
 * RPC outcome exposing a Boolean success flag and an Exception property.
 */
using System;

using weldedex.brarivan.toolkit;

namespace weldedex.brarivan.transfer
{
    public interface RPCEvent
    {
        Exception RpcException { get; }
        Boolean ReturnOk { get; }
    }

}
