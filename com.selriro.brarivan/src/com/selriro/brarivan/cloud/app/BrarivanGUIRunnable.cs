using System;
using com.selriro.brarivan.j2pcl.lang;

namespace com.selriro.brarivan.cloud.app
{
	/// <summary>
	/// Runs an action with its parameters on the GUI thread of the app.
	/// </summary>
	public class BrarivanGUIRunnable : Runnable
	{
		private readonly Action<IGUIRunnableParameters> action;
		private readonly IGUIRunnableParameters parameters;

		private BrarivanGUIRunnable(Action<IGUIRunnableParameters> action, IGUIRunnableParameters parameters)
		{
			this.action = action;
			this.parameters = parameters;
		}

		public virtual void run()
		{
			action(parameters);
		}

		public static void Execute(FoodApp app, Action<IGUIRunnableParameters> action, IGUIRunnableParameters parameters)
		{
			app.RunOnUIThread(new Runnable[] { new BrarivanGUIRunnable(action, parameters) });
		}
	}
}
