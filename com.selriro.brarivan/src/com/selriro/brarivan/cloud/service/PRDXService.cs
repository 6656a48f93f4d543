/*
 * Handles product-data requests that arrive as intents and answers each one with a broadcast on a
 * configurable action. A query first looks up the requested ids in a local SQLite table "prdx" of
 * XML records stamped with their save time. When every id is there and fresh, the cached records
 * are broadcast straight away. Otherwise the missing ids go to a PRDXConsumer, whose callback
 * parses the fetched XML, writes it back to the table in one transaction and broadcasts fetched
 * plus cached records. The handling thread then waits on mutex for at most WAIT_FOR_SERVICE_DELAY
 * unless the callback has already cleared the shared dowait flag. A separate command deletes rows
 * older than a cutoff and stores table statistics in shared preferences, which a later broadcast
 * can attach once.
 */
using System;

using App = com.selriro.brarivan.cloud.app.FoodApp;
using AppModel = com.selriro.brarivan.cloud.model.FoodAppPresentationModel;
using Constant = com.selriro.brarivan.cloud.model.FoodAppConstant;
using Utils = com.selriro.brarivan.cloud.model.FoodAppUtils;
using DateTimeMillis = com.selriro.brarivan.j2pcl.util.DateTimeMillis;
using StringTokenizer = com.selriro.brarivan.j2pcl.util.StringTokenizer;
using com.selriro.brarivan.j2pcl.util;
using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
using ABO = com.selriro.brarivan.cloud.beans.ABO;
using LRZ = com.selriro.brarivan.cloud.beans.LRZ;
using PRD = com.selriro.brarivan.cloud.beans.PRD;
using PRD7Search = com.selriro.brarivan.cloud.beans.PRD7Search;
using Intent = android.content.Intent;
using Parcelable = android.os.Parcelable;
using PRDXConsumer = com.selriro.brarivan.cloud.consumer.PRDXConsumer;
using PRDSearchModel = com.selriro.brarivan.cloud.lists.PRDSearchModel;
using PRDXContract = com.selriro.brarivan.cloud.db.PRDXContract;
using PRDXDBHelper = com.selriro.brarivan.cloud.db.PRDXDBHelper;
using System.Text;
using Cursor = android.database.Cursor;
using SQLiteDatabase = android.database.sqlite.SQLiteDatabase;
using TextUtils = android.text.TextUtils;

namespace com.selriro.brarivan.cloud.service
{
	
	using Property = weldedex.brarivan.transfer.Property;
	
	/// <summary>
	/// A helper class with static methods to issue service requests to the
	/// BRARIVAN cloud PRDX service. Tasks executed by these helpers will run in
	/// the background outside your activity's life-cycle.
	/// </summary>
	public abstract class PRDXService : com.selriro.brarivan.cloud.service.Service<AppModel, App>
	{
		public static readonly string LOG_TAG = typeof(PRDXService).Name;
		
		/// <summary>
		/// Intent extra keys: CMD, QUERY_PARAMS, SESSION, HOST, SEND_STATS and QUERY_MAX_CACHE_AGE
		/// are read by onHandleIntent, and the RESULT keys and STATISTICS_MSG are written by
		/// sendBroadcast. RESULT_MSG is both the key for the reply action and the default action
		/// itself.
		/// </summary>
		public const string PRDX_SERVICE_CMD = "prdx.service.cmd";
		public const string PRDX_SERVICE_QUERY_PARAMS = "prdx.query.params";
		public const string PRDX_SERVICE_SESSION = "prdx.service.session";
		public const string PRDX_SERVICE_HOST = "prdx.service.host";
		public const string PRDX_SERVICE_SEND_STATS = "prdx.service.send.stats";
		public const string PRDX_SERVICE_RESULT_MSG = "prdx.query.result.msg";
		public const string PRDX_SERVICE_RESULT = "prdx.query.result";
		public const string PRDX_SERVICE_RESULT_INFO = "prdx.query.result.info";
		public const string PRDX_SERVICE_RESULT_ISERROR = "prdx.query.result.iserror";
		public const string PRDX_SERVICE_RESULT_EXCEPTION = "prdx.service.result.exception";
		
		public const string PRDX_SERVICE_STATISTICS_MSG = "prdx.service.statistics.msg";
		
