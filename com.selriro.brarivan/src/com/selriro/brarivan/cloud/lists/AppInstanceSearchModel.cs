/*
 * Creates a search model over AppInstance that starts with one placeholder instance, which is also
 * its parent key, added and selected.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.lists
{
    public class AppInstanceSearchModel : DefaultSearchModel<AppInstance, AppInstance>
    {
        public AppInstanceSearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
            AppInstance dummy = new AppInstance();
            clear(dummy);
            add(dummy, true);
        }
    }
}
