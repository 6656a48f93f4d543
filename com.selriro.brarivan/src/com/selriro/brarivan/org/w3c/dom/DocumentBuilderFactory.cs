namespace com.selriro.brarivan.org.w3c.dom
{
    /// <summary>
    /// Abstract factory for DOM builders; newInstance returns a new DefaultDocumentBuilderFactory
    /// on each call.
    /// </summary>
    public abstract class DocumentBuilderFactory
    {
        public abstract DocumentBuilder newDocumentBuilder();

        public static DocumentBuilderFactory newInstance()
        {
            return new DefaultDocumentBuilderFactory();
        }
    }
}
