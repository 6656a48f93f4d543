using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.receiver;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.db;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.j2pcl.math;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.app.common;
using android.text;
using android.database.sqlite;
using android.content;

namespace com.selriro.brarivan.cloud.transactions
{
    /// <summary>
    /// Implements QuickOrderObserverEx itself so that it can pass this as the observer to the
    /// recording and request paths; the three onNotify methods at the end forward each notification
    /// to quickOrderObserver when one was given.
    /// </summary>
    public class QuickOrderTransaction : QuickOrderObserverEx
    {

        private const string LOGTAG = "QuickOrderTransaction";


        /// <summary>
        /// Supplies the presentation models, the database context for each WSTDBHelper, request
        /// execution, string resources and the exception handler used by every method of the
        /// instance.
        /// </summary>
        readonly FoodApp brarivanApp;


        /// <summary>
        /// Holds the one consumer that waits for the current server response, or null when none is
        /// pending. registerQuickOrderConsumer removes the previous one before creating a new one,
        /// and executeResponse compares itself with this field to drop responses that a newer
        /// request has replaced.
        /// </summary>
        QuickOrderConsumer quickOrderConsumer;
        /// <summary>
        /// The single event type under which the consumer is registered and removed; the same array
        /// must be passed to both registerServerEventConsumer and removeServerEventConsumer so the
        /// pair matches.
        /// </summary>
        private static readonly ServerEventType[] EVENTS4BSP4QuickOrder = { ServerEventType4FoodAppConst.BSP_DML_QUICKORDER_PING
        };


        /// <summary>
        /// Chooses the path in onQuickOrder: true writes to the local bspt table, false sends a
        /// server request. It also turns saveWSTRow2DB into a no-op while recording.
        /// </summary>
        readonly bool isColdstoreRecording;


        /// <summary>
        /// May be null; every forwarding method and the removal notification check it before
        /// calling.
        /// </summary>
        readonly QuickOrderObserverEx quickOrderObserver;


        /// <summary>
        /// Group type that filters bspt queries on grp_t in fetchColdstoreDBRecords0, selects the
        /// dummy group at construction and is stamped on BSPs built from server results.
        /// </summary>
        readonly BigDecimal bsptGrpType;



        /// <summary>
        /// First bspt_grp row with sts -1 and type bsptGrpType, ordered by sort, read once at
        /// construction; null when no such row exists or the lookup failed. New positions without a
        /// target group take its id, sort and name.
        /// </summary>
        readonly BSPTContract.bspt_grp bsptGroupDummy;

        /// <summary> constructor 
        /// 
        /// </summary>
        /// <param name="brarivanApp">
        /// </param>
        /// <param name="quickOrderObserver">
        /// </param>
        /// <param name="isColdstoreRecording">
        /// </param>
        /// <param name="bsptGrpType">
        /// </param>
        public QuickOrderTransaction(FoodApp brarivanApp, QuickOrderObserverEx quickOrderObserver, bool isColdstoreRecording, BigDecimal bsptGrpType)
        {
            this.brarivanApp = brarivanApp;

            this.quickOrderObserver = quickOrderObserver;
            this.isColdstoreRecording = isColdstoreRecording;
            this.bsptGrpType = bsptGrpType;

            // The lookup runs through a local so that a failure, which handleException swallows,
            // still leaves a null that can be assigned to the readonly field exactly once after
            // the try.
            BSPTContract.bspt_grp bsptgrpdummy = null;
            try
            {
                bsptgrpdummy = selectBSPT_GRP_DUMY_ID(brarivanApp, bsptGrpType);

            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }

            this.bsptGroupDummy = bsptgrpdummy;
        }



        /// <summary> commit or undo the transaction after modifications 
        /// 
        /// </summary>
        public void commit()
        {
            // Only unregisters the pending consumer; nothing is written to the database here. A
            // response that arrives afterwards finds quickOrderConsumer no longer equal to its
            // consumer and returns after the base handling.
            removeQuickOrderConsumer();
        }

