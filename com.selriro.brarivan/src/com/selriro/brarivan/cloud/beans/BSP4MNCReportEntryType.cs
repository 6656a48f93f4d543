/*
 * Kinds of report entry; the values are unassigned, so UNSPECIFIED is 0 and the default.
 */
namespace com.selriro.brarivan.cloud.beans
{
    public enum BSP4MNCReportEntryType
    {
        UNSPECIFIED,
        COMPLETED,
        STARTED,
        MESSAGE,
        COMPLAINS_REPORTED,
        PLB_REPORTED
    }
}
