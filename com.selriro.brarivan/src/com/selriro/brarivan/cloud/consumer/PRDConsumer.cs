/*
 * Builds product search records and, optionally, LRZ records from one response, then passes both
 * to a callback along with a footnote and a baseline string. The constructor fixes nineteen
 * response slots, which executeResponse reads by index as parallel arrays. Each product id becomes
 * an ABO in a local search model, with fallbacks for its image id, manufacturer and EAN code. When
 * processLRZ is set, the code builds LRZ records from the slot-17 ids and the slot-16 names,
 * keeping only names that also appear in the slot-18 list. The finally block delivers whatever the
 * local models hold.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using com.selriro.brarivan.j2pcl.math;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;

namespace com.selriro.brarivan.cloud.consumer 
{
 	public class PRDConsumer : DataConsumer 
 	{
 	    public interface Callback 
 	    {
 	    	void onConsumerExecuted(string footnote, string baseline, ABO[] prd4lrz, LRZ[] lrz4erz);
 	    }
 
 	    private readonly FoodApp brarivanApp;
 	    private readonly Callback callback;
 	    /// <summary>
 	    /// Controls whether LRZ records are built and whether the callback's last argument is an
 	    /// array or null.
 	    /// </summary>
 	    private readonly bool processLRZ;
 	    /// <summary>
 	    /// Used for every product to choose the manufacturer text, so it must be non-null whenever
 	    /// products are returned.
 	    /// </summary>
 	    private readonly ERZ selectedERZ;
 
 	    public PRDConsumer(FoodApp brarivanApp, Callback callback, bool processLRZ, ERZ selectedERZ)
 	    {
 	    	this.brarivanApp = brarivanApp;
 	    	this.callback = callback;
 	    	this.processLRZ = processLRZ;
 	    	this.selectedERZ = selectedERZ;
 
 	    	fieldDefaultResponseProperties = new Property[] 
 	    	{
 	    	    new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "ENV_MODULEFOOTNOTE"), 
 	    	    new Property("ENVIRONMENT", TypeHelper.TYPEOF_S, "ENV_BASELINE"), 
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_PRD_ID"),        // prdid
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_PIC_ID"),        // picid
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_ERZ_ID"),        // erzid
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_ARTNR"),         // artnr
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_NAME"),          // name
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_MARKE"),         // lariname
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_GRUPPE"),        // group
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_HERSTELLER"),    //manufacturer
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_PUG_NAME"),      // puglari
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_PRD_EAN13"),     // prdean13
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_PRD_EAN13E"),     // prdean13
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_MRK_ID"),        // brandid
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_ERG_MRK_PIC_ID"),
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "MRK_PIC_ID"),
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "MRK_NAME"),        // brandname
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "MRK_ID"),        // brandid
 	    	    new Property("PRD_PRINS", TypeHelper.TYPEOF_S_A, "SUCHE_PRODUKT_MARKE")
 	    	};
 	    	fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
 	    }
 
 	    public override void executeResponse()
 	    {
 	    	string footnote = null;
 	    	string baseline = null;
 	    	// Local models gather the records, and the finally block converts their lists to
 	    	// arrays, so records added before an exception are still delivered.
 	    	ABOSearchModel prils = new ABOSearchModel(brarivanApp, null);
 	    	LRZ4ERZSearchModel lerzsm = new LRZ4ERZSearchModel(brarivanApp, null);
 	    	try
 	    	{
 	    		
 	    		footnote = (string) fieldResponseProperties[0].Value;
 	    		baseline = (string) fieldResponseProperties[1].Value;
 	    		BigDecimal [] PRD_IDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[2].Value);
 	    		BigDecimal [] PIC_IDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[3].Value);
 	    		BigDecimal [] ERZxIDs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[4].Value);
 	    		string [] ERZxARTNRs = (string []) fieldResponseProperties[5].Value;
 	    		string [] ERZxNAMEs = (string []) fieldResponseProperties[6].Value;
 	    		string [] PRODUKTMARKEs = (string []) fieldResponseProperties[7].Value;
 	    		string [] PRDxGROUPs = (string []) fieldResponseProperties[8].Value;
 	    		string [] PRDxHERSTELLERs = (string []) fieldResponseProperties[9].Value;
 	    		string [] PUGxNAMEs = (string []) fieldResponseProperties[10].Value;
 	    		string [] EAN13Xs = (string []) fieldResponseProperties[11].Value;
 	    		string [] EAN13XEs = (string []) fieldResponseProperties[12].Value;
 	    		// The values in slots 13 and 15 are converted but discarded. Slot 14 is read next
 	    		// and serves only as the fallback image id.
 	    		FoodAppUtils.getBigDecimalArray(fieldResponseProperties[13].Value);
 	    		BigDecimal [] PRDxPRICEs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[14].Value);
 	    		FoodAppUtils.getBigDecimalArray(fieldResponseProperties[15].Value);
 	    		string [] lrzs = (string [])fieldResponseProperties[16].Value;
 	    		BigDecimal [] erzs = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[17].Value);
 	    		string [] erznames = (string []) fieldResponseProperties[18].Value;
 	    
 	    		// The product id array sets the count, and every other product array is indexed by
 	    		// the same i.
 	    		if (PRD_IDs != null && PRD_IDs.Length != 0)
 	    		{
 	    			// Gives each record its 1-based position in the response, so the third product
 	    			// gets 3.
 	    			int prdcounter = 1;
 	    			for (int i = 0; i < PRD_IDs.Length; i++)
 	    			{
 	    				// The image id is slot 3 unless it is null or zero: PIC 0 with slot 14
 	    				// equal to 77 gives 77. The manufacturer becomes the selected ERZ's name
 	    				// when the ids match, otherwise slot 9.
 	    				ABO prdrecord = new ABO(
 	    					PRD_IDs[i], ERZxNAMEs[i], null, null, null, 
 	    					(PIC_IDs[i] != null && !BigDecimal.ZERO.Equals(PIC_IDs[i]) ? PIC_IDs[i] : PRDxPRICEs[i]), 
 	    					(selectedERZ.id.Equals(ERZxIDs[i]) ? selectedERZ.name : PRDxHERSTELLERs[i]),
 	    					ERZxARTNRs[i], PRDxGROUPs[i], PUGxNAMEs[i], null, 0L, prdcounter, PRODUKTMARKEs[i], ERZxIDs[i]);
 	    				prdrecord.NotYetChecked = true;
 	    				// Falls back to the slot-12 code when the slot-11 code is null, empty or
 	    				// whitespace.
 	    				prdrecord.EAN13 = (!string.IsNullOrWhiteSpace(EAN13Xs[i]) ? EAN13Xs[i] : EAN13XEs[i]);
 	    				
 	    				prils.add(prdrecord, false);
 	    				prdcounter++;
 	    			}
 	    		}
 	    		
 	    		if (processLRZ) 
 	    		{
 	    			if (erzs != null && erzs.Length != 0 && erznames != null && erznames.Length != 0) 
 	    			{
 	    				for (int i = 0; i < erzs.Length; i++)
 	    				{
 	    					// The loop runs to the id count in slot 17 but also indexes the
 	    					// slot-16 names, and a record is added only for a non-blank name found
 	    					// in the slot-18 list.
 	    					if (!string.IsNullOrWhiteSpace(lrzs[i]) && erznames.Contains(lrzs[i])) 
 	    					{
 	    						LRZ lrzrecord = new LRZ(erzs[i], lrzs[i]);
 	    						lerzsm.add(lrzrecord, false);
 	    					}
 	    				}
 	    			}
 	    		}
 	    	}
 	    	catch(Exception e)
 	    	{
 	    		brarivanApp.handleException(e);
 	    	}
 	    	finally
 	    	{
 	    		
 	    		if (callback != null) 
 	    		{
 	    			// Footnote and baseline stay null if reading failed before them, and the LRZ
 	    			// array is null whenever processLRZ is false.
 	    			callback.onConsumerExecuted(footnote, baseline, prils.List.ToArray(), (processLRZ ? lerzsm.List.ToArray() : null));
 	    		}
 	    	}
 	    }
 	}
}
