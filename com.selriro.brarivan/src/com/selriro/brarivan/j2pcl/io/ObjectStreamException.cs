/*
 * IOException subtype for object stream errors, with or without a message. Only same-assembly code
 * or subclasses can construct it.
 */
namespace com.selriro.brarivan.j2pcl.io
{
	public class ObjectStreamException : IOException
	{
	   private const long serialVersionUID = 7260898174833392607L;

	  protected internal ObjectStreamException(string classname) : base(classname)
	  {
	  }

	  protected internal ObjectStreamException() : base()
	  {
	  }
	}

}
