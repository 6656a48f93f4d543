/*
 * Parses a prefixed article search response into a caller-supplied WSTSearchModel and, from the
 * MDTS4KTRL rows, into three fresh side models of suppliers, keywords and product groups. The
 * prefix given to the constructor is put in front of every property name except ART_SEARCH, so one
 * class can serve several response variants. A Callback can cancel parsing before it starts and
 * always receives the list, search word, side models and total row count afterwards. Suppliers are
 * resolved once per LIF id through a local cache, and keywords with the same name are merged by
 * normalizeLRZ.
 */
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;
using System;
using System.Collections.Generic;

namespace com.selriro.brarivan.cloud.consumer
{
	/// <summary>
	/// This is the response consumer for WST7 request 
	/// </summary>
	public class WST7SearchConsumer : DataConsumer
	{
		private readonly FoodApp brarivanApp;
		private readonly WSTSearchModel wstlist;
		private readonly Callback callback;
		/// <summary>
		/// Only in the last cycle is the server's total row count passed on to the callback; other
		/// cycles report 0.
		/// </summary>
		private readonly bool isLastCycle;

		/// <summary>
		/// onConsumerPreExecution returning false stops parsing; onConsumerPostExecution is still
		/// called from the finally block, then with empty side models, a null search word and a row
		/// count of 0.
		/// </summary>
		public interface Callback
		{
			bool onConsumerPreExecution(WSTSearchModel list, bool lastCycle);

			void onConsumerPostExecution(WSTSearchModel list, string _searchword, ELLSearchModel lifmodel, LRZSearchModel lrzmodel, WGRSearchModel wgrmodel, int realRowCount, bool lastCycle);
		}

		public WST7SearchConsumer(FoodApp brarivanApp, WSTSearchModel wstlist, string prefix, Callback callback, bool lastCycle)
		{
			this.brarivanApp = brarivanApp;
			this.wstlist = wstlist;
			this.callback = callback;
			this.isLastCycle = lastCycle;
			// executeResponse reads entries 1 to 25 by position, so reordering this array shifts
			// every read.
			fieldDefaultResponseProperties = new Property[]
			{
				new Property("_WSTXX", TypeHelper.TYPEOF_S, prefix + "INJECT_PARAMS"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_NAME"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "REALROWCOUNT"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "FIRSTROW"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "LIF_NAME"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_PRSE"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_PRSE1"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WRG_CODE"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_PAKE"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_PAKI"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_PAKE1"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_ANZ"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WST_BSTNR"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "PIC_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "PRD_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "VLS_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "VST_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "LIF_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "LST_CODE"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WGR_NAME"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "WRG_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "MDTS4KTRL_AIM_ID"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "MDTS4KTRL_AIM_TYP"),
				new Property("_WSTXX", TypeHelper.TYPEOF_S_A, prefix + "MDTS4KTRL_AIM_BEZ"),
				new Property("SORTIMENT", TypeHelper.TYPEOF_S, "ART_SEARCH")
			};
			fieldResponseProperties = new Property[this.fieldDefaultResponseProperties.Length];
		}

