/*
 * Turns user selections and searches into background service requests, and routes each reply back
 * to whatever object is set as CurrentTransaction. The PRDX, LKD, ESP and ABO prefetch methods
 * look at a window of up to seven rows around the selected item and collect the ids whose detail
 * data is still missing. Each then registers a broadcast receiver for the reply action and starts
 * the matching app service with a callback that fills the start intent. The receivers read the
 * reply intent off the GUI thread and report errors through the app. They then hand the model
 * updates to invokeLater or BrarivanGUIRunnable.Execute, which attach the results and raise the
 * matching onNotify method. Non-null action names registered through this class are kept in a
 * locked list, so onDestroy can unregister all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.selriro.brarivan.app.model;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.cloud.service;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud
{

    using BroadcastReceiver = android.content.BroadcastReceiver;
    using Context = android.content.Context;
    using Intent = android.content.Intent;
    using Bundle = android.os.Bundle;
    using Parcelable = android.os.Parcelable;
    using TextUtils = android.text.TextUtils;

    /// <summary>
    /// Erweitert die FoodActivity-Klasse um SystemService-Funktionen.
    /// 
    /// IMPORTANT!
    /// With every user action we should prefetch related data and inform every
    /// observing objects.<br> Prefetch non blocking and only as much as needful.
    /// </summary>
    public abstract class DefaultServiceActivity<E, F> : PRDXObserver, PLBObserver, LKDObserver, EKSStatisticsObserver, ABOStatisticsObserver, ELLRefreshObserver, BSTRefreshObserver, ABORefreshObserver, ESPObserver, ABOObserver, PrinsSearchObserver, WST7SearchObserver where E : BrarivanDataBeanIf where F : BrarivanDataBeanIf
    {
        private const string LOGTAG = "DefaultServiceActivity";

        /// <summary>
        /// The app object provides what the rest of the class uses: Services for starting services
        /// and registering receivers, PresentationModel with the shared search models and flags,
        /// handleException for error reporting, and invokeLater for posting work. Every receiver
        /// created here gets this same instance.
        /// </summary>
        private readonly FoodApp brarivanApp;
        /// <summary>
        /// Target of every forwarded notification. While it is null, or does not implement the
        /// matching observer interface, the onNotify methods below return without passing anything
        /// on.
        /// </summary>
        internal Transaction CurrentTransaction { get; set; }

        /// <summary>
        /// Names of the reply actions this instance has registered receivers for, each kept only
        /// once. All reads and writes lock on this list itself, so onDestroy always takes a
        /// consistent snapshot.
        /// </summary>
        private readonly J2CVector<string> broadCastReceiver = new J2CVector<string>();

        /// <summary>
        /// Subclasses pass in the app instance here; the field is readonly, so it stays the same
        /// for the object's whole life.
        /// </summary>
        protected DefaultServiceActivity(FoodApp sellyapp)
        {
            brarivanApp = sellyapp;
        }


        /// <summary>
        /// Eine Überschreibung ist unbedingt erforderlich.
        /// </summary>
        public virtual void onDestroy()
        {
            //Die Activity wird zerstört: Wir müssen alle BroadcastReceiver deregistrieren
            this.unregisterServiceBroadcastReceiver();
        }

        /// <summary>
        /// Requests PRDX data for the selected item and the neighbouring rows that have none yet.
        /// Returns false when the item is not in the list or nothing needs fetching, and true once
        /// a request was handed off. The optional status array records per row whether a request
        /// was already made: 0 means not yet, and the method sets it to 1 before queueing the id,
        /// so repeated calls skip that row.
        /// </summary>
        public bool prefetchPRDXService(E selected, string msgAction, SearchModelIf<E, F> articleList, int[] status)
        {
            // The window starts up to ahead rows before the selection and spans at most delta+1
            // rows, so no more than seven rows are examined per call.
            const int ahead = 3;
            const int delta = 6;

            int pos = articleList.getItemPos(selected);
            // An item that getItemPos cannot find starts no request and leaves the status array
            // untouched.
            if (pos == -1)
            {
                return false;
            }

            int size = articleList.size();
            // Example: pos 10 in a list of 20 gives index0 7 and index1 13, seven rows. Pos 1
            // gives rows 0 to 6. Pos 18 in a list of 20 gives 15 to 19, only five rows, because
            // the window is clipped at the end and not shifted back.
            int index0 = Math.Max(0, pos - ahead);
            int index1 = Math.Min(size - 1, index0 + delta);

            // Ids for this single request. The IndexOf check keeps each id only once, even when
            // several rows carry the same id.
            J2CVector<string> prefetch = new J2CVector<string>();
            for (int i = index0; i <= index1; i++)
            {
                BrarivanArticle article = (BrarivanArticle) articleList.getItem(i);
                // Rows whose PRD0 is already set need no request, and null entries returned by
                // getItem are skipped.
                if (article != null && article.PRD0 == null)
                {
                    string id = article.PrdIdStr;
                    if (!TextUtils.isEmpty(id) && prefetch.IndexOf(id) < 0)
                    {
                        // The status array is used only when it matches the list size. A null or
                        // differently sized array turns the per-row bookkeeping off, and every
                        // missing id in the window is requested. A row already marked non-zero is
                        // skipped by continue. A row whose id is already in prefetch keeps its
                        // status as it was.
                        if (status != null && status.Length == size)
                        {
                            if (status[i] != 0)
                            {
                                continue;
                            }
                            status[i] = 1;
                        }
                        prefetch.add(id);
                    }
                }
            }
            // With nothing to fetch, no receiver is registered and no service is started, and the
            // caller gets false.
            if (prefetch.Count > 0)
            {
                // The callback carries the action name and the collected ids into the start
                // intent. This object is passed as the observer, so replies end in
                // onNotifyPRDXChanged and from there reach CurrentTransaction. The receiver is
                // registered as sticky, so a receiver already registered for the same action is
                // not removed first.
                this.startPRDXService<E, F>(msgAction, new PRDXServiceStartServiceCallback {MsgAction = msgAction, Prefetch = prefetch}, articleList, this, true);
                return true;
            }
            return false;
        }
        
         /// <summary>
         /// Registers the reply receiver before starting the service, so it is in place when the
         /// reply broadcast arrives. Exceptions from either step go to the app's handleException
         /// and are not rethrown to the caller.
         /// </summary>
         private void startPRDXService<K, L>(string actionMsg, StartServiceCallback callback, SearchModelIf<K, L> articleList, PRDXObserver aobserver, 
                                            bool stickyreceiver) where K : BrarivanDataBeanIf where L : BrarivanDataBeanIf
         {
            try
            {
                this.registerPRDXServiceBroadcastReceiver(actionMsg, articleList, aobserver, stickyreceiver);
                brarivanApp.Services.startPRDXService(callback);
            }
            catch (Exception ex)
            {
                brarivanApp.handleException(ex);
            }
         }
        
        /// <summary>
        /// Fills the PRDX service start intent with four extras: the query command name, the
        /// collected ids as a string array, the action name the reply will be broadcast under, and
        /// a flag asking for statistics. The receiver stores the resulting statistics message in
        /// PresentationModel.
        /// </summary>
        private class PRDXServiceStartServiceCallback : StartServiceCallback
        {
            public string MsgAction { get; set; }
            public J2CVector<string> Prefetch { get; set; }
            public void onStartService(Intent intent)
            {
                intent.putExtra("prdx.service.cmd", ServerEventType4FoodAppEnum.PRDX_SERVICE_PRDX_QUERY.ToString());
                intent.putExtra("prdx.query.params", Prefetch.ToArray());
                intent.putExtra("prdx.query.result.msg", MsgAction);
                intent.putExtra("prdx.service.send.stats", true);
            }
        }

        /// <summary>
        /// Factory handed to Services.registerServiceBroadcastReceiver. createReceiver ignores the
        /// selector and builds a receiver bound to the list, app and observer it was given.
        /// </summary>
        private class PRDXServiceBroadcastReceiverCallback<I, J> : FoodAppServices.Callback where I : BrarivanDataBeanIf where J : BrarivanDataBeanIf
        {
            public SearchModelIf<I, J> ArticleList { get; set; }
            public FoodApp BrarivanApp { get; set; }
            public PRDXObserver _prdxobserver { get; set; }

            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new PRDXServiceBroadcastReceiver<I, J>(BrarivanApp, ArticleList, _prdxobserver);
            }
        }

        /// <summary>
        /// Handles one PRDX reply in two steps. onReceive0 checks the intent off the GUI thread and
        /// queues onReceiveGUI. onReceiveGUI attaches the returned PRD objects to the list rows and
        /// to the ABO search model, then notifies the observer.
        /// </summary>
        private class PRDXServiceBroadcastReceiver<G, H> : BroadcastReceiver where G : BrarivanDataBeanIf where H : BrarivanDataBeanIf
        {
            private readonly FoodApp brarivanApp;
            private readonly SearchModelIf<G, H> articleList;
            private readonly PRDXObserver _prdxobserver;

            public PRDXServiceBroadcastReceiver(FoodApp brarivanApp, SearchModelIf<G, H> articleList, PRDXObserver prdxobserver)
            {
                this.brarivanApp = brarivanApp;
                this.articleList = articleList;
                this._prdxobserver = prdxobserver;
            }

            public override void onReceive(Context context, Intent intent)
            {
                // Starts false, so an exception thrown inside onReceive0 counts as nothing queued.
                bool runnableIsQueued = false;
                try
                {
                    runnableIsQueued = onReceive0(context, intent, this.articleList);
                }
                catch (Exception ex)
                {
                    this.brarivanApp.handleException(ex);
                }
                finally
                {
                    // Whenever no GUI runnable was queued, whether because of an error, an empty
                    // result or an exception, a plain notification is still posted. This way the
                    // observer hears back after every reply.
                    if (!runnableIsQueued)
                    {
                        this.brarivanApp.invokeLater(new OnNotifyPRDXChangedRunnable(this));
                    }
                }
            }

            /// <summary>
            /// Posted through invokeLater, so the fallback notification runs on the same thread as
            /// the normal result path.
            /// </summary>
            private class OnNotifyPRDXChangedRunnable : Runnable
            {
                private PRDXServiceBroadcastReceiver<G, H> _receiver;
                public OnNotifyPRDXChangedRunnable(PRDXServiceBroadcastReceiver<G, H> pRDXServiceBroadcastReceiver)
                {
                    this._receiver = pRDXServiceBroadcastReceiver;
                }

                public void run()
                {
                    this._receiver.onNotifyPRDXChanged();
                }
            }


            /// <summary>
            /// This method runs inside a non gui thread.
            /// </summary>
            /// <param name="context"> </param>
            /// <param name="intent"> </param>
            ///  <returns> true if a Runnable.run was enqueued on the gui thread (otherwise false)
            ///  
            ///  </returns>
            public bool onReceive0(Context context, Intent intent, com.selriro.brarivan.cloud.lists.SearchModelIf<G, H> articleList)
            {
                // The info text and the serialized exception describe a failure. The iserror extra
                // defaults to true, so a reply that lacks it is treated as failed.
                string between = intent.getStringExtra("prdx.query.result.info");
                bool haserror = intent.getBooleanExtra("prdx.query.result.iserror", true);
                Parcelable[] prdx = intent.getParcelableArrayExtra("prdx.query.result");
                System.Exception ex = (System.Exception)intent.getSerializableExtra("prdx.service.result.exception");
                string msg = intent.getStringExtra("prdx.service.statistics.msg");
                if (haserror)
                {
                    // On an error, a carried exception is reported in preference to the info text.
                    // An error that carries neither is not reported, but it still stops processing
                    // further down.
                    if (between != null || ex != null)
                    {
                        if (ex != null)
                        {
                            brarivanApp.handleException(ex);
                        }
                        else
                        {
                            brarivanApp.handleException(new System.Exception(between));
                        }
                    }
                }
                // The statistics message is stored before the error check, so it is kept even when
                // the reply reports an error.
                if (msg != null)
                {
                    brarivanApp.PresentationModel.PRDXDBStatisticsStatusMsg = msg; //  this is no error/exception; never ever display!
                }
                if (haserror)
                {
                    return false;
                }
                // A missing or empty result array queues nothing and returns false, which makes
                // onReceive post the plain notification instead.
                if (prdx == null || prdx.Length == 0)
                {
                    return false;
                }

                // The array is only passed on here. Matching and attaching happen in onReceiveGUI
                // on the thread invokeLater posts to.
                brarivanApp.invokeLater(new PRDXServiceBroadcastReceiveGUIRunnable(this, articleList, prdx));
                return true;
            }

            /// <summary>
            /// Carries the receiver, the list and the result array from the reply thread to the
            /// posted runnable, which calls onReceiveGUI.
            /// </summary>
            private class PRDXServiceBroadcastReceiveGUIRunnable : Runnable
            {
                private readonly PRDXServiceBroadcastReceiver<G, H> _receiver;
                private readonly SearchModelIf<G, H> articleList;
                private readonly Parcelable[] prdx;


                public PRDXServiceBroadcastReceiveGUIRunnable(PRDXServiceBroadcastReceiver<G, H> pRDXServiceBroadcastReceiver, com.selriro.brarivan.cloud.lists.SearchModelIf<G, H> articleList, Parcelable[] prdx)
                {
                    this._receiver = pRDXServiceBroadcastReceiver;
                    this.articleList = articleList;
                    this.prdx = prdx;
                }

                public void run()
                {
                    _receiver.onReceiveGUI(articleList, prdx);
                }
            }


            /// <summary>
            /// Each list bean is cast to BrarivanArticle. A bean of another type throws, the catch
            /// reports it, and the finally block still notifies the observer.
            /// </summary>
            private void onReceiveGUI(SearchModelIf<G, H> articleList, Parcelable[] prdx)
            {
                try
                {
                    //interessante Objekt im ArticleList suchen (eroeffnen, falls notwendig)
                    foreach (G bean in articleList.List)
                    {
                        // Only beans that still lack PRD0 and have an id get matched. The inner
                        // loop takes the first PRD with an equal PrdIdStr and stops there.
                        // Example: an article with id A and results B, A, A receives the second
                        // element.
                        BrarivanArticle article = (BrarivanArticle) bean;
                        if (article.PRD0 == null)
                        {
                            string id = article.PrdIdStr;
                            if (!TextUtils.isEmpty(id))
                            {
                                for (int i = 0; i < prdx.Length; i++)
                                {
                                    PRD prded = (PRD) prdx[i];
                                    if (prded != null && id.Equals(prded.PrdIdStr))
                                    {
                                        // A PRD without its own ContainerPicIdStr takes the
                                        // article's PicIdStr before being attached. The PRD object
                                        // itself is changed, so the ABO pass below, which attaches
                                        // the same object, sees that value too.
                                        if (prded.ContainerPicIdStr == null)
                                        {
                                            prded.ContainerPicIdStr = article.PicIdStr;
                                        }
                                        article.PRD0 = prded;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    //Nun noch die ABOSearchModel-Abbildung aktualisieren (die aber nicht inform some objects) 
                    ABOSearchModel aboModel = brarivanApp.PresentationModel.ABOSearchModel;
                    // A second pass over the same results attaches each PRD to its matching entry
                    // in the shared ABO search model, but only when that entry has no PRD0 yet. No
                    // notification for that model is raised here.
                    for (int i = 0; i < prdx.Length; i++)
                    {
                        PRD prded = (PRD) prdx[i];
                        if (prded != null)
                        {
                            // The ABO built here only serves as the argument to getItem. It
                            // carries the id produced by FoodAppUtils.makeId from the PRD's id
                            // string, and all its other fields are empty, zero or -1.
                            ABO abo = aboModel.getItem(new ABO(FoodAppUtils.makeId(prded.PrdIdStr), null, null, null, null, null, null, null, null, null, null, 0, -1, null, null));
                            if (abo != null && abo.PRD0 == null)
                            {
                                abo.PRD0 = prded;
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
                    // Runs whether or not the matching above threw, so this path notifies the
                    // observer exactly once per reply.
                    this.onNotifyPRDXChanged();
                }
            }

            /// <summary>
            /// Forwards to the observer given at construction. The prefetch passes the activity
            /// itself, so this ends in DefaultServiceActivity.onNotifyPRDXChanged.
            /// </summary>
            public void onNotifyPRDXChanged()
            {
                this._prdxobserver.onNotifyPRDXChanged();
            }
        }


        protected void registerPRDXServiceBroadcastReceiver<K, L>(string actionMsg, com.selriro.brarivan.cloud.lists.SearchModelIf<K, L> articleList, PRDXObserver aobserver, bool stickyreceiver) where K : BrarivanDataBeanIf where L : BrarivanDataBeanIf
        {
            // Wraps the list, app and observer in a receiver factory and registers it under the
            // given action name.
            this.registerServiceBroadcastReceiver(actionMsg, new PRDXServiceBroadcastReceiverCallback<K, L> {ArticleList = articleList, BrarivanApp = brarivanApp, _prdxobserver = aobserver}, stickyreceiver);
        }

        /// <summary>
        /// Central registration used by every request in this class. With stickyreceiver false, a
        /// receiver already registered under the same action is unregistered first, so only the
        /// newest request's receiver handles the reply. With true, the earlier one is left in
        /// place. The name is recorded once and a null name is not recorded. The call into Services
        /// happens after the lock is released.
        /// </summary>
        protected void registerServiceBroadcastReceiver(string actionMsg, FoodAppServices.Callback callback, bool stickyreceiver)
        {
            lock (this.broadCastReceiver)
            {
                if (!stickyreceiver)
                {
                    this.unregisterServiceBroadcastReceiver(actionMsg);
                }
                if (actionMsg != null && !this.broadCastReceiver.Contains(actionMsg))
                {
                    this.broadCastReceiver.add(actionMsg);
                }
            }

            this.brarivanApp.Services.registerServiceBroadcastReceiver(actionMsg, callback);
        }

        /// <summary>
        /// Copies and empties the tracking list while holding the lock, then unregisters each name
        /// outside it, so no call into Services happens under the lock.
        /// </summary>
        private void unregisterServiceBroadcastReceiver()
        {
            string[] list;
            lock (this.broadCastReceiver)
            {
                list = this.broadCastReceiver.toArray(new string[0]); //alle vorhandenen registrierten broadcast receiver deregistrieren
                this.broadCastReceiver.clear();
            }

            for (int i = 0; i < list.Length; ++i)
            {
                this.brarivanApp.Services.unregisterServiceBroadcastReceiver(list[i]);
            }
        }

        /// <summary>
        /// Removes the name from the tracking list if it is there, and then always asks Services to
        /// unregister it, even when this instance never recorded the name.
        /// </summary>
        private void unregisterServiceBroadcastReceiver(string actionMsg)
        {
            lock (this.broadCastReceiver)
            {
                if (actionMsg != null && this.broadCastReceiver.Contains(actionMsg))
                {
                    this.broadCastReceiver.Remove(actionMsg);
                }
            }

            brarivanApp.Services.unregisterServiceBroadcastReceiver(actionMsg);
        }

        /// <summary>
        /// <b>Ein PLB Band wurde selektiert</b>, wir sollten also den Cache updaten und auch PLBs vorausschauend holen.
        /// </summary>
        public bool prefetchPLBService(E selected, string msgAction, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, int[] status)
        {
            return false;
        }

        /// <summary>
        /// Follows the window, status-array and return rules of prefetchPRDXService, but for LKD
        /// data reached through an article's WST0 and its LIF. Rows without WST0, or whose WST0
        /// already has a LIF, need nothing.
        /// </summary>
        public bool prefetchLKDService(E selected, string msgAction, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, int[] status)
        {
            const int ahead = 3;
            const int delta = 6;

            int pos = articleList.getItemPos(selected);
            if (pos == -1)
            {
                return false;
            }

            int size = articleList.size();
            int i0 = Math.Max(0, pos - ahead);
            int i1 = Math.Min(size - 1, i0 + delta);

            int i;
            J2CVector<string> prefetch = new J2CVector<string>();
            for (i = i0; i <= i1; i++)
            {
                BrarivanArticle article = (BrarivanArticle) articleList.getItem(i);
                if (article != null)
                {
                    WST wst = article.WST0;
                    if (wst != null && wst.LIF == null)
                    {
                        //im ELLSearchModel vorhandenen Eintrag verwenden
                        //	(sonst kommt dieser u.U. gar nicht mehr ins result) 
                        LIF lif = LIF.instance(wst.lifId, brarivanApp.PresentationModel.ELLSearchModel.List);
                        if (lif.LKDs != null)
                        {
                            wst.LIF = lif;
                        }
                        else
                        {
                            // The request key is the plain string form of the LIF id. Several
                            // articles pointing at the same LIF therefore produce a single entry,
                            // and their WSTs get no LIF during this call.
                            string id = wst.lifId.toPlainString();
                            if (prefetch.IndexOf(id) < 0)
                            {
                                // Same status handling as in prefetchPRDXService: the array is
                                // used only at full list size, rows already marked are skipped,
                                // and rows are marked 1 when queued.
                                if (status != null && status.Length == size)
                                {
                                    if (status[i] != 0)
                                    {
                                        continue;
                                    }
                                    status[i] = 1;
                                }
                                prefetch.add(id);
                            }
                        }
                    }
                }
            }

            // The receiver is registered as sticky, so an earlier LKD receiver for this action
            // stays. The report service then receives the LIF ids with the LKD query command.
            if (prefetch.Count > 0)
            {
                this.registerLKDServiceBroadcastReceiver(msgAction, articleList, true);
                startReportService(new ReportServiceStartServiceCallback4LKD {MsgAction = msgAction, Prefetch = prefetch});
                return true;
            }
            return false;
        }

        /// <summary>
        /// Nested in the generic class, this factory uses the outer E and F. It builds an LKD
        /// receiver for the given list, with the observer set by the registering method.
        /// </summary>
        private class LKDServiceBroadcastReceiverCallback : FoodAppServices.Callback
        {
            public SearchModelIf<E, F> ArticleList { get; set; }
            public FoodApp BrarivanApp { get; set; }
            public LKDObserver _lkdxobserver { get; set; }

            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new LKDServiceBroadcastReceiver<E, F>(BrarivanApp, _lkdxobserver, ArticleList, false);
            }
        }

        protected internal virtual void registerLKDServiceBroadcastReceiver(string actionMsg, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, bool stickyreceiver)
        {
            // The activity itself is passed as the observer, so LKD replies reach
            // onNotifyLKDChanged and from there CurrentTransaction.
            registerServiceBroadcastReceiver(actionMsg, new LKDServiceBroadcastReceiverCallback {ArticleList = articleList, BrarivanApp = brarivanApp, _lkdxobserver = this}, stickyreceiver);
        }

        /// <summary>
        /// Shared by the LKD and ESP prefetches and by both statistics requests. The callback fills
        /// the intent that Services uses to start the report service.
        /// </summary>
        protected void startReportService(StartServiceCallback callback)
        {
            this.brarivanApp.Services.startReportService(callback);
        }

        /// <summary>
        /// Puts the LKD-for-LIF query command, the collected LIF ids as a string array and the
        /// reply action into the report service intent.
        /// </summary>
        private class ReportServiceStartServiceCallback4LKD : StartServiceCallback
        {
            public string MsgAction { get; set; }
            public J2CVector<string> Prefetch { get; set; }

            public void onStartService(Intent intent)
            {
                intent.putExtra("report.service.cmd", ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_LKDS4LIF.ToString());
                intent.putExtra("report.service.query.params", Prefetch.ToArray());
                intent.putExtra("report.service.result.msg", MsgAction);
            }
        }


        /// <summary>
        /// Einen <b>Artikle wurde selektiert</b>, wir sollten also den ECS-Cache updaten und auch ECSse vorausschauend holen (prefetchECS).
        /// </summary>
        public bool prefetchESPService(E selected, string msgAction, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, int[] status)
        {
            // Uses the same window and status rules as prefetchPRDXService. It also returns false
            // without any request while the app has no UserCredentials.
            const int ahead = 3;
            const int delta = 6;

            int pos = articleList.getItemPos(selected);
            if (pos == -1)
            {
                return false;
            }

            // The credentials check comes after the position lookup but before any row is
            // examined, so the status array stays unchanged when it fails.
            if (brarivanApp.UserCredentials == null)
            {
                return false;
            }

            int size = articleList.size();
            int i0 = Math.Max(0, pos - ahead);
            int i1 = Math.Min(size - 1, i0 + delta);

            int i;
            J2CVector<string> prefetch = new J2CVector<string>();
            for (i = i0; i <= i1; i++)
            {
                BrarivanArticle article = (BrarivanArticle) articleList.getItem(i);
                if (article != null)
                {
                    WST wst = article.WST0;
                    // A WST is requested only if it has neither ESP nor EKSList and is not a
                    // remark or header row. Rows without WST0 are skipped.
                    if (wst != null && wst.ESP == null && wst.EKSList == null && !wst.RemarkOrHeader)
                    {
                        // The key is the plain string form of the WST id, kept once per call.
                        string id = wst.id.toPlainString();
                        if (prefetch.IndexOf(id) < 0)
                        {
                            if (status != null && status.Length == size)
                            {
                                if (status[i] != 0)
                                {
                                    continue;
                                }
                                status[i] = 1;
                            }
                            prefetch.Add(id);
                        }
                    }
                }
            }

            if (prefetch.Count > 0)
            {
                // Sticky registration under msgAction, followed by a report service start with the
                // ESP-for-WST query command and the collected WST ids.
                this.registerESPServiceBroadcastReceiver(msgAction, articleList, true);
                startReportService(new ReportServiceStartServiceCallback4ESP() {MsgAction = msgAction, Prefetch = prefetch});
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds an ESP receiver for the given list and observer. The registering method sets the
        /// activity as that observer, so replies reach onNotifyESPChanged.
        /// </summary>
        private class ESPServiceBroadcastReceiverCallback : FoodAppServices.Callback
        {
            public SearchModelIf<E, F> ArticleList { get; set; }
            public FoodApp BrarivanApp { get; set; }
            public ESPObserver _espobserver { get; set; }

            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new ESPServiceBroadcastReceiver<E, F>(BrarivanApp, _espobserver, ArticleList);
            }
        }

        protected internal virtual void registerESPServiceBroadcastReceiver(string actionMsg, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, bool stickyreceiver)
        {
            // Wires the activity itself in as the ESP observer.
            this.registerServiceBroadcastReceiver(actionMsg, new ESPServiceBroadcastReceiverCallback() {ArticleList = articleList, BrarivanApp = brarivanApp, _espobserver = this}, stickyreceiver);
        }

        /// <summary>
        /// Puts the ESP-for-WST query command, the WST ids as a string array and the reply action
        /// into the report service intent.
        /// </summary>
        private class ReportServiceStartServiceCallback4ESP : StartServiceCallback
        {
            public string MsgAction { get; set; }
            public J2CVector<string> Prefetch { get; set; }

            public void onStartService(Intent intent)
            {
                intent.putExtra("report.service.cmd", ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_ESPS4WST.ToString());
                intent.putExtra("report.service.query.params", Prefetch.ToArray());
                intent.putExtra("report.service.result.msg", MsgAction);
            }
        }


        public bool prefetchABOService(E selected, string msgAction, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, int[] status)
        {
            // Also requires UserCredentials. A row qualifies while its ABO0 is missing or
            // NotYetChecked. Each such row is first filled from the shared ABO search model, and
            // only rows still unresolved after that are requested.
            const int ahead = 3;
            const int delta = 6;

            int pos = articleList.getItemPos(selected);
            if (pos == -1)
            {
                return false;
            }

            if (brarivanApp.UserCredentials == null)
            {
                return false;
            }

            int size = articleList.size();
            int i0 = Math.Max(0, pos - ahead);
            int i1 = Math.Min(size - 1, i0 + delta);

            int i;
            J2CVector<string> prefetch = new J2CVector<string>();
            for (i = i0; i <= i1; i++)
            {
                BrarivanArticle article = (BrarivanArticle) articleList.getItem(i);
                if (article != null)
                {
                    //MoSCoW Must Should Could Would: NotYetChecked Individual Item first!
                    if (article.ABO0 == null || article.ABO0.NotYetChecked)
                    {
                        // The probe ABO is only a lookup key for ABOSearchModel.getItem. Without
                        // PRD0 it is built from the article's id string via makeId, with a zero
                        // BigDecimal and the current time. With PRD0 the constructor taking the
                        // PRD is used.
                        ABO abotest;
                        if (article.PRD0 == null)
                        {
                            abotest = new ABO(FoodAppUtils.makeId(article.PrdIdStr), null, null, null, null, null, null, null, null, null, BigDecimal.valueOf(0), DateTimeHelperClass.CurrentUnixTimeMillis(), -1, null, null);
                        }
                        else
                        {
                            abotest = new ABO(article.PRD0, 0, DateTimeHelperClass.CurrentUnixTimeMillis());
                        }

                        // A found entry replaces ABO0 even when it is itself NotYetChecked. The
                        // check below then decides whether a request is still needed.
                        ABO abo = brarivanApp.PresentationModel.ABOSearchModel.getItem(abotest); //NotYetChecked check
                        if (abo != null)
                        {
                            article.ABO0 = abo;
                        }

                        // Example: ABO0 is null and the model holds a checked entry, so it is
                        // attached and nothing is requested. If the model has no entry, the row's
                        // PrdIdStr is requested, but only when it is not empty.
                        if (article.ABO0 == null || article.ABO0.NotYetChecked)
                        {
                            string id = article.PrdIdStr;
                            if (!TextUtils.isEmpty(id) && prefetch.IndexOf(id) < 0)
                            {
                                if (status != null && status.Length == size)
                                {
                                    if (status[i] != 0)
                                    {
                                        continue;
                                    }
                                    status[i] = 1;
                                }
                                prefetch.Add(id);
                            }
                        }
                    }
                }
            }

            if (prefetch.Count > 0)
            {
                // Unlike the other prefetches, this request goes to the order service, with the
                // ABO-for-PRD command.
                this.registerABOServiceBroadcastReceiver(msgAction, articleList, true);
                startOrderService(new OrderServiceStartServiceCallback4ABO { MsgAction=msgAction, Prefetch=prefetch });
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds an ABO receiver for the given list and observer. The activity is set as that
        /// observer, so replies reach onNotifyABOChanged.
        /// </summary>
        private class ABOServiceBroadcastReceiverCallback : FoodAppServices.Callback
        {
            public SearchModelIf<E, F> ArticleList { get; set; }
            public FoodApp BrarivanApp { get; set; }
            public ABOObserver _aboobserver { get; set; }

            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new ABOServiceBroadcastReceiver<E, F>(BrarivanApp, _aboobserver, ArticleList);
            }
        }

        protected internal virtual void registerABOServiceBroadcastReceiver(string actionMsg, com.selriro.brarivan.cloud.lists.SearchModelIf<E, F> articleList, bool stickyreceiver)
        {
            // Wires the activity itself in as the ABO observer.
            this.registerServiceBroadcastReceiver(actionMsg, new ABOServiceBroadcastReceiverCallback {ArticleList = articleList, BrarivanApp = brarivanApp, _aboobserver = this}, stickyreceiver);
        }

        /// <summary>
        /// Starts the order service through the app's Services. The ABO prefetch and the WST7
        /// search both go through here.
        /// </summary>
        protected void startOrderService(StartServiceCallback callback)
        {
            this.brarivanApp.Services.startOrderService(callback);
        }

        /// <summary>
        /// Puts the ABO-for-PRD query command, the PRD ids as a string array and the reply action
        /// into the order service intent.
        /// </summary>
        private class OrderServiceStartServiceCallback4ABO : StartServiceCallback
        {
            public string MsgAction { get; set; }
            public J2CVector<string> Prefetch { get; set; }

            public void onStartService(Intent intent)
            {
                intent.putExtra("order.service.cmd", ServerEventType4FoodAppEnum.ORDER_SERVICE_QUERY_ABOS4PRD.ToString());
                intent.putExtra("order.query.params", Prefetch.ToArray());
                intent.putExtra("order.query.result.msg", MsgAction);
            }
        }


        /// <summary>
        /// Registers a sticky receiver under msgAction, then starts the report service. There is no
        /// window or status check, so every call starts the service.
        /// </summary>
        protected internal virtual void fetchABOStatisticsService(string msgAction)
        {
            registerABOStatisticsServiceBroadcastReceiver(msgAction);
            startReportService(new ReportServiceStartServiceCallback4ABOStatistics() {MsgAction = msgAction});
        }

        /// <summary>
        /// Only the ABO statistics command and the reply action go into the intent; no ids are
        /// sent.
        /// </summary>
        private class ReportServiceStartServiceCallback4ABOStatistics : StartServiceCallback
        {
            public string MsgAction { get; set; }

            public void onStartService(Intent intent)
            {
                intent.putExtra("report.service.cmd", ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_ABOSTATISTICS.ToString());
                intent.putExtra("report.service.result.msg", MsgAction);
            }
        }

        protected internal virtual void registerABOStatisticsServiceBroadcastReceiver(string actionMsg)
        {
            // Always sticky, so repeated statistics fetches under the same action keep the
            // receiver that is already registered.
            this.registerServiceBroadcastReceiver(actionMsg, new ABOStatisticsServiceBroadcastReceiverCallback() {BrarivanApp = brarivanApp, _abostatisticsobserver = this}, true);
        }

        /// <summary>
        /// Builds the ABO statistics receiver with the activity as observer, so replies reach
        /// onNotifyABOStatisticsChanged.
        /// </summary>
        private class ABOStatisticsServiceBroadcastReceiverCallback : FoodAppServices.Callback
        {
            public FoodApp BrarivanApp { get; set; }
            public ABOStatisticsObserver _abostatisticsobserver { get; set; }

            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new ABOStatisticsServiceBroadcastReceiver(BrarivanApp, _abostatisticsobserver, false);
            }
        }
        
        /// <summary>
        /// Works like fetchABOStatisticsService: a sticky receiver under msgAction, then a report
        /// service start with the EKS statistics command.
        /// </summary>
        protected internal virtual void fetchEKSStatisticsService(string msgAction)
        {
            registerEKSStatisticsServiceBroadcastReceiver(msgAction);
            startReportService(new ReportServiceStartServiceCallback4EKSStatistics() {MsgAction = msgAction});
        }

        /// <summary>
        /// Besides the command and reply action, this intent sets send.file.draw.cache to false.
        /// </summary>
        private class ReportServiceStartServiceCallback4EKSStatistics : StartServiceCallback
        {
            public string MsgAction { get; set; }

            public void onStartService(Intent intent)
            {
                intent.putExtra("report.service.cmd", ServerEventType4FoodAppEnum.REPORT_SERVICE_QUERY_EKSSTATISTICS.ToString());
                intent.putExtra("report.service.result.msg", MsgAction);
                intent.putExtra("report.service.send.file.draw.cache", false);
            }
        }
        
        protected internal virtual void registerEKSStatisticsServiceBroadcastReceiver(string actionMsg)
        {
            // Always sticky, with the activity as the EKS statistics observer.
            this.registerServiceBroadcastReceiver(actionMsg, new EKSStatisticsServiceBroadcastReceiverCallback() {BrarivanApp = brarivanApp, _eksstatisticsobserver = this}, true);
        }

        /// <summary>
        /// Builds the EKS statistics receiver with the observer it was given.
        /// </summary>
        private class EKSStatisticsServiceBroadcastReceiverCallback : FoodAppServices.Callback
        {
            public FoodApp BrarivanApp { get; set; }
            public EKSStatisticsObserver _eksstatisticsobserver { get; set; }

            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new EKSStatisticsServiceBroadcastReceiver(BrarivanApp, _eksstatisticsobserver, false);
            }
        }


        //*** ESPObserver ***

        public void onNotifyESPChanged()
        {
            // Forwards only when CurrentTransaction implements ESPObserver. With no transaction,
            // or one of another type, the notification is dropped. The other forwarding methods
            // below follow the same rule for their own interface.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is ESPObserver)
            {
                ((ESPObserver) CurrentTransaction).onNotifyESPChanged();
            }
        }

        //*** ABOObserver ***

        public void onNotifyABOChanged()
        {
            // Passes ABO changes on when CurrentTransaction implements ABOObserver, and drops them
            // otherwise.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is ABOObserver)
            {
                ((ABOObserver) CurrentTransaction).onNotifyABOChanged();
            }
        }

        //*** Refresh-Observers ***

        public void onNotifyBSTChanged()
        {
        }

        public void onNotifyELLChanged()
        {
        }

        public void onNotifyABOStatisticsChanged()
        {
            // Passes ABO statistics changes on when CurrentTransaction implements
            // ABOStatisticsObserver, and drops them otherwise.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is ABOStatisticsObserver)
            {
                ((ABOStatisticsObserver) CurrentTransaction).onNotifyABOStatisticsChanged();
            }
        }

        public void onNotifyEKSStatisticsChanged()
        {
            // Passes EKS statistics changes on when CurrentTransaction implements
            // EKSStatisticsObserver, and drops them otherwise.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is EKSStatisticsObserver)
            {
                ((EKSStatisticsObserver) CurrentTransaction).onNotifyEKSStatisticsChanged();
            }
        }

        public void onNotifyLKDChanged()
        {
            // Passes LKD changes on when CurrentTransaction implements LKDObserver, and drops them
            // otherwise.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is LKDObserver)
            {
                ((LKDObserver) CurrentTransaction).onNotifyLKDChanged();
            }
        }

        public void doPLBInsert(com.selriro.brarivan.cloud.beans.PLB[] plbs)
        {
        }

        public void clearPLBCache(com.selriro.brarivan.cloud.beans.PLB[] plbs)
        {
        }

        public void onNotifyPLBChanged()
        {
        }

        //*** PRDXObserver ***

        public void onNotifyPRDXChanged()
        {
            // End point of every PRDX reply, including the fallback notification after errors or
            // empty results. It forwards only when CurrentTransaction implements PRDXObserver.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is PRDXObserver)
            {
                ((PRDXObserver) CurrentTransaction).onNotifyPRDXChanged();
            }
        }

        //*** PrinsSearchObserver ***

        public bool doPerformPrinsSearch(string pattern, bool forceExtendedSearch, com.selriro.brarivan.cloud.beans.PRD7Search prdSearch)
        {
            // Returns false without starting anything in three cases: the Prins search is neither
            // included in the presentation model nor forced, prdSearch is null, or an earlier
            // reply marked the search down. An exception is reported and also yields false. The
            // pattern is not sent to the service; it travels with the receiver and comes back in
            // onNotifyPrinsSearchSucceeded.
            try
            {
                if (!brarivanApp.PresentationModel.PrinsSearchIncluded && !forceExtendedSearch)
                {
                    return false;
                }
                if (prdSearch == null)
                {
                    return false;
                }

                // PrinsSearchMarkedDown is set by the Prins receiver when a reply reports an
                // error. After one failed reply, later calls return false for as long as the flag
                // stays set.
                if (brarivanApp.PresentationModel.PrinsSearchMarkedDown)
                {
                    return false;
                }

                try
                {
                    // The same fixed name is put into the intent as the reply action, so the
                    // registration and the reply use the same name.
                    string msgAction = "prins.service.result.msg";
                    this.startPrinsService(msgAction, new StartPrinsServiceCallbackAnonymousInnerClassHelper(brarivanApp, prdSearch), pattern);
                    return true;
                }
                catch (Exception ex)
                {
                    brarivanApp.handleException(ex);
                }
            }
            catch (Exception ex)
            {
                brarivanApp.handleException(ex);
            }
            return false;
        }

        /// <summary>
        /// Puts the Prins query command, the PRD7Search object as a Parcelable and the fixed reply
        /// action into the Prins service start intent.
        /// </summary>
        private class StartPrinsServiceCallbackAnonymousInnerClassHelper : StartServiceCallback
        {
            private readonly FoodApp sellyapp;
            private com.selriro.brarivan.cloud.beans.PRD7Search prdSearch;

            public StartPrinsServiceCallbackAnonymousInnerClassHelper(FoodApp sellyapp, com.selriro.brarivan.cloud.beans.PRD7Search prdSearch)
            {
                this.sellyapp = sellyapp;
                this.prdSearch = prdSearch;
            }

            public void onStartService(Intent intent)
            {
                intent.putExtra("prins.service.cmd", ServerEventType4FoodAppConst.PRINS_SERVICE_PRD_QUERY.ToString());
                intent.putExtra("prins.prd.query.params", (Parcelable) prdSearch);
                intent.putExtra("prins.service.result.msg", "prins.service.result.msg");
            }
        }

        /// <summary>
        /// Registers the receiver before starting the Prins service. Exceptions from either step
        /// are reported here and not rethrown.
        /// </summary>
        protected internal virtual void startPrinsService(string actionMsg, StartServiceCallback callback, string asearch)
        {
            try
            {
                this.registerPrinsServiceBroadcastReceiver(actionMsg, asearch);
                this.brarivanApp.Services.startPrinsService(callback);
            }
            catch (Exception ex)
            {
                this.brarivanApp.handleException(ex);
            }
        }

        /// <summary>
        /// Carries the app, the activity and the search pattern into every receiver it creates; the
        /// selector argument is not used.
        /// </summary>
        private class PrinsServiceBroadcastReceiverCallback : FoodAppServices.Callback
        {
            private readonly FoodApp sellyapp;
            private readonly DefaultServiceActivity<E, F> outerType;
            private readonly string _search;

            public PrinsServiceBroadcastReceiverCallback(FoodApp brarivanApp, DefaultServiceActivity<E, F> outerType, string asearch)
            {
                sellyapp = brarivanApp;
                this.outerType = outerType;
                _search = asearch;
            }


            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new PrinsServiceBroadcastReceiver(sellyapp, outerType, _search);
            }
        }

        protected internal virtual void registerPrinsServiceBroadcastReceiver(string actionMsg, string asearch)
        {
            // Non-sticky, so a new search unregisters the previous search's receiver for this
            // action, and only the latest search's reply is handled.
            registerServiceBroadcastReceiver(actionMsg, new PrinsServiceBroadcastReceiverCallback(brarivanApp, this, asearch), false);
        }

        private sealed class PrinsServiceBroadcastReceiver : BroadcastReceiver
        {
            private readonly FoodApp brarivanApp;
            private readonly DefaultServiceActivity<E, F> outerType;
            private readonly string _search;

            public PrinsServiceBroadcastReceiver(FoodApp sellyapp, DefaultServiceActivity<E, F> outerType, string asearch)
            {
                brarivanApp = sellyapp;
                this.outerType = outerType;
                _search = asearch;
            }


            public override void onReceive(Context context, Intent intent)
            {
                try
                {
                    string footnote = intent.getStringExtra("prins.service.result.footnote");
                    if (footnote != null)
                    {
                        brarivanApp.PresentationModel.PrinsCopyRight = footnote;
                        brarivanApp.showPrinsCopyright();
                    }
                }
                catch (Exception ex)
                {
                    brarivanApp.handleException(new System.Exception("onReceive #1", ex));
                }

                bool runnableIsQueued = false;
                try
                {
                    runnableIsQueued = onReceive0(context, intent);
                }
                catch (Exception ex)
                {
                    this.brarivanApp.handleException(new System.Exception("onReceive #2", ex));
                }
                finally
                {
                    // If no GUI work was queued, the activity still gets
                    // onNotifyPrinsSearchSucceeded with a null model. The observer thus learns
                    // that the search ended, even after an error or an exception.
                    if (!runnableIsQueued)
                    {
                        this.brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper(outerType, _search, null));
                    }
                }
            }

            /// <summary>
            /// Posted through invokeLater to deliver the pattern and a model, here always null, to
            /// the activity's onNotifyPrinsSearchSucceeded.
            /// </summary>
            private class RunnableAnonymousInnerClassHelper : Runnable
            {
                private readonly DefaultServiceActivity<E, F> outerInstance;
                private readonly string _search;
                private readonly com.selriro.brarivan.cloud.lists.PRDSearchModel _model;

                public RunnableAnonymousInnerClassHelper(DefaultServiceActivity<E, F> outerInstance, string asearch, com.selriro.brarivan.cloud.lists.PRDSearchModel amodel)
                {
                    this.outerInstance = outerInstance;
                    this._search = asearch;
                    this._model = amodel;
                }

                virtual public void run()
                {
                    outerInstance.onNotifyPrinsSearchSucceeded(_search, _model);
                }
            }

            private class QueryPRDXAfterPrinsSearchPRDXObserver : PRDXObserver
            {
                private ABOSearchModel abomodel;
                private PrinsSearchObserver searchobserver;
                private FoodApp brarivanApp;
                private string _search;

                public QueryPRDXAfterPrinsSearchPRDXObserver(FoodApp brarivanApp, ABOSearchModel abomodel, PrinsSearchObserver aobserver, string asearch)
                {
                    this.brarivanApp = brarivanApp;
                    this.abomodel = abomodel;
                    this.searchobserver = aobserver;
                    this._search = asearch;
                }

                public void onNotifyPRDXChanged()
                {
                    if (abomodel == null)
                    {
                        return;
                    }
                    if (searchobserver == null)
                    {
                        return;
                    }

                    PRDSearchModel model = new PRDSearchModel(brarivanApp, null); //important that model is differnt to the PresentationModel.ABOSearchModel
                    foreach (ABO abo in abomodel.List)
                    {
                        if (abo != null && abo.PRD0 != null)
                        {
                            abo.PRD0.ABO0 = null;
                            model.add(abo.PRD0, false);
                        }
                    }
                    searchobserver.onNotifyPrinsSearchSucceeded(_search, model);
                }
            }

            /// <summary>
            /// This method runs inside a non gui thread.
            /// </summary>
            /// <param name="context"> </param>
            /// <param name="intent"> </param>
            ///  <returns> true if a Runnable.run was enqueued on the gui thread (otherwise false)
            ///  
            ///  </returns>
            public bool onReceive0(Context context, Intent intent)
            {
                // Same conventions as the PRDX reply: iserror defaults to true, and a carried
                // exception is preferred over the info text when reporting.
                string between = intent.getStringExtra("prins.service.result.info");
                bool haserror = intent.getBooleanExtra("prins.service.result.iserror", true);
                Parcelable[] abos = intent.getParcelableArrayExtra("prins.service.result");
                Parcelable[] lrzs = intent.getParcelableArrayExtra("prins.service.result.1");
                com.selriro.brarivan.cloud.beans.PRD7Search search = (com.selriro.brarivan.cloud.beans.PRD7Search) intent.getParcelableExtra("prins.service.result.2");
                string temporary = intent.getStringExtra("prins.service.result.baseline");
                System.Exception ex = (System.Exception)intent.getSerializableExtra("prins.service.result.exception");
                if (haserror)
                {
                    if (between != null || ex != null)
                    {
                        if (ex != null)
                        {
                            brarivanApp.handleException(ex);
                        }
                        else
                        {
                            brarivanApp.handleException(new System.Exception(between));
                        }
                    }
                }

                // An error marks the Prins search down, which makes doPerformPrinsSearch refuse
                // later requests. Returning false triggers the fallback notification in onReceive.
                if (haserror)
                {
                    brarivanApp.PresentationModel.PrinsSearchMarkedDown = true;
                    return false;
                }

                try
                {
                    // A missing LRZ array becomes an empty one, so the GUI code can loop without a
                    // null check. The model is then still cleared and ends up empty.
                    if (lrzs == null)
                    {
                        lrzs = new com.selriro.brarivan.cloud.beans.LRZ[0];
                    }

                    // The LRZ model is refreshed only when the returned search object asks for
                    // selectLRZ. Without a returned search object this step is skipped.
                    if (search != null && search.selectLRZ)
                    {
                        BrarivanGUIRunnable.Execute(brarivanApp, (IGUIRunnableParameters gobj) =>
                        {
                            com.selriro.brarivan.cloud.lists.LRZ4ERZSearchModel lrzModel = brarivanApp.PresentationModel.LRZ4ERZSearchModel;
                            // Observer notification is switched off while clearing and refilling
                            // the model. In the finally block the old setting is restored and
                            // notifyDataHasChanged is called once, even if filling failed.
                            bool notifyObservers = lrzModel.NotifyObservers;
                            try
                            {
                                lrzModel.NotifyObservers = false;
                                int i;
                                // clear receives the currently selected ERZ from the ERZ search
                                // model. Null array entries are skipped when adding.
                                lrzModel.clear(brarivanApp.PresentationModel.ERZSearchModel.Selected);
                                for (i = 0; i < (lrzs.Length); i++)
                                {
                                    if (lrzs[i] != null)
                                    {
                                        lrzModel.add((com.selriro.brarivan.cloud.beans.LRZ) lrzs[i], false);
                                    }
                                }
                            }
                            catch (Exception lrzEx)
                            {
                                brarivanApp.handleException(lrzEx);
                            }
                            finally
                            {
                                lrzModel.NotifyObservers = notifyObservers;
                                lrzModel.notifyDataHasChanged();
                            }}, null);
                    }
                    
                    // A missing ABO array likewise becomes an empty one, so the PRD model is
                    // always cleared and refilled.
                    if (abos == null)
                    {
                        abos = new com.selriro.brarivan.cloud.beans.ABO[0];
                    }
                    BrarivanGUIRunnable.Execute(brarivanApp, (IGUIRunnableParameters gobj) =>
                    {
                        com.selriro.brarivan.cloud.lists.PRD4LRZSearchModel prdModel = brarivanApp.PresentationModel.PRD4LRZSearchModel;
                        bool notifyObservers = prdModel.NotifyObservers;
                        try
                        {
                            prdModel.NotifyObservers = false;
                            int i;
                            // The PRD-for-LRZ model is cleared using the LRZ4ERZ model's current
                            // selection, then filled with the returned ABO entries.
                            prdModel.clear(brarivanApp.PresentationModel.LRZ4ERZSearchModel.Selected);
                            for (i = 0; i < (abos.Length); i++)
                            {
                                if (abos[i] != null)
                                {
                                    prdModel.add((com.selriro.brarivan.cloud.beans.ABO) abos[i], false);
                                }
                            }
                        }
                        catch (Exception prdEx)
                        {
                            brarivanApp.handleException(prdEx);
                        }
                        finally
                        {
                            prdModel.NotifyObservers = notifyObservers;
                            prdModel.notifyDataHasChanged();
                            // Success is reported with a null model. The results live in
                            // PRD4LRZSearchModel rather than in the argument, and the call sits in
                            // finally, so it happens even if filling failed.
                            outerType.onNotifyPrinsSearchSucceeded(_search, null);
                        }
                    }, null);
                    // True means both refreshes were handed off, so onReceive does not post its
                    // own notification.
                    return true;
                }
                catch (Exception receiveEx)
                {
                    // A failure while handing off the work is reported and returns false, which
                    // makes onReceive post the null-model notification.
                    brarivanApp.handleException(new System.Exception("onReceive0", receiveEx));
                }
                return false;
            }
        }

        public void onNotifyPrinsSearchSucceeded(string asearch, com.selriro.brarivan.cloud.lists.PRDSearchModel amodel)
        {
            // Forwards the finished Prins search only when CurrentTransaction implements
            // PrinsSearchObserver; the model may be null.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is PrinsSearchObserver)
            {
                ((PrinsSearchObserver) CurrentTransaction).onNotifyPrinsSearchSucceeded(asearch, amodel);
            }
        }


        //*** WST7SearchObserver ***

        public bool doPerformWST7Search(string pattern, bool forceExtendedSearch, com.selriro.brarivan.cloud.beans.WST7FISearch fiSearch)
        {
            // Returns false without a request in three cases: the WST7 search is neither included
            // nor forced, the pattern is empty or shorter than three characters after trimming, or
            // an earlier reply marked the search down. Example: " ab " trims to two characters and
            // is rejected, while "abc" passes. Exceptions are reported and also give false.
            try
            {
                if (!brarivanApp.PresentationModel.WST7SearchIncluded && !forceExtendedSearch)
                {
                    return false;
                }

                if (TextUtils.isEmpty(pattern) || pattern.Trim().Length < 3)
                {
                    return false;
                }
                
                // WST7SearchMarkedDown is set by the WST7 receiver on an error reply, so later
                // searches are refused while it stays set.
                if (brarivanApp.PresentationModel.WST7SearchMarkedDown)
                {
                    return false;
                }

                try
                {
                    // The receiver is registered under OrderService's fixed WST7 reply action
                    // before the order service is started. It is non-sticky, so the receiver of an
                    // earlier WST7 search is dropped first.
                    registerWST7SearchServiceBroadcastReceiver(com.selriro.brarivan.cloud.service.OrderService.ORDER_SERVICE_RESULT_MSG_4_WST7SEARCH, pattern, fiSearch);
                    startOrderService(new StartWST7SearchServiceCallbackAnonymousInnerClassHelper(brarivanApp, pattern, fiSearch));
                    return true;
                }
                catch (Exception ex)
                {
                    brarivanApp.handleException(ex);
                }
            }
            catch (Exception ex)
            {
                brarivanApp.handleException(ex);
            }
            return false;
        }

        /// <summary>
        /// Fills the order service start intent with the WST7 search command, the query values and
        /// the fixed WST7 reply action. fiSearch is added only when it is present.
        /// </summary>
        private class StartWST7SearchServiceCallbackAnonymousInnerClassHelper : StartServiceCallback
        {
            private readonly FoodApp sellyapp;
            private readonly string pattern;
            private readonly WST7FISearch fiSearch;

            public StartWST7SearchServiceCallbackAnonymousInnerClassHelper(FoodApp sellyapp, string pattern, WST7FISearch fiSearch)
            {
                this.sellyapp = sellyapp;
                this.pattern = pattern;
                this.fiSearch = fiSearch;
            }

            public void onStartService(Intent intent)
            {
                intent.putExtra("order.service.cmd", ServerEventType4FoodAppConst.ORDER_SERVICE_WST7_SEARCH.ToString());
                intent.putExtra("order.query.params", pattern);
                intent.putExtra("order.query.params", 100);
                if (fiSearch != null)
                {
                    intent.putExtra("order.query.params", (Parcelable) fiSearch);
                }
                intent.putExtra("order.query.result.msg", OrderService.ORDER_SERVICE_RESULT_MSG_4_WST7SEARCH);
            }
        }

        protected internal virtual void registerWST7SearchServiceBroadcastReceiver(string actionMsg, string pattern, WST7FISearch fiSearch)
        {
            registerServiceBroadcastReceiver(actionMsg, new WST7SearchServiceBroadcastReceiverCallback(brarivanApp, this, pattern), false);
        }

        /// <summary>
        /// Carries the app, the activity and the search pattern into every WST7 receiver it
        /// creates.
        /// </summary>
        private sealed class WST7SearchServiceBroadcastReceiverCallback : FoodAppServices.Callback
        {
            private readonly FoodApp sellyapp;
            private readonly DefaultServiceActivity<E, F> outerType;
            private readonly string _search;

            public WST7SearchServiceBroadcastReceiverCallback(FoodApp brarivanApp, DefaultServiceActivity<E, F> outerType, string asearch)
            {
                sellyapp = brarivanApp;
                this.outerType = outerType;
                _search = asearch;
            }

            public BroadcastReceiver createReceiver(string msgselector)
            {
                return new WST7SearchServiceBroadcastReceiver(sellyapp, outerType, _search);
            }
        }

        /// <summary>
        /// Handles one WST7 reply. It builds fresh WST, LIF, LRZ and WGR models from the reply
        /// arrays and posts them, with the first FI search object, to the activity.
        /// </summary>
        private sealed class WST7SearchServiceBroadcastReceiver : BroadcastReceiver
        {
            private readonly FoodApp brarivanApp;
            private readonly DefaultServiceActivity<E, F> outerType;
            private readonly string _search;

            public WST7SearchServiceBroadcastReceiver(FoodApp sellyapp, DefaultServiceActivity<E, F> outerType, string asearch)
            {
                brarivanApp = sellyapp;
                this.outerType = outerType;
                _search = asearch;
            }


            public override void onReceive(Context context, Intent intent)
            {
                bool runnableIsQueued = false;
                try
                {
                    runnableIsQueued = onReceive0(context, intent);
                }
                catch (Exception ex)
                {
                    this.brarivanApp.handleException(new System.Exception("onReceive #0", ex));
                }
                finally
                {
                    // Without queued work, the activity still gets onNotifyWST7SearchSucceeded,
                    // with the pattern and all models null.
                    if (!runnableIsQueued)
                    {
                        this.brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper(outerType, _search, null, null, null, null, null));
                    }
                }
            }

            /// <summary>
            /// Posted through invokeLater to pass the pattern, the four models and the FI search
            /// object to the activity.
            /// </summary>
            private class RunnableAnonymousInnerClassHelper : Runnable
            {
                private readonly DefaultServiceActivity<E, F> outerInstance;
                private readonly string _search;
                private readonly com.selriro.brarivan.cloud.lists.WSTSearchModel _model;
                private readonly com.selriro.brarivan.cloud.lists.ELLSearchModel _lifmodel;
                private readonly com.selriro.brarivan.cloud.lists.LRZSearchModel _lrzmodel;
                private readonly com.selriro.brarivan.cloud.lists.WGRSearchModel _wgrmodel;
                private readonly WST7FISearch _fiSearch;

                public RunnableAnonymousInnerClassHelper(DefaultServiceActivity<E, F> outerInstance, string asearch, com.selriro.brarivan.cloud.lists.WSTSearchModel amodel, com.selriro.brarivan.cloud.lists.ELLSearchModel alifmodel, com.selriro.brarivan.cloud.lists.LRZSearchModel alrzmodel, com.selriro.brarivan.cloud.lists.WGRSearchModel awgrmodel, WST7FISearch afiSearch)
                {
                    this.outerInstance = outerInstance;
                    this._search = asearch;
                    this._model = amodel;
                    this._lifmodel = alifmodel;
                    this._lrzmodel = alrzmodel;
                    this._wgrmodel = awgrmodel;
                    this._fiSearch = afiSearch;
                }

                virtual public void run()
                {
                    outerInstance.onNotifyWST7SearchSucceeded(_search, _model, _lifmodel, _lrzmodel, _wgrmodel, _fiSearch);
                }
            }

            /// <summary>
            /// This method runs inside a non gui thread.
            /// </summary>
            /// <param name="context"> </param>
            /// <param name="intent"> </param>
            ///  <returns> true if a Runnable.run was enqueued on the gui thread (otherwise false)
            ///  
            ///  </returns>
            public bool onReceive0(Context context, Intent intent)
            {
                // The reply carries the WST results plus optional secondary arrays for LIF, LRZ,
                // WGR and the FI search. Error extras follow the same rules as the other
                // receivers, with iserror defaulting to true.
                string between = intent.getStringExtra("order.query.result.info");
                bool haserror = intent.getBooleanExtra("order.query.result.iserror", true);
                Parcelable[] wst = intent.getParcelableArrayExtra("order.query.result");
                Parcelable[] lifs = intent.getParcelableArrayExtra("order.query.result.secondary.LIF");
                Parcelable[] lrzs = intent.getParcelableArrayExtra("order.query.result.secondary.LRZ");
                Parcelable[] wgrs = intent.getParcelableArrayExtra("order.query.result.secondary.WGR");
                Parcelable[] fiSearch = intent.getParcelableArrayExtra("order.query.result.secondary.WST7FISEARCH");

                System.Exception ex = (System.Exception)intent.getSerializableExtra("order.service.result.exception");
                if (haserror)
                {
                    if (between != null || ex != null)
                    {
                        if (ex != null)
                        {
                            brarivanApp.handleException(ex);
                        }
                        else
                        {
                            brarivanApp.handleException(new System.Exception(between));
                        }
                    }
                }

                // An error marks the WST7 search down and returns false, which leads to the
                // all-null notification.
                if (haserror)
                {
                    brarivanApp.PresentationModel.WST7SearchMarkedDown = true;
                    return false;
                }
                // No WST results also return false, even when the secondary arrays contain data,
                // so the observer gets the all-null notification.
                if (wst == null || wst.Length == 0)
                {
                    return false;
                }

                // New model instances are built for each reply on the reply thread, rather than
                // filling the shared presentation models. Null entries are skipped in every array.
                WSTSearchModel model = new WSTSearchModel(brarivanApp, null);
                ELLSearchModel lifmodel = new ELLSearchModel(brarivanApp, null);
                LRZSearchModel lrzmodel = new LRZSearchModel(brarivanApp, null);
                WGRSearchModel wgrmodel = new WGRSearchModel(brarivanApp, null);
                for (int i = 0; i < wst.Length; i++)
                {
                    if (wst[i] != null)
                    {
                        model.add((WST) wst[i], false);
                    }
                }
                // The secondary arrays are optional. A missing one leaves its model empty instead
                // of null.
                if (lifs != null)
                {
                    for (int i = 0; i < lifs.Length; i++)
                    {
                        if (lifs[i] != null)
                        {
                            lifmodel.add((LIF) lifs[i], false);
                        }
                    }
                }
                if (lrzs != null)
                {
                    for (int i = 0; i < lrzs.Length; i++)
                    {
                        if (lrzs[i] != null)
                        {
                            lrzmodel.add((LRZ) lrzs[i], false);
                        }
                    }
                }
                if (wgrs != null)
                {
                    for (int i = 0; i < wgrs.Length; i++)
                    {
                        if (wgrs[i] != null)
                        {
                            wgrmodel.add((WGR) wgrs[i], false);
                        }
                    }
                }

                // Only the first element of the FI search array is passed on. A missing or empty
                // array passes null.
                this.brarivanApp.invokeLater(new RunnableAnonymousInnerClassHelper(outerType, _search, model, lifmodel, lrzmodel, wgrmodel, fiSearch != null && fiSearch.Length != 0 ? (com.selriro.brarivan.cloud.beans.WST7FISearch) fiSearch[0] : null));
                return true;
            }
        }

        public void onNotifyWST7SearchSucceeded(string asearch, com.selriro.brarivan.cloud.lists.WSTSearchModel amodel, com.selriro.brarivan.cloud.lists.ELLSearchModel alifmodel, com.selriro.brarivan.cloud.lists.LRZSearchModel alrzmodel, com.selriro.brarivan.cloud.lists.WGRSearchModel awgrmodel, com.selriro.brarivan.cloud.beans.WST7FISearch afiSearch)
        {
            // Forwards the WST7 results only when CurrentTransaction implements
            // WST7SearchObserver; otherwise they are dropped.
            if (CurrentTransaction == null)
            {
                return;
            }
            if (CurrentTransaction is WST7SearchObserver)
            {
                ((WST7SearchObserver) CurrentTransaction).onNotifyWST7SearchSucceeded(asearch, amodel, alifmodel, alrzmodel, awgrmodel, afiSearch);
            }
        }
    }

}
