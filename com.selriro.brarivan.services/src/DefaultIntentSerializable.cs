/*
 * Wraps an Android Intent so it can pass through IsolatedWorker.OnHandleIntent as an argument and
 * result.
 */
namespace com.selriro.brarivan.services
{

	public class DefaultIntentSerializable
	{
		private const long serialVersionUID = -975051995628031699L;
		private readonly android.content.Intent intent;

		public DefaultIntentSerializable(android.content.Intent aintent)
		{
			intent = aintent;
		}


		/// <summary>
		/// Returns the stored reference, not a copy.
		/// </summary>
		public virtual android.content.Intent createIntent()
		{
			return this.intent;
		}
	}

}
