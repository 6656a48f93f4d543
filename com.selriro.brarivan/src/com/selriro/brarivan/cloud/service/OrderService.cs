/*
 * Runs order commands that arrive as intents: it reads the command, the result action, the session
 * and the host from the extras, then either answers from the app's cached search models or starts
 * server queries, and reports every outcome as a broadcast intent. onHandleIntent keeps the static
 * ServletWriter host and session in step with the request before it dispatches to a query or
 * cache-clearing method. Each query method makes a one-element dowait array and shares it by
 * reference with the consumer or callback it creates. The method then waits on mutex for at most
 * WAIT_FOR_SERVICE_DELAY milliseconds while dowait[0] is true, and the callback broadcasts its
 * results and passes the same array to setExecutionStatus with false. resultMsgAction is set on
 * each intent and is the action used by every later broadcast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using android.app;
using android.content;
using android.os;
using android.text;

using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.service
{
	public abstract class OrderService : Service<FoodAppPresentationModel, FoodApp> {

/** intent input argument
 */
public const string ORDER_SERVICE_CMD = "order.service.cmd"; //cmd
/// <summary>
/// The same key carries different payload types depending on the command: a string array, a
/// parcelable array, or a string, an int or a single parcelable.
/// </summary>
public const string ORDER_SERVICE_QUERY_PARAMS = "order.query.params";
public const string ORDER_SERVICE_SESSION = "order.service.session";
public const string ORDER_SERVICE_HOST = "order.service.host";
/** intent output result
 */
public const string ORDER_SERVICE_RESULT_MSG = "order.query.result.msg";
public static readonly string ORDER_SERVICE_RESULT_MSG_4_REFRESH_ABO = "order.query.result.msg.4.refresh.abo";
public static readonly string ORDER_SERVICE_RESULT_MSG_4_WST7SEARCH = "order.query.result.msg.4.wst7.search";
/// <summary>
/// Also the prefix of the secondary result keys that sendBroadcast builds, for example
/// "order.query.result.secondary.LIF".
/// </summary>
public const string ORDER_SERVICE_RESULT = "order.query.result";
public const string ORDER_SERVICE_RESULT_INFO = "order.query.result.info";
public const string ORDER_SERVICE_RESULT_ISERROR = "order.query.result.iserror";
public const string ORDER_SERVICE_RESULT_EXCEPTION = "order.service.result.exception";



public const string LOG_TAG = "OrderService";

/// <summary>
/// Holds the broadcast action for the intent now being handled; it is overwritten by each call to
/// onHandleIntent.
/// </summary>
private string resultMsgAction;

public OrderService(FoodApp aFoodApp)
    : base(aFoodApp, LOG_TAG) {
}

/**
 * @param intent
 *            The value passed to [Context.startService].
 * @see android.app.IntentService onHandleIntent(Intent)
 */
