
/*
 * Abstract DefaultActivity subtype adding two public string constants and no behaviour.
 */
namespace com.selriro.brarivan.cloud
{
    public abstract class LoadingActivity : DefaultActivity
    {
        
    
        /// <summary>
        /// Being const, both are readable without any instance.
        /// </summary>
        public const string ACTIVITY_PEEK_NEXT_INTENT = "activity.loading.peek.next.intent";
        public const string ACTIVITY_SWITCH_TO_INTENT = "activity.loading.switch.to.intent";
        
        
        protected LoadingActivity()
        {
            
        }
        
        
    }
}
