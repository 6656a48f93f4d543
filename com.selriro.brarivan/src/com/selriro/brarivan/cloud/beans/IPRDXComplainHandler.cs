/*
 * Handler called with beans as objects, the menu-action handler and the action that triggered the
 * complaint.
 */
using System;
using System.Collections.Generic;

using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.beans
{
    public interface IPRDXComplainHandler
    {
        void OnComplain4PRDX(IList<Object> beans, IDataBeanMenuActionHandler handler, IFoodAppMenueAction beanaction);
    }
}