protected internal override void onHandleIntent(Intent intent) {
    // Any exception from parsing, dispatch or the handlers, including a failed cast of a
    // parcelable, is reported through handleException as an error broadcast.
    try {
        base.onHandleIntent(intent);
        string cmd = intent.getStringExtra(ORDER_SERVICE_CMD);
        string resmsgAction = intent.getStringExtra(ORDER_SERVICE_RESULT_MSG);
        string orderSession = intent.getStringExtra(ORDER_SERVICE_SESSION);
        string orderHost = intent.getStringExtra(ORDER_SERVICE_HOST);

        // Falls back to the default result action, so callers that do not pass one still receive
        // replies on ORDER_SERVICE_RESULT_MSG.
        this.ResultMsgAction = (resmsgAction != null) ? resmsgAction : ORDER_SERVICE_RESULT_MSG;

        // A missing command is not treated as an error: a non-error "Nothing to do." broadcast is
        // sent.
        if (cmd == null) {
            this.sendBroadcast("Nothing to do.", false, null, null);
        } else {
            // The host from the intent takes priority over the app's OrderHost. If both are null,
            // the Equals call below throws and the catch turns this into an error broadcast.
            var host0 = (orderHost != null) ? orderHost : this.brarivanApp.OrderHost;
            // update servlet writer if host changed
            if (!host0.Equals(ServletWriter.defaultHost)) {
                // ServletWriter state is static, so a host change affects every later request.
                // brarivanExecute is set to null so nothing set up for the previous host is kept.
                ServletWriter.defaultHost = host0;
                ServletWriter.brarivanExecute = null;
            }
            // update servlet session
            if (orderSession != null && !orderSession.Equals(ServletWriter.sessionId)) {
                ServletWriter.sessionId = orderSession;
                ServletWriter.brarivanExecute = null;
            }
            
            switch (ServerEventType4FoodApp.valueOf(cmd)) {
                case ServerEventType4FoodAppEnum.ORDER_SERVICE_PLB_QUERY:
                    this.executePLBQuery(intent.getStringArrayExtra(ORDER_SERVICE_QUERY_PARAMS));
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_PLB_CLEAR_CACHE:
                    this.clearPLBCache(intent.getParcelableArrayExtra(ORDER_SERVICE_QUERY_PARAMS));
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_ELL_REFRESH:
                    this.executeELLQuery();
                    break;
                
                case ServerEventType4FoodAppEnum.ORDER_SERVICE_BST_REFRESH:
                    this.executeBSTQuery();
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_WST7_SEARCH:
                    // The same extra key is read three ways. Android bundle getters return null,
                    // or the default of 5 for the int, when the stored value has a different type,
                    // so only the payload that was actually sent takes effect.
                    this.executeWST7Query(intent.getStringExtra(ORDER_SERVICE_QUERY_PARAMS), intent.getIntExtra(ORDER_SERVICE_QUERY_PARAMS, 5),
                        (WST7FISearch)intent.getParcelableExtra(ORDER_SERVICE_QUERY_PARAMS));
                    break;

                // The cache-clearing commands only empty the model and send no broadcast on
                // success.
                case ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_BSTCACHE:
                    this.brarivanApp.PresentationModel.BSTSearchModel.clear();
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_ELLCACHE:
                    this.brarivanApp.PresentationModel.ELLSearchModel.clear();
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_ABO_REFRESH:
                    this.executeABOQuery();
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_ABOCACHE:
                    this.brarivanApp.PresentationModel.ABOSearchModel.clear();
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_QUERY_ABOS4PRD:
                    this.doQueryABOs4PRD(intent.getStringArrayExtra(ORDER_SERVICE_QUERY_PARAMS));
                    break;

                case ServerEventType4FoodAppEnum.ORDER_SERVICE_CLEAR_ABOS4PRD:
                    this.doClearABOs4PRD(intent.getStringArrayExtra(ORDER_SERVICE_QUERY_PARAMS));
                    break;

                // Only reached for command values that this switch does not handle; it reports
                // them as an error broadcast.
                default:
                    this.handleException(new Exception("Unsupported command: " + cmd));
                    break;
            }
        }
    } catch (Exception exception) {
        this.handleException(exception);
    }
}

/// <summary>
/// A null array empties the whole PLB model. Otherwise each non-null entry is cast to PLB and
/// looked up with getItem, and any cached match is removed. Entries that are not cached are
/// skipped, and a non-PLB entry throws, which onHandleIntent reports.
/// </summary>
private void clearPLBCache(Parcelable[] parcelableArrayExtra)
{
    var plbModel = this.brarivanApp.PresentationModel.PLBSearchModel;
    if (parcelableArrayExtra == null)
    {
        plbModel.clear();
    }
    else
    {
        for (var n = 0; n < parcelableArrayExtra.Length; n++)
        {
            if (parcelableArrayExtra[n] != null)
            {
                var plb = plbModel.getItem((PLB)(object)parcelableArrayExtra[n]);
                if (plb != null)
                {
                    plbModel.remove(plb);
                }
            }
        }
    }
}

/// <summary>
/// The getter never returns null: until a value is set it yields ORDER_SERVICE_RESULT_MSG.
/// </summary>
private string ResultMsgAction
{
    get
    {
        if (this.resultMsgAction == null)
        {
            return ORDER_SERVICE_RESULT_MSG;
        }
        return this.resultMsgAction;
    }
    set
    {
        this.resultMsgAction = value;
    }
}

