namespace com.selriro.brarivan.cloud.beans
{
	/**
	 * The paradigm is, that the receiver of an event has the responsibility to subscribe as a listener at the source and
	 * the source has all the responsibility to hold such a listener.
	 */
	public interface IObservedBrarivanDataBeanPropertyChannel
	{
		void ObservedPropertyChanged(BrarivanDataBeanIf source, string property, object value);
	}
}
