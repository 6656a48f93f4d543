/*
 * Lets an object expose the FoodApp instance it holds.
 */
using com.selriro.brarivan.cloud.app;

namespace com.selriro.brarivan.android
{
    public interface FoodAppApplication
    {
        FoodApp FoodApp { get; }
    }

}
