/*
 * Completion flag for one server request. finished records the outcome once and wakes all threads
 * waiting on this object, and wait blocks a caller until that happens or the timeout passes.
 */
using System;

namespace com.selriro.brarivan.app.transfer
{
	using weldedex.brarivan.transfer;

		public class DefaultServerEvent : AbstractServerEvent, ServerEvent
		{
			private bool isfinished;
			private bool issuccess;

			public DefaultServerEvent(weldedex.brarivan.transfer.Property[] aprops, ServerEventType atype) : base(aprops, atype)
			{
			}

			public virtual bool Success
			{
				get
				{
					lock (this)
					{
						// Reports success only after finished has been called with true.
						return isfinished && issuccess;
					}
				}
			}

			public virtual bool IsFinished
			{
				get
				{
					lock (this)
					{
						return isfinished;
					}
				}
			}

			public virtual void finished(RPCInvoker ainvoker, bool success)
			{
				lock (this)
				{
					// Only the first call counts; later calls cannot change the recorded outcome.
					if (isfinished)
					{
						return;
					}
					this.issuccess = success;
					isfinished = true;
					System.Threading.Monitor.PulseAll(this);
				}
			}

            private async System.Threading.Tasks.Task<ServerEvent> wait0(weldedex.brarivan.transfer.RPCInvoker ainvoker, long timeoutInMillis)
            {
				lock (this)
				{
					if (isfinished)
					{
						return this;
					}
					// Blocks the calling thread in the lock until PulseAll or the timeout; this is
					// returned either way, so callers check IsFinished to tell the two apart.
					System.Threading.Monitor.Wait(this, TimeSpan.FromMilliseconds(timeoutInMillis));
					return this;
				}
			}

			public async System.Threading.Tasks.Task<ServerEvent> wait(weldedex.brarivan.transfer.RPCInvoker ainvoker, long timeoutInMillis)
			{
				long start = DateTimeHelperClass.CurrentUnixTimeMillis();
				ServerEvent result = await wait0(ainvoker,timeoutInMillis);
				return result;
			}

		}
	
}