/// <summary>
/// The error flag is always added; the info, result and exception extras are added only when they
/// are non-null. secondaryresultqualifier must have at least as many entries as secondaryresults,
/// because qualifier i names the key for array i.
/// </summary>
private void sendBroadcast(string msg, bool iserror, Parcelable[] prdx, Exception exc,
    Parcelable[][] secondaryresults = null, string[] secondaryresultqualifier = null
    )
{
    var intent = new Intent();
    intent.Action=this.ResultMsgAction;
    if (msg != null)
    {
        intent.putExtra(ORDER_SERVICE_RESULT_INFO, msg);
    }
    intent.putExtra(ORDER_SERVICE_RESULT_ISERROR, iserror);
    if (prdx != null)
    {
        intent.putExtra(ORDER_SERVICE_RESULT, prdx);
    }
    if (secondaryresults != null)
    {
        for (var i = 0; i < secondaryresults.Length; i++)
        {
            // For example, qualifier "WGR" stores its array under
            // "order.query.result.secondary.WGR".
            intent.putExtra(ORDER_SERVICE_RESULT + ".secondary." + secondaryresultqualifier[i], secondaryresults[i]);
        }
    }
    if (exc != null)
    {
        intent.putExtra(ORDER_SERVICE_RESULT_EXCEPTION, exc);
    }
    this.sendBroadcast(intent);
}

/// <summary>
/// The exception is first passed to the app and then broadcast as an error, with its ToString text
/// as the info and the exception itself as an extra.
/// </summary>
public override void handleException(Exception exception)
{
    this.brarivanApp.handleException(exception);
    this.sendBroadcast(exception.ToString(), true, null, exception);
}


/// <summary>
/// Splits the requested ids into cached PLBs and ids still to be fetched. If nothing needs
/// fetching, it broadcasts the cache at once; otherwise one PLBConsumer receives both lists and its
/// callback merges them.
/// </summary>
private void executePLBQuery(string[] @params)
{
    // Shared by reference with the callback, so the callback's setExecutionStatus call can end the
    // wait below.
    var dowait = new bool[] { true };
    if (@params == null || @params.Length == 0)
    {
        this.handleException(new Exception("No wstids for plb query."));
    }
    else
    {
        var plbModel = this.brarivanApp.PresentationModel.PLBSearchModel;
        var toBeSearched = new J2CVector<string>();
        var cachedVector = new J2CVector<PLB>();
        this.checkPLBModel(@params, plbModel, toBeSearched, cachedVector);
        // Both lists stay empty only when every param is null, because each non-null id ends up in
        // one list or the other.
        if (toBeSearched.Count <= 0 && cachedVector.Count <= 0)
        {
            this.handleException(new Exception("no plbs to be found."));
        }
        else
        {
            if (toBeSearched.Count <= 0)
            {
                // For example, params {"9"} with 9 cached gives the message "using cache: 1 plbs."
                // and no server call.
                this.sendBroadcast(("using cache: " + cachedVector.Count) + " plbs.", false, cachedVector.ToArray(), null);
                this.setExecutionStatus(dowait, false);
            } else
            {
                //PLBConsumerCallback
                 var consumerCallback = new PLBConsumerCallbackI2N(this, plbModel, dowait);
                this.executeQuery(new PLBConsumer(this.brarivanApp, toBeSearched.ToArray(),
                    cachedVector.ToArray(), consumerCallback), new Property[] { //
 this.SetEnvironmentProperty }, dowait, true);
                // dowait[0] is checked under the lock, so no wait happens if the callback already
                // finished. Otherwise the thread waits for at most WAIT_FOR_SERVICE_DELAY
                // milliseconds.
                lock (this.mutex) {
                    if (dowait[0]) {
                        Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                    }
                }
            }
        }
    }
}

/// <summary>
/// Each non-null id is looked up with a probe PLB built from FoodAppUtils.makeId(id) and zeros for
/// its other two arguments. Duplicate ids are kept out of toBeSearched only, so a cached id given
/// twice is added to cachedVector twice.
/// </summary>
private void checkPLBModel(string[] @params, PLBSearchModel plbModel, J2CVector<string> toBeSearched,
    J2CVector<PLB> cachedVector)
{
    for (var i = 0; i < @params.Length; i++)
    {
        if (@params[i] != null)
        {
            var tplb = new PLB(FoodAppUtils.makeId(@params[i]), 0, 0);
            var plb = plbModel.getItem(tplb);
            if (plb != null)
            {
                cachedVector.Add(plb);
            } else
            {
                if (toBeSearched.IndexOf(@params[i]) < 0)
                {
                    toBeSearched.Add(@params[i]);
                }
            }
        }
    }
    // Trims the model to at most 50 entries by dropping from index 0; for example, 53 entries lose
    // their first three. This runs after the lookup, so hits already collected stay in
    // cachedVector even if they are trimmed here.
    while (plbModel.size() > 50)
    {
        plbModel.List.remove(0);
    }
}


