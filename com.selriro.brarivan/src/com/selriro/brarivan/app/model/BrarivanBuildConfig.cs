/*
 * Empty sealed class with only a public no-argument constructor.
 */
namespace com.selriro.brarivan.app.model
{
	public sealed class BrarivanBuildConfig
	{

		public BrarivanBuildConfig()
		{
			
		}
	}
}
