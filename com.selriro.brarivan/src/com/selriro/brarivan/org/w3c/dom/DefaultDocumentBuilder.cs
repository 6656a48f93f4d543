namespace com.selriro.brarivan.org.w3c.dom
{
    /// <summary>
    /// DOM builder that adds no members to the base parser.
    /// </summary>
    public class DefaultDocumentBuilder : DocumentBuilder
    {
    }
}
