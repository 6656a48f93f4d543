/*
 * Callback that hands implementers the ReportQUERY whose report period entities changed.
 */
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface BrarivanReportObserver
    {
        void onNotifyReportPeriodEntitiesChanged(ReportQUERY aquery);
    }
}
