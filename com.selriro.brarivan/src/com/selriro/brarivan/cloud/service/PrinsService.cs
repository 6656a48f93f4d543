/*
 * Handles product search requests sent as intents and answers with a broadcast on a configurable
 * action. onHandleIntent points ServletWriter at the requested or default PRINS host, then passes
 * the PRD7Search extra to executePrdQuery. That method rewrites multi-word text searches into a
 * "+word +word" pattern, builds the Property list and hands it with a PRDConsumer to the base
 * executeQuery. The thread then waits on mutex for at most WAIT_FOR_SERVICE_DELAY unless the
 * callback has cleared the shared dowait flag; the callback broadcasts footnote, baseline, product
 * and LRZ arrays and the search object.
 */
using System;

using App = com.selriro.brarivan.cloud.app.FoodApp;
using AppModel = com.selriro.brarivan.cloud.model.FoodAppPresentationModel;
using Utils = com.selriro.brarivan.cloud.model.FoodAppUtils;
using StringTokenizer = com.selriro.brarivan.j2pcl.util.StringTokenizer;
using com.selriro.brarivan.j2pcl.util;
using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
using ABO = com.selriro.brarivan.cloud.beans.ABO;
using LRZ = com.selriro.brarivan.cloud.beans.LRZ;
using PRD = com.selriro.brarivan.cloud.beans.PRD;
using PRD7Search = com.selriro.brarivan.cloud.beans.PRD7Search;
using Intent = android.content.Intent;
using Parcelable = android.os.Parcelable;
using PRDConsumer = com.selriro.brarivan.cloud.consumer.PRDConsumer;
using TextUtils = android.text.TextUtils;
using System.Text;

namespace com.selriro.brarivan.cloud.service
{
	using Property = weldedex.brarivan.transfer.Property;

	public abstract class PrinsService : com.selriro.brarivan.cloud.service.Service<AppModel, App>
	{
		public const string LOG_TAG = "PrinsService";
		
		public const string PRINS_SERVICE_CMD = "prins.service.cmd";
		public const string PRINS_PRD_QUERY_PARAMS = "prins.prd.query.params";
		public const string PRINS_SERVICE_HOST = "prins.service.host";
		public const string PRINS_SERVICE_FOOTNOTE = "prins.service.result.footnote";
		public const string PRINS_SERVICE_BASELINE = "prins.service.result.baseline";
		public const string PRINS_SERVICE_RESULT_MSG = "prins.service.result.msg";
		public const string PRINS_SERVICE_RESULT = "prins.service.result";
		public const string PRINS_SERVICE_RESULT_1 = "prins.service.result.1";
		public const string PRINS_SERVICE_RESULT_2 = "prins.service.result.2";
		public const string PRINS_SERVICE_RESULT_INFO = "prins.service.result.info";
		public const string PRINS_SERVICE_RESULT_ISERROR = "prins.service.result.iserror";
		public const string PRINS_SERVICE_RESULT_EXCEPTION = "prins.service.result.exception";
		
		public PrinsService(App aFoodApp) : base(aFoodApp, "PrinsService")
		{
		}

		/// <summary>
		/// A missing command gets a reply holding only the error flag, false; any command other
		/// than PRINS_SERVICE_PRD_QUERY, and any failure, ends in handleException.
		/// </summary>
		protected internal override void onHandleIntent(Intent intent)
		{
			try
			{
				base.onHandleIntent(intent);
				string cmd = intent.getStringExtra(PRINS_SERVICE_CMD);
				string resultMsgAction = intent.getStringExtra(PRINS_SERVICE_RESULT_MSG);
				string host = intent.getStringExtra(PRINS_SERVICE_HOST);
				this.ResultMsgAction = (resultMsgAction != null ? resultMsgAction : PRINS_SERVICE_RESULT_MSG);
				/*
				 * caution: this has impact on the subsequent prins queries as
				 * the execution context is initialized with null.
				 */
				string xhost = (host != null ? host : brarivanApp.PrinsHost);
				// The host is switched before the command is checked, so even a request without a
				// command updates it; a changed host drops brarivanExecute so the next query
				// builds a new execution context.
				if (!xhost.Equals(ServletWriter.defaultHost))
				{
					ServletWriter.defaultHost = xhost;
					ServletWriter.brarivanExecute = null;
				}
				if (cmd == null)
				{
					this.sendBroadcast(null, null, null, false, null, null, null, null);
					return;
				}
				com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum type = com.selriro.brarivan.cloud.model.ServerEventType4FoodApp.valueOf(cmd);
				switch (type)
				{
					case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRINS_SERVICE_PRD_QUERY:
						executePrdQuery((PRD7Search)intent.getParcelableExtra(PRINS_PRD_QUERY_PARAMS));
						break;
					
					default:
						handleException(new Exception("Unsupported command: " + cmd));
						break;
				}
			}
			catch (Exception exc)
			{
				handleException(exc);
			}
		}

