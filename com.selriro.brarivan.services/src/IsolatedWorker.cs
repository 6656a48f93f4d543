/*
 * The contract Isolated<T> calls on its wrapped instance to handle intents.
 */
namespace com.selriro.brarivan.services
{
	public interface IsolatedWorker
	{
		DefaultIntentSerializable OnHandleIntent(DefaultIntentSerializable i);
	}
}
