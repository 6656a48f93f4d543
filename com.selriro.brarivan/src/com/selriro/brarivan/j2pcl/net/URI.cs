/*
 * Adapts System.Uri to a Java-style URI API, adding ordering, an external-form string and file and
 * protocol accessors over the parsed Uri data.
 */
using System;
using com.selriro.brarivan.j2pcl.io;

using Uri = System.Uri;

namespace com.selriro.brarivan.j2pcl.net
{
    public class URI : Uri, IComparable<URI>, Serializable
    {
        public URI(URI uri, string @string) : base(uri, @string)
        {
        }
        public URI(String @string) : base(@string)
        {
        }
        public virtual int CompareTo(URI o)
        {
            // Orders by the absolute URI text after safe unescaping, compared with the current
            // culture's rules, so the result can differ between cultures.
            return Compare(this, o, UriComponents.AbsoluteUri, UriFormat.SafeUnescaped, StringComparison.CurrentCulture);
        }
        public virtual string toExternalForm()
        {
            return AbsoluteUri;
        }

        /// <summary>
        /// Returns only the path part, so query and fragment are not included.
        /// </summary>
        public virtual string File
        {
            get
            {
                return AbsolutePath;
            }
        }

        public virtual string Protocol
        {
            get
            {
                return Scheme;
            }
        }
    }
}
