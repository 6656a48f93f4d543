/*
 * Java's IOException for the Java-style streams, with an optional message and cause.
 */
using System;

namespace com.selriro.brarivan.j2pcl.io
{
	public class IOException : Exception
	{
		public IOException()
		{
		}

		public IOException(string message) : base(message)
		{
		}

		public IOException(string message, Exception cause) : base(message, cause)
		{
		}
	}
}
