using com.selriro.brarivan.j2pcl.io;
using System.Xml.Linq;

namespace com.selriro.brarivan.org.w3c.dom
{
    /**
    * Defines the API to obtain DOM Document instances from an XML document.
    *
    * @since JSR 172
    */
    public abstract class DocumentBuilder
    {
        public virtual XDocument parse(InputStream @is)
        {
            return XDocument.Load(@is);
        }

        public virtual XDocument parse(string xml)
        {
            return XDocument.Parse(xml);
        }
    }
}
