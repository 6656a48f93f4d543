namespace android.graphics
{
	/*
	 A colour as one ARGB value.
	 */
	public struct Color
	{
		public static readonly Color White = new Color(unchecked((int)0xFFFFFFFF));

		public readonly int argb;

		public Color(int argb)
		{
			this.argb = argb;
		}
	}
}
