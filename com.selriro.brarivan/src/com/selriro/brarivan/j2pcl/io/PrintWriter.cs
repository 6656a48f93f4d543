/*
 * Wraps a MessageWriter and can flush it or print an exception chain. For each exception it prints
 * the source and text, then every Data entry as key=value, then the inner exception after a
 * "caused by:" line.
 */
using System;
using com.selriro.brarivan.j2pcl.lang;
using weldedex.brarivan.http.client;


namespace com.selriro.brarivan.j2pcl.io
{
    public class PrintWriter
    {
        MessageWriter messageWriter;
        private bool p;

        public PrintWriter(MessageWriter messageWriter, bool p) 
        {
            this.messageWriter = messageWriter;
            this.p = p;
        }

        internal void flush()
        {
            messageWriter.flush();
        }



        internal void printStackTrace(Exception exception)
        {

            // Holding the lock keeps one chain's lines together. The recursive call re-enters the
            // same lock, which a Monitor allows on the same thread.
            lock (messageWriter)
            {
                messageWriter.WriteLine("[" + exception.Source + "] " + exception.ToString());
                if (exception.Data != null)
                {
                    foreach (var key in exception.Data.Keys)
                    {
                        messageWriter.WriteLine(key + "=" + exception.Data[key]);
                    }
                }
                if (exception.InnerException != null)
                {
                    messageWriter.WriteLine("caused by:");
                    printStackTrace(exception.InnerException);
                }
            }

        }
    }
}
