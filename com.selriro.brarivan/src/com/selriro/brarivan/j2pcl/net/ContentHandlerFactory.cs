/*
 * Factory contract that maps a MIME type string to a ContentHandler.
 */
using System;

using weldedex.brarivan.toolkit;

using com.selriro.brarivan.j2pcl.net;

namespace com.selriro.brarivan.j2pcl.net
{
    public interface ContentHandlerFactory {
    
        ContentHandler createContentHandler(String mimetype);
    }
}
