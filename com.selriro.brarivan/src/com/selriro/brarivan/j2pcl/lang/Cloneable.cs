namespace com.selriro.brarivan.j2pcl.lang
{
	/// <summary>
	/// Marks a class whose instances may be cloned (java.lang.Cloneable).
	/// </summary>
	public interface Cloneable
	{
	}
}
