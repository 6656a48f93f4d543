/*
 * Single operation that shows a document at a URL, with an extra string parameter.
 */
using System;

using weldedex.brarivan.toolkit;

namespace weldedex.brarivan.toolkit
{
    public interface BrarivanAppletContext {

	void showDocument(com.selriro.brarivan.j2pcl.net.URL url, String parameter);
    }

}
