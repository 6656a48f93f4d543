/*
 * Abstract Java-style character writer declaring flush, close and append, plus a lock object for
 * subclasses to synchronize on.
 */
using System;

using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.j2pcl.io
{

	public abstract class Writer : Appendable, Closeable, Flushable
	{
		public abstract void flush();

		public abstract void close();

		public abstract Appendable append(char c);

		public abstract Appendable append(CharSequence csq, int start, int end);
	
		public abstract Appendable append(CharSequence csq);

		protected internal object @lock;

		protected internal Writer()
		{
			// By default the writer locks on itself.
			@lock = this;
		}

		protected internal Writer(object @lock)
		{
			if (@lock == null)
			{
				// A null lock is rejected at construction, so later lock statements never get
				// null.
				throw new NullReferenceException();
			}
			this.@lock = @lock;
		}
	}

}