/// <summary>
/// Any non-empty ELL cache is answered from memory without a server call. A fresh fetch needs
/// ORDER_SERVICE_CLEAR_ELLCACHE first; the same holds for BST and ABO below.
/// </summary>
private void executeELLQuery()
{
    var dowait = new bool[] { true };
    var ellModel = this.brarivanApp.PresentationModel.ELLSearchModel;
    if (ellModel.size() > 0)
    {
        // The early return skips the wait, because no consumer was started that would clear
        // dowait.
        this.sendBroadcast("using cached ell list", false, ellModel.List.toArray(new LIF[0]), null);
        return;
    }
    this.executeQuery(new ELLConsumerI2N(this, this.brarivanApp, dowait, ellModel), new Property[] { //
 this.SetEnvironmentProperty }, dowait, true);
    lock (this.mutex)
    {
        if (dowait[0])
        {
            Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
        }
    }
}

private void executeBSTQuery()
{
    var dowait = new bool[] { true };
    var bstModel = this.brarivanApp.PresentationModel.BSTSearchModel;
    if (bstModel.size() > 0)
    {
        this.sendBroadcast("using cached bst list", false, bstModel.List.toArray(new BST[0]), null);
        return;
    }
    // The consumer fills bstModel; its executeResponse override then broadcasts the result and
    // clears dowait.
    this.executeQuery(new BSTConsumerI2N(this, this.brarivanApp, bstModel, dowait), new Property[] { //
this.SetEnvironmentProperty }, dowait, true);
    lock (this.mutex)
    {
        if (dowait[0])
        {
            Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
        }
    }
}

/// <summary>
/// Builds a chain of WST7 search consumers that share one callback and one WSTSearchModel. Only the
/// final consumer is flagged as the last cycle, so the callback broadcasts once, after it has
/// gathered the rows of every cycle.
/// </summary>
private void executeWST7Query(string pattern, int maxresults, WST7FISearch fiSearch)
{
    var dowait = new bool[] { true };
    // The result cap is the search's reqFetchCount when a fiSearch is given, and maxresults
    // otherwise.
    var callback = new WST7SearchConsumerCallback(this, this.brarivanApp, dowait, fiSearch, fiSearch != null ? fiSearch.reqFetchCount : maxresults);
    J2CList<DataConsumer> consumers = new J2CVector<DataConsumer>();
    var wstlist0 = new WSTSearchModel(this.brarivanApp, null);
    // Without a fiSearch this stays an array of five nulls and is still sent as the
    // WSTX4AS_FI_EXT_SEARCH_IDS property below.
    string[] ids0 = new string[5];
    if (fiSearch != null)
    { // do fi search on server
        // A non-zero selected lif id adds a first cycle filtered by that id, and a non-empty
        // elllifids adds a second. Both use the same group, zone and wst filters as the final
        // cycle.
        if (!BigDecimal.ZERO.Equals(fiSearch.selectedLifId))
        {
            consumers.add(new WST7SearchConsumer4Service(this.brarivanApp, //
callback, //
wstlist0, false /* not last cycle */, //
new string[] { fiSearch.selectedLifId.toPlainString(), fiSearch.wgrids,
            fiSearch.wugids, fiSearch.lrzids, fiSearch.wstid, "WSTX4AS_FI_EXT_SEARCH_IDS"
            , fiSearch.AllEllsAndGloballySelected
        }));
            if (!TextUtils.isEmpty(fiSearch.elllifids))
            {
                // slct any lifid
                consumers.add(new WST7SearchConsumer4Service(this.brarivanApp, //
callback, //
wstlist0, false /* not last cycle */, //
new string[] { fiSearch.elllifids, fiSearch.wgrids,
            fiSearch.wugids, fiSearch.lrzids, fiSearch.wstid, "WSTX4AS_FI_EXT_SEARCH_IDS"
            , fiSearch.AllEllsAndGloballySelected
        }));
            }
        }
        // Seven values, in the same order as the values injected by the earlier cycles, but using
        // fiSearch.lifids as the first id.
        ids0 = new string[] { fiSearch.lifids, fiSearch.wgrids, fiSearch.wugids, fiSearch.lrzids, fiSearch.wstid, "WSTX4AS_FI_EXT_SEARCH_IDS", fiSearch.AllEllsAndGloballySelected };

        consumers.add(new WST7SearchConsumer4Service(this.brarivanApp, //
callback, //
wstlist0, true /* last cycle */, //
(consumers.Count>0)? //
(object)ids0: null
));
    } else
    {
        consumers.add(new WST7SearchConsumer4Service(this.brarivanApp, //
callback, //
wstlist0, true /* _lastCycle */, //
null));
    }
    // Property values of null stand for flags that are off; for example, the ELL-only flag is
    // "true" only when the presentation model has LimitedSearchOnly set.
    this.executeQuery(consumers.ToArray(), new Property[] { //
this.SetEnvironmentProperty, //
new Property("_WSTXX", "WSTX4AS_C_ELLONLY", this.brarivanApp.PresentationModel.LimitedSearchOnly ? "true" : null), //
new Property("_WSTXX", "WSTX4AS_C_FI_SEARCH", fiSearch != null ? "true" : null), //
new Property("_WSTXX", "REFRESH_WSTX4AS_C", null), //
new Property("_WSTXX", "SET_WSTX4AS_C_PAGESIZE", new int[] { fiSearch != null ? fiSearch.reqFetchCount : maxresults }), 
new Property("_WSTXX", "WSTX4AS_FI_EXT_SEARCH_IDS", ids0), 
new Property("_WSTXX", "WSTX4AS_FI_EXT_SEARCH_PATTERN", pattern) }, dowait, true);
    lock (this.mutex)
    {
        if (dowait[0])
        {
            Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
        }
    }
}

