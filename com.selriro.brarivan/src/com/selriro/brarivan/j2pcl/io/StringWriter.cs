/*
 * In-memory string writer that adds a Java-style lowercase flush calling Flush. Flush is sealed,
 * so the two stay the same operation.
 */
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.j2pcl.io
{
    public class StringWriter : System.IO.StringWriter
    {
		public sealed override void Flush()
		{
			base.Flush();
		}

		public virtual void flush()
		{
			Flush();
		}

		public StringWriter() : base( )
		{
		}
    }


}
