using System;
using com.selriro.brarivan.j2pcl.io;

namespace com.selriro.brarivan.j2pcl.lang
{
	public static class J2CException
	{
		/// <summary>Writes the exception to the standard error stream (Throwable.printStackTrace()).</summary>
		public static void printStackTrace(Exception exception)
		{
			Console.Error.WriteLine(exception);
		}

		/// <summary>Writes the exception with its causes to the writer (Throwable.printStackTrace(PrintWriter)).</summary>
		public static void printStackTrace(Exception exception, PrintWriter writer)
		{
			writer.printStackTrace(exception);
		}
	}
}