		public const string PRDX_SERVICE_QUERY_MAX_CACHE_AGE = "prdx.service.query.max.cache.age";
		
		/// <summary>
		/// Key prefix inside the PRDX_STATISTICS_PREF_KEY preferences; the suffixes .count,
		/// .oldest, .youngest, .removed, .page_size, .page_count and .updated are written by
		/// doRemoveMaxDBEntries4PRDX and doStatistics4PRDX and read by readPRDXStatistics.
		/// </summary>
		private const string PERSISTENT_PRDX_STATISTICS_PREFIX = "prdx.service.persistent.statistics";
		
		public PRDXService(App aFoodApp) : base(aFoodApp, "PRDXService")
		{
		}

		/// <summary>
		/// Reads the request extras, then dispatches on the command name. Every exception,
		/// including a command string that ServerEventType4FoodApp.valueOf cannot map, ends in
		/// handleException, which broadcasts an error on the action set here.
		/// </summary>
		protected internal override void onHandleIntent(Intent intent)
		{
			try
			{
				base.onHandleIntent(intent);
				string cmd = intent.getStringExtra(PRDX_SERVICE_CMD);
				string resultMsgAction = intent.getStringExtra(PRDX_SERVICE_RESULT_MSG);
				string session = intent.getStringExtra(PRDX_SERVICE_SESSION);
				string host = intent.getStringExtra(PRDX_SERVICE_HOST);
				bool sndstats = intent.getBooleanExtra(PRDX_SERVICE_SEND_STATS, false);
				// Set before any reply, including "Nothing to do." and error replies, so all
				// answers to this intent use the caller's action.
				this.ResultMsgAction = (resultMsgAction != null ? resultMsgAction : PRDX_SERVICE_RESULT_MSG);
				if (cmd == null)
				{
					this.sendBroadcast("Nothing to do.", false, null, null, false);
					return;
				}
				/*
				 * caution: this has impact on the subsequent prdx queries as
				 * the execution context is initialized with null.
				 */
				string xhost = (host != null ? host : brarivanApp.OrderHost);
				// A changed host or session drops the cached brarivanExecute so the next query
				// builds a new execution context for the new target; an unchanged host or a
				// missing session keeps it.
				if (!xhost.Equals(ServletWriter.defaultHost))
				{
					ServletWriter.defaultHost = xhost;
					ServletWriter.brarivanExecute = null;
				}
				if (session != null && !session.Equals(ServletWriter.sessionId))
				{
					ServletWriter.sessionId = session;
					ServletWriter.brarivanExecute = null;
				}
				switch (com.selriro.brarivan.cloud.model.ServerEventType4FoodApp.valueOf(cmd))
				{
					case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRDX_SERVICE_WAKEUP:
						this.sendBroadcast("service woken up.", false, null, null, false);
						break;
					case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRDX_SERVICE_PRDX_QUERY:
						// Without a max-age extra PRDX_CACHE_AGE is used; checkPRDDatabase caps
						// any larger value at that constant.
						executePRDXQuery(intent.getStringArrayExtra(PRDX_SERVICE_QUERY_PARAMS), intent.getLongExtra(PRDX_SERVICE_QUERY_MAX_CACHE_AGE, Constant.PRDX_CACHE_AGE), sndstats);
						break;
					case com.selriro.brarivan.cloud.model.ServerEventType4FoodAppEnum.PRDX_SERVICE_REMOVE_MAXDB_ENTRIES:
						// For this command QUERY_PARAMS carries a long cutoff timestamp, not ids;
						// without it, rows saved before now minus PRDX_MAXDB_AGE are removed.
						doRemoveMaxDBEntries4PRDX(intent.getLongExtra(PRDX_SERVICE_QUERY_PARAMS, DateTimeHelperClass.CurrentUnixTimeMillis() - Constant.PRDX_MAXDB_AGE));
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
		
		private string resultMsgAction;
		
		/// <summary>
		/// Broadcast action for replies; falls back to PRDX_SERVICE_RESULT_MSG while unset.
		/// </summary>
		private string ResultMsgAction
		{
			get
			{
				return resultMsgAction == null ? PRDX_SERVICE_RESULT_MSG : resultMsgAction;
			}
			
			set
			{
				this.resultMsgAction = value;
			}
		}
		
		/// <summary>
		/// dowait is a one-element array so the callback can change the flag this thread checks
		/// before waiting. Fresh stored records are used as cache and only the rest are fetched;
		/// e.g. params ["7","9"] with only 7 stored and fresh send ["9"] to the consumer along with
		/// the cached record for 7.
		/// </summary>
		private void executePRDXQuery(string[] @params, long ageInMillis, bool sndstats)
		{
			bool[] dowait = new bool[]{true};
			if (@params == null || @params.Length == 0)
			{
				handleException(new Exception("No prdids for prdx query."));
				return;
			}
			PRDSearchModel prdModel = brarivanApp.PresentationModel.PRDSearchModel;
			J2CVector<string> toBeSearched = new J2CVector<string>();
			J2CVector<PRD> cachedVector = new J2CVector<PRD>();
			checkPRDDatabase(@params, toBeSearched, cachedVector, ageInMillis);
			// With non-empty params every id is first put into toBeSearched, so both lists are
			// empty only when reading the database failed before that.
			if (toBeSearched.Count <= 0 && cachedVector.Count <= 0)
			{
				handleException(new Exception("no prds to be found."));
				return;
			}
			// Every id was found fresh: reply from the cache and clear dowait without contacting
			// the server.
			if (toBeSearched.Count <= 0)
			{
				sendBroadcast("using cache: " + ConvertX.ToString(cachedVector.Count) + " prds." , false, cachedVector.ToArray(), null, sndstats);
				setExecutionStatus(dowait, false);
				return;
			}
			
			// The consumer also receives the cached records so its callback can merge them into
			// the reply.
			executeQuery(new com.selriro.brarivan.cloud.consumer.PRDXConsumer(brarivanApp, toBeSearched.ToArray(), cachedVector.ToArray(), new PRDXConsumerCallbackI2N(this, prdModel, sndstats, dowait)), new Property[]{SetEnvironmentProperty}, dowait, true);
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
		/// Writes every record of the model to the table in one transaction: ids without a row are
		/// inserted, ids with a row are updated with the model's XML and a new timestamp. An error
		/// skips setTransactionSuccessful, so endTransaction rolls back, and it is reported through
		/// handleException.
		/// </summary>
		private void doInsUpdPRD(PRDSearchModel prds)
		{
			PRDXDBHelper dbHelper = new PRDXDBHelper(brarivanApp);
			SQLiteDatabase scdb = null;
			try
			{
				/*
				 * we split the prd2search vector in new entries to be inserted
				 * and those to be updated
				 */
				J2CVector<string> toBeInserted = new J2CVector<string>();
				J2CVector<PRD> updateVector = new J2CVector<PRD>();
				J2CVector<string> prdss = new J2CVector<string>();
				foreach (PRD prd in prds.List)
				{
					prdss.Add(prd.PrdIdStr);
				}
				scdb = dbHelper.WritableDatabase;
				scdb.beginTransaction();
				// A zero age leaves out the timestamp condition, so toBeInserted collects ids with
				// no row at all and updateVector the rows that exist, whatever their age.
				checkPRDDatabase0(scdb, prdss.ToArray(), 0, toBeInserted, updateVector);
				doInsertPRDDatabase0(scdb, toBeInserted, prds);
				J2CVector<PRD> freshVector = new J2CVector<PRD>();
				foreach (PRD oldprd in updateVector)
				{
					// updateVector holds records rebuilt from stored XML; getItem swaps each for
					// the model's fetched copy so the update writes the new data.
					freshVector.Add(prds.getItem(oldprd));
				}
				doUpdatePRDDatabase0(scdb, freshVector);
				scdb.setTransactionSuccessful();
			}
			catch (Exception exc)
			{
				handleException(exc);
			}
			finally
			{
				// endTransaction and close each have their own try so a failure in one still lets
				// the other run.
				try
				{
					if (scdb != null)
					{
						scdb.endTransaction();
					}
				}
				catch (Exception exc)
				{
					handleException(exc);
				}
				try
				{
					dbHelper.close();
				}
				catch (Exception exc)
				{
					handleException(exc);
				}
			}
		}
		
		/// <summary>
		/// Splits ids against the in-memory model: found records go to cachedVector, the others to
		/// toBeSearched once each, and null ids are skipped. Afterwards the model is cut to 50
		/// entries by removing from the front, so e.g. 53 entries lose their first three.
		/// </summary>
		private void checkPRDModel(string[] @params, PRDSearchModel prdModel, J2CVector<string> toBeSearched, J2CVector<PRD> cachedVector)
		{
			for (int i = 0; i < @params.Length; i++)
			{
				if (@params[i] == null)
				{
					continue;
				}
				PRD xprd = new PRD(@params[i], null, false);
				PRD prd;
				if ((prd = prdModel.getItem(xprd)) != null)
				{
					cachedVector.Add(prd);
				}
				else if (toBeSearched.IndexOf(@params[i]) < 0)
				{
					toBeSearched.Add(@params[i]);
				}
			}
			// clip the vectors
			while (prdModel.size() > 50)
			{
				prdModel.List.@remove(0);
			}
		}
		
		/*
		 * should work for now as the prdss never get too big. it should be
		 * enough to handle the small amounts of prdss that a user scans.
		 */
		private void checkPRDDatabase(string[] selectionArgs, J2CVector<string> toBeSearched, J2CVector<PRD> cachedVector, long ageInMillis)
		{
			// Fills toBeSearched and cachedVector using rows newer than now minus the smaller of
			// ageInMillis and PRDX_CACHE_AGE; e.g. a requested two hours with a one-hour cache age
			// still accepts only rows from the last hour. Failures are reported and leave the
			// lists as far as they got.
			PRDXDBHelper dbHelper = new PRDXDBHelper(brarivanApp);
			try
			{
				SQLiteDatabase scdb = dbHelper.ReadableDatabase;
				// NOTE: the age must not be greater than PRDX_CACHE_AGE
				checkPRDDatabase0(scdb, selectionArgs, DateTimeHelperClass.CurrentUnixTimeMillis() - Math.Min(ageInMillis, Constant.PRDX_CACHE_AGE), toBeSearched, cachedVector);
			}
			catch (Exception exc)
			{
				handleException(exc);
			}
			finally
			{
				try
				{
					if (dbHelper != null)
					{
						dbHelper.close();
					}
				}
				catch (Exception exc)
				{
					handleException(exc);
				}
			}
		}
		
		/// <summary>
		/// All ids are first added to toBeSearched without duplicates; each returned row then
		/// becomes a PRD in cachedVector and its id is removed from toBeSearched. Example: ids
		/// ["7","9"] with cutoff 1000 give selection "(_id in (?,?)) AND (stmp&gt; ?)" and args
		/// ["7","9","1000"]; if only row 7 matches, cachedVector holds 7 and toBeSearched holds 9.
		/// </summary>
		private void checkPRDDatabase0(SQLiteDatabase db, string[] selectionArgs, long selAgeArg, J2CVector<string> toBeSearched, J2CVector<PRD> cachedVector)
		{
			string[] projection = new string[]{"_id", "xml"};
			StringBuilder selectionBuf = new StringBuilder(selectionArgs.Length * 2);
			J2CVector<string> aselectionArgs = new J2CVector<string>(selectionArgs.Length + 1);
			for (int i = 0; i < selectionArgs.Length; i++)
			{
				if (i > 0)
				{
					selectionBuf.Append(",");
				}
				selectionBuf.Append("?");
				aselectionArgs.Add(selectionArgs[i]);
				// update missing prdss
				if (toBeSearched.IndexOf(selectionArgs[i]) < 0)
				{
					toBeSearched.Add(selectionArgs[i]);
				}
			}
			if (selAgeArg != 0)
			{
				// The cutoff is bound last so it lines up with the final placeholder in selAge.
				aselectionArgs.Add(ConvertX.ToString(selAgeArg));
			}
			string selection = "(_id in ({0}))".Replace("{0}", selectionBuf.ToString());
			string selAge = " AND (stmp> ?)";
			Cursor cursor = db.query<PRDXContract>("prdx", projection, selection + ((selAgeArg != 0) ? selAge : ""), aselectionArgs.ToArray(), null, null, null);
			// moveToFirst runs only once the count shows a row, so an empty result skips the loop.
			if (cursor.Count > 0)
			{
				cursor.moveToFirst();
				do
				{
					long id = cursor.getLong(cursor.getColumnIndex("_id"));
					string xml = cursor.getString(cursor.getColumnIndex("xml"));
					
					// The id is formatted from the stored long, so the removal below matches only
					// ids that were passed in that same form.
					cachedVector.Add(new PRD(ConvertX.ToString(id), xml, false));
					/*
					 * update missing prdss
					 */
					toBeSearched.Remove(ConvertX.ToString(id));
				}
				while (cursor.moveToNext());
			}
			cursor.close();
		}
		
		/// <summary>
		/// Inserts one row per id whose record is in the model and has XML; other ids are skipped.
		/// One row object is refilled for each insert, and the result is the sum of what Insert
		/// returned.
		/// </summary>
		private int doInsertPRDDatabase0(SQLiteDatabase db, J2CVector<string> toBeInserted, PRDSearchModel prds)
		{
			int i = 0;
			PRDXContract.prdx row = new PRDXContract.prdx();
			foreach (string prdx in toBeInserted)
			{
				PRD prd = prds.getItem(new PRD(prdx, null, false));
				if (prd != null && prd.XML != null)
				{
					// The key comes from Utils.makeId on the record's id, and stmp is the save
					// time that checkPRDDatabase0 later compares with its cutoff.
					row._id = Utils.makeId(prd.PrdIdStr).longValue();
					row.xml = prd.XML;
					row.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
					int row_id = db.Insert(row);
					i += row_id;
				}
			}
			return i;
		}
		
		/// <summary>
		/// Like the insert step, but calls Update for each record with XML; refreshing stmp makes
		/// the row count as fresh again.
		/// </summary>
		private int doUpdatePRDDatabase0(SQLiteDatabase db, J2CVector<PRD> updateVector)
		{
			int i = 0;
			PRDXContract.prdx row = new PRDXContract.prdx();
			foreach (PRD prd in updateVector)
			{
				if (prd != null && prd.XML != null)
				{
					row._id = Utils.makeId(prd.PrdIdStr).longValue();
					row.xml = prd.XML;
					row.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
					int row_id = db.Update(row);
					i += row_id;
				}
			}
			return i;
		}

		/// <summary>
		/// Builds the reply on ResultMsgAction: info text, records and exception are added only
		/// when non-null, the error flag always. With sndstats, statistics are attached only when
		/// readPRDXStatistics returns new ones.
		/// </summary>
		private void sendBroadcast(string msg, bool iserror, Parcelable[] prdx, Exception exc, bool sndstats)
		{
			Intent resultIntent = new Intent();
			resultIntent.Action = ResultMsgAction;
			if (msg != null)
			{
				resultIntent.putExtra(PRDX_SERVICE_RESULT_INFO, msg);
			}
			resultIntent.putExtra(PRDX_SERVICE_RESULT_ISERROR, iserror);
			if (prdx != null)
			{
				resultIntent.putExtra(PRDX_SERVICE_RESULT, prdx);
			}
			if (exc != null)
			{
				resultIntent.putExtra(PRDX_SERVICE_RESULT_EXCEPTION, exc);
			}
			if (sndstats)
			{
				string stats = readPRDXStatistics();
				if (stats != null)
				{
					resultIntent.putExtra(PRDX_SERVICE_STATISTICS_MSG, stats);
				}
			}
			sendBroadcast(resultIntent);
		}
		
		/// <summary>
		/// Returns text only when doStatistics4PRDX has set .updated since the last read; the flag
		/// is cleared and committed first, so one set of statistics is handed out once. db_size is
		/// page_size times page_count, e.g. 4096 and 25 give 102400. Returns null when nothing is
		/// new or reading fails.
		/// </summary>
		private string readPRDXStatistics()
		{
			try
			{
				android.content.SharedPreferences stats = getSharedPreferences(Constant.PRDX_STATISTICS_PREF_KEY, 0);
				if (stats.getBoolean(PERSISTENT_PRDX_STATISTICS_PREFIX + ".updated", false))
				{
					android.content.SharedPreferences.Editor editor = stats.edit();
					editor.putBoolean(PERSISTENT_PRDX_STATISTICS_PREFIX + ".updated", false);
					editor.commit();
					long count = stats.getLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".count", 0);
					long oldest = stats.getLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".oldest", 0);
					long youngest = stats.getLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".youngest", 0);
					int nrremoved = stats.getInt(PERSISTENT_PRDX_STATISTICS_PREFIX + ".removed", 0);
					long pagesize = stats.getLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".page_size", 0L);
					long pagecount = stats.getLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".page_count", 0L);
					return PERSISTENT_PRDX_STATISTICS_PREFIX + ".count=" + ConvertX.ToString(count) + "; " + PERSISTENT_PRDX_STATISTICS_PREFIX + ".oldest=" + ConvertX.ToString(new DateTimeMillis(oldest)) + "; " + PERSISTENT_PRDX_STATISTICS_PREFIX + ".youngest=" + ConvertX.ToString(new DateTimeMillis(youngest)) + "; " + PERSISTENT_PRDX_STATISTICS_PREFIX + ".removed=" + ConvertX.ToString(nrremoved) + "; " + PERSISTENT_PRDX_STATISTICS_PREFIX + ".page_size=" + ConvertX.ToString(pagesize) + "; " + PERSISTENT_PRDX_STATISTICS_PREFIX + ".page_count=" + ConvertX.ToString(pagecount) + "; " + PERSISTENT_PRDX_STATISTICS_PREFIX + ".db_size=" + ConvertX.ToString(pagesize * pagecount);
				}
			}
			catch (Exception exc)
			{
				this.handleException(exc);
			}
			return null;
		}
		
