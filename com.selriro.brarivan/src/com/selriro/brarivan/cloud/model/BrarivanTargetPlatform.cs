/*
 * Target platforms; Other is 0 and the default value.
 */
namespace com.selriro.brarivan.cloud.model
{
    public enum BrarivanTargetPlatform
    {
        Other,
        iOS,
        Android,
        WinPhone,
        Windows
    }
}
