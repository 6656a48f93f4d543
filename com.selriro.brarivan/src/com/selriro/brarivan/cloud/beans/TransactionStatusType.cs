/*
 * Status severities, valued 0, 1 and 2 in declaration order.
 */
namespace com.selriro.brarivan.cloud.beans
{
	public enum TransactionStatusType
	{
		INFO,
		WARN,
		ERROR
	}
}