		/// <summary>
		/// Reports to the app, then broadcasts the exception text with the error flag and without
		/// statistics.
		/// </summary>
		public override void handleException(Exception exception)
		{
			brarivanApp.handleException(exception);
			sendBroadcast(ConvertX.ToString(exception), true, null, exception, false);
		}
		
		/// <summary>
		/// maxage is a cutoff timestamp: rows whose stmp lies below it are deleted. The .removed
		/// count is overwritten only when at least one row went, then the statistics are
		/// recomputed. Errors go to the app handler only, so no error broadcast is sent.
		/// </summary>
		private void doRemoveMaxDBEntries4PRDX(long maxage)
		{
			PRDXDBHelper dbHelper = new PRDXDBHelper(brarivanApp);
			try
			{
				android.content.SharedPreferences.Editor editor = getSharedPreferences(Constant.PRDX_STATISTICS_PREF_KEY, 0).edit();
				SQLiteDatabase scdb = dbHelper.WritableDatabase;
				int row_id = doDeletePRDDatabase0(scdb, maxage);
				if (row_id > 0)
				{
					editor.putInt(PERSISTENT_PRDX_STATISTICS_PREFIX + ".removed", row_id);
					editor.commit();
				}
				doStatistics4PRDX();
			}
			catch (Exception exc)
			{
				brarivanApp.handleException(exc);
			}
			finally
			{
				try
				{
					dbHelper.close();
				}
				catch (Exception exc)
				{
					brarivanApp.handleException(exc);
				}
			}
		}
		
