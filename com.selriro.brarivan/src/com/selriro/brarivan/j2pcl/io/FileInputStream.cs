/*
 * Opens an existing file for reading; a missing file throws here.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	public class FileInputStream : InputStream
	{
		public FileInputStream(File file) : base(new FileStream(file.getPath(), FileMode.Open, FileAccess.Read))
		{
		}
	}
}
