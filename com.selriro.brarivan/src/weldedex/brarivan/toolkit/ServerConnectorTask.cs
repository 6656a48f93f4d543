using System;
using com.selriro.brarivan.app.transfer;
using weldedex.brarivan.transfer;


namespace weldedex.brarivan.toolkit
{
    
    public class ServerConnectorTask
    {
        internal readonly RPCInvoker applet;
        internal readonly Property[] request;
        internal readonly Property[] response;
        internal readonly Object cont;
        internal readonly Object[] skipit;
        internal readonly IfDataConsumer[] consumer;
        internal readonly int runmode;

        internal readonly RPCListener rpclistener;

        internal readonly ServerEvent serverevent;

        /// <param name="aApplet">The RPCInvoker</param>
        /// <param name="aRequest">The RPC transfer request for the server</param>
        /// <param name="aResponse">The formally instantiated response array</param>
        /// <param name="aConsumer">the vector of consumers</param>
        /// <param name="arunmode">The runmode of this task</param>
        internal ServerConnectorTask(RPCInvoker aApplet, Property[] aRequest, Property[] aResponse, IfDataConsumer[] aConsumer, int arunmode, RPCListener arpclistener, ServerEvent aServerEvent)
        {
            applet = aApplet;
            request = aRequest;
            response = aResponse;
            cont = null;
            skipit = null;
            consumer = aConsumer;
            runmode = arunmode;
            rpclistener = arpclistener;
            serverevent = aServerEvent;
        }
    }
}