		override public void executeResponse()
		{
			string _searchword = null;

			// The side models are created new on every call and filled only from this response;
			// this method does not attach them to the presentation model.
			ELLSearchModel ellmodel = new ELLSearchModel(brarivanApp, null);
			WGRSearchModel wgrmodel = new WGRSearchModel(brarivanApp, null);
			LRZSearchModel lrzmodel = new LRZSearchModel(brarivanApp, null);
			int realRowCount = 0;

			try
			{
				if ((callback != null) && !callback.onConsumerPreExecution(wstlist, isLastCycle))
				{
					return;
				}

				BigDecimal[] wst_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[1].Value);
				string[] wst_name = (string[])fieldResponseProperties[2].Value;
				int[] realrowcount = (int[])fieldResponseProperties[3].Value;
				int[] firstrow = (int[])fieldResponseProperties[4].Value;
				string[] ellname = (string[])fieldResponseProperties[5].Value;
				BigDecimal[] wst_prse = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[6].Value);
				BigDecimal[] wst_prse1 = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[7].Value);
				string[] wrg_code = (string[])fieldResponseProperties[8].Value;
				string[] wst_pake = (string[])fieldResponseProperties[9].Value;
				string[] wst_paki = (string[])fieldResponseProperties[10].Value;
				string[] wst_pake1 = (string[])fieldResponseProperties[11].Value;
				BigDecimal[] wst_anz = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[12].Value);
				string[] wst_bstnr = (string[])fieldResponseProperties[13].Value;
				BigDecimal[] pic_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[14].Value);
				BigDecimal[] prd_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[15].Value);
				BigDecimal[] wst_vls_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[16].Value);
				BigDecimal[] wst_vst_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[17].Value);
				BigDecimal[] lif_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[18].Value);
				string[] lst_code = (string[])fieldResponseProperties[19].Value;
				string[] wgr_name = (string[])fieldResponseProperties[20].Value;
				BigDecimal[] wrg_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[21].Value);
				BigDecimal[] mdts4ktrl_aim_id = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[22].Value);
				BigDecimal[] mdts4ktrl_aim_typ = FoodAppUtils.getBigDecimalArray(fieldResponseProperties[23].Value);
				string[] mdts4ktrl_aim_bez = (string[])fieldResponseProperties[24].Value;
				_searchword = (string)fieldResponseProperties[25].Value;

				if (isLastCycle)
				{
					// Only the first REALROWCOUNT entry counts; a missing or empty array gives 0.
					realRowCount = ((realrowcount != null) && (realrowcount.Length > 0)) ? realrowcount[0] : 0;
				}

				// With no articles the paging flag and the side models stay untouched, and the
				// finally block still notifies and calls back.
				if ((wst_id == null) || (wst_id.Length == 0))
				{
					return;
				}

				WST[] newwsts = new WST[wst_id.Length];
				// Caches suppliers by id for this response, so repeated ids need a single
				// LIF.instance lookup.
				Hashtable<BigDecimal, LIF> liflist = new Hashtable<BigDecimal, LIF>((brarivanApp.PresentationModel.ELLSearchModel.size() + 2)); //tolle Taktik aus Optimierungszwecken

				for (int c = 0; c < wst_id.Length; c++)
				{
					// A null supplier id is looked up as BigDecimal.ZERO, so all such rows share
					// one cache entry. A failed lookup is not cached and is retried for the next
					// row with the same id; the article then gets a null supplier.
					BigDecimal lif_idvalue = (lif_id[c] == null) ? BigDecimal.ZERO : lif_id[c];
					LIF liffromlist = liflist[lif_idvalue];

					if (liffromlist == null)
					{
						LIF selecteditem = LIF.instance(lif_idvalue, brarivanApp.PresentationModel.ELLSearchModel.List);
						if (selecteditem != null)
						{
							liffromlist = selecteditem;
							liflist[lif_idvalue] = liffromlist;
						}
					}

					newwsts[c] = new WST
					(
							wst_id[c],
							wst_name[c],
							ellname[c],
							wst_bstnr[c],
							wst_prse[c],
							wst_prse1[c],
							wrg_code[c],
							wst_pake[c],
							wst_paki[c],
							wst_pake1[c],
							wst_anz[c],
							pic_id[c],
							prd_id[c],
							wst_vls_id[c],
							wst_vst_id[c],
							lif_id[c],
							wrg_id[c],
							lst_code[c],
							wgr_name[c],
							liffromlist,
							0
					);
				}

				// wstlist is not cleared in this method before the new articles are added.
				wstlist.addAll(newwsts, null, null);

				if ((realrowcount != null) && (firstrow != null))
				{
					// Paging stays on while rows remain beyond this page: first row 0 with 50
					// articles and 120 in total gives 50 < 120, so on; first row 100 with 20
					// articles gives 120 < 120, so off.
					wstlist.PagingEnabled = ((firstrow[0] + wst_id.Length) < realrowcount[0]);
				}
				else
				{
					wstlist.PagingEnabled = false;
				}

				// The three aim arrays are read in parallel by the index of MDTS4KTRL_AIM_ID, and
				// the type picks the target model; types other than 10, 20 and 30 are skipped.
				if ((mdts4ktrl_aim_id != null) && (mdts4ktrl_aim_typ != null) && (mdts4ktrl_aim_bez != null))
				{
					Hashtable<string, J2CList<BigDecimal>> lrzhash = new Hashtable<string, J2CList<BigDecimal>>();

					for (int lrzc = 0; lrzc < mdts4ktrl_aim_id.Length; lrzc++)
					{
						long lct = mdts4ktrl_aim_typ[lrzc].longValue();

						if (lct == 10L) //Lieferant
						{
							ellmodel.add(new LIF(mdts4ktrl_aim_id[lrzc], null, mdts4ktrl_aim_bez[lrzc], null, null, null), false);
							continue;
						}

						if (lct == 20L) //Stichwort
						{
							LRZ newlrz = new LRZ(mdts4ktrl_aim_id[lrzc], mdts4ktrl_aim_bez[lrzc]);

							//wegen den paginierten Daten kann es sein, dass Elemente
							//für ein gleichnamiges Stichwort doppelt / dreifach nachgelegt werden.
							//wenn das der Fall ist, dann sollen die Suchwörter zusammen aufgelistet werden
							if (!normalizeLRZ(lrzhash, newlrz))
							{
								continue;
							}

							lrzmodel.add(newlrz, false);
							continue;
						}

						if (lct == 30L) //Warengruppe
						{
							wgrmodel.add(new WGR(mdts4ktrl_aim_id[lrzc], mdts4ktrl_aim_bez[lrzc], 0), false);
						}
					}

					//oben wurden ggf. doppelte LRZ-Bezeichner raus gefiltert.
					//Für diese Fälle gibt es jetzt entsprechend die zusammengefassten Ids für gleiche LRZ-Bezeichner.
					IEnumerator<J2CList<BigDecimal>> it = lrzhash.Values.GetEnumerator();
					while (it.MoveNext())
					{
						if (it.Current.size() > 1)
						{
							LRZ selectedLRZ = lrzmodel.getItem(new LRZ(it.Current.get(0), null));
							if (selectedLRZ != null)
							{
								selectedLRZ.setConnectedLRZIds(it.Current.ToArray());
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				brarivanApp.handleException(ex);
			}
			finally
			{
				wstlist.notifyDataHasChanged();
				if (callback != null)
				{
					callback.onConsumerPostExecution(wstlist, _searchword, ellmodel, lrzmodel, wgrmodel, realRowCount, isLastCycle);
				}
			}
		}

		/// <summary>
		/// Returns true only for the first keyword of a given name in this response, which the
		/// caller then adds; null, an empty name or a repeated name return false. Names are
		/// compared after ToUpper, so ids 5 'Salz' and 9 'SALZ' end up in one list [5, 9] with only
		/// LRZ 5 added. A repeated id under the same name is stored once.
		/// </summary>
		private bool normalizeLRZ(Hashtable<string, J2CList<BigDecimal>> lrzhash, LRZ alrz)
		{
			if (alrz == null)
			{
				return false;
			}

			//LRZ ohne Name zu haben ist Quatsch
			
			if (string.IsNullOrEmpty(alrz.name))
			{
				return false;
			}

			//sonst Stichwörter miitels Name checken und aktuelle Integer einfügen
			string safename = alrz.name.ToUpper();

			if (lrzhash[safename] != null)
			{
				if (!(lrzhash[safename].Contains(alrz.id)))
				{
					lrzhash[safename].Add(alrz.id);
				}
				return false;
			}
			else
			{
				lrzhash[safename] = new J2CVector<BigDecimal>();
				lrzhash[safename].Add(alrz.id);
				return true;
			}
		}
	}
}
