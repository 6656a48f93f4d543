/*
 * A path string with Java's file checks, answered through System.IO at each call.
 */
using System.IO;

namespace com.selriro.brarivan.j2pcl.io
{
	/// <summary>
	/// java.io.File: a path in the file system.
	/// </summary>
	public class File
	{
		private readonly string path;

		public File(string path)
		{
			this.path = path;
		}

		public File(File parent, string child) : this(Path.Combine(parent.path, child))
		{
		}

		public virtual string getPath()
		{
			return path;
		}

		public virtual bool exists()
		{
			return System.IO.File.Exists(path) || Directory.Exists(path);
		}

		public virtual bool mkdirs()
		{
			if (Directory.Exists(path))
			{
				// False when the directory already exists; otherwise CreateDirectory also makes
				// any missing parents.
				return false;
			}
			Directory.CreateDirectory(path);
			return true;
		}

		public virtual long length()
		{
			// Directories and missing paths give 0.
			return System.IO.File.Exists(path) ? new FileInfo(path).Length : 0L;
		}

		public virtual bool delete()
		{
			// Only files are deleted; a directory or a missing path gives false.
			if (!System.IO.File.Exists(path))
			{
				return false;
			}
			System.IO.File.Delete(path);
			return true;
		}
	}
}
