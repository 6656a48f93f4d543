namespace com.selriro.brarivan.cloud.beans
{
	public enum DataBeanMenuActionEvent
	{
		/**
         * Standard case: The databean has been swithed left.
         */
		LEFT_CELL_SWIPED
	}
}
