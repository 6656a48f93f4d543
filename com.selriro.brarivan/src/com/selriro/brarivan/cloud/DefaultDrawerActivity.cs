/*
 * Abstract DefaultActivity subclass with only a protected constructor and no added behavior.
 */
namespace com.selriro.brarivan.cloud {
	public abstract class DefaultDrawerActivity : DefaultActivity {

		protected DefaultDrawerActivity() : base() {
		}

		
	}
}
