namespace com.selriro.brarivan.cloud.app
{
	/// <summary>
	/// The parameters handed to an action that BrarivanGUIRunnable runs on the GUI thread.
	/// </summary>
	public interface IGUIRunnableParameters
	{
	}
}
