/*
 * Extends the EKL search model with one LKD reference that callers set and read back through
 * CurrentLKD.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class EKLSearchModel4LKD : EKLSearchModel
    {

        private LKD currentLKD;

        public EKLSearchModel4LKD(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
        {
        }

        /// <summary>
        /// Plain pass-through with no checks, so null is stored as given.
        /// </summary>
        public virtual LKD CurrentLKD
        {
            get
            {
                return currentLKD;
            }
            set
            {
                this.currentLKD = value;
            }
        }
    }
}
