/*
 * IOException subtype with an optional message passed to the base constructor.
 */
namespace com.selriro.brarivan.j2pcl.io
{
   public class UnsupportedEncodingException : IOException
		{
		public UnsupportedEncodingException() : base()
		{
		}

		public UnsupportedEncodingException(string s) : base(s)
		{
		}
	}
}