        /// <summary> quick order 
        /// 
        /// </summary>
        /// <param name="selbst">
        /// </param>
        /// <param name="asearch">
        /// </param>
        /// <param name="hkft">
        /// </param>
        /// <returns> 
        /// </returns>
        public bool onQuickOrder(BST selbst, string asearch, int hkft, BSPTContract.BSTTGroupSelectable targetGrpIfNew)
        {
            try
            {
                // Recording wraps the single search in an array and passes null for bsps, so an
                // existing position's quantity is raised by one; this is given as observer, so the
                // result reaches quickOrderObserver through onNotifyQuickOrderEx. The row count is
                // discarded.
                if (isColdstoreRecording)
                {
                    return onColdstoreRecording0(brarivanApp, selbst, new string[] { asearch }, this, hkft, bsptGrpType, bsptGroupDummy, targetGrpIfNew, null/*bsps*/, out _/*rowcount*/);
                }
                // Server path; true only means that the request was sent, and results arrive later
                // in QuickOrderConsumer.executeResponse.
                return onQuickOrder0(selbst, asearch, this, hkft);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            // Reached only when either path threw; the exception has already gone to
            // handleException.
            return false;
        }

        /// <summary> orderRef 
        /// 
        /// </summary>
        /// <param name="selbst">
        /// </param>
        /// <param name="asearch">
        /// </param>
        /// <param name="aobserver">
        /// </param>
        /// <param name="hkft">
        /// </param>
        /// <returns> 
        /// </returns>
        private bool onQuickOrder0(BST selbst, string asearch, QuickOrderObserverEx aobserver, int hkft)
        {
            // An empty or null search sends nothing and registers no consumer, so an earlier
            // pending consumer stays in place.
            if (TextUtils.isEmpty(asearch))
            {
                return false;
            }

            // The checks below read the shared presentation models and throw on the first
            // mismatch; the throw leaves this method before any consumer is registered, and
            // onQuickOrder catches it and returns false.
            BSPSearchModel bspModel = brarivanApp.PresentationModel.BSPSearchModel;
            BSTSearchModel bstModel = brarivanApp.PresentationModel.BSTSearchModel;
            BST abst = brarivanApp.PresentationModel.BST4BSPSearchModel;


            // A filled BSP model must belong to the BST that is currently selected, so a new
            // request cannot be mixed into positions of another BST; an empty BSP model skips this
            // check.
            if ((!bspModel.Empty))
            {
                if (abst == null)
                {
                    throw new System.Exception("abst must not be null");
                }
                if ((!abst.Equals(bstModel.Selected)))
                {
                    throw new System.Exception("bstpk not in sync with bst model");
                }
            }


            // From here on the selected BST is used in every case, replacing the value read from
            // BST4BSPSearchModel.
            abst = bstModel.Selected;
            if (abst == null)
            {
                throw new System.Exception("bstList.getSelected() must not be null");
            }
            // selbst may be null, which accepts whatever BST is selected; a non-null selbst must
            // equal it.
            if ((selbst != null) && (!abst.Equals(selbst)))
            {
                throw new System.Exception("bstList.getSelected() must be equal to given bst");
            }

            // The LIF and LKD are derived from the BST against the ELL list, and getItem returns
            // the model's own LIF, whose CurrentlySelectedLKD is compared below.
            LIF abstlif = abst.getLIF(brarivanApp.PresentationModel.ELLSearchModel.List);
            LIF alif = brarivanApp.PresentationModel.ELLSearchModel.getItem(abstlif);
            LKD abstlkd = abst.getLKD(brarivanApp.PresentationModel.ELLSearchModel.List);


            if (alif == null)
            {
                throw new System.Exception("ell not in sync with bst model");
            }


            // The LKD selected on the LIF must be the one the BST points to; otherwise the request
            // would carry an LKD id that does not belong to the selected BST.
            LKD alkd = alif.CurrentlySelectedLKD;
            if (alkd == null)
            {
                throw new System.Exception("lkd not set for ell");
            }

            if (!alkd.Equals(abstlkd))
            {
                throw new System.Exception("lkd not in sync with bst model");
            }

            // The GTIN test runs on the trimmed search, while asearch itself is kept untrimmed
            // here and trimmed later in getResponseProperties and executeResponse.
            bool ismightbegtin = com.selriro.brarivan.cloud.model.FoodAppUtils.mightBeGTIN(asearch.Trim());

            // Request keys in fixed order: LIF id, LKD id, BST id, the word gtin or an empty
            // string, then hkft. For example LIF 12, LKD 3, BST 40 and hkft 5 with a non-GTIN
            // search give {"12","3","40","","5"}.
            string[] aparams = new string[] { alif.id.toPlainString(), alkd.id.toPlainString(), abst.id.toPlainString(), ismightbegtin ? "gtin" : (""), ConvertX.ToString(hkft) };
            // Single-search mode leaves msearch, mmes, mgtins and mbspids null, so the response
            // pairs every returned id with asearch and removes no local rows.
            registerQuickOrderConsumer(aparams, asearch, aobserver, null, null, null, null);
            // The consumer must be registered before the request is sent, so that the response
            // event already finds a consumer for this event type.
            brarivanApp.executeRequest(new DefaultServerEvent(new Property[0], ServerEventType4FoodAppConst.BSP_DML_QUICKORDER_PING), true);
            return true;
        }

        private void registerQuickOrderConsumer(string[] pkids, string asearch, QuickOrderObserverEx aobserver, string[] msearch, string[] mmes, string[] mgtins, string[] mbspids)
        {

            // Removing first means the null check below always passes, so a newer request silently
            // replaces the consumer of an older pending one.
            removeQuickOrderConsumer();

            if (quickOrderConsumer == null)
            {
                quickOrderConsumer = new QuickOrderConsumer(this, pkids, asearch, aobserver, msearch, mmes, mgtins, mbspids);
                // The consumer is registered only for the quick-order ping event in
                // EVENTS4BSP4QuickOrder.
                brarivanApp.PresentationModel.registerServerEventConsumer(quickOrderConsumer, EVENTS4BSP4QuickOrder);
            }
        }

        /// <summary> removeQuickOrderConsumer </summary>
        private void removeQuickOrderConsumer()
        {
            // Clearing the field after unregistering is what makes a late executeResponse of this
            // consumer see itself as stale.
            if (quickOrderConsumer != null)
            {
                brarivanApp.PresentationModel.removeServerEventConsumer(quickOrderConsumer, EVENTS4BSP4QuickOrder);
                quickOrderConsumer = null;
            }
        }


        /// <summary> clear results for lif and lkd in db 
        /// 
        /// </summary>
        /// <param name="aell">
        /// </param>
        /// <param name="alkd">
        /// </param>
        public void doColdstoreClearRecords(LIF aell, LKD alkd)
        {
            try
            {
                // A null LIF or LKD, or one whose id is zero, ends the call without touching the
                // database or notifying the observer.
                if (aell == null || BigDecimal.ZERO.Equals(aell.id))
                {
                    return;
                }
                if (alkd == null || BigDecimal.ZERO.Equals(alkd.id))
                {
                    return;
                }

                // Clear-all mode deletes every bspt row of this LIF id and LKD nr, then trims old
                // wst rows; the observer gets an array holding one null BSP with clearallbsps
                // true.
                removeBSPTfromDB0(null, true, true, aell, alkd);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }

        }


        /// <summary> update db if already exists 
        /// 
        /// </summary>
        /// <param name="abst">
        /// </param>
        /// <param name="absp">
        /// </param>
        public bool updateBSPT2DB(BST abst, BSP absp)
        {
            try
            {
                return updateBSPT2DB0(abst, absp);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            return false;
        }

        /// <summary> is called by updateBSPT2DB 
        /// 
        /// </summary>
        /// <param name="abst">
        /// </param>
        /// <param name="absp">
        /// </param>
        /// <returns> 
        /// </returns>
        private bool updateBSPT2DB0(BST abst, BSP absp)
        {
            // Update only: insupd false lets insertUpdateBSPT2DB change an existing row with the
            // same _id but never insert one, so basestmp has no effect here. The method returns
            // true even when no row matched.
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);
            SQLiteDatabase db = null;
            try
            {
                db = mOpenHelper.WritableDatabase;
                // If anything throws before setTransactionSuccessful, the endTransaction in
                // finally rolls the work back, as Android SQLite does for transactions not marked
                // successful.
                db.beginTransaction();
                insertUpdateBSPT2DB(abst, absp, null, db, false, DateTimeHelperClass.CurrentUnixTimeMillis());
                db.setTransactionSuccessful();
                return true;
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                // endTransaction and close sit in separate try blocks so that a failure in one
                // still lets the other run.
                try
                {
                    if (db != null)
                    {
                        db.endTransaction();
                    }
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }
            return false;
        }

        /// <summary> remove from db if exists 
        /// 
        /// </summary>
        /// <param name="absp">
        /// </param>
        public void removeBSPTfromDB(BSP absp)
        {
            try
            {
                // Deletes the row whose _id is absp.id; no LIF or LKD filter is used and wst rows
                // are not trimmed.
                removeBSPTfromDB0(absp, false, false, null, null);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
        }

        /// <summary> removes the absp referenced row from db or removes all records for given lif and lkd 
        /// 
        /// </summary>
        /// <param name="absp">
        /// </param>
        /// <param name="clearallbsps">
        /// </param>
        /// <param name="truncatewst">
        /// </param>
        /// <param name="aell">
        /// </param>
        /// <param name="alkd">
        /// </param>
        private void removeBSPTfromDB0(BSP absp, bool clearallbsps, bool truncatewst, LIF aell, LKD alkd)
        {
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);
            SQLiteDatabase db = null;
            // Set only after the transaction is marked successful, so the observer below hears
            // about a removal only when the delete is committed.
            bool removed = false;
            try
            {
                db = mOpenHelper.WritableDatabase;
                db.beginTransaction();
                // In clear-all mode the id is ignored, so "0" only fills the parameter when no BSP
                // is given; absp must be non-null in single-row mode.
                removeBSPTfromDB0(absp != null ? absp.id.toPlainString() : "0", clearallbsps, truncatewst, db, aell, alkd);
                db.setTransactionSuccessful();
                removed = true;
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    if (db != null)
                    {
                        db.endTransaction();
                    }
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
                try
                {
                    // The observer is called after the transaction has ended and the helper is
                    // closed, so it reads a database that already reflects the delete.
                    if (removed && quickOrderObserver != null)
                    {
                        quickOrderObserver.onNotifyBSPTRemovedOrderEx(new BSP[] { absp }, clearallbsps);
                    }
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }
        }

        /// <summary> removes multiple records from db 
        /// 
        /// </summary>
        /// <param name="mbspids">
        /// </param>
        private void removeBSPTfromDB(string[] mbspids)
        {
            // Called from executeResponse with the ids of transferred positions; ids left null
            // there had no server result and are kept.
            if (mbspids == null)
            {
                return;
            }
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);
            SQLiteDatabase db = null;
            try
            {
                db = mOpenHelper.WritableDatabase;
                db.beginTransaction();
                // All deletes share one transaction, so either every listed bspt row is removed or
                // none is.
                for (int i = 0; i < mbspids.Length; i++)
                {
                    if (mbspids[i] != null)
                    {
                        removeBSPTfromDB0(mbspids[i], false, false, db, null, null);
                    }
                }
                // Runs once after the loop with truncate enabled: it deletes a bspt row whose _id
                // is 0 and drops wst rows older than WST_MAXDB_AGE.
                removeBSPTfromDB0("0", false, true, db, null, null);
                db.setTransactionSuccessful();
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    if (db != null)
                    {
                        db.endTransaction();
                    }
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }
        }




        /// <summary> is called by removeBSPTfromDB 
        /// 
        /// </summary>
        /// <param name="abspid">
        /// </param>
        /// <param name="clearallbsps">
        /// </param>
        /// <param name="truncatewsts">
        /// </param>
        /// <param name="db">
        /// </param>
        /// <param name="aell">
        /// </param>
        /// <param name="alkd">
        /// </param>
        private void removeBSPTfromDB0(string abspid, bool clearallbsps, bool truncatewsts, SQLiteDatabase db, LIF aell, LKD alkd)
        {
            string whereClause = null;
            string[] whereArgs = null;
            // Two modes: by single _id, or by LIF id plus LKD nr. lfk_nr is matched with LIKE,
            // which in SQLite is case-insensitive for ASCII letters and treats % and _ in the nr
            // as wildcards. Clear-all mode needs aell and alkd to be non-null.
            if (!clearallbsps)
            {
                whereClause = "_id = ?";
                whereArgs = new string[] { abspid };
            }
            else
            {
                whereClause = "lif_id = ? AND lfk_nr like ?";
                whereArgs = new string[] { aell.id.toPlainString(), alkd.nr };
            }
            db.delete("bspt", whereClause, whereArgs);

            if (truncatewsts)
            {
                // Keeps the wst row with _id 0 and every row whose stmp is not older than now
                // minus WST_MAXDB_AGE; the comparison is strict, so a row stamped exactly at the
                // cutoff stays.
                whereClause = "_id <> 0 AND stmp < ?";
                whereArgs = new string[] { ConvertX.ToString((DateTimeHelperClass.CurrentUnixTimeMillis() - FoodAppConstant.WST_MAXDB_AGE)) };
                db.delete("wst", whereClause, whereArgs);
            }
        }




        /// <summary> onColdstoreRecording0 
        /// 
        /// </summary>
        /// <param name="abst">
        /// </param>
        /// <param name="_asearch">
        /// </param>
        /// <param name="aobserver">
        /// </param>
        /// <param name="hkft">
        /// </param>
        /// <param name="aBSPTGrpDummy">
        /// </param>
        /// <returns> 
        /// </returns>
        private static bool onColdstoreRecording0(FoodApp brarivanApp, BST abst, string[] _asearch, QuickOrderObserverEx aobserver, int hkft, BigDecimal bsptGrpType, BSPTContract.bspt_grp aBSPTGrpDummy, BSPTContract.BSTTGroupSelectable targetGrpIfNew, BSP[] bsps, out long rowcount)
        {
            // Static so that copyColdStore can record without an instance. When bsps is null, each
            // search is a single quick order that adds one to the quantity; otherwise bsps[i]
            // belongs to _asearch[i] and supplies quantity and group, so the arrays must be
            // aligned and at least as long.
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);
            SQLiteDatabase db = null;
            bool recorded = false;

            J2CList<BSP> absps = new J2CVector<BSP>();
            J2CList<string> asearchs = new J2CVector<string>();

            // Base timestamp raised by one before each write, so the rows of one call get
            // distinct, increasing stmp values and keep their input order under ORDER BY
            // a.grp_sort, a.stmp.
            long stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
            // These checks run before the try, so their exceptions leave the method to the caller
            // without notifying the observer and with no database opened.
            if (abst == null)
            {
                throw new System.Exception("onColdstoreRecording0: bst must not be null");
            }

            // The LIF is looked up in the local database ELL model, not in the online ELL model
            // used by the server path.
            LIF abstlif = abst.getLIF(brarivanApp.PresentationModel.ELLLocalDBSearchModel.List);
            if (abstlif == null)
            {
                throw new System.Exception("onColdstoreRecording0: lif must be set");
            }

            try
            {
                db = mOpenHelper.WritableDatabase;
                db.beginTransaction();

                //get the quick order results
                for (int rowidx = 0; rowidx < _asearch.Length; rowidx++)
                {
                    // Skipped searches do not shift rowidx, so bsps[rowidx] stays aligned with
                    // _asearch, but they add nothing to absps, asearchs or rowcount.
                    if (TextUtils.isEmpty(_asearch[rowidx]))
                    {
                        continue;
                    }

                    string astrdb = _asearch[rowidx].Trim();
                        // Looks the search text up in wstrow with LIKE and joins the wst it points
                        // to, limited to wst rows of this LIF.
                        string sqlquerywst = "SELECT " +
                                                    "b._id as b__id, " +
                                                    "b.lif_id as b_lif_id, " +
                                                    "b.lif_name as b_lif_name, " +
                                                    "b.bst_nr as b_bst_nr, " +
                                                    "b.wst_name as b_wst_name, " +
                                                    "b.pake as b_pake, " +
                                                    "b.paki as b_paki, " +
                                                    "b.lst_name as b_lst_name, " +
                                                    "b.wgr_name as b_wgr_name " +
                                                    "FROM wstrow a " +
                                                    "INNER JOIN wst b ON a.wst_id=b._id " +
                                                    "WHERE a.search like ? AND b.lif_id = ?";

                    string[] selectionArgWSTRow = new String[] {astrdb,
                                                                abstlif.id.toPlainString()};

                    // Only the first result is used; insertUpdateWSTRow2DB deletes older wstrow
                    // rows for the same search before inserting, so normally at most one row
                    // matches.
                    List<WST4Query1> wsts = db.Query<WST4Query1>(sqlquerywst, selectionArgWSTRow);

                        //joined wst by wstrow can select only one ... 
                    WST awst;
                    if (wsts.Count > 0)
                    {
                        // A matching wst supplies the article data; when its id is 0 the search
                        // text stands in as the name.
                        long b__id = wsts[0].b__id;
                        long b_lif_id = wsts[0].b_lif_id;
                        string b_lif_name = wsts[0].b_lif_name;
                        string b_bst_nr = wsts[0].b_bst_nr;
                        string b_wst_name = wsts[0].b_wst_name;
                        string b_pake = wsts[0].b_pake;
                        string b_paki = wsts[0].b_paki;
                        string b_lst_name = wsts[0].b_lst_name;
                        string b_wgr_name = wsts[0].b_wgr_name;
                        awst = new WST(BigDecimal.valueOf(b__id),
                                b__id != 0 ? b_wst_name : astrdb,
                                b_lif_name,
                                b_bst_nr,
                                null, //b_epre,
                                null, //b_price,
                                null, //b_deposit,
                                b_pake,
                                b_paki,
                                null, //b_pach,
                                null, //b_gwkg
                                null, //b_mak_l,
                                null, //b_mak_b,
                                null, //b_mak_h,
                                null, //b_volu
                                abstlif.id, //b_lif_id,
                                null, //b_ektax,
                                b_lst_name,
                                b_wgr_name,
                                abstlif, -1
                                );
                    }
                    else
                    {
                        // Without a match the WST carries only the search text as name and the
                        // LIF's name and id.
                        awst = new WST(null,
                                astrdb,
                                abstlif.name,
                                null, //b_bst_nr,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                null,
                                abstlif.id, //b_lif_id,
                                null,
                                null,
                                null,
                                abstlif, -1
                                );
                    }

                    // A fresh model per search; fetchColdstoreDBRecords0 reads LIF and LKD from
                    // bspModel.Parent and throws when either is missing, so clear(abst) runs
                    // before the lookup.
                    BSPSearchModel bspModel = new BSPSearchModel(brarivanApp, null/*abst*/, false);

                    bspModel.clear(abst);
                        // First looks for an existing bspt row by wst id when the WST has a
                        // non-zero id, else by search text. The group filter is bsps[rowidx]'s
                        // group in copy mode, otherwise the target group's id, and null means no
                        // group filter.
                        fetchColdstoreDBRecords0(brarivanApp, db, bspModel, !BigDecimal.ZERO.Equals(/*abst*/awst.id) ? awst.id.toPlainString() : null, astrdb, bsptGrpType, (bsps != null ? bsps[rowidx].quickOrderGrpId : (targetGrpIfNew != null ? targetGrpIfNew._id : null)), false, null);
                        // When the wst id lookup found nothing, a second lookup by search text
                        // catches rows stored under the plain search.
                        if (bspModel.Empty && (!BigDecimal.ZERO.Equals(awst.id)))
                    {
                            fetchColdstoreDBRecords0(brarivanApp, db, bspModel, null, astrdb, bsptGrpType, (bsps != null ? bsps[rowidx].quickOrderGrpId : (targetGrpIfNew != null ? targetGrpIfNew._id : null)), false, null);
                    }
                    // Uses the existing row if one was found, else the given bsps entry, else a
                    // new BSP with quantity zero whose group comes from targetGrpIfNew, or failing
                    // that from the dummy group.
                    BSP absptfromdb = !bspModel.Empty ? bspModel.getItem(0) : (bsps != null ? bsps[rowidx] : new BSP(0, null, awst.Name, awst, null, BigDecimal.ZERO, astrdb, targetGrpIfNew != null ? targetGrpIfNew.type : bsptGrpType,
                                                                                                                                                  (targetGrpIfNew != null ? targetGrpIfNew._id : (aBSPTGrpDummy != null ? BigDecimal.valueOf(aBSPTGrpDummy._id) : null)),
                                                                                                                                                  (targetGrpIfNew != null ? targetGrpIfNew.sort : (aBSPTGrpDummy != null ? BigDecimal.valueOf(aBSPTGrpDummy.sort) : null)),
                                                                                                                                                  (targetGrpIfNew != null ? targetGrpIfNew.name : (aBSPTGrpDummy != null ? aBSPTGrpDummy.name : null)), null, null));
                    // Single quick orders raise the quantity by one and turn a negative quantity
                    // into 1: an existing 2 becomes 3, a new BSP with zero becomes 1, a stored -1
                    // becomes 1. In copy mode the given quantity is written as is, including -1.
                    if (bsps == null)
                    {
                        absptfromdb.setME((absptfromdb.getME().Value < 0) ? 1 : (absptfromdb.getME().Value + 1));
                    }
                    else
                    {
                        absptfromdb.setME(bsps[rowidx].getME().Value);
                    }

                    //keep previous data!
                        BSP absptnew = new BSP(0, absptfromdb.id, awst.Name, awst, null, BigDecimal.valueOf(absptfromdb.getME().Value), astrdb, absptfromdb.quickOrderGrpType, absptfromdb.quickOrderGrpId, absptfromdb.quickOrderGrpSort, absptfromdb.quickOrderGrpName, null, null);
                    // Returns the existing id on update, the new _id on insert and -1 when the
                    // insert did not add a row.
                    long bsptid = insertUpdateBSPT2DB(abst, absptnew, astrdb, db, true, ++stmp);
                    // Rebuilt with the id from the database so the observer receives BSPs that
                    // point at the stored rows.
                    absptnew = new BSP(0, BigDecimal.valueOf(bsptid), awst.Name, awst, null, BigDecimal.valueOf(absptfromdb.getME().Value), astrdb, absptfromdb.quickOrderGrpType, absptfromdb.quickOrderGrpId, absptfromdb.quickOrderGrpSort, absptfromdb.quickOrderGrpName, null, null);
                    absps.Add(absptnew);
                    asearchs.Add(astrdb);
                }
                db.setTransactionSuccessful();
                recorded = true;
                // Counts only the rows written in this call.
                rowcount = absps.Count();
                return true;
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    if (db != null)
                    {
                        db.endTransaction();
                    }
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }

                try
                {
                    // Notifies only after a committed transaction and after closing the helper;
                    // copyColdStore passes a null observer, so nothing is sent there.
                    if (recorded && aobserver != null)
                    {
                        aobserver.onNotifyQuickOrderEx(absps.ToArray(), asearchs.ToArray());
                    }
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }
            // Reached only after an exception; -1 tells copyColdStore's caller that nothing was
            // recorded.
            rowcount = -1;
            return false;
        }

        /// <summary> fetchColdstoreDBRecords0 
        /// 
        /// </summary>
        /// <param name="db">
        /// </param>
        /// <param name="bspModel">
        /// </param>
        private static void fetchColdstoreDBRecords0(FoodApp brarivanApp, SQLiteDatabase db, BSPSearchModel bspModel,
                string astrwstid, string astrsearch, BigDecimal bsptGrpType, BigDecimal bsptGrpId, bool checkME, J2CList<BSPTContract.BSTTGroupSelectable> groupResult)
        {
            // LIF and LKD come from the model's parent BST against the local database ELL list;
            // without a parent both are null and the method throws.
            LIF abstlif = bspModel.Parent != null ? bspModel.Parent.getLIF(brarivanApp.PresentationModel.ELLLocalDBSearchModel.List) : null;
            LKD abstlkd = bspModel.Parent != null ? bspModel.Parent.getLKD(brarivanApp.PresentationModel.ELLLocalDBSearchModel.List) : null;

            if (abstlif == null)
            {
                throw new System.Exception("fetchColdstoreDBRecords0: lif must be set");
            }
            if (abstlkd == null)
            {
                throw new System.Exception("fetchColdstoreDBRecords0: alkd must be set");
            }

            // Filters always on LIF id, LKD nr (LIKE) and group type, then optionally on positive
            // quantity, group id, and either wst id or search text. The optional clauses are
            // appended in the same order as the arguments below, which keeps placeholders and
            // values aligned.
            string sqlqueryBSPT = "SELECT " +
                                        "a._id as a__id, " +
                                        "a.search as a_search, " +
                                        "a.wst_id as a_wst_id, " +
                                        "a.bsp_me as a_bsp_me, " +
                                        "a.lif_id as a_lif_id, " +
                                        "a.lfk_nr as a_lfk_nr, " +
                                        "a.grp as a_grp, " +
                                        "a.grp_t as a_grp_t, " +
                                        "a.grp_sort as a_grp_sort, " +
                                        "a.grp_name as a_grp_name, " +
                                        "b._id as b__id, " +
                                        "b.lif_id as b_lif_id, " +
                                        "b.lif_name as b_lif_name, " +
                                        "b.bst_nr as b_bst_nr, " +
                                        "b.wst_name as b_wst_name, " +
                                        "b.pake as b_pake, " +
                                        "b.paki as b_paki, " +
                                        "b.lst_name as b_lst_name, " +
                                        "b.wgr_name as b_wgr_name " +
                                        "FROM bspt a " +
                                        "INNER JOIN wst b ON a.wst_id=b._id " +
                                        "WHERE " +
                                        "a.lif_id = ? " +
                                        "AND a.lfk_nr like ? " +
                                        "AND a.grp_t = ? " +
                                        ((checkME ? "AND a.bsp_me > 0 " : "")) +
                                        ((bsptGrpId != null ? "AND a.grp = ? " : "")) +
                                        ((astrwstid != null || astrsearch != null ? "AND " + (astrwstid != null ? "a.wst_id = ? " : "a.search like ? ") : "")) +
                                        "ORDER BY a.grp_sort ASC, a.stmp ASC";



            J2CList<string> selArgs = new J2CVector<string>();
            selArgs.Add(abstlif.id.toPlainString());
            selArgs.Add(abstlkd.nr);
            selArgs.Add(bsptGrpType.toPlainString());
            if (bsptGrpId != null)
            {
                selArgs.Add(bsptGrpId.toPlainString());
            }
            if ((astrwstid != null || astrsearch != null))
            {
                // When both are given the wst id wins and the search text is ignored, matching the
                // a.wst_id clause chosen above.
                selArgs.Add(astrwstid != null ? astrwstid : astrsearch);
            }

            List<WST4BSPTQuery1> bspts = db.Query<WST4BSPTQuery1>(sqlqueryBSPT,
                                                                        selArgs.ToArray());

            // With no rows the model and groupResult stay untouched, so the group list is not
            // filled for an empty result.
            if (bspts.Count > 0)
            {

                int index = 0;

                // Candidate group list is built only when the caller asked for groups; counts
                // start at zero and are filled per row below.
                J2CList<BSPTContract.BSTTGroupSelectable> grpsResult = groupResult != null ? new J2CVector<BSPTContract.BSTTGroupSelectable>() : null;
                if (groupResult != null)
                {
                    // Regular groups have sts 0 and dummy groups sts -1, both of the requested
                    // type and ordered by sort.
                    List<BSPTContract.bspt_grp> mygroups = selectBSPT_GRP(db, BigDecimal.ZERO, bsptGrpType, null);
                    List<BSPTContract.bspt_grp> mydummygroups = selectBSPT_GRP(db, BigDecimal.valueOf(-1), bsptGrpType, null);


                    // The first dummy group yields two entries: index 0 flagged isallgroups, which
                    // collects a total, and index 1 for the dummy group itself; regular groups
                    // follow in sort order.
                    if (mydummygroups.Count() > 0)
                    {
                        grpsResult.Add(new BSPTContract.BSTTGroupSelectable
                        {
                            _id = BigDecimal.valueOf(mydummygroups[0]._id),
                            name = null,
                            type = BigDecimal.valueOf(mydummygroups[0].type),
                            sts = BigDecimal.valueOf(mydummygroups[0].sts),
                            sort = BigDecimal.valueOf(mydummygroups[0].sort),
                            stmp = BigDecimal.valueOf(mydummygroups[0].stmp),

                            isdummy = true,
                            isallgroups = true,
                            bsptcount = 0

                        });
                        grpsResult.Add(new BSPTContract.BSTTGroupSelectable
                        {
                            _id = BigDecimal.valueOf(mydummygroups[0]._id),
                            name = null,
                            type = BigDecimal.valueOf(mydummygroups[0].type),
                            sts = BigDecimal.valueOf(mydummygroups[0].sts),
                            sort = BigDecimal.valueOf(mydummygroups[0].sort),
                            stmp = BigDecimal.valueOf(mydummygroups[0].stmp),

                            isdummy = true,
                            isallgroups = false,
                            bsptcount = 0

                        });

                    }
                    foreach (BSPTContract.bspt_grp g in mygroups)
                    {
                        grpsResult.Add(new BSPTContract.BSTTGroupSelectable
                        {
                            _id = BigDecimal.valueOf(g._id),
                            name = g.name,
                            type = BigDecimal.valueOf(g.type),
                            sts = BigDecimal.valueOf(g.sts),
                            sort = BigDecimal.valueOf(g.sort),
                            stmp = BigDecimal.valueOf(g.stmp),

                            isdummy = false,
                            isallgroups = false,
                            bsptcount = 0

                        });

                    }
                }

                foreach (WST4BSPTQuery1 c in bspts)
                {
                    long a__id = c.a__id;
                    string a_search = c.a_search;
                    long a_wst_id = c.a_wst_id;
                    long a_bsp_me = c.a_bsp_me;
                    long a_lif_id = c.a_lif_id;
                    string a_lfk_nr = c.a_lfk_nr;
                    long a_grp = c.a_grp;
                    long a_grp_t = c.a_grp_t;
                    long a_grp_sort = c.a_grp_sort;
                    string a_grp_name = c.a_grp_name;

                    long b__id = c.b__id;
                    long b_lif_id = c.b_lif_id;
                    string b_lif_name = c.b_lif_name;
                    string b_bst_nr = c.b_bst_nr;
                    string b_wst_name = c.b_wst_name;
                    string b_pake = c.b_pake;
                    string b_paki = c.b_paki;
                    string b_lst_name = c.b_lst_name;
                    string b_wgr_name = c.b_wgr_name;

                    if (groupResult != null)
                    {
                        // Finds a regular entry with the row's grp id, then falls back to the
                        // dummy entry; a row that matches neither is skipped and not added to the
                        // model either. The match depends on how BSTTGroupSelectable defines
                        // equality for the probe's _id and flags.
                        int ix = grpsResult.IndexOf(new BSPTContract.BSTTGroupSelectable { _id = BigDecimal.valueOf(a_grp), isdummy = false, isallgroups = false });
                        if (ix < 0)
                        {
                            ix = grpsResult.IndexOf(new BSPTContract.BSTTGroupSelectable { _id = BigDecimal.valueOf(a_grp), isdummy = true, isallgroups = false });
                        }
                        if (ix < 0)
                        {
                            continue;
                        }
                        grpsResult[ix].bsptcount++;
                        // Every row matched at an index above 0 also raises the all-groups total
                        // at index 0; for example two rows found under one regular group and one
                        // under the dummy entry give a total of 3.
                        if (ix > 0 && grpsResult[0].isdummy && grpsResult[0].isallgroups)
                        {
                            grpsResult[0].bsptcount++;
                        }
                    }

                    WST awst = new WST(BigDecimal.valueOf(b__id),
                                            b__id != 0 ? b_wst_name : a_search,
                                            b_lif_name,
                                            b_bst_nr,
                                            null/*b_epre*/,
                                            null/*b_price*/,
                                            null/*b_deposit*/,
                                            b_pake,
                                            b_paki,
                                            null/*b_pach*/,
                                            null/*b_gwkg*/,
                                            null/*b_mak_l*/,
                                            null/*b_mak_b*/,
                                            null/*b_mak_h*/,
                                            null/*b_volu*/,
                                            abstlif.id,
                                            null/*b_ektax*/,
                                            b_lst_name,
                                            b_wgr_name,
                                            abstlif, -1);

                    // Row counters start at 1; the name falls back to the stored search text when
                    // the joined wst has id 0.
                    BSP absp = new BSP(++index, BigDecimal.valueOf(a__id), b__id != 0 ? b_wst_name : a_search, awst,
                            null,
                            BigDecimal.valueOf(a_bsp_me),
                            a_search, BigDecimal.valueOf(a_grp_t), BigDecimal.valueOf(a_grp), BigDecimal.valueOf(a_grp_sort), a_grp_name, null, null);

                    // Rows are added with false as the second argument; fetchColdstoreDBRecords
                    // sends a single notifyDataHasChanged once loading ends.
                    bspModel.add(absp, false);
                }

                // The leading entry is kept even with a count of 0 when it is the all-groups
                // dummy; every other entry is passed on only if at least one row fell into it, in
                // the order built above.
                if (groupResult != null)
                {
                    for (int g = 0; g < grpsResult.Count(); g++)
                    {
                        if (g == 0 && grpsResult[g].isdummy)
                        {
                            groupResult.Add(grpsResult[g]);
                        }
                        else if (grpsResult[g].bsptcount > 0)
                        {
                            groupResult.Add(grpsResult[g]);
                        }
                    }
                }
            }
        }


        /// <summary> is called by updateBSPT2DB0 and onColdstoreRecording0 
        /// 
        /// </summary>
        /// <param name="abst">
        /// </param>
        /// <param name="absp">
        /// </param>
        /// <param name="asearch">
        /// </param>
        /// <param name="db">
        /// </param>
        /// <param name="insupd">
        /// </param>
        /// <param name="basestmp">
        /// </param>
        private static long insertUpdateBSPT2DB(BST abst, BSP absp, string asearch, SQLiteDatabase db, bool insupd, long basestmp)
        {
            // Shared write step of updateBSPT2DB0 and onColdstoreRecording0; it runs inside the
            // caller's transaction and opens none of its own.
            ContentValues values;

            //if a asearch is given (insert), this is the expected bsptpk
            long periodrow = (long)absp.id;

            values = new ContentValues();

            // The search column is written only when a search is given, so a plain update keeps
            // the stored search text.
            if (asearch != null)
            {
                values.put("search", asearch);
            }
            values.put("bsp_me", (long)absp.getME().Value);

            // lif_id and lfk_nr come from the BST, not from the BSP, so an updated row is moved to
            // the BST's LIF and LKD.
            values.put("lif_id", (long)abst.lifId);
            values.put("lfk_nr", abst.lfknr);

            values.put("grp_sort", (long)absp.quickOrderGrpSort);
            values.put("grp_name", absp.quickOrderGrpName);



            string whereClause = "_id = ?";
            string[] whereArgs = new string[] { absp.id.toPlainString() };

            // The single & evaluates both sides, so the update always runs; the insert branch runs
            // only when no row has that _id and insupd is true. The update leaves wst_id, grp,
            // grp_t and stmp of an existing row unchanged.
            if (db.update("bspt", values, whereClause, whereArgs) <= 0 & insupd)
            {
                //if a asearch is given (update, there are no effects but just a select to the expected bsptpk)
                values.put("stmp", basestmp);
                values.put("wst_id", (long)absp.WST0.id);
                values.put("grp", (long)absp.quickOrderGrpId);

                // The insert builds its own record from absp and basestmp, including grp_t, and
                // its result replaces the id returned to the caller.
                periodrow = insertUpdateBSPT2DBa(abst, absp, asearch, db, insupd, basestmp);
            }

            return periodrow;
        }


        /// <summary> is called by insertUpdateBSPT2DB 
        /// 
        /// </summary>
        /// <param name="abst">
        /// </param>
        /// <param name="absp">
        /// </param>
        /// <param name="asearch">
        /// </param>
        /// <param name="db">
        /// </param>
        /// <param name="insupd">
        /// </param>
        /// <param name="basestmp">
        /// </param>
        private static long insertUpdateBSPT2DBa(BST abst, BSP absp, string asearch, SQLiteDatabase db, bool insupd, long basestmp)
        {
            // Every column of the new row is filled; absp needs a WST0 with an id and non-null
            // group id, type and sort, and abst a lifId.
            BSPTContract.bspt insertdata = new BSPTContract.bspt();
            insertdata.search = asearch;
            insertdata.wst_id = (long)absp.WST0.id;
            insertdata.bsp_me = (long)absp.getME().Value;
            insertdata.lif_id = (long)abst.lifId;
            insertdata.lfk_nr = abst.lfknr;
            insertdata.grp = (long)absp.quickOrderGrpId;
            insertdata.grp_t = (long)absp.quickOrderGrpType;
            insertdata.grp_sort = (long)absp.quickOrderGrpSort;
            insertdata.grp_name = absp.quickOrderGrpName;
            insertdata.stmp = basestmp;

            // When the insert reports one row, the record's _id is returned to the caller; any
            // other result gives -1.
            if (db.Insert(insertdata) == 1)
            {
                return insertdata._id;
            }
            return -1;
        }



        /// <summary>
        /// Forwards to quickOrderObserver when there is one; this is how results of recording and
        /// of the consumer reach the outside when this object was passed as observer.
        /// </summary>
        public void onNotifyQuickOrderEx(BSP[] absp, string[] originalSearch)
        {
            if (quickOrderObserver != null)
            {
                quickOrderObserver.onNotifyQuickOrderEx(absp, originalSearch);
            }
        }

        public void onNotifyQuickOrderNoResultsEx(ITransactionStatus[] status)
        {
            if (quickOrderObserver != null)
            {
                quickOrderObserver.onNotifyQuickOrderNoResultsEx(status);
            }
        }

        public void onNotifyBSPTRemovedOrderEx(BSP[] absp, bool clearallbsps)
        {
            if (quickOrderObserver != null)
            {
                quickOrderObserver.onNotifyBSPTRemovedOrderEx(absp, clearallbsps);
            }
        }

        /// <summary> finish activity / avoid dependency to brarivan.api </summary>
        private void finish()
        {
            // The flag is cleared even when no activity can be finished; only a current activity
            // that is an android Activity is closed.
            brarivanApp.PresentationModel.BSTSelectedOnServerYet = false;
            BrarivanActivity scurrent = brarivanApp.CurrentActivity;
            if (scurrent == null)
            {
                return;
            }
            if ((!(scurrent is android.app.Activity)))
            {
                return;
            }
            ((android.app.Activity)(object)scurrent).finish();
        }


        /// <summary> saves the wst row to db </summary>
        public void saveWSTRow2DB(BSP absp, string originalSearch)
        {
            try
            {
                // Does nothing while recording or without an article; the WST must be present
                // because both tables take its id.
                if ((!isColdstoreRecording) && (absp != null) && (absp.WST0 != null))
                {
                    // The one-element alternate array holds null, so only one wstrow entry, for
                    // the original search, is written.
                    saveWSTRow2DB0(brarivanApp, new BSP[] { absp }, new string[] { originalSearch }, new string[1]);
                }
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
        }


        /// <summary> save a wst </summary>
        public static void saveWSTRow2DB(FoodApp aBrarivanApp, WST awst)
        {
            try
            {
                // A null WST ends the call before any database access.
                if (awst == null)
                {
                    return;
                }
                // A bare BSP carrying only the WST, stored under its bstnr with its ean as a
                // second search key when that is not empty.
                BSP absp = new BSP(0/*rowcounter*/, null/*id*/, awst.name, awst, null/*abst*/, null/*amengefloat*/, null/*asearch*/, null/*quickOrderGrpType*/, null/*quickOrderGrpId*/, null/*quickOrderGrpSort*/, null/*quickOrderGrpName*/, null/*epreis*/, null/*waehr*/);
                saveWSTRow2DB0(aBrarivanApp, new BSP[] { absp }, new string[] { awst.bstnr }, new string[] { awst.ean });
            }
            catch (System.Exception exc)
            {
                aBrarivanApp.handleException(exc);
            }
        }

        /// <summary> is called by saveWSTRow2DB </summary>
        private static void saveWSTRow2DB0(FoodApp aBrarivanApp, BSP[] absp, string[] originalSearch, string[] alternateSearch)
        {
            WSTDBHelper mOpenHelper = new WSTDBHelper(aBrarivanApp);
            SQLiteDatabase db = null;
            try
            {
                db = mOpenHelper.WritableDatabase;
                db.beginTransaction();

                // The three arrays are read by the same index, so originalSearch and
                // alternateSearch must be at least as long as absp; null BSP entries are skipped.
                for (int i = 0; i < absp.Length; i++)
                {
                    if (absp[i] != null)
                    {
                        // The wst row is written before its wstrow rows, and all rows share one
                        // transaction.
                        insertUpdateWST2DB(absp[i], db);
                        insertUpdateWSTRow2DB(absp[i], db, originalSearch[i]);
                        if (!TextUtils.isEmpty(alternateSearch[i]))
                        {
                            insertUpdateWSTRow2DB(absp[i], db, alternateSearch[i]);
                        }
                    }
                }
                db.setTransactionSuccessful();
            }
            catch (System.Exception exc)
            {
                aBrarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    if (db != null)
                    {
                        db.endTransaction();
                    }
                }
                catch (System.Exception exc)
                {
                    aBrarivanApp.handleException(exc);
                }
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    aBrarivanApp.handleException(exc);
                }
            }
        }

