using System;

namespace com.selriro.brarivan.cloud.model
{
	/// <summary>
	/// Ein Menue-Eintrag fuer eine Bean: das Server-Event, welches er ausloest (Id), was er tut (Descriptor) und
	/// der angezeigte Text (Label).
	/// </summary>
	public class FoodAppMenueAction : IFoodAppMenueAction
	{
		private readonly ServerEventType4FoodApp id;
		private readonly MenuActionDescriptor descriptor;
		private readonly string label;

		public FoodAppMenueAction(ServerEventType4FoodApp aid, MenuActionDescriptor adescriptor, string alabel)
		{
			this.id = aid;
			this.descriptor = adescriptor;
			this.label = alabel;
		}

		public virtual string Label
		{
			get
			{
				return label;
			}
		}

		public virtual Object Id
		{
			get
			{
				return id;
			}
		}

		public virtual MenuActionDescriptor Descriptor
		{
			get
			{
				return descriptor;
			}
		}

		public virtual MenuActionType ActionType
		{
			get
			{
				return MenuActionType.COMMAND;
			}
		}
	}
}
