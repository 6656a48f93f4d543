/*
 * Splits written text into messages: each flush moves the buffered text into a list and empties
 * the buffer, and readers copy the list out, optionally clearing it, under a lock on this
 * instance.
 */
using System;
using System.Text;
using com.selriro.brarivan.j2pcl.io;
using com.selriro.brarivan.j2pcl.util;

namespace weldedex.brarivan.http.client
{
	public class MessageWriter : StringWriter
	{
		private J2CVector<string> messages;

		public MessageWriter() : base()
		{
			this.messages = new J2CVector<string>();
		}

		virtual public void  clear()
		{
			lock (this)
			{
				this.messages.Clear();
			}
		}

		virtual public string[] Messages
		{
			get
			{
				lock (this)
				{
					return getMessages(true);
				}
			}
			
		}

		public virtual string[] getMessages(bool clearflag)
		{
			lock (this)
			{
				// Returns null, not an empty array, when nothing has been flushed.
				if (this.messages.Count <= 0)
					return null;
				string[] msgs = new string[messages.Count];
				this.messages.CopyTo(msgs);
				if (clearflag)
					clear();
				return msgs;
			}
		}

		public override void  flush()
		{
			lock (this)
			{
                StringBuilder buffer = this.GetStringBuilder();
				// An empty buffer adds no message, so repeated flushes add nothing.
				if (buffer.Length > 0)
				{
					this.messages.Add(buffer.ToString());
					buffer.Clear();
					buffer.Length = 0;
				}
				base.flush();
			}
		}
	}
}