        private static void insertUpdateWST2DB(BSP absp, SQLiteDatabase db)
        {

            ContentValues values = new ContentValues();
            // Upsert keyed on the WST id: update first, and only when no row changed insert with
            // _id set explicitly; stmp is refreshed on every write.
            values.put("lif_id", (long)(absp.WST0.LIF.id));
            values.put("lif_name", (absp.LIFName));
            values.put("bst_nr", (absp.BSTNr));
            values.put("wst_name", (absp.Name));
            values.put("pake", (absp.PAKE));
            values.put("paki", (absp.PAKI));
            values.put("lst_name", (absp.Category));
            values.put("wgr_name", (absp.Group));
            values.put("stmp", DateTimeHelperClass.CurrentUnixTimeMillis());

            string whereClause = "_id = ?";
            string[] whereArgs = new string[] { absp.WST0.id.toPlainString() };


            // update returns the number of changed rows, so 0 means no wst row with that _id
            // exists yet.
            if (db.update("wst", values, whereClause, whereArgs) <= 0)
            {
                values.put("_id", (long)(absp.WST0.id));

                db.insert("wst", null, values);
            }
        }

        private static void insertUpdateWSTRow2DB(BSP absp, SQLiteDatabase db, string originalSearch)
        {

            // Each search text points at exactly one wst: all rows matching it with LIKE are
            // deleted before the new link is inserted, so the latest save wins.
            ContentValues values = new ContentValues();

            values.put("wst_id", (long)(absp.WST0.id));
            values.put("stmp", DateTimeHelperClass.CurrentUnixTimeMillis());
            values.put("search", originalSearch);

            string whereClause = "search like ?";
            string[] whereArgs = new string[] { originalSearch };
            db.delete("wstrow", whereClause, whereArgs);

            db.insert("wstrow", null, values);
        }


