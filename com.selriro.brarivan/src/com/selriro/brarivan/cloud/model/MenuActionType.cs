/*
 * Menu entry kinds; COMMAND is 0 and therefore the default.
 */
namespace com.selriro.brarivan.cloud.model
{
	public enum MenuActionType
	{
		COMMAND = 0,
		SEPARATOR = 1
	}
}