		/// <summary>
		/// Searches judged a GTIN by Utils.mightBeGTIN keep their text. Other non-blank searches
		/// are split on spaces, with a leading "+" dropped from each token; with two or more tokens
		/// each gets a "+" prefix, e.g. "apple +juice" becomes "+apple +juice", while a single
		/// token leaves the pattern equal to the original text, "+" included.
		/// </summary>
		private void executePrdQuery(PRD7Search prdSearch)
		{
			bool[] dowait = new bool[]{true};
			bool isean = Utils.mightBeGTIN(prdSearch.search);
			prdSearch.PatchedSearchPattern = prdSearch.search;
			if (!string.IsNullOrWhiteSpace(prdSearch.search) && !isean)
			{
				StringTokenizer st = new StringTokenizer(prdSearch.search, " ");
				J2CVector<string> patchedTokens = new J2CVector<string>();
				while (st.hasMoreTokens())
				{
					string token = st.nextToken();
					if (!TextUtils.isEmpty(token))
					{
						if (token.StartsWith("+", StringComparison.Ordinal))
						{
							patchedTokens.Add(token.Substring(1));
						}
						else
						{
							patchedTokens.Add(token);
						}
					}
				}
				if (patchedTokens.Count > 1)
				{
					StringBuilder bertSearch = new StringBuilder();
					foreach (String token in patchedTokens)
					{
						if (bertSearch.Length > 0)
						{
							bertSearch.Append(" ");
						}
						bertSearch.Append("+");
						bertSearch.Append(token);
					}
					prdSearch.PatchedSearchPattern = bertSearch.ToString();
				}
			}
			executeQuery0(prdSearch, isean, new com.selriro.brarivan.cloud.consumer.PRDConsumer(brarivanApp, new PRDConsumerCallbackI2N(this, dowait, prdSearch), prdSearch.selectLRZ, prdSearch.selectedERZ), dowait, true);
			// Checking dowait under the lock skips the wait when the callback has already
			// finished; otherwise the thread blocks for at most WAIT_FOR_SERVICE_DELAY.
			lock (mutex)
			{
				if (dowait[0])
				{
					System.Threading.Monitor.Wait(mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
				}
			}
		}
		
		/// <summary>
		/// The fixed properties cap results at 100 rows and filter by the selected ERZ id. The name
		/// filter carries the trimmed pattern only for non-GTIN searches and the EAN filter the
		/// trimmed raw search only for GTIN searches, the other being null. A filter by lrzId is
		/// added only when lrzId is set and not zero.
		/// </summary>
		private void executeQuery0(PRD7Search prdSearch, bool isean, weldedex.brarivan.toolkit.DataConsumer consumer, bool[] dowait, bool retryOk)
		{
			J2CList<Property> tokens = new J2CVector<Property>();
			tokens.addAll(new Property[]{SetEnvironmentProperty, new Property("PRD_PRINS", "SET_SUCHE_PRODUKT_BLANKO", null), new Property("PRD_PRINS", "SET_SUCHE_PRODUKT_MAX_ROWS", new int[]{100}), new Property("PRD_PRINS", "SUCHE_ERG_SET_ORDER_BY_PRD_PROMO", null), new Property("PRD_PRINS", "SET_SUCHE_PRODUKT_HERSTELLER_BY_ID", prdSearch.selectedERZ.id), new Property("PRD_PRINS", "SET_SUCHE_PRODUKT_NAME", (!isean && !string.IsNullOrWhiteSpace(prdSearch.PatchedSearchPattern)) ? prdSearch.PatchedSearchPattern.Trim() : null), new Property("PRD_PRINS", "SET_SUCHE_PRODUKT_EAN", isean && !string.IsNullOrWhiteSpace(prdSearch.search) ? prdSearch.search.Trim() : null), new Property("PRD_PRINS", "MRK_WEBSEARCH_ERZ_ID", prdSearch.selectedERZ.id)});
			if (prdSearch.lrzId != null && !BigDecimal.ZERO.Equals(prdSearch.lrzId))
			{
				tokens.add(new Property("PRD_PRINS", "SET_SUCHE_PRODUKT_MARKE_BY_ID", prdSearch.lrzId));
			}
			base.executeQuery(consumer, tokens.ToArray(), dowait, retryOk);
		}	
		
		/// <summary>
		/// Adds each extra only when non-null, the error flag always; the arrays are cast to
		/// Parcelable[] and the search object to Parcelable for the intent.
		/// </summary>
		private void sendBroadcast(string footnote, string baseline, string msg, bool iserror, ABO[] prd4lrz, LRZ[] lrz4erz, PRD7Search aprdSearch, Exception exc)
		{
			Intent resultIntent = new Intent();
			resultIntent.Action = ResultMsgAction;
			if (footnote != null)
			{
				resultIntent.putExtra(PRINS_SERVICE_FOOTNOTE, footnote);
			}
			if (baseline != null)
			{
				resultIntent.putExtra(PRINS_SERVICE_BASELINE, baseline);
			}
			if (msg != null)
			{
				resultIntent.putExtra(PRINS_SERVICE_RESULT_INFO, msg);
			}
			resultIntent.putExtra(PRINS_SERVICE_RESULT_ISERROR, iserror);
			if (exc != null)
			{
				resultIntent.putExtra(PRINS_SERVICE_RESULT_EXCEPTION, exc);
			}
			if (prd4lrz != null)
			{
				resultIntent.putExtra(PRINS_SERVICE_RESULT, (Parcelable[])prd4lrz);
			}
			if (lrz4erz != null)
			{
				resultIntent.putExtra(PRINS_SERVICE_RESULT_1, (Parcelable[])lrz4erz);
			}
			if (aprdSearch != null)
			{
				resultIntent.putExtra(PRINS_SERVICE_RESULT_2, (Parcelable)aprdSearch);
			}
			sendBroadcast(resultIntent);
		}
		
		/// <summary>
		/// Reports to the app, then broadcasts the exception text and object with the error flag
		/// set and no results.
		/// </summary>
		public override void handleException(Exception exception)
		{
			brarivanApp.handleException(exception);
			sendBroadcast(null, null, ConvertX.ToString(exception), true, null, null, null, exception);
		}
		
		private string resultMsgAction;

		/// <summary>
		/// Broadcast action for replies; falls back to PRINS_SERVICE_RESULT_MSG while unset.
		/// </summary>
		private string ResultMsgAction
		{
			get
			{
				return resultMsgAction == null ? PRINS_SERVICE_RESULT_MSG : resultMsgAction;
			}
			
			set
			{
				resultMsgAction = value;
			}
		}
		
		/// <summary>
		/// Holds the dowait array and the search object of one executePrdQuery call.
		/// </summary>
		private sealed class PRDConsumerCallbackI2N : PRDConsumer.Callback
		{
			internal PRDConsumerCallbackI2N(PrinsService outerInstance, bool[] dowait, PRD7Search aprdSearch)
			{
				this.outerInstance = outerInstance;
				this.dowait = dowait;
				this.prdSearch = aprdSearch;
			}

			private readonly PrinsService outerInstance;

			internal readonly bool[] dowait;
			private readonly PRD7Search prdSearch;

			/// <summary>
			/// Reports the number of products, 0 when the array is null, and echoes the search back
			/// in PRINS_SERVICE_RESULT_2. It then passes dowait with false to setExecutionStatus,
			/// the flag executePrdQuery checks before it waits.
			/// </summary>
			public void onConsumerExecuted(string footnote, string baseline, ABO[] prd4lrz, LRZ[] lrz4erz)
			{
				outerInstance.sendBroadcast(footnote, baseline, "# prds: " + (prd4lrz != null ? ConvertX.ToString(prd4lrz.Length) : "0"), false, prd4lrz, lrz4erz, prdSearch, null);
				outerInstance.setExecutionStatus(dowait, false);
			}
		}
	}
}
