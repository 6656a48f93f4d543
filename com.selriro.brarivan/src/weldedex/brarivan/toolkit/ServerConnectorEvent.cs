/*
 * Holds the outcome of one RPC call: an event id, the request properties, a success flag and an
 * optional exception. These values are set by the constructors and exposed through read-only
 * properties.
 */
using System;
using weldedex.brarivan.transfer;

namespace weldedex.brarivan.toolkit
{
    public class ServerConnectorEvent : RPCEvent
    {
        internal String eventID;

        internal bool returnOk;
        
        internal Property[] requests;

        internal Exception rpcException;
        public ServerConnectorEvent()
		{
		}
        public ServerConnectorEvent(String aEventID, Property[] aReqList, bool isReturnOk)
		{
			eventID = aEventID;
			returnOk = isReturnOk;
			requests = aReqList;
			rpcException = null;
		}

        /// <summary>
        /// Supplying an exception always marks the event as failed.
        /// </summary>
        public ServerConnectorEvent(String aEventID, Property[] aReqList, Exception aException)
		{
			eventID = aEventID;
			returnOk = false;
			requests = aReqList;
			rpcException = aException;
		}
        public virtual bool ReturnOk
        {
            get
            {
                return returnOk;
            }
        }
        public virtual Property[] Requests
        {
            get
            {
                return requests;
            }
        }
        public virtual Exception RpcException
        {
            get
            {
                return rpcException;
            }
        }
        public virtual String EventID
        {
            get
            {
                return eventID;
            }
        }

        // ----------------------------------------------------------------------
        // ---- toString() --
        // ----------------------------------------------------------------------

        public override String ToString()
        {
            // The text depends only on whether an exception is set, not on returnOk, so an event
            // built with isReturnOk false and no exception still prints OK.
            return "ID:" + eventID + ", " + (rpcException != null ?
                "EXC=" + rpcException :
                    " OK");
        }
    }
}