        /// <summary> in overview mode, when the model is empty and after each user action, fetch record(s) from db </summary>
        public virtual void fetchColdstoreDBRecords(BSPSearchModel bspModel, bool checkME, J2CList<BSPTContract.BSTTGroupSelectable> groupResult)
        {
            // Observer notifications are suspended while rows are added one by one; the finally
            // block restores the previous setting and sends one notifyDataHasChanged, even after a
            // failure.
            bool shownotify = bspModel.NotifyObservers;
            try
            {
                bspModel.NotifyObservers = false;
                // Rows are added to whatever the model already holds; this method does not clear
                // it.
                fetchColdstoreDBRecords0(bspModel, checkME, groupResult);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                bspModel.NotifyObservers = shownotify;
                bspModel.notifyDataHasChanged();
            }
        }

        /// <summary> is called by fetchColdstoreDBRecords </summary>
        private void fetchColdstoreDBRecords0(BSPSearchModel bspModel, bool checkME, J2CList<BSPTContract.BSTTGroupSelectable> groupResult)
        {
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);
            try
            {
                SQLiteDatabase db = mOpenHelper.ReadableDatabase;
                // No wst id, search or group filter: every row of this instance's group type for
                // the model's LIF and LKD, read without a transaction; checkME true hides rows
                // whose quantity is not above 0.
                fetchColdstoreDBRecords0(brarivanApp, db, bspModel, null, null, bsptGrpType, null, checkME, groupResult);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }
        }

