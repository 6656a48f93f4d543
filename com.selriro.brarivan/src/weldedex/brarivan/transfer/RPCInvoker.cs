/*
 * Host-side services an RPC relies on: opening and configuring URL connections, error streams,
 * fixed-length streaming, deferred and threaded execution of Runnables, network state, app name
 * and version, a ServletWriter, HTTP header suppression, and exception handling.
 */
using System;

using weldedex.brarivan.toolkit;

using weldedex.brarivan.http.client;

using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.net;
using com.selriro.brarivan.j2pcl.io;


namespace weldedex.brarivan.transfer
{
    public interface RPCInvoker
    {
        void  handleException(Exception  exception);
        URL  CodeBase {get;}
        String getParameter(String  @string);
        /// <summary>
        /// invokeLater and executeThread both take a Runnable, giving two separate scheduling entry
        /// points.
        /// </summary>
        void invokeLater(Runnable  runnable);
        BrarivanAppletContext  AppletContext { get; }
        /// <summary>
        /// Applies connect and read timeouts to one connection and returns a Boolean result.
        /// </summary>
        Boolean setConnectionTimeouts(URLConnection  con, int connectTimeout, int readTimeout);
        InputStream getErrorStream(URLConnection  connection);
        void setFixedLengthStreamingMode(URLConnection  con, int len);
        void handleEvent(Exception  exception);
        Boolean  NetworkConnected {get;}
        Boolean  ConnectedMobile {get;}
        void executeThread(Runnable  runnable);
        String  AppName {get;}
        String  VersionName {get;}
        int VersionCode { get; }
        ServletWriter  ServletWriter {get;}
        URLConnection openConnection(URL  aurl);
        /// <summary>
        /// Pairs with isHttpHeaderDisabled; both are keyed by a header name string.
        /// </summary>
        void disableHttpHeader(String p);
        Boolean isHttpHeaderDisabled(String  p);
    }
}
