/*
 * Looks up a content type string for a given file name.
 */
using System;

using weldedex.brarivan.toolkit;

namespace com.selriro.brarivan.j2pcl.net
{
    public interface FileNameMap {
        String getContentTypeFor(String fileName);
    }
}
