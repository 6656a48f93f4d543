namespace com.selriro.brarivan.j2pcl.io
{
	/// <summary>
	/// Marks a class whose instances may be serialized (java.io.Serializable).
	/// </summary>
	public interface Serializable
	{
	}
}
