namespace com.selriro.brarivan.j2pcl.net
{
    /// <summary>
    /// Proxy type; NO_PROXY is one shared instance created once.
    /// </summary>
    public class Proxy
    {
        public readonly static Proxy NO_PROXY = new Proxy();
    }
}
