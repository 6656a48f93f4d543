/*
 * Menu action with a label, an object id, a descriptor and a command-or-separator type.
 */
using System;

namespace com.selriro.brarivan.cloud.model
{
	public interface IFoodAppMenueAction
	{
		string Label { get; }

		Object Id { get; }

		MenuActionDescriptor Descriptor { get; }

		MenuActionType ActionType { get; }
	}
}