		private int doDeletePRDDatabase0(SQLiteDatabase db, long maxage)
		{
			string selection = "stmp < ?";
			string[] selectionArgs = new string[]{ConvertX.ToString(maxage)};
			return db.delete("prdx", selection, selectionArgs);
		}
		
		/// <summary>
		/// Collects the row count, the oldest and youngest stmp and the SQLite page size and page
		/// count, then sets .updated and commits all at once; if a step throws, commit is not
		/// reached and the previous values stay.
		/// </summary>
		private void doStatistics4PRDX()
		{
			PRDXDBHelper dbHelper = new PRDXDBHelper(brarivanApp);
			try
			{
				android.content.SharedPreferences.Editor editor = getSharedPreferences(Constant.PRDX_STATISTICS_PREF_KEY, 0).edit();
				SQLiteDatabase scdb = dbHelper.ReadableDatabase;
				long count = scdb.rawQuery<long>("select count(*) from prdx", null);
				editor.putLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".count", count);
				Cursor cursor = scdb.query<PRDXContract>("prdx", new string[]{"min(stmp) as stmp"}, null, null, null, null, null);
				if (cursor.Count > 0)
				{
					cursor.moveToFirst();
					long oldest = cursor.getLong(0);
					editor.putLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".oldest", oldest);
				}
				cursor.close();
				cursor = scdb.query<PRDXContract>("prdx", new string[]{"max(stmp) as stmp"}, null, null, null, null, null);
				if (cursor.Count > 0)
				{
					cursor.moveToFirst();
					long youngest = cursor.getLong(0);
					editor.putLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".youngest", youngest);
				}
				cursor.close();
				long pagesize = scdb.rawQuery<long>("pragma page_size", null);
				long pagecount = scdb.rawQuery<long>("pragma page_count", null);
				editor.putLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".page_size", pagesize);
				editor.putLong(PERSISTENT_PRDX_STATISTICS_PREFIX + ".page_count", pagecount);
				editor.putBoolean(PERSISTENT_PRDX_STATISTICS_PREFIX + ".updated", true);
				editor.commit();
			}
			catch (Exception exc)
			{
				brarivanApp.handleException(exc);
			}
			finally
			{
				try
				{
					dbHelper.close();
				}
				catch (Exception exc)
				{
					brarivanApp.handleException(exc);
				}
			}
		}
		
		/// <summary>
		/// Callback for PRDXConsumer holding the service, the shared model, the stats flag and the
		/// dowait array created by executePRDXQuery.
		/// </summary>
		private sealed class PRDXConsumerCallbackI2N : PRDXConsumer.Callback
		{
			internal PRDXConsumerCallbackI2N(PRDXService outerInstance, PRDSearchModel prdModel, bool sndstats, bool[] dowait)
			{
				this.outerInstance = outerInstance;
				this.prdModel = prdModel;
				this.sndstats = sndstats;
				this.dowait = dowait;
			}

			private readonly PRDXService outerInstance;
			
			internal readonly PRDSearchModel prdModel;
			internal readonly bool sndstats;
			internal readonly bool[] dowait;

			/// <summary>
			/// Any exception from the work below goes to the service's handleException, which
			/// broadcasts an error.
			/// </summary>
			public void onConsumerExecuted(string[] prdids, string[] prdx, PRD[] cachedprds)
			{
				try
				{
					onConsumerExecuted0(prdids, prdx, cachedprds);
				}
				catch (Exception exc)
				{
					outerInstance.handleException(exc);
				}
			}

			/// <summary>
			/// prdids and xmls are read by the same index, so xmls needs at least as many entries
			/// as prdids. The model is cleared, then each parseable record not yet present is
			/// added; null XML and parse failures are skipped and only noted in the text. Example:
			/// 3 new and 2 cached records give "# prds: 5; contains no null values; contains 3
			/// looked up results; contains 2 cached results".
			/// </summary>
			internal void onConsumerExecuted0(string[] prdids, string[] xmls, PRD[] cachedprds)
			{
				string infoSuffix = "; contains no null values";
				string infoPrefix = "";
				string infoLookup = "";
				string infoCached = "";
				J2CVector<PRD> newprds = new J2CVector<PRD>();
				prdModel.clear(true);
				for (int i = 0; i < prdids.Length; i++)
				{
					string xml = xmls[i];
					if (xml == null)
					{
						infoSuffix = "; contains null values";
						continue;
					}
					PRD prd = null;
					try
					{
						prd = new PRD(prdids[i], xml, false);
					}
					catch (Exception)
					{
					}
					if (prd == null)
					{
						infoPrefix = "; contains no parseable prds";
						continue;
					}
					if (prdModel.getItem(prd) == null)
					{
						prdModel.add(prd, false);
						newprds.Add(prd);
					}
				}
				// save in the database if there is anything to save
				outerInstance.doInsUpdPRD(prdModel);
				infoLookup = "; contains " + ConvertX.ToString(newprds.Count) + " looked up results";
				if (cachedprds != null)
				{
					for (int i = 0; i < cachedprds.Length; i++)
					{
						newprds.Add(cachedprds[i]);
					}
					infoCached = "; contains " + ConvertX.ToString(cachedprds.Length) + " cached results";
				}
				outerInstance.sendBroadcast("# prds: " + ConvertX.ToString(newprds.Count) + infoSuffix + infoPrefix + infoLookup + infoCached, false, newprds.ToArray(), null, sndstats);
				// Passes dowait with false to setExecutionStatus, the flag executePRDXQuery checks
				// before it waits.
				outerInstance.setExecutionStatus(dowait, false);
			}
		}
	}
}