        /// <summary> doTransferColdStoreRecords </summary>
        public virtual bool doTransferColdStoreRecords(BSPSearchModel abspModel)
        {
            try
            {
                return doTransferColdStoreRecords0(abspModel, this);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            return false;
        }

        /// <summary> is called by doTransferColdStoreRecords </summary>
        private bool doTransferColdStoreRecords0(BSPSearchModel abspModel, QuickOrderObserverEx aobserver)
        {
            // An empty model sends no request and leaves any pending consumer registered.
            if (abspModel.Empty)
            {
                return false;
            }

            BSPSearchModel bspModel = brarivanApp.PresentationModel.BSPSearchModel;
            BSTSearchModel bstModel = brarivanApp.PresentationModel.BSTSearchModel;
            BST abst = brarivanApp.PresentationModel.BST4BSPSearchModel;


            // Same consistency checks as onQuickOrder0, except that no expected BST is given to
            // compare with the selection.
            if ((!bspModel.Empty))
            {
                if (abst == null)
                {
                    throw new System.Exception("abst must not be null");
                }
                if ((!abst.Equals(bstModel.Selected)))
                {
                    throw new System.Exception("bstpk not in sync with bst model");
                }
            }


            abst = bstModel.Selected;
            if (abst == null)
            {
                throw new System.Exception("bstList.getSelected() must not be null");
            }

            LIF abstlif = abst.getLIF(brarivanApp.PresentationModel.ELLSearchModel.List);
            LIF alif = brarivanApp.PresentationModel.ELLSearchModel.getItem(abstlif);
            LKD abstlkd = abst.getLKD(brarivanApp.PresentationModel.ELLSearchModel.List);


            if (alif == null)
            {
                throw new System.Exception("ell not in sync with bst model");
            }


            LKD alkd = alif.CurrentlySelectedLKD;
            if (alkd == null)
            {
                throw new System.Exception("lkd not set for ell");
            }

            if (!alkd.Equals(abstlkd))
            {
                throw new System.Exception("lkd not in sync with bst model");
            }

            // Request keys as in onQuickOrder0, with an empty gtin slot and a fixed 19 in the last
            // position; per-search GTIN flags travel in mgtins instead.
            string[] aparams = new string[] { alif.id.toPlainString(), alkd.id.toPlainString(), abst.id.toPlainString(), "", System.Convert.ToString(19) };

            System.Collections.Generic.List<string> msearch = new System.Collections.Generic.List<string>(abspModel.size());
            System.Collections.Generic.List<string> mmes = new System.Collections.Generic.List<string>(abspModel.size());
            System.Collections.Generic.List<string> mgtins = new System.Collections.Generic.List<string>(abspModel.size());
            System.Collections.Generic.List<string> mbspids = new System.Collections.Generic.List<string>(abspModel.size());

            // Positions with an empty search are skipped, so the four lists grow together and stay
            // aligned by index.
            foreach (BSP absp in abspModel.List)
            {
                if (TextUtils.isEmpty(absp.quickorderSearch))
                {
                    continue;//if quickordersearch has empty contents just skip this
                }
                msearch.Add(absp.quickorderSearch);

                // The quantity is cut to an int before being sent, so 2.7 becomes "2" and -1 stays
                // "-1".
                mmes.Add(System.Convert.ToString((int)absp.getME().Value));
                mgtins.Add(com.selriro.brarivan.cloud.model.FoodAppUtils.mightBeGTIN(absp.quickorderSearch) ? "gtin" : (""));
                mbspids.Add(absp.id.toPlainString());
            }

            // With an empty asearch the response pairs the i-th returned id with msearch[i] and
            // clears mbspids[i] when that id is empty, so msearch and mbspids must be at least as
            // long as the returned array.
            registerQuickOrderConsumer(aparams, "", aobserver, msearch.ToArray(), mmes.ToArray(), mgtins.ToArray(), mbspids.ToArray());
            brarivanApp.executeRequest(new DefaultServerEvent(new Property[0], ServerEventType4FoodAppConst.BSP_DML_QUICKORDER_PING), true);
            return true;
        }


        /// <summary> synchronizeLIF2DB </summary>
        public static void synchronizeLIF2DB(FoodApp brarivanApp, ELLSearchModel avalidlifmodel)
        {
            // Errors are reported through handleException and not rethrown, so the caller cannot
            // tell whether the local LIF table was updated.
            try
            {
                synchronizeLIF2DB0(brarivanApp, avalidlifmodel);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
        }
        /// <summary> synchronizeDB2LIF </summary>
        public static void synchronizeDB2LIF(FoodApp brarivanApp, ELLSearchModel alifmodel)
        {
            // Clears the model and refills it from the database; after a failure the model keeps
            // what was loaded so far and observers are still notified once.
            bool shownotify = alifmodel.NotifyObservers;
            try
            {
                alifmodel.NotifyObservers = false;
                alifmodel.clear();
                synchronizeDB2LIF0(brarivanApp, alifmodel);
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                alifmodel.NotifyObservers = shownotify;
                alifmodel.notifyDataHasChanged();
            }
        }

        /// <summary> is called by synchronizeLif2DB </summary>
        private static void synchronizeLIF2DB0(FoodApp brarivanApp, ELLSearchModel avalidlifmodel)
        {
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);
            SQLiteDatabase db = null;
            try
            {
                db = mOpenHelper.WritableDatabase;
                db.beginTransaction();

                // Removing LIFs missing from the model comes first, so the following upserts only
                // touch LIFs that should stay.
                removeObsoleteLIFfromDB0(db, avalidlifmodel);

                // Sort follows the model's order starting at 1, which selectLIF uses to restore
                // the same order.
                long sort = 0;
                foreach (LIF ell in avalidlifmodel.List)
                {
                    if (ell != null)
                    {
                        insertUpdateLIF2DB(ell, db, ++sort);
                    }
                }


                db.setTransactionSuccessful();

            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    if (db != null)
                    {
                        db.endTransaction();
                    }
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }
        }

        /// <summary> is called by synchronizeDB2Lif </summary>
        private static void synchronizeDB2LIF0(FoodApp brarivanApp, ELLSearchModel alifmodel)
        {
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);

            try
            {
                SQLiteDatabase db = mOpenHelper.ReadableDatabase;
                selectLIF(db, alifmodel);

            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }
        }


