
/*
 * Abstract DefaultActivity subtype whose only addition is one public string constant.
 */
namespace com.selriro.brarivan.cloud
{
    public abstract class LoginActivity2 : DefaultActivity {
        
        public const string ACTIVITY_LOGINS_EXCEEDED = "activity.login2.login.trials.exceeded";


        protected LoginActivity2() {
        }

    
    
    }
}
