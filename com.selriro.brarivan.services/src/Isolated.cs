/*
 * Builds a T with its parameterless constructor and passes intents to it as an IsolatedWorker.
 */
namespace com.selriro.brarivan.services
{
	using System;

	public sealed class Isolated<T> : IDisposable, IsolatedWorker where T : MarshalByRefObject
	{

		private T _value;

		public Isolated(string appname)
		{
			this._value = Activator.CreateInstance<T>();
		}

		public DefaultIntentSerializable OnHandleIntent(DefaultIntentSerializable i)
		{
			// T must implement IsolatedWorker, or the as-cast yields null and this call throws
			// NullReferenceException.
			return (this._value as IsolatedWorker).OnHandleIntent(i);
		}

		public T Value
		{
			get
			{
				return this._value;
			}
		}

		public void Dispose()
		{
		}
	}
}
