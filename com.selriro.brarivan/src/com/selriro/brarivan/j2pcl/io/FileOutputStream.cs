/*
 * Creates the file, or empties an existing one, for writing.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	public class FileOutputStream : OutputStream
	{
		public FileOutputStream(File file) : base(new FileStream(file.getPath(), FileMode.Create, FileAccess.Write))
		{
		}
	}
}
