/*
 * Implemented by the five Default services to expose creation and intent handling.
 */
namespace com.selriro.brarivan.services
{

	public interface RemoteService
	{
		void onCreate();

		void onHandleIntentPub(android.content.Intent intent);
	}
}