private void executeABOQuery()
{
    var dowait = new bool[] { true };
    var aboModel = this.brarivanApp.PresentationModel.ABOSearchModel;
    if (aboModel.size() > 0)
    {
        this.sendBroadcast("using cached abo list", false, aboModel.List.toArray(new ABO[0]), null);
        return;
    }
    // Passes a null product id and aboModel as both the result model and the model reported on,
    // with clearing of the result model enabled.
    this.executeQuery(new ABOConsumerI2N(this, this.brarivanApp, null, aboModel, true, 0, null, aboModel, dowait), 
    new Property[] { //
this.SetEnvironmentProperty }, dowait, true);
    lock (this.mutex)
    {
        if (dowait[0])
        {
            Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
        }
    }
}

/// <summary>
/// Fetches ABOs for the given product ids, reusing cached entries. One ABOConsumer4PRD is created
/// for each uncached id, and all of them fill the same resultModel.
/// </summary>
private void doQueryABOs4PRD(string[] prdIds)
{
    var dowait = new bool[] { true };
    if (prdIds == null || prdIds.Length == 0)
    {
        this.handleException(new Exception("No given prds for abo query."));
        return;
    }
    var aboModel = this.brarivanApp.PresentationModel.ABOSearchModel;
    var resultModel = new ABOSearchModel(this.brarivanApp, null);
    var toBeSearched = new J2CVector<string>();
    var cachedVector = new J2CVector<ABO>();
    this.checkABOModel(prdIds, aboModel, toBeSearched, cachedVector);
    if (toBeSearched.Count <= 0 && cachedVector.Count <= 0)
    {
        this.handleException(new Exception("no abos to be found."));
    }
    else
    {
        if (toBeSearched.Count <= 0)
        {
            // The cached results are broadcast and dowait is cleared, and no wait follows.
            this.sendBroadcast(("using cache: " + cachedVector.Count) + " abos.", false, cachedVector.ToArray(), null);
            this.setExecutionStatus(dowait, false);
        } else
        {
            var consumers = new ABOConsumer4PRD[toBeSearched.Count];
            var consumerCallback = new ABOConsumer4PRDCallbackI2N(this, cachedVector, resultModel, dowait, aboModel);
            for (var i = 0; i < consumers.Length; i++) {
                // Only the last consumer gets the callback and the others get null, so the merge
                // and broadcast happen once.
                consumers[i] = new ABOConsumer4PRD(this.brarivanApp, toBeSearched[i], resultModel, 
                    (i < consumers.Length - 1) ? null: consumerCallback,
false);
            }
            this.executeQuery(consumers, new Property[] { //
this.SetEnvironmentProperty }, dowait, true);
            lock (this.mutex) {
                if (dowait[0]) {
                    Monitor.Wait(this.mutex, TimeSpan.FromMilliseconds(WAIT_FOR_SERVICE_DELAY));
                }
            }
        }
    }
}

    /// <summary>
    /// Merges the freshly looked-up ABOs into the shared aboModel and broadcasts them together with
    /// the cached ones. The finally block clears dowait even when the merge or the broadcast
    /// throws.
    /// </summary>
    private sealed class ABOConsumer4PRDCallbackI2N : ABOConsumer4PRD.Callback
    {
        private readonly OrderService outerInstance;
        internal readonly J2CVector<ABO> cachedVector;
        internal readonly ABOSearchModel resultModel;
        internal readonly bool[] dowait;
        internal readonly ABOSearchModel aboModel;

        internal ABOConsumer4PRDCallbackI2N(OrderService outerInstance, J2CVector<ABO> cachedVector, ABOSearchModel resultModel, bool[] dowait, ABOSearchModel aboModel)
        {
            this.outerInstance = outerInstance;
            this.cachedVector = cachedVector;
            this.resultModel = resultModel;
            this.dowait = dowait;
            this.aboModel = aboModel;
        }

        public void onConsumerPostExecution()
        {
                try
                {
                // update aboModel
                this.aboModel.addAll(this.resultModel.List, null, null);
                var results = new J2CVector<ABO> ();
                // Looked-up ABOs come first and cached ones after; for example, two looked up and
                // one cached give "lookedup abos: 2; cached abos: 1".
                results.AddRange(this.resultModel.List);
                results.AddRange(this.cachedVector);
                this.outerInstance.sendBroadcast("lookedup abos: " + this.resultModel.size() + "; cached abos: " + this.cachedVector.Count, 
                    false, results.ToArray(), null);
                }
                catch (Exception exception)
                {
                    this.outerInstance.handleException(exception);
                }
                finally
                {
                    this.outerInstance.setExecutionStatus(this.dowait, false);
                }
        }

        public bool onConsumerPreExecution()
        {
            // Always lets the consumers run.
            return true;
        }
    }

    /// <summary>
    /// Scans the cached list linearly and takes the first entry whose PrdIdStr equals the id. Ids
    /// with no match go to toBeSearched once, while a repeated cached id is added to cachedVector
    /// again.
    /// </summary>
    private void checkABOModel(string[] @params, ABOSearchModel aboModel, J2CVector<string> toBeSearched, J2CVector<ABO> cachedVector)
    {

        for (var i = 0; i < @params.Length; i++)
        {
            if (@params[i] != null)
            {
                bool found = false;
                foreach (var result in aboModel.List) {
                    if (@params[i].Equals(result.PrdIdStr)) {
                        cachedVector.Add(result);
                        found = true;
                        break;
                    }
                }
                if (!found && toBeSearched.IndexOf(@params[i]) < 0)
                {
                    toBeSearched.Add(@params[i]);
                }
            }
        }
    }

    /// <summary>
    /// Removes every cached ABO whose id, written as a plain string, equals a given product id.
    /// Null ids are skipped, and nothing is broadcast on success.
    /// </summary>
    private void doClearABOs4PRD(string[] prdIds)
    {
        if (prdIds == null || prdIds.Length == 0)
        {
            this.handleException(new Exception("No given prds for abo query."));
            return;
        }
        var results = this.brarivanApp.PresentationModel.ABOSearchModel.List;

        for (var i = 0; i < prdIds.Length; i++)
        {
            if (prdIds[i] != null)
            {
                // Iterates backwards so that RemoveAt does not shift entries that have not been
                // checked yet.
                for (var j = results.Count - 1; j >= 0; j--) {
                    if (prdIds[i].Equals(results[j].id.toPlainString())) {
                        results.RemoveAt(j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Once the base class has processed the server response, broadcasts the full contents of
    /// aboModel and clears dowait.
    /// </summary>
    private sealed class ABOConsumerI2N : ABOConsumer
    {
        private readonly OrderService outerInstance;

        internal readonly ABOSearchModel aboModel;

        internal readonly bool[] dowait;

        internal ABOConsumerI2N(OrderService outerInstance, FoodApp app, string prdId,  
            ABOSearchModel resultmodel, bool clearresultmodel, int iiType, string type,
            ABOSearchModel aboModel, bool[] dowait) 
            : base(app, prdId, resultmodel, clearresultmodel, iiType, type, false) {
            this.outerInstance = outerInstance;
            this.aboModel = aboModel;
            this.dowait = dowait;
        }

        public override void executeResponse()
        {
            base.executeResponse();
            this.outerInstance.sendBroadcast("# abo read from server: " + this.aboModel.size(), false, this.aboModel.List.toArray(new ABO[0]),
                null);
            this.outerInstance.setExecutionStatus(this.dowait, false);
        }
    }

    /// <summary>
    /// Once the base class has processed the response, broadcasts every BST in bstModel and clears
    /// dowait.
    /// </summary>
    private sealed class BSTConsumerI2N : BSTConsumer
    {
        private readonly OrderService outerInstance;

        internal readonly BSTSearchModel bstModel;

        internal readonly bool[] dowait;

        internal BSTConsumerI2N(OrderService outerInstance, FoodApp app, BSTSearchModel bstModel, bool[] dowait) : base(app)
        {
            this.outerInstance = outerInstance;
            this.bstModel = bstModel;
            this.dowait = dowait;
        }

        public override void executeResponse()
        {
            base.executeResponse();
            this.outerInstance.sendBroadcast("# bsts read from server: " + this.bstModel.size(), false, this.bstModel.List.toArray(new BST[0]),
                null);
            this.outerInstance.setExecutionStatus(this.dowait, false);
        }
    }

    /// <summary>
    /// A WST7 consumer with the "WSTX4AS_C_" prefix whose first default response property is
    /// replaced by the injected string or string array.
    /// </summary>
    private sealed class WST7SearchConsumer4Service : WST7SearchConsumer
    {
        private readonly object /* option: string | string[] */ injectValue;

        public WST7SearchConsumer4Service(FoodApp app, WST7SearchConsumerCallback cb, WSTSearchModel wstlist, bool lastCycle, object /* option */ injectValue = null) : base(app, wstlist, "WSTX4AS_C_", cb, lastCycle)
        {
            this.injectValue = injectValue;
        }

        public override Property[] getResponseProperties(bool datarequestahead)
        {
            // The property is overwritten before each call to the base class, so a null
            // injectValue replaces any existing value with null.
            this.fieldDefaultResponseProperties[0].Value = this.injectValue;
            return base.getResponseProperties(datarequestahead);
        }
    }

    /**
     * in order to execute another refresh in onPostExecution of this callback,
     * consumers must be a fresh reference here.
     * in order to generate unique ll refresh messages, fresh messages must be
     * returned every cycle, except that one has to clear the given lists. But
     * what concerns messages, they are a list of elements all known at the time
     * of the first ll refresh call.
     */
    private sealed class WST7SearchConsumerCallback : WST7SearchConsumer.Callback
    {
        private readonly OrderService outerInstance;

        internal readonly bool[] dowait;

        private readonly WST7FISearch _wst7fisearch;

        private readonly ELLSearchModel lifAimResult;

        private readonly WSTSearchModel wstFISearchResult;

        private readonly int maxresults;

        /// <summary>
        /// The two result models are created here and filled across all cycles of one search.
        /// </summary>
        public WST7SearchConsumerCallback(OrderService outerInstance, FoodApp app, bool[] dowait, WST7FISearch awst7fisearch, int maxresults)
        {
            this.outerInstance = outerInstance;
            this.dowait = dowait;
            this._wst7fisearch = awst7fisearch;
            this.lifAimResult = new ELLSearchModel(app, null);
            this.wstFISearchResult = new WSTSearchModel(app, null);
            this.maxresults = maxresults;
        }

        /// <summary>
        /// The list shared by the consumers is emptied before each cycle, so at post-execution it
        /// holds only that cycle's rows.
        /// </summary>
        public bool onConsumerPreExecution(WSTSearchModel list, bool lastCycle)
        {
            list.clear();
            return true;
        }

        /// <summary>
        /// Accumulates distinct WSTs up to maxresults and distinct LIFs without a cap; for example,
        /// with a cap of 5, three rows and then four new rows stop after two more are added. Only
        /// the last cycle reports results.
        /// </summary>
        public void onConsumerPostExecution(WSTSearchModel list, string _searchword, ELLSearchModel lifmodel,
            LRZSearchModel lrzmodel, WGRSearchModel wgrmodel, int realRowCount, bool lastCycle)
        {
            foreach (var wst in list.List)
            {
                if (this.wstFISearchResult.size() >= this.maxresults)
                {
                    break;
                }
                if (wst != null && !this.wstFISearchResult.List.Contains(wst))
                {
                    this.wstFISearchResult.add(wst, false);
                }
            }
            foreach (var lif in lifmodel.List)
            {
                if (lif != null && !this.lifAimResult.List.Contains(lif))
                {
                    this.lifAimResult.add(lif, false);
                }
            }
            if (!lastCycle)
            {
                return;
            }
            if (this._wst7fisearch != null) {
                // Reports the server's row count when it is positive, and otherwise the number of
                // WSTs collected.
                this._wst7fisearch.respFetchCount = (realRowCount > 0) ? realRowCount : this.wstFISearchResult.List.Count;
            }
            // The LRZ and WGR arrays come from the last cycle's models only, while the LIF array
            // is the accumulated set.
            this.outerInstance.sendBroadcast("# wsts searched on server: " + this.wstFISearchResult.size(), false,
                this.wstFISearchResult.List.toArray(new WST[0]),
                null,
                new Parcelable[][] { this.lifAimResult.List.toArray(new LIF[0]), lrzmodel.List.toArray(new LRZ[0]), wgrmodel.List.toArray(new WGR[0]),
                    new WST7FISearch[] { this._wst7fisearch }
                }, new string[] { "LIF", "LRZ", "WGR", "WST7FISEARCH" });
            this.outerInstance.setExecutionStatus(this.dowait, false);
        }
    }

    /// <summary>
    /// Once the base class has processed the response, broadcasts every LIF in ellModel and clears
    /// dowait.
    /// </summary>
    private sealed class ELLConsumerI2N : ELLConsumer
    {
        private readonly OrderService outerInstance;

        internal readonly bool[] dowait;

        internal readonly ELLSearchModel ellModel;

        internal ELLConsumerI2N(OrderService outerInstance, FoodApp app, bool[] dowait, ELLSearchModel ellModel) : base(app)
        {
            this.outerInstance = outerInstance;
            this.dowait = dowait;
            this.ellModel = ellModel;
        }

        public override void executeResponse()
        {
            base.executeResponse();
            this.outerInstance.sendBroadcast("# ells read from server: " + this.ellModel.size(), false, this.ellModel.List.toArray(new LIF[0]),
                null);
            this.outerInstance.setExecutionStatus(this.dowait, false);
        }
    }

    /// <summary>
    /// Receives the looked-up and cached PLBs from PLBConsumer. The wrapper method reports any
    /// exception and always clears dowait.
    /// </summary>
    private sealed class PLBConsumerCallbackI2N : PLBConsumer.Callback
    {
        private readonly OrderService outerInstance;

        internal readonly PLBSearchModel plbModel;

        internal readonly bool[] dowait;

        internal PLBConsumerCallbackI2N(OrderService outerInstance, PLBSearchModel plbModel, bool[] dowait)
        {
            this.outerInstance = outerInstance;
            this.plbModel = plbModel;
            this.dowait = dowait;
        }

        public void onConsumerExecuted(PLB[] plbs, PLB[] cachedplbs)
        {
                try
                {
                    this.onConsumerExecuted0(plbs, cachedplbs);
                }
                catch (Exception exception)
                {
                    this.outerInstance.handleException(exception);
                }
                finally
                {
                    this.outerInstance.setExecutionStatus(this.dowait, false);
                }
        }
        /// <summary>
        /// Adds new PLBs to the model and collects them with the cached ones. A looked-up PLB that
        /// is already in the model is neither added nor included in the broadcast.
        /// </summary>
        internal void onConsumerExecuted0(PLB[] plbs, PLB[] cachedplbs)
        {
            string postfixCr = "", postfix = "", postfixCp = "";
            J2CVector<PLB> collectiveVector = new J2CVector<PLB>();
            foreach (var plb in plbs) {
                if (plb == null) {
                    postfix = "; contains undefined plbs";
                } else {
                    if (this.plbModel.getItem(plb) == null) {
                        this.plbModel.add(plb, false);
                        collectiveVector.Add(plb);
                    }
                }
            }
            // Computed before the cached PLBs are appended. For example, looked-up {a, null} with
            // a new and cached {c} give "# plbs: 2; contains undefined plbs; contains 1 looked up
            // results; contains 1 cached results".
            postfixCr = ("; contains " + collectiveVector.Count) + " looked up results";
            if (cachedplbs != null) {
                for (var i = 0; i < cachedplbs.Length; i++)
                {
                    // Cached entries are appended without a null check.
                    collectiveVector.Add(cachedplbs[i]);
                }
                postfixCp = ("; contains " + cachedplbs.Length) + " cached results";
            }
            this.outerInstance.sendBroadcast(("# plbs: " + collectiveVector.Count + postfix) + postfixCr + postfixCp, false,
                collectiveVector.ToArray(), null);
            this.outerInstance.setExecutionStatus(this.dowait, false);
        }
    }
}
}
