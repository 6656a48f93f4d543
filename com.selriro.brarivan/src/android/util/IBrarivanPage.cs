namespace android.util
{
	/// <summary>
	/// A page of the GUI, as the host's page creator opens it for an activity type.
	/// </summary>
	public interface IBrarivanPage
	{
	}
}
