namespace com.selriro.brarivan.cloud.beans
{
	public enum DataBeanMenuActionEvent
	{
		/**
         * Standard case: The databean has been swithed left.
         */
		LEFT_CELL_SWIPED,
		// other names the screens use for the same left swipe
		LEFTCELL_SWIPED = LEFT_CELL_SWIPED, LEFT_SWIPE_MENU = LEFT_CELL_SWIPED, ON_LEFT_SWIPE_CELL = LEFT_CELL_SWIPED,
		/**
         * The databean has been long-clicked.
         */
		LONGCLICK_ACTION
	}
}
