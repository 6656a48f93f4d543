namespace com.selriro.brarivan.j2pcl.util
{
	/// <summary>
	/// java.util.ArrayList: the same list as J2CVector.
	/// </summary>
	public class J2CArrayList<E> : J2CVector<E>
	{
	}
}
