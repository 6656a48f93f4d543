/*
 * Keeps URI's parsing and adds connection opening. Both openConnection overloads end in the same
 * call on the supplied RPCInvoker.
 */
using com.selriro.brarivan.j2pcl.io;
using weldedex.brarivan.transfer;
using System;


namespace com.selriro.brarivan.j2pcl.net
{

	public sealed class URL : URI,Serializable
	{
        #region constructors
		public URL(string @string) : base(@string)
        {

        }

        public URL(URL uri, string @string) : base (uri,@string)
        {

        }
		#endregion constructors

        /// <summary>
        /// The invoker decides which URLConnection subtype is returned.
        /// </summary>
        public URLConnection openConnection(RPCInvoker ainvoker)
        {
            return ainvoker.openConnection(this);
        }

        public URLConnection openConnection(Proxy noProxy, RPCInvoker ainvoker)
        {
            return openConnection(ainvoker);
        }
	}
}
