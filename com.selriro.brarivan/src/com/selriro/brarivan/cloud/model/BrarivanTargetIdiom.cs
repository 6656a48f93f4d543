/*
 * Device form factors; Unsupported is 0 and the default, and Phone, Tablet and Desktop follow as
 * 1, 2 and 3.
 */
namespace com.selriro.brarivan.cloud.model
{
    // Mapping to
    // https://developer.xamarin.com/api/type/Xamarin.iOS.UIKit.UIUserInterfaceIdiom/
    // https://msdn.microsoft.com/en-us/library/windows/apps/windows.system.deviceform.aspx

    public enum BrarivanTargetIdiom
    {
        Unsupported,

        Phone,

        Tablet,

        Desktop
    }
}
