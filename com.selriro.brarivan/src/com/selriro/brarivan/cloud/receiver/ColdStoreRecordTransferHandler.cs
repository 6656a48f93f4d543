/*
 * Single callback that gives an implementer a BSPSearchModel of cold-store records.
 */
using com.selriro.brarivan.cloud.lists;

namespace com.selriro.brarivan.cloud.receiver
{
    public interface ColdStoreRecordTransferHandler {
		void onColdStoreRecordsFound( BSPSearchModel bspModel);
	     
	}

}
