/*
 * Selectable bean: it supplies labels and an int image id for a Context, and it flags remark or
 * header rows.
 */
using android.content;

namespace com.selriro.brarivan.cloud.beans
{
    public interface SelectableDataBean : BrarivanDataBeanIf
    {
        bool RemarkOrHeader { get; }

        string getSecondarySelectionLabel(Context ctx);
        string getPrimarySelectionLabel(Context ctx);

        int getPrimarySelectionImage(Context ctx);
    }
}
