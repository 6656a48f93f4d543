/*
 * Writes bytes to a file and puts the platform line separator, read from system properties, in
 * place of a line feed byte. The swap happens only for a single int write or for the first byte of
 * an array write.
 */
using com.selriro.brarivan.j2pcl;
using com.selriro.brarivan.j2pcl.io;
using com.selriro.brarivan.j2pcl.lang;


namespace weldedex.brarivan.toolkit
{
    public class LineSeparatorOutputStream : FileOutputStream
    {
        internal string separator = SystemX.getProperty("line.separator");
        public LineSeparatorOutputStream(File aFile)
            : base(aFile)
        {
        }
        /// <exception cref="com.selriro.brarivan.j2pcl.io.IOException"/>
        public override void write(sbyte [] b)
        {
            // Only element zero is checked, so later line feeds pass through unchanged. For
            // example, {10, 65, 10} writes the separator bytes, then 65, then a raw 10.
            if (b != null && b.Length != 0 && b[0] == 10)
            {
                base.write(StringHelperClass.GetBytes(separator));
                base.write(b, 1, b.Length - 1);
            }
            else
            {
                base.write(b);
            }
        }
        /// <exception cref="com.selriro.brarivan.j2pcl.io.IOException"/>
        public override void write(int b)
        {
            if (b == 10)
            {
                base.write(StringHelperClass.GetBytes(separator));
            }
            else
            {
                base.write(b);
            }
        }
    }
}
