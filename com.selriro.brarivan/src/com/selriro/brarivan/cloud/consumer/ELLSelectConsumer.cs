/*
 * Handles the server's answer to a supplier selection. It resolves the returned supplier, parses
 * its customer table, picks the preferred customer entry and makes that supplier the selected one
 * in the supplier model. Subclasses receive either onELLSelectedOnServer with the result, or
 * onConsumerFailed when selection never completed. ELLSelectConsumer4APP supplies both hooks with
 * empty bodies.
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
	/// <summary>
	/// Concrete variant whose success and failure hooks do nothing, so only the model update takes
	/// effect.
	/// </summary>
	public class ELLSelectConsumer4APP : ELLSelectConsumer
	{
		public ELLSelectConsumer4APP(FoodApp brarivanApp) : base(brarivanApp)
		{
		}
		
		protected internal override void onELLSelectedOnServer(LIF alif, LKD alkd, bool expectationFailed)
		{
		}
		
		protected internal override void onConsumerFailed()
		{
		}
	}

    public abstract class ELLSelectConsumer : DataConsumer
    {
        private readonly FoodApp brarivanApp;

        public ELLSelectConsumer(FoodApp brarivanApp)
        {
            this.brarivanApp = brarivanApp;
            // Slots 0, 1 and 5 carry single values: the supplier id, the branch id and the
            // preferred customer id. The other slots are parallel customer arrays.
            this.fieldDefaultResponseProperties = new Property[]
			{
				new Property("SUPPLIER", TypeHelper.TYPEOF_S, "LIF_ID_ALL")
				,new Property("SUPPLIER", TypeHelper.TYPEOF_S, "ZLF_ID_ALL")
                ,new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "CUSTNR_LIST")
                ,new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "CUSTNR_INFO")
                ,new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "LKD_ID")
                ,new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S, "LKD_ID")
                ,new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "CUSTNR_PIN")
                ,new Property("CUSTOMER_SELLYORDER", TypeHelper.TYPEOF_S_A, "LFK_ID_ALL")
			};
            this.fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
        }

        public override void executeResponse()
        {
            // Stays true, which triggers onConsumerFailed in the finally block, until the model
            // update has completed.
            bool modelhaschanged = true;
            // Becomes true only when a different supplier was already selected before this answer
            // arrived.
            bool expectedFailed = false;
            try
            {
                BigDecimal lifid = FoodAppUtils.getBigDecimal(this.fieldResponseProperties[0].Value);
                BigDecimal branchid = FoodAppUtils.getBigDecimal(this.fieldResponseProperties[1].Value);
                string[] lkdids = (string[])this.fieldResponseProperties[2].Value;
                string[] lkdnames = (string[])this.fieldResponseProperties[3].Value;
                BigDecimal[] lkdpins = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[4].Value);
                BigDecimal preferredlkdid = FoodAppUtils.getBigDecimal(this.fieldResponseProperties[5].Value);
                string[] lfknrs = (string[])this.fieldResponseProperties[6].Value;
                BigDecimal[] lfkpins = FoodAppUtils.getBigDecimalArray(this.fieldResponseProperties[7].Value);
                // Looked up from the model's list before the id check, using the returned id and
                // branch.
                LIF receivedLIF = LIF.instance(lifid, branchid, this.brarivanApp.PresentationModel.ELLSearchModel.List);
                LIF oldLIF = this.brarivanApp.PresentationModel.ELLSearchModel.Selected;
                // A missing or zero supplier id returns with the flag still true, so
                // onConsumerFailed runs.
                if (lifid == null || BigDecimal.ZERO.Equals(lifid))
                    return;
                // With no previous selection, the flag stays false.
                if (oldLIF != null && !oldLIF.Equals(receivedLIF))
                    expectedFailed = true;
                // Fills the supplier's customer table and returns the entry chosen by the
                // preferred id. It becomes the current customer, and then the supplier becomes the
                // model's selection.
                LKD preferredLKD = LIF.readLKDTable4LIF(receivedLIF, lkdids, lkdnames, lkdpins, lfknrs, lfkpins, preferredlkdid);
                receivedLIF.CurrentlySelectedLKD = preferredLKD;
                this.brarivanApp.PresentationModel.ELLSearchModel.Selected = receivedLIF;
                // Cleared before the success hook, so an exception thrown inside that hook is
                // reported but does not also call onConsumerFailed.
                modelhaschanged = false;
                this.onELLSelectedOnServer(receivedLIF, preferredLKD, expectedFailed);
            }
            catch (System.Exception e)
            {
                this.brarivanApp.handleException(e);
            }
            finally
            {
                // Reached after early returns and after exceptions thrown before the model update.
                if (modelhaschanged)
                    this.onConsumerFailed();
            }
        }

        /// <summary>
        /// Called once the selection is stored; expectationFailed reports that another supplier had
        /// been selected beforehand.
        /// </summary>
        protected internal abstract void onELLSelectedOnServer(LIF alif, LKD alkd, bool expectationFailed);

        /// <summary>
        /// Called when the answer was empty, or when parsing or the update threw before the
        /// selection was stored.
        /// </summary>
        protected internal abstract void onConsumerFailed();
    }
}
