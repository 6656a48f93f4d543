/*
 * An activity that only passes the app to the DefaultXamarinActivity constructor.
 */
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public class MyDummyActivity : DefaultXamarinActivity
    {
        public MyDummyActivity(FoodApp sellyapp) : base(sellyapp)
        {
        }
    }
}
