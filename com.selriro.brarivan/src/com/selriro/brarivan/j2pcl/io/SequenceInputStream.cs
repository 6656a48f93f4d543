/*
 * InputStream subclass that only passes its Stream to the base constructor.
 */
using System.IO;
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.j2pcl.io
{
	public class SequenceInputStream : InputStream
	{
		public SequenceInputStream(Stream _stream) : base(_stream)
		{
		}
	}
}
