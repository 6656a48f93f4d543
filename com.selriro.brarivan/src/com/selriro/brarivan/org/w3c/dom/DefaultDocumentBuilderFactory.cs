namespace com.selriro.brarivan.org.w3c.dom
{
    /// <summary>
    /// Factory whose only job is creating DefaultDocumentBuilder instances.
    /// </summary>
    public class DefaultDocumentBuilderFactory : DocumentBuilderFactory
    {
        public override DocumentBuilder newDocumentBuilder()
        {
            return new DefaultDocumentBuilder();
        }
    }
}
