/*
 * Extends the EKL0 search model with one LKD reference that callers set and read back through
 * CurrentLKD.
 */
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.lists
{
    public class EKL0SearchModel4LKD : EKL0SearchModel
    {

        private LKD currentLKD;

        public EKL0SearchModel4LKD(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext) : base(foodApp, _dataBeanContext)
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