        /// <summary> selectBSPT_GRP 
        /// method (could) wraps transaction!!!
        /// </summary>
        /// <param name="brarivanApp">
        /// </param>
        /// <param name="type">
        /// </param>
        /// <returns> 
        /// </returns>
        private static BSPTContract.bspt_grp selectBSPT_GRP_DUMY_ID(FoodApp brarivanApp, BigDecimal type)
        {
            // Returns the first sts -1 group of the given type by sort, or null when none exists
            // or the read failed; it opens and closes its own helper and cannot join a caller's
            // transaction.
            WSTDBHelper mOpenHelper = new WSTDBHelper(brarivanApp);
            try
            {
                SQLiteDatabase db = mOpenHelper.ReadableDatabase;

                List<BSPTContract.bspt_grp> dr = selectBSPT_GRP(db, BigDecimal.valueOf(-1), type, null);

                if (dr.Count() > 0)
                {
                    return dr[0];
                }
            }
            catch (System.Exception exc)
            {
                brarivanApp.handleException(exc);
            }
            finally
            {
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    brarivanApp.handleException(exc);
                }
            }

            return null;
        }



        /// <summary> is called by synchronizeLIF2DB0 </summary>
        private static int removeObsoleteLIFfromDB0(SQLiteDatabase db, ELLSearchModel avalidlifmodel)
        {
            // Builds one placeholder per valid LIF; for three LIFs the clause is "_id NOT IN
            // (?,?,?)" with their ids as arguments. An empty model gives "1=1", which deletes
            // every lif row.
            string whereClause = null;
            string[] whereArgs = null;
            {
                whereClause = "_id NOT IN ({0})";
                StringBuilder qids = new StringBuilder();
                J2CList<string> ids = new J2CVector<string>();
                foreach (LIF l in avalidlifmodel.List)
                {
                    if (qids.Length > 0)
                    {
                        qids.Append(",");
                    }
                    qids.Append("?");
                    ids.Add(l.id.toPlainString());
                }
                if (ids.Count() <= 0)
                {
                    whereClause = "1=1";
                }
                else
                {
                    whereClause = whereClause.Replace("{0}", qids.ToString());
                }
                whereArgs = ids.ToArray();
            }

            return db.delete("lif", whereClause, whereArgs);
        }


        /// <summary> is called by synchronizeLIF2DB0 </summary>
        private static void insertUpdateLIF2DB(LIF alif, SQLiteDatabase db, long sort)
        {

            // Update by key, insert when no row changed; the row count returned by Insert is not
            // used.
            LIFContract.lif insertdata = new LIFContract.lif();
            insertdata._id = (long)alif.id;
            insertdata.lif_name = alif.name;
            insertdata.lif_name2 = alif.name2;
            insertdata.pic_id = alif.strPicId;
            insertdata.wrg_code = alif.wrgcode;
            insertdata.sort = sort;
            insertdata.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();

            if (db.Update(insertdata) <= 0)
            {
                long alifrow = db.Insert(insertdata);
            }

            // LKDs are synced only when the LIF carries an array; a null array leaves its stored
            // LKDs alone, while an empty array deletes them all.
            if (alif.LKDs != null)
            {
                removeObsoleteLKDfromDB0(db, alif, alif.LKDs);

                long sortlkd = 0;
                foreach (LKD alkd in alif.LKDs)
                {
                    if (alkd != null)
                    {
                        insertUpdateLKD2DB(alkd, db, ++sortlkd);
                    }
                }
            }
        }


        /// <summary> is called by insertUpdateLIF2DB </summary>
        private static int removeObsoleteLKDfromDB0(SQLiteDatabase db, LIF aell, LKD[] validlkds)
        {
            // The LIF id is always the first argument; with LIF 12 and LKDs 3 and 5 the clause
            // becomes "lif_id = ? AND _id NOT IN (?,?)" with {"12","3","5"}. Without LKDs only
            // "lif_id = ? " remains and every LKD of that LIF is removed.
            string sqlGDBselparam1 = "lif_id = ? ";
            string sqlGDBselparam2 = "AND _id NOT IN ({0})";

            string[] whereArgs = null;

            {
                StringBuilder qids = new StringBuilder();
                J2CList<string> ids = new J2CVector<string>();
                ids.Add(aell.id.toPlainString());
                foreach (LKD l in validlkds)
                {
                    if (qids.Length > 0)
                    {
                        qids.Append(",");
                    }
                    qids.Append("?");
                    ids.Add(l.id.toPlainString());
                }
                if (ids.Count() <= 1)
                {
                    sqlGDBselparam2 = "";
                }
                else
                {
                    sqlGDBselparam2 = sqlGDBselparam2.Replace("{0}", qids.ToString());
                }
                whereArgs = ids.ToArray();
            }

            return db.delete("lkd", sqlGDBselparam1 + sqlGDBselparam2, whereArgs);
        }


        /// <summary> is called by insertUpdateLIF2DB </summary>
        private static void insertUpdateLKD2DB(LKD alkd, SQLiteDatabase db, long sort)
        {

            // Delete followed by insert replaces the row by key, so every column including stmp is
            // rewritten; _0lck stores 1 when the LKD is unlocked and 0 otherwise.
            LIFContract.lkd insertdata = new LIFContract.lkd();
            insertdata._id = (long)alkd.id;
            insertdata.lif_id = (long)alkd.lifId;
            insertdata.lfk_nr = alkd.nr;
            insertdata.info = alkd.info;
            insertdata._0lck = alkd.isUnlocked ? (long)1 : (long)0;
            insertdata.sort = sort;
            insertdata.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();

            db.Delete(insertdata);

            long alkdrow = db.Insert(insertdata);

        }


        /// <summary> is called by synchronizeDB2LIF0 </summary>
        private static void selectLIF(SQLiteDatabase db, ELLSearchModel alifmodel)
        {
            // LIFs are read in stored sort order; a LIF without any LKD row is not added to the
            // model.
            string sqlGDBselparam1 = "SELECT * FROM ";
            string sqlGDBselparam2 = " ORDER BY sort ASC";


            string sqlquery = sqlGDBselparam1 + "lif" + sqlGDBselparam2;

            List<LIFContract.lif> lifs = db.Query<LIFContract.lif>(sqlquery, null);

            if (lifs.Count <= 0)
            {
                return;
            }


            foreach (LIFContract.lif c in lifs)
            {
                long _id = c._id;
                string lif_name = c.lif_name;
                string lif_name2 = c.lif_name2;
                string pic_id = c.pic_id;
                string wrg_code = c.wrg_code;

                // The stored pic_id string is turned back into an id by makeId.
                LIF alif = new LIF(BigDecimal.valueOf(_id), null, lif_name, lif_name2, (com.selriro.brarivan.cloud.model.FoodAppUtils.makeId(pic_id)),
                        wrg_code);

                J2CList<LKD> alkds = new J2CVector<LKD>();

                selectLKD(db, alif, alkds);

                if (alkds.Count > 0)
                {

                    alif.LKDs = alkds.ToArray();


                    alifmodel.add(alif, false);
                }
            }

        }

        /// <summary> is called by selectLIF </summary>
        private static void selectLKD(SQLiteDatabase db, LIF aell, J2CList<LKD> results)
        {
            string sqlGDBselparam1 = "SELECT * FROM ";
            string sqlGDBselparam2 = " WHERE lif_id = ? ORDER BY sort ASC";


            string sqlquery = sqlGDBselparam1 + "lkd" + sqlGDBselparam2;

            // LKDs of one LIF in stored sort order, each carrying the LIF's id.
            List<LIFContract.lkd> lkds = db.Query<LIFContract.lkd>(sqlquery, new String[] { aell.id.toPlainString() });

            if (lkds.Count <= 0)
            {
                return;
            }


            foreach (LIFContract.lkd c in lkds)
            {
                long _id = c._id;
                string lfk_nr = c.lfk_nr;
                long _0lck = c._0lck;
                string sinfo = c.info;

                results.add(new LKD(BigDecimal.valueOf(_id), lfk_nr, BigDecimal.valueOf(_0lck), sinfo, null, aell.id));
            }

        }



        /// <summary> selectBSPT_GRP 
        /// method does not wrap transaction within!!!
        /// setting bspt group as sts for inactivation of obsolete records on insert update
        /// none for the one which is chosen or created by quickorder 
        /// </summary>
        /// <param name="db">
        /// </param>
        /// <param name="sts">
        /// </param>
        /// <param name="type">
        /// </param>
        /// <returns> 
        /// </returns>
        private static List<BSPTContract.bspt_grp> selectBSPT_GRP(SQLiteDatabase db, BigDecimal sts, BigDecimal type, String aname)
        {
            // Both filters are always applied; an optional name filter uses LIKE and adds a third
            // argument in the same position as its placeholder.
            string sqlGDBselparam1 = "SELECT * FROM ";
            string sqlGDBselparam2 = " WHERE sts = ? AND type = ?";
            string sqlGDBselparam3 = " ORDER BY sort ASC";

            //specified search if supplied - will not be available at global bpst groups table
            if (!TextUtils.isEmpty(aname))
            {
                sqlGDBselparam2 += " AND name like ?";
            }

            string sqlquery = sqlGDBselparam1 + "bspt_grp" + sqlGDBselparam2 + sqlGDBselparam3;

            List<BSPTContract.bspt_grp> bspts;
            if (!TextUtils.isEmpty(aname))
            {
                bspts = db.Query<BSPTContract.bspt_grp>(sqlquery, new String[] { sts.toPlainString(), type.toPlainString(), aname });
            }
            else
            {
                bspts = db.Query<BSPTContract.bspt_grp>(sqlquery, new String[] { sts.toPlainString(), type.toPlainString() });
            }

            return bspts;

        }

        /// <summary> synchronizeNonUsedBSPT_GRP 
        /// does not wrap transaction
        /// sorting is last significant for technical inactivation / does not clear records
        /// </summary>
        /// <param name="db">
        /// </param>
        /// <param name="sts">
        /// </param>
        /// <param name="type">
        /// </param>
        /// <param name="requiredGrps">
        /// </param>
        private static void synchronizeNonUsedBSPT_GRP(SQLiteDatabase db, BigDecimal sts, BigDecimal type, J2CList<long> requiredGrps, long sort)
        {

            //remove all obsolete regular bspt_grps
            removeNonUsedBSPT_GRP(db, sts, type, requiredGrps);

            // After unused groups are deleted, the groups that stay but were not requested,
            // because bspt rows still use them, get sort numbers after the requested ones; if
            // those took 1 to 3, leftovers get 4, 5 and so on.
            string sqlGDBselparam1 = "SELECT * FROM ";
            string sqlGDBselparam2 = " WHERE sts = ? AND type = ?";

            string sqlquery = sqlGDBselparam1 + "bspt_grp" + sqlGDBselparam2;

            List<BSPTContract.bspt_grp> bspts = db.Query<BSPTContract.bspt_grp>(sqlquery, new String[] { sts.toPlainString(), type.toPlainString() });

            foreach (BSPTContract.bspt_grp c in bspts)
            {
                // Requested groups keep the sort they were just given; only the leftovers are
                // renumbered.
                if (!requiredGrps.Contains(c._id))
                {
                    c.sort = ++sort;
                    c.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
                    updateBSPTGroup(db, c);
                }
            }
        }

        /// <summary> removeNonUsedBSPT_GRP 
        /// does not wrap transaction
        /// </summary>
        /// <param name="db">
        /// </param>
        /// <param name="sts">
        /// </param>
        /// <param name="type">
        /// </param>
        /// <param name="requiredGrps">
        /// </param>
        private static void removeNonUsedBSPT_GRP(SQLiteDatabase db, BigDecimal sts, BigDecimal type, J2CList<long> requiredGrps)
        {

            //remove all obsolete regular bspt_grps
            string sqlGDBselparam1 = "SELECT * FROM ";
            // Groups referenced by any bspt row are excluded by the subquery, so only unreferenced
            // groups are candidates for deletion.
            string sqlGDBselparam2 = " WHERE sts = ? AND type = ?";

            //exclude all grps which are used too
            sqlGDBselparam2 += " AND _id NOT IN (SELECT DISTINCT grp FROM bspt)";

            string sqlquery = sqlGDBselparam1 + "bspt_grp" + sqlGDBselparam2;

            List<BSPTContract.bspt_grp> bspts = db.Query<BSPTContract.bspt_grp>(sqlquery, new String[] { sts.toPlainString(), type.toPlainString() });

            foreach (BSPTContract.bspt_grp c in bspts)
            {
                // Unreferenced groups that were requested in this sync are kept even though no
                // bspt row uses them yet.
                if (!requiredGrps.Contains(c._id))
                {
                    db.Delete(c);
                }

            }
        }

        /// <summary> updateBSPTGroup 
        /// does not wrap transaction
        /// </summary>
        /// <param name="db">
        /// </param>
        private static void updateBSPTGroup(SQLiteDatabase db, BSPTContract.bspt_grp agrp)
        {
            ContentValues values;

            values = new ContentValues();

            values.put("sort", agrp.sort);
            values.put("stmp", agrp.stmp);

            // The extra sort condition makes the update a no-op when the sort is unchanged, so
            // stmp and bspt rows are touched only on a real change.
            string whereClause = "_id = ? AND sort != ?";
            string[] whereArgs = new string[] { agrp._id.ToString(), agrp.sort.ToString() };

            // update returns the changed row count; only a real change copies the new sort into
            // the group's bspt rows.
            if (db.update("bspt_grp", values, whereClause, whereArgs) > 0)
            {
                //due to it's technical nature, it is sorted!
                updateBSPTGroupSort(db, agrp);
            }
        }

        /// <summary> updateBSPTGroupSort 
        /// does not wrap transaction
        /// </summary>
        /// <param name="db">
        /// </param>
        private static void updateBSPTGroupSort(SQLiteDatabase db, BSPTContract.bspt_grp agrp)
        {
            ContentValues values;

            values = new ContentValues();

            // Copies the group's sort into grp_sort of its bspt rows, which keeps ORDER BY
            // a.grp_sort in fetchColdstoreDBRecords0 in line with the group order.
            values.put("grp_sort", agrp.sort);

            string whereClause = "grp = ? AND grp_sort != ?";
            string[] whereArgs = new string[] { agrp._id.ToString(), agrp.sort.ToString() };

            db.update("bspt", values, whereClause, whereArgs);
        }


        /// <summary> synchronizeBSPTGroups 
        /// wraps transaction within
        /// </summary>
        /// <param name="sellyapp">
        /// </param>
        /// <param name="type">
        /// </param>
        /// <param name="grpNames">
        /// </param>
        /// <param name="result">
        /// </param>
        private static void synchronizeBSPTGroups(FoodApp sellyapp, BigDecimal type, string[] grpNames, Hashtable<string, BSPTContract.bspt_grp> result)
        {
            // Names are matched against sts 0 groups of the given type with LIKE; matches get
            // consecutive sort numbers in name order, and unknown names become new groups. result
            // maps each name to its first matching or newly inserted group.
            WSTDBHelper mOpenHelper = new WSTDBHelper(sellyapp);
            SQLiteDatabase db = null;
            J2CList<long> qarticlegroups = new J2CVector<long>();
            try
            {
                db = mOpenHelper.WritableDatabase;
                db.beginTransaction();

                //synchronizing / to be clear of order for inactivation
                long asort = 0;

                for (int i = 0; i < grpNames.Length; i++)
                {
                    // Empty names, including the leading "" title from the gather methods, are
                    // skipped and get no entry in result.
                    if (TextUtils.isEmpty(grpNames[i]))
                    {
                        continue;
                    }

                    grpNames[i] = grpNames[i].Trim();
                    List<BSPTContract.bspt_grp> mygroupsbyname = selectBSPT_GRP(db, BigDecimal.ZERO, type, grpNames[i]);

                    if (mygroupsbyname.Count() > 0)
                    {
                        //update it
                        foreach (BSPTContract.bspt_grp articlegroup in mygroupsbyname)
                        {
                            // Every group matching the name is renumbered and kept as required,
                            // but only the first one is returned for the name.
                            articlegroup.sort = ++asort;
                            articlegroup.stmp = DateTimeHelperClass.CurrentUnixTimeMillis();
                            updateBSPTGroup(db, articlegroup);
                            qarticlegroups.Add(articlegroup._id);
                        }
                        result[grpNames[i]] = mygroupsbyname[0];
                    }
                    else
                    {
                        //insert it
                        BSPTContract.bspt_grp newgroup = new BSPTContract.bspt_grp()
                        {
                            name = grpNames[i],
                            type = (long)type,
                            sts = 0,
                            sort = ++asort,
                            stmp = DateTimeHelperClass.CurrentUnixTimeMillis()
                        };
                        // The id read from newgroup after the insert is recorded as required and
                        // returned in result.
                        db.Insert(newgroup);
                        qarticlegroups.Add(newgroup._id);
                        result[grpNames[i]] = newgroup;
                    }
                }//for i

                // Passing asort lets leftover groups continue the numbering after the requested
                // ones.
                synchronizeNonUsedBSPT_GRP(db, BigDecimal.ZERO, type, qarticlegroups, asort);


                db.setTransactionSuccessful();

            }
            catch (System.Exception exc)
            {
                sellyapp.handleException(exc);
            }
            finally
            {
                try
                {
                    if (db != null)
                    {
                        db.endTransaction();
                    }
                }
                catch (System.Exception exc)
                {
                    sellyapp.handleException(exc);
                }
                try
                {
                    mOpenHelper.close();
                }
                catch (System.Exception exc)
                {
                    sellyapp.handleException(exc);
                }
            }
        }

        /// <summary> gatherBSPTGroupsRemark 
        /// if groups were/might be corrupted by use of corrupted data
        /// when synchronizing bspt_grp according to msearchs
        /// another approach could be flagging {bspt_grp,bspt} for sts invalid
        /// </summary>
        /// <param name="articleModel">
        /// </param>
        /// <param name="selItems">
        /// </param>
        /// <param name="vGroups">
        /// </param>
        /// <param name="hPositions">
        /// </param>
        /// <param name="countRemarks">
        /// </param>
        private static void gatherBSPTGroupsRemark<T>(J2CList<T> articleModel, IList<Object> selItems, J2CList<string> vGroups, Hashtable<string, J2CList<BrarivanArticle>> hPositions, out int countRemarks)
                where T : com.selriro.brarivan.cloud.beans.BrarivanArticle
        {
            // Splits the list at header items: each header opens a group titled by its trimmed
            // name, an empty name mapping to "". Selected non-header items with a WST go into the
            // current group's list. Items before the first header fall under the leading "" title.
            string groupTitle = "";
            vGroups.Add(groupTitle);
            hPositions[groupTitle] = new J2CVector<com.selriro.brarivan.cloud.beans.BrarivanArticle>();
            countRemarks = 0;
            foreach (BrarivanArticle a in articleModel)
            {
                if (a != null)
                {
                    if (!a.RemarkOrHeader)
                    {
                        if (a.WST0 != null)
                        {
                            // Lists for new titles are created lazily on the first item, so a
                            // title with no items has no list and copyColdStore skips it.
                            if (hPositions[groupTitle] == null)
                            {
                                hPositions[groupTitle] = new J2CVector<com.selriro.brarivan.cloud.beans.BrarivanArticle>();
                            }
                            if (selItems.Contains(a))
                            {
                                hPositions[groupTitle].Add(a);
                            }
                        }
                        continue;
                    }
                    if (TextUtils.isEmpty(a.Name))
                    {
                        groupTitle = "";
                    }
                    else
                    {
                        groupTitle = a.Name.Trim();
                    }
                    // A repeated title does not add a new group: headers Fruit, Dairy, Fruit give
                    // {"", "Fruit", "Dairy"} with a count of 2, and items after the second Fruit
                    // join the first Fruit list.
                    if (!vGroups.Contains(groupTitle))
                    {
                        vGroups.Add(groupTitle);
                        countRemarks++;
                    }
                }
            }
        }

        /// <summary> gatherBSPTGroupsWGR </summary>
        private static void gatherBSPTGroupsWGR<T>(J2CList<T> articleModel, IList<Object> selItems, J2CList<string> vGroups, Hashtable<string, J2CList<BrarivanArticle>> hPositions, out int countGroups)
                where T : BrarivanArticle
        {
            // Groups non-header items with a WST by their trimmed Group value, empty values going
            // to "". A group is counted even when none of its items is selected, but only selected
            // items enter its list.
            string groupTitle = "";
            vGroups.Add(groupTitle);
            hPositions[groupTitle] = new J2CVector<com.selriro.brarivan.cloud.beans.BrarivanArticle>();
            countGroups = 0;
            foreach (BrarivanArticle a in articleModel)
            {
                if ((a != null) && (!a.RemarkOrHeader) && (a.WST0 != null))
                {
                    if (TextUtils.isEmpty(a.Group))
                    {
                        groupTitle = "";
                    }
                    else
                    {
                        groupTitle = a.Group.Trim();
                    }
                    if (hPositions[groupTitle] == null)
                    {
                        hPositions[groupTitle] = new J2CVector<com.selriro.brarivan.cloud.beans.BrarivanArticle>();
                    }
                    if (selItems.Contains(a))
                    {
                        hPositions[groupTitle].Add(a);
                    }
                    if (!vGroups.Contains(groupTitle))
                    {
                        vGroups.Add(groupTitle);
                        countGroups++;
                    }
                }
            }
        }


        /// <summary> copyColdStore </summary>
        public static void copyColdStore<T>(FoodApp sellyapp, J2CList<T> articleModel, IList<Object> selItems, LIF aell, LKD alkd, out long rowcount)
                where T : com.selriro.brarivan.cloud.beans.BrarivanArticle
        {
            // -1 stays the result when any guard fails or nothing could be grouped; otherwise
            // onColdstoreRecording0 sets it.
            rowcount = -1;
            try
            {
                if (aell == null || alkd == null)
                {
                    return;
                }
                // The LKD must be the one currently selected on the LIF, and the LIF must be in
                // the local database ELL model that onColdstoreRecording0 and
                // fetchColdstoreDBRecords0 use.
                if (!alkd.Equals(aell.CurrentlySelectedLKD))
                {
                    return;
                }
                if (sellyapp.PresentationModel.ELLLocalDBSearchModel.getItem(aell) == null)
                {
                    return;
                }


                J2CList<string> groups = new J2CVector<string>();
                Hashtable<string, J2CList<BrarivanArticle>> positions = new Hashtable<string, J2CList<BrarivanArticle>>();

                int countRemarks = 0;
                int countGroups = 0;

                // Header titles take priority; article groups are used only when the list has no
                // titled header.
                gatherBSPTGroupsRemark<T>(articleModel, selItems, groups, positions, out countRemarks);
                if (countRemarks <= 0)
                {
                    groups.Clear();
                    positions.Clear();
                    gatherBSPTGroupsWGR<T>(articleModel, selItems, groups, positions, out countGroups);
                }
                // Ends without writing when neither header titles nor article groups were found.
                if ((countRemarks <= 0) && (countGroups <= 0))
                {
                    return;
                }


                //none or touched
                Hashtable<string, BSPTContract.bspt_grp> tgroups = new Hashtable<string, BSPTContract.bspt_grp>();
                // Group type 1 is used both for syncing the names and for the dummy group that
                // catches untitled items.
                synchronizeBSPTGroups(sellyapp, BigDecimal.valueOf(1L), groups.ToArray(), tgroups);

                BSPTContract.bspt_grp dummygroup = selectBSPT_GRP_DUMY_ID(sellyapp, BigDecimal.valueOf(1L));


                J2CList<BSP> absps = new J2CVector<BSP>();
                J2CList<string> asearchs = new J2CVector<string>();
                J2CList<string> eans = new J2CVector<string>();

                foreach (string g in groups)
                {

                    //set to dummy if it is not clarified by remark(header)
                    BSPTContract.bspt_grp atgroup = tgroups[g];
                    // Titles with no synced group, such as the leading "", fall back to the dummy
                    // group; without a dummy group their items are skipped.
                    if (atgroup == null)
                    {
                        atgroup = dummygroup;
                    }

                    if (atgroup == null)
                    {
                        continue;
                    }

                    if (positions[g] == null)
                    {
                        continue;
                    }

                    foreach (BrarivanArticle b in positions[g])
                    {
                        if ((b != null) && (!(b.RemarkOrHeader)) && (b.WST0 != null))
                        {
                            // Each position is searched by its WST's bstnr and carries the group's
                            // type, id, sort and name so that onColdstoreRecording0 files it under
                            // that group.
                            BSP absp = new BSP(0/*rowcounter*/, null/*id*/, (b.WST0.name), b.WST0, null/*abst*/, null/*amengefloat*/, b.WST0.bstnr, BigDecimal.valueOf(atgroup.type), BigDecimal.valueOf(atgroup._id), BigDecimal.valueOf(atgroup.sort), atgroup.name, null/*epreis*/, null/*waehr*/);
                            // Only a positive EKP quantity is kept; anything else is stored as -1,
                            // and fetchColdstoreDBRecords with checkME true leaves such rows out.
                            if (b is EKP)
                            {
                                double? me = ((EKP)b).ME;
                                if (me > (0D))
                                {
                                    absp.setME(((EKP)b).ME.Value);
                                }
                                else
                                {
                                    absp.setME(-1D);
                                }
                            }
                            else
                            {
                                absp.setME(-1D);
                            }

                            absps.add(absp);
                            asearchs.add(b.WST0.bstnr);
                            eans.add(b.WST0.ean);
                        }
                    }

                }

                // Writes wst and wstrow first so that the recording's wstrow lookup finds each
                // bstnr, with the ean as a second search key.
                saveWSTRow2DB0(sellyapp, absps.ToArray(), asearchs.ToArray(), eans.ToArray());

                // Records every position under a BST built from the LIF id and LKD nr, with group
                // type 1 and the dummy group; the null observer means nobody is notified, and
                // rowcount receives the number of rows written or -1.
                onColdstoreRecording0(sellyapp, new BST(null, aell.id, aell.name, alkd.nr, null, null, null, null), asearchs.ToArray(), null, 19, BigDecimal.valueOf(1L), dummygroup, null, absps.ToArray(), out rowcount);


            }
            catch (System.Exception exc)
            {
                sellyapp.handleException(exc);
            }
        }


        /// <summary>
        /// Row shape for the wstrow-to-wst lookup in onColdstoreRecording0; the property names
        /// equal the column aliases in that query, which is what pairs each column with a property.
        /// </summary>
        public sealed class WST4Query1
        {
            public long b__id { get; set; }
            public long b_lif_id { get; set; }
            public string b_lif_name { get; set; }
            public string b_bst_nr { get; set; }
            public string b_wst_name { get; set; }
            public string b_pake { get; set; }
            public string b_paki { get; set; }
            public string b_lst_name { get; set; }
            public string b_wgr_name { get; set; }
        }
        /// <summary>
        /// Row shape for the bspt-to-wst query in fetchColdstoreDBRecords0; a-prefixed names are
        /// bspt columns, b-prefixed ones wst columns, matching the query's aliases.
        /// </summary>
        public sealed class WST4BSPTQuery1
        {
            public long a__id { get; set; }
            public string a_search { get; set; }
            public long a_wst_id { get; set; }
            public long a_bsp_me { get; set; }
            public long a_lif_id { get; set; }
            public string a_lfk_nr { get; set; }
            public long a_grp { get; set; }
            public long a_grp_t { get; set; }
            public long a_grp_sort { get; set; }
            public string a_grp_name { get; set; }
            public long b__id { get; set; }
            public long b_lif_id { get; set; }
            public string b_lif_name { get; set; }
            public string b_bst_nr { get; set; }
            public string b_wst_name { get; set; }
            public string b_pake { get; set; }
            public string b_paki { get; set; }
            public string b_lst_name { get; set; }
            public string b_wgr_name { get; set; }
        }



        /// <summary>
        /// Carries the keys and search data of one request and handles its single response; all
        /// array fields are null in single-search mode and aligned by index in transfer mode.
        /// </summary>
        private sealed class QuickOrderConsumer : BSPConsumer
        {
            public QuickOrderConsumer(QuickOrderTransaction outerInstance, string[] pkids, string asearch, QuickOrderObserverEx aobserver, string[] msearch, string[] mmes, string[] mgtins, string[] mbspids)
                    : base(outerInstance.brarivanApp, new Property("_WSTXX", TypeHelper.TYPEOF_S_A, "WSTXROW_QUICKORDER_PING"))
            {
                this.outerInstance = outerInstance;
                this.pkids = pkids;
                this.asearch = asearch;
                this.observer = aobserver;
                this.msearch = msearch;
                this.mmes = mmes;
                this.mgtins = mgtins;
                this.mbspids = mbspids;
            }


            readonly string[] pkids;


            readonly string asearch;


            readonly string[] msearch;


            readonly string[] mmes;


            readonly string[] mgtins;


            readonly string[] mbspids;


            readonly QuickOrderObserverEx observer;
            private readonly QuickOrderTransaction outerInstance;

            /// <summary> if successful, procedure executes a query where its results are set asynchronously </summary>
            public override void executeResponse()
            {
                try
                {

                    // The response value is read before base.executeResponse runs and is taken to
                    // be an array of id strings, one per search.
                    string[] abspids = (string[])fieldResponseProperties[0].Value;
                    base.executeResponse();
                    // A response for a consumer that has since been replaced or removed stops here
                    // after the base handling.
                    if (outerInstance.quickOrderConsumer != this)
                    {
                        return;
                    }

                    // Unregisters at once, since each consumer handles exactly one response.
                    outerInstance.removeQuickOrderConsumer();

                    // No ids at all means nothing could be ordered: the server-selection flag is
                    // cleared and the current activity is finished.
                    if (abspids == null || abspids.Length == 0)
                    {
                        outerInstance.brarivanApp.PresentationModel.BSTSelectedOnServerYet = false;
                        outerInstance.finish();
                        return;
                    }

                    int countnoresult = 0;

                    J2CList<BSP> absps = new J2CVector<BSP>();
                    J2CList<string> asearchs = new J2CVector<string>();

                    ITransactionStatus statusMsg = null;
                    for (int i = 0; i < abspids.Length; i++)
                    {
                        // A null or zero id means no result for that search; only the first one
                        // creates the warning, with the trimmed search text replacing {0}, and
                        // later ones are only counted.
                        BigDecimal abspid = com.selriro.brarivan.cloud.model.FoodAppUtils.makeId(abspids[i]);
                        string astrSearch = msearch != null ? msearch[i] : asearch;

                        if (abspid == null || BigDecimal.ZERO.Equals(abspid))
                        {
                            if (countnoresult <= 0)
                            {
                                statusMsg = new TransactionWarnMessage(outerInstance.brarivanApp.Resources.getString("wst7_search_no_results").Replace("{0}", astrSearch != null ? astrSearch.Trim() : ""), null);
                            }

                            // Clearing the entry keeps the local bspt row of a search that got no
                            // result, because removeBSPTfromDB skips null ids.
                            if (mbspids != null)
                            {
                                mbspids[i] = null;
                            }

                            countnoresult++;
                        }
                        else
                        {
                            // BSPs are built only when there is an observer; they carry the dummy
                            // WST, this transaction's group type and the dummy group's id, sort
                            // and name.
                            if (observer != null)
                            {
                                absps.Add(new BSP(0/*rowcounter*/, abspid, null/*name*/, FoodAppConstant.dummyWST, null/*abst*/, null/*amengefloat*/, (astrSearch.Trim()), outerInstance.bsptGrpType, (outerInstance.bsptGroupDummy != null ? BigDecimal.valueOf(outerInstance.bsptGroupDummy._id) : null)
                                , (outerInstance.bsptGroupDummy != null ? BigDecimal.valueOf(outerInstance.bsptGroupDummy.sort) : null),
                                (outerInstance.bsptGroupDummy != null ? outerInstance.bsptGroupDummy.name : null), null/*epreis*/, null/*waehr*/));
                                asearchs.Add(astrSearch.Trim());
                            }
                        }
                    }

                    // Results are sent before the warning, and each only when it has content.
                    if (observer != null && absps.Count() > 0)
                    {
                        observer.onNotifyQuickOrderEx(absps.ToArray(), asearchs.ToArray());
                    }

                    if (observer != null && statusMsg != null)
                    {
                        observer.onNotifyQuickOrderNoResultsEx(new ITransactionStatus[] { statusMsg });
                    }

                    //foreach removeresult from db
                    if (mbspids != null)
                    {
                        outerInstance.removeBSPTfromDB(mbspids);
                    }
                }
                catch (System.Exception exc)
                {
                    outerInstance.brarivanApp.handleException(exc);
                }

            }


            /// <summary> Return response properties to be processed by calling procedure. </summary>
            public override Property[] getResponseProperties(bool datarequestahead)
            {
                // Request value: the key array, two ORDER properties with the trimmed single
                // search and a quantity of "1", and in transfer mode the aligned msearch, mmes and
                // mgtins arrays; mbspids stays local. asearch must be non-null, which both callers
                // ensure.
                fieldDefaultResponseProperties[0].Value = new Object[] { pkids, new Property[] { new Property("ORDER", "SET_WST_BSTNR", asearch.Trim()), new Property("ORDER", "SET_BSP_MENGE", "1") }, mbspids != null ? new string[][] { msearch, mmes, mgtins } : null };

                return base.getResponseProperties(datarequestahead);
            }
        }
    }
}
