/*
 * Parses a single packed statistics response into an EKSStatistics object and hands it to an
 * optional callback. The callback can veto processing before parsing, and it is notified
 * afterwards on every path. The notification receives null if the callback vetoed, if the payload
 * was missing or malformed, or if parsing threw.
 */
using System;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.model;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.cloud.consumer
{
	public abstract class EKSStatisticsConsumer : DataConsumer
	{
		/// <summary>
		/// Lets a caller veto parsing beforehand and receive the outcome afterwards.
		/// </summary>
		public interface Callback
		{
			bool onConsumerPreExecution();
			void onConsumerPostExecution(EKSStatistics aeksstats);
		}
		
		private readonly FoodApp brarivanApp;
		
		/// <summary>
		/// May be null, in which case both hooks are skipped.
		/// </summary>
		private readonly Callback callback;
		
		public EKSStatisticsConsumer(FoodApp brarivanApp, Callback callback)
		{
            this.brarivanApp = brarivanApp;
            this.callback = callback;
            // The single requested property returns an object array that executeResponse unpacks
            // by position.
            this.fieldDefaultResponseProperties = new Property[] {
				new Property("EKS_SELLYREPORT", TypeHelper.TYPEOF_O_A, "EKSREP_GATHER_ALL4MOBILE123")
			};
            this.fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
		}

        public override void executeResponse()
        {
            // Stays null unless every parsing step succeeds, and that is the value the
            // post-execution hook receives.
            EKSStatistics eksstats = null;

            try
            {
                // A veto returns early, but the finally block still calls onConsumerPostExecution
                // with null.
                if (this.callback != null && !this.callback.onConsumerPreExecution())
                    return;

                object[] objektarray = (object[])this.fieldResponseProperties[0].Value;
                // Exactly six parts are expected: three integer strings around an id string, then
                // two tables of string rows.
                if (objektarray == null || objektarray.Length != 6)
                    return;

                // Each numeric part is parsed with 0 passed as the fallback value.
                int rounditems = FoodAppUtils.makeInteger((string)objektarray[0], 0);
                int roundproducts = FoodAppUtils.makeInteger((string)objektarray[1], 0);
                BigDecimal eksid = FoodAppUtils.makeId((string)objektarray[2]);
                int roundposnr = FoodAppUtils.makeInteger((string)objektarray[3], 0);

                string[][] article4basketposition = (string[][])objektarray[4];
                string[][] pricesexvat = (string[][])objektarray[5];
                int pricesexvatlength = pricesexvat.Length;
                int article4basketpositionlength = article4basketposition.Length;
                // One updated-price entry is built per serialized row of part 4.
                WSTPRSEUpdated[] wstprsearray = new WSTPRSEUpdated[article4basketpositionlength];
                EKL[] eklarray = new EKL[pricesexvatlength];
                for (int i = 0, ni = wstprsearray.Length; i < ni; ++i)
                    wstprsearray[i] = WSTPRSEUpdated.fromSerializedString(article4basketposition[i]);
                // Each row of part 5 must hold at least two strings: [0] is the list id and [1]
                // the integer passed to EKL, with fallback 0.
                for (int i = 0, ni = eklarray.Length; i < ni; ++i)
                    eklarray[i] = new EKL(FoodAppUtils.makeId(pricesexvat[i][0]), 
                                          null, null, null, null, null, null, null, FoodAppUtils.makeInteger(pricesexvat[i][1], 0), null, null, null);
                eksstats = new EKSStatistics(rounditems, roundproducts, roundposnr, wstprsearray, eksid, eklarray);
            }
            catch (System.Exception e)
            {
                // Exceptions such as a failed cast on a malformed part are reported, and the hook
                // then receives null.
                this.brarivanApp.handleException(e);
            }
            finally
            {
                if (this.callback != null)
                    this.callback.onConsumerPostExecution(eksstats);
            }
        }
	}
}
