/*
 * Extends the article-detail transaction with an alternative-article search and with changes to
 * BSP basket rows, EKP and LGP position rows, ESP/ESA rows and ABO rows. All of these are reached
 * from menu actions. _OnDataBeanMenuAction is the hub: it reads the action's server event type and
 * descriptor, calls the matching DML helper, and then writes the touched item back into the bound
 * collection so the view redraws it. Each DML helper builds a column-name row plus value rows of
 * strings and passes them to sellyapp.executeRequest; ESP and ABO changes also ask a background
 * service to clear cached rows. Search results arrive through the observer callbacks and fill a
 * private search model whose notifications stay off between resetExtendedSearch and
 * reEnableExtendedSearch, while commit tears down that model, the EKL selection observer and the
 * complaint consumer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.selriro.brarivan.cloud.transactions {
using Thread = com.selriro.brarivan.j2pcl.lang.Thread;
using Runnable = com.selriro.brarivan.j2pcl.lang.Runnable;
using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
using ServerEvent = com.selriro.brarivan.app.transfer.ServerEvent;

    using com.selriro.brarivan.cloud.app;
    using com.selriro.brarivan.cloud.beans;
    using com.selriro.brarivan.cloud.consumer;
    using com.selriro.brarivan.cloud.lists;
    using com.selriro.brarivan.cloud.model;
    using com.selriro.brarivan.j2pcl.util;

    using weldedex.brarivan.transfer;
    using System.ComponentModel;
    using com.selriro.brarivan.cloud.transactions;
    using com.selriro.brarivan.app.transfer;
    using com.selriro.brarivan;
    using android.content;
    using android.text;

    using com.selriro.brarivan.cloud.receiver;
    using System.Collections.ObjectModel;

    public abstract class WST7ViewDetails2Transaction<E,F> : WST7ViewDetailsTransaction<E, F>, PRDXObserver, LKDObserver, ESPObserver, ABOObserver, PrinsSearchObserver, WST7SearchObserver, INotifyPropertyChanged, IBrarivanDataBeanContext, IDataBeanMenuActionHandler, IObservedBrarivanDataBeanPropertyChannel where E : SelectableDataBean where F : BrarivanDataBeanIf{

    /// <summary>
    /// Search model behind the alternative-article list. Besides the inherited list it keeps the
    /// search text and the WSTSearchModel that produced the current results; setBaseModel sets both
    /// together and resetExtendedSearch resets both to null.
    /// </summary>
    private class WST7SearchModel : BrarivanArticleSearchModel
    {
      internal string _search;
      internal WSTSearchModel basemodel;
      internal WST7SearchModel(FoodApp sellyapp, IBrarivanDataBeanContext _dataBeanContext) : base(sellyapp, _dataBeanContext)
      {
      }
      internal void setBaseModel(string asearch, WSTSearchModel amodel)
      {
        _search = asearch;
        basemodel = amodel;
      }
    }

    // PropertyChanged-related code
    #region INotifyPropertyChanged Members
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion


    /// <summary>
    /// Last status shown to the view; written only through ObservedTransactionStatus so that a
    /// change raises a single notification.
    /// </summary>
    private ITransactionStatus _transactionStatus;

    /// <summary>
    /// Created once in the constructor; views reach it through
    /// ObservedBrarivanArticleExtendedSearchModel and subclasses through ExtendedWST7SearchModel.
    /// </summary>
    private readonly WST7SearchModel wst7SearchModel;

    /// <summary>
    /// Built lazily by ObservedEKLSelectCollection from the filtered model, and cleared together
    /// with it in commit.
    /// </summary>
    private ObservableCollection<EKL> _observedEKLSelectModel;
    /// <summary>
    /// Filtered copy of BaseEKLSelectSearchModel; it is set exactly while _EKLSelectModelObserver
    /// is registered on the base model, since both are created together and cleared together.
    /// </summary>
    private EKLSearchModel _filteredEKLSelectModel;

    /// <summary>
    /// Kept so that commit can unregister the same observer instance it registered.
    /// </summary>
    private EKLSelectModelObserver _EKLSelectModelObserver;

    /// <summary>
    /// At most one complaint consumer exists at a time: register creates one only when this is
    /// null, and remove clears it.
    /// </summary>
    private PRDXComplainConsumer prdxComplainCompleteConsumer;

    /// <summary>
    /// Set by setCurrentDataBeanMenuAction, with this transaction as the owner.
    /// </summary>
    public DataBeanMenuAction CurrentDataBeanMenuAction{get; private set;}
    /// <summary>
    /// The three handlers are optional; an action that needs one does nothing while it is unset.
    /// </summary>
    private IEKLSelectHandler EKLSelectHandler {get;set;}
    private IPRDXComplainHandler PRDXComplainHandler {get;set;}
    private IBrandshopInvokeHandler BrandshopInvokeHandler {get;set;}

    /// <summary>
    /// Gives subclasses the private search model, typed as its base class.
    /// </summary>
    protected BrarivanArticleSearchModel ExtendedWST7SearchModel{get{return wst7SearchModel;}}

    /// <summary>
    /// The search model is created with this transaction as its data-bean context.
    /// </summary>
    protected internal WST7ViewDetails2Transaction(FoodApp sellyapp, TransactionType4FoodApp type, E aselected, Type caller, string title, DefaultServiceActivity<E, F> serviceActivity) : base(sellyapp, type, aselected, caller, title, serviceActivity){
      wst7SearchModel = new WST7SearchModel(sellyapp, this);
    }

    /// <summary>
    /// Clears the model and its base-model link while notifications are on, so the finally block
    /// pushes the empty list to views even if clearing throws. Notifications are then switched off,
    /// so results added by the search callbacks stay silent until reEnableExtendedSearch sends one
    /// update. Call this before starting a new search.
    /// </summary>
    public void resetExtendedSearch(){
      try{
    wst7SearchModel.NotifyObservers = true;
    wst7SearchModel.clear(false);
    wst7SearchModel.setBaseModel(null, null);
      }catch(System.Exception x){sellyapp.handleException(x);}
      finally{
    wst7SearchModel.notifyDataHasChanged();
    wst7SearchModel.NotifyObservers = false;
      }
    }

    /// <summary>
    /// Sends the deferred update once and leaves notifications on; if they are already on, nothing
    /// is sent.
    /// </summary>
    protected virtual void reEnableExtendedSearch(J2CList<E> alist){
      try{
    if(!wst7SearchModel.NotifyObservers){
      wst7SearchModel.NotifyObservers = true;
      wst7SearchModel.notifyDataHasChanged();
    }
      }catch(Exception x){sellyapp.handleException(x);}
    }

    /// <summary>
    /// Releases this class's state after the base commit: it dismisses both view models and drops
    /// the complaint consumer. If the EKL selection was ever built, it also unregisters the
    /// observer before clearing the fields, so ObservedEKLSelectCollection rebuilds everything on
    /// the next access.
    /// </summary>
    public override void commit(){
      base.commit();
      wst7SearchModel.dismissObservableViewModel();
      removePRDXComplainCompleteConsumer();
      if(_filteredEKLSelectModel != null){
    _filteredEKLSelectModel.dismissObservableViewModel();
    BaseEKLSelectSearchModel.unregisterObserver(_EKLSelectModelObserver);
    _EKLSelectModelObserver = null;
    _observedEKLSelectModel = null;
    _filteredEKLSelectModel = null;
      }
    }

    /// <summary>
    /// Uses commit for the local teardown, then runs the base rollback.
    /// </summary>
    public override void rollback(){
      commit();
      base.rollback();
    }

    /// <summary>
    /// Views listening for this name re-read the selected article.
    /// </summary>
    protected void synchronizeGUI(){
      OnPropertyChanged("ObservedBrarivanArticleSelected");
    }

    //
    // PRDXObserver
    //
    public void onNotifyPRDXChanged(){
      // The four observer callbacks forward each change as a PropertyChanged event named after the
      // callback, so views react to the name and receive no value.
      OnPropertyChanged("onNotifyPRDXChanged");
    }
    //
    // LKDObserver
    //
    public void onNotifyLKDChanged(){
      OnPropertyChanged("onNotifyLKDChanged");
    }
    //
    // ESPObserver
    //
    public void onNotifyESPChanged(){
      OnPropertyChanged("onNotifyESPChanged");
    }
    //
    // ABOObserver
    //
    public void onNotifyABOChanged(){
      OnPropertyChanged("onNotifyABOChanged");
    }
    //
    // PrinsSearchObserver
    //
    public void onNotifyPrinsSearchSucceeded(string asearch, PRDSearchModel amodel){
      // Prepends the hits. Walking amodel from its last item to its first and inserting each at
      // index 0 keeps the original order: [A, B, C] is inserted as C, B, A and ends up as A, B, C
      // ahead of the existing rows. An update is pushed only when notifications are on, but the
      // PropertyChanged event is raised in every case, including after a caught error.
      try{
    if(amodel != null){
      for(int i = amodel.size() - 1; i >= 0; i--){
        wst7SearchModel.List.Insert(0, (BrarivanArticle)amodel.getItem(i));
      }
    }
      }catch(Exception x){sellyapp.handleException(x);}
      finally{
    if(wst7SearchModel.NotifyObservers){
      wst7SearchModel.notifyDataHasChanged();
    }
      }
      OnPropertyChanged("onNotifyPrinsSearchSucceeded");
    }
    //
    // WST7SearchObserver
    //
    protected internal virtual bool isValidArticle4ExtendedSearch(BrarivanArticle bean){
      // Hook for subclasses to drop hits from the extended search; the base version accepts every
      // non-null article.
      if(bean == null){return false;}
      return true;
    }

    /// <summary>
    /// When a subclass returns true, the hits of the currently selected ELL supplier go first,
    /// without a header; the base version moves none.
    /// </summary>
    protected internal virtual bool filterCurrentELL(){
      return false;
    }

    public virtual void onNotifyWST7SearchSucceeded(string asearch, WSTSearchModel amodel, ELLSearchModel alifmodel, LRZSearchModel alrzmodel, WGRSearchModel awgrmodel, WST7FISearch afiSearch){
      // Saved so the flag can be restored in finally. After resetExtendedSearch it is false, so
      // results are added silently and become visible through reEnableExtendedSearch.
      bool old = wst7SearchModel.NotifyObservers;
      try{
    wst7SearchModel.NotifyObservers = false;
    if(amodel != null){
      // push selected ELL articles to the top
      LIF selectedEll = filterCurrentELL() ? sellyapp.PresentationModel.ELLSearchModel.Selected : null;
      // Groups valid hits by LIF, which is looked up from the item's lifId in the ELL list and
      // stored back on the item. The first hit of each LIF opens its group with a WST4LIFHeader
      // carrying the running index i, which counts valid hits only. For example, hits A1, A2 (LIF
      // a) and B1 (LIF b) give the groups [header(0,A1), A1, A2] and [header(2,B1), B1]. The
      // selected ELL's group gets no header.
      Dictionary<LIF, J2CVector<WST>> map = new Dictionary<LIF, J2CVector<WST>>();
      int i = 0;
      foreach(WST item in amodel.List){
        if(isValidArticle4ExtendedSearch(item)){
          LIF lif = LIF.instance(item.lifId, sellyapp.PresentationModel.ELLSearchModel.List);
          item.LIF = lif;
          if(!map.ContainsKey(lif)){
        map[lif] = new J2CVector<WST>();
        if(!lif.Equals(selectedEll)){
          map[lif].add(new WST4LIFHeader(i, item));
        }
          }
          map[lif].add(item);
          i++;
        }
      }
      // The selected supplier's group is added first and then removed from the map, so the loop
      // below does not add it again. The remaining groups follow in dictionary enumeration order,
      // appended to whatever the model already holds.
      if((selectedEll != null) && map.ContainsKey(selectedEll)){
        foreach(WST item in map[selectedEll]){
          wst7SearchModel.add(item, false);
        }
        map.Remove(selectedEll);
      }
      foreach(J2CVector<WST> values in map.Values){
        foreach(WST item in values){
          wst7SearchModel.add(item, false);
        }
      }
      // The search text and source model are recorded only when a model arrived; a null model
      // leaves the previous link in place.
      wst7SearchModel.setBaseModel(asearch, amodel);
    }
      }catch(Exception x){sellyapp.handleException(x);}
      finally{
    wst7SearchModel.NotifyObservers = old;
    if(wst7SearchModel.NotifyObservers){
      wst7SearchModel.notifyDataHasChanged();
    }
      }
      // Reports the server's hit count. A count of 0 shows nothing, 1 uses the singular text, and
      // any other count uses the plural text with {0} replaced; for example, 7 gives the plural
      // message containing 7. The status setter raises an event only if the message differs from
      // the current one.
      if(afiSearch != null){
    string aszKey = null;
    switch(afiSearch.respFetchCount){
        case 0:
      break;
        case 1:
      aszKey = "msg_1_hits_in_extendedsearch";
      break;
        default:
      aszKey = "msg_x_hits_in_extendedsearch";
      break;
    }
    if(aszKey != null){
      ObservedTransactionStatus = new TransactionInfoMessage(sellyapp.Resources.getString(aszKey).Replace("{0}", afiSearch.respFetchCount.ToString()));
    }
      }
      OnPropertyChanged("onNotifyWST7SearchSucceeded");
    }

    /// <summary>
    /// Replaces the content of the presentation model's WGR4ExtendedSearchModel with the supplied
    /// list and selection, under that model's own parent. Notifications are muted during the swap
    /// and restored to their prior setting. One update is then sent in finally whatever that
    /// setting was, so a null argument still publishes an empty list.
    /// </summary>
    protected void updateWGR4ExtendedSearchModel(WGRSearchModel awgrmodel){
      bool notificationEnabled = sellyapp.PresentationModel.WGR4ExtendedSearchModel.NotifyObservers;
      try{
    sellyapp.PresentationModel.WGR4ExtendedSearchModel.NotifyObservers = false;
    sellyapp.PresentationModel.WGR4ExtendedSearchModel.clear(sellyapp.PresentationModel.WGR4ExtendedSearchModel.Parent);
    if(awgrmodel != null){
      sellyapp.PresentationModel.WGR4ExtendedSearchModel.addAll(awgrmodel.List, awgrmodel.Selected, sellyapp.PresentationModel.WGR4ExtendedSearchModel.Parent);
    }
      }catch(Exception x){sellyapp.handleException(x);}
      finally{
    sellyapp.PresentationModel.WGR4ExtendedSearchModel.NotifyObservers = notificationEnabled;
    sellyapp.PresentationModel.WGR4ExtendedSearchModel.notifyDataHasChanged();
      }
    }

    /// <summary>
    /// Same pattern as updateWGR4ExtendedSearchModel, applied to LIF4ExtendedSearchModel and fed
    /// from an ELL model.
    /// </summary>
    protected void updateLIF4ExtendedSearchModel(ELLSearchModel alifmodel){
      bool notificationEnabled = sellyapp.PresentationModel.LIF4ExtendedSearchModel.NotifyObservers;
      try{
    sellyapp.PresentationModel.LIF4ExtendedSearchModel.NotifyObservers = false;
    sellyapp.PresentationModel.LIF4ExtendedSearchModel.clear(sellyapp.PresentationModel.LIF4ExtendedSearchModel.Parent);
    if(alifmodel != null){
      sellyapp.PresentationModel.LIF4ExtendedSearchModel.addAll(alifmodel.List, alifmodel.Selected, sellyapp.PresentationModel.LIF4ExtendedSearchModel.Parent);
    }
      }catch(Exception x){sellyapp.handleException(x);}
      finally{
    sellyapp.PresentationModel.LIF4ExtendedSearchModel.NotifyObservers = notificationEnabled;
    sellyapp.PresentationModel.LIF4ExtendedSearchModel.notifyDataHasChanged();
      }
    }

    /// <summary>
    /// Same pattern, applied to LRZ4ExtendedSearchModel.
    /// </summary>
    protected void updateLRZ4ExtendedSearchModel(LRZSearchModel alrzmodel){
      bool notificationEnabled = sellyapp.PresentationModel.LRZ4ExtendedSearchModel.NotifyObservers;
      try{
    sellyapp.PresentationModel.LRZ4ExtendedSearchModel.NotifyObservers = false;
    sellyapp.PresentationModel.LRZ4ExtendedSearchModel.clear(sellyapp.PresentationModel.LRZ4ExtendedSearchModel.Parent);
    if(alrzmodel != null){
      sellyapp.PresentationModel.LRZ4ExtendedSearchModel.addAll(alrzmodel.List, alrzmodel.Selected, sellyapp.PresentationModel.LRZ4ExtendedSearchModel.Parent);
    }
      }catch(Exception x){sellyapp.handleException(x);}
      finally{
    sellyapp.PresentationModel.LRZ4ExtendedSearchModel.NotifyObservers = notificationEnabled;
    sellyapp.PresentationModel.LRZ4ExtendedSearchModel.notifyDataHasChanged();
      }
    }


    /// <summary>
    /// Raises PropertyChanged only when someone is subscribed. Callers pass event names such as
    /// onNotifyESPChanged as well as real property names.
    /// </summary>
    public void OnPropertyChanged(string propertyName){
      if(PropertyChanged != null){
    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }


    #region abstract members
    /// <summary>
    /// Left to subclasses; _OnDataBeanMenuAction and _ObservedPropertyChanged provide shared
    /// handling they can call.
    /// </summary>
    public abstract J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource);
    public abstract void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action);
    public abstract void ObservedPropertyChanged(BrarivanDataBeanIf source, string property, Object value);
    #endregion


    /// <summary>
    /// Bound list for the alternative-article view, taken from the private search model.
    /// </summary>
    public ObservableCollection<BrarivanArticle> ObservedBrarivanArticleExtendedSearchModel{
      get{
    return wst7SearchModel.ObservableViewModel;
      }
    }

    /// <summary>
    /// Setting the selection stores it on the search model and raises the change every time, even
    /// when the same article is set again.
    /// </summary>
    public BrarivanArticle ObservedBrarivanArticleExtendedSearchSelected{
      get{
    return wst7SearchModel.Selected;
      }
      set{
    wst7SearchModel.Selected = value;
    OnPropertyChanged("ObservedBrarivanArticleExtendedSearchSelected");
      }
    }

    public ITransactionStatus ObservedTransactionStatus{
      get{
    return _transactionStatus;
      }
      set{
    // Computed before the field is overwritten. Going from null to null, or setting an equal
    // message, raises nothing; clearing an existing message or setting an unequal one raises the
    // event.
    bool isDifferentStatus = ((value == null) && (_transactionStatus != null)) || ((value != null) && !value.Equals(_transactionStatus));
    _transactionStatus = value;
    if(isDifferentStatus){
      OnPropertyChanged("ObservedTransactionStatus");
    }
      }
    }


    //
    // BSP-related code
    //
    protected virtual void removeBSPOnServer(BSP absp){
      // Sends ART_REMOVE with the BSP id in plain decimal form. Failures go to handleException, so
      // a caller looping over several rows continues.
      if(absp == null){return;}
      try{
    sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("ORDER", "ART_REMOVE", new string[]{absp.id.toPlainString()})}, ServerEventType4FoodAppConst.BSP_DML), true);
      }catch(Exception x){sellyapp.handleException(x);}
    }

    /// <summary>
    /// Sends the BSP0 row's id, its getME() quantity as a double and its BSPTInfoValue as parallel
    /// one-element arrays. Does nothing without an article or a BSP0 row.
    /// </summary>
    protected virtual void doBSPTInfoDml(BrarivanArticle article){
      if(article == null){return;}
      if(article.BSP0 == null){return;}
      sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("ORDER", "ART_TO_ORDER", new object[]{new string[]{article.BSP0.id.toPlainString()}, new double[]{(double)article.BSP0.getME().Value}, new string[]{article.BSP0.BSPTInfoValue}})}, ServerEventType4FoodAppConst.BSP_DML), false);
    }

    /// <summary>
    /// Writes basket quantity bspme for the article's WST under alkd; nothing happens without alkd
    /// or a WST. The payload is a column-name row followed by one value row, with a missing price
    /// sent as 0 and a missing BSP row sent as BSP_ID "0". Before sending, Added2BasketME, the BSP
    /// row's quantity and the history model are updated locally, so the view reflects the change
    /// without waiting for the server.
    /// </summary>
    protected virtual void doBSPDml(BrarivanArticle article, SearchModelIf<E, F> searchModel, LKD alkd, int bspme){
      if(alkd == null){return;}
      J2CVector<string[]> items = new J2CVector<string[]>();
      WST wst = article.WST0;
      BSP bsp = article.BSP0;
      if(wst == null){return;}
      items.Add(new string[]{"LIF_ID", "WST_ID", "BSP_MENGE", "WST_PRSE", "WRG_ID", "WST_BSTNR", "WST_NAME", "WST_PAKE", "WST_PAKI", "VLS_ID", "VST_ID", "PRD_ID", "LKD_ID", "LFK_NR", "BSP_ID"});
      items.Add(new string[]{wst.lifId.toPlainString(), wst.id.toPlainString(), ConvertX.ToString(bspme), BigDecimal.valueOf(wst.PRSE.HasValue ? wst.PRSE.Value : 0).toPlainString(), wst.wrgId.toPlainString(), wst.bstnr, wst.name, wst.PAKE, wst.PAKI, wst.vlsId.toPlainString(), wst.vstId.toPlainString(), wst.strPrdId, alkd.id.toPlainString(), alkd.nr, bsp != null ? bsp.id.toPlainString() : "0"});
      article.Added2BasketME = bspme;
      if(bsp != null){
        // update BSP row
        bsp.setME(bspme);
      }
      // Keeps at most one entry per equal BSPHistory: an equal entry is removed before the new one
      // is added. Entries are then removed from the front until at most 100 remain; for example,
      // 100 entries plus a new article make 101, and one front entry is dropped.
      BSPHistorySearchModel historyModel = sellyapp.PresentationModel.BSPHistoryModel;
      BSPHistory bspHistory = new BSPHistory(wst, bspme);
      BSPHistory current = historyModel.getItem(bspHistory);
      if(current != null){
    historyModel.remove(current);
      }
      historyModel.add(bspHistory, false);
      while(historyModel.size() > 100){
    historyModel.List.remove(0);
      }
      // A basket row that has no server id yet (null, or id zero) first gets its WST row stored
      // locally, unless the WST itself has id zero.
      if((bsp == null) || BigDecimal.ZERO.Equals(bsp.id)){
    if(!BigDecimal.ZERO.Equals(wst.id)){
      QuickOrderTransaction.saveWSTRow2DB(sellyapp, wst);
    }
      }
      // The first array carries the LIF id and alkd id; the rows follow.
      sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("ORDER", "BSP_T_DML_4_MOBILE4", new object[]{new string[]{wst.lifId.toPlainString(), alkd.id.toPlainString()}, items.ToArray()})}, ServerEventType4FoodAppConst.BSP_DML), false);
    }

    /// <summary>
    /// Removes the article from the basket on the server. Without a BSP0 row, every BSP in
    /// BSPSearchModel whose WST0 equals the article's WST is removed, each one once; otherwise only
    /// BSP0 is removed. Added2BasketME is then set to -1, which updateBSPFromAction treats as not
    /// in the basket.
    /// </summary>
    protected void removeBSPFromAction(BrarivanArticle s){
      if(s == null){return;}
      J2CVector<BSP> bsps = new J2CVector<BSP>();
      if((s.BSP0 == null) && (s.WST0 != null)){
    // all BSPs
    foreach(BSP item in sellyapp.PresentationModel.BSPSearchModel.List){
      if((item != null) && (item.WST0 != null) && item.WST0.Equals(s.WST0) && !bsps.Contains(item)){
        bsps.add(item);
      }
    }
      }else if(s.BSP0 != null){
    bsps.add(s.BSP0);
      }
      foreach(BSP item in bsps){
    removeBSPOnServer(item);
      }
      s.Added2BasketME = -1;
    }

    /// <summary>
    /// Derives the new quantity from Added2BasketME and step. A value of 0 or more gets step added,
    /// while a negative value (not in the basket) starts at 1. For example, 3 with +1 gives 4, 2
    /// with -1 gives 1, and -1 with +1 or 0 gives 1; a decrement from 0 or below is ignored.
    /// </summary>
    protected void updateBSPFromAction(BrarivanArticle s, int step, LKD alkd){
      if((step < 0) && (s.Added2BasketME <= 0)){return;}
      doBSPDml(s, filteredModel, alkd, (s.Added2BasketME >= 0) ? s.Added2BasketME + step : 1);
    }

    /// <summary>
    /// Applies a quantity typed in the view, where value is the entered text. Blank text means 0,
    /// except that blank text on a row whose current quantity is negative returns false without
    /// sending anything. Text is parsed with doubleFormat5 and cast to int, and a parse error is
    /// reported through handleEvent and counts as 0. A server write happens, and true is returned,
    /// only when the new quantity differs from the old one: old 2 with "3" sends 3, while old 2
    /// with "2" returns false.
    /// </summary>
    protected bool _ObservedPropertyChanged(BrarivanArticle source, string property, Object value, LKD alkd){
      if(property == null){return false;}
      if(source == null){return false;}
      switch(property){
    case "Added2BasketME":
      {
        int newme = 0;
        int oldme = source.Added2BasketME;
        try{
          if(TextUtils.isEmpty((string)value)){
        if(oldme < 0){
          // syncarticle feature: basket row removed
          return false;
        }
        newme = 0;
          }else{
        try{
          newme = (int)FoodAppConstant.doubleFormat5.parse(((string)value).Trim());
        }catch(Exception x){
          sellyapp.handleEvent(x);
          newme = 0;
        }
          }
          if(oldme != newme){
        doBSPDml(source, filteredModel, alkd, newme);
        return true;
          }
        }catch(Exception x){
          sellyapp.handleException(x);
        }
        break;
      }
      // Uses the same parsing for the position quantity. The new value is stored in PosME and
      // written to the article's LGP row if it has one, otherwise to its EKP row; with neither row
      // it is only kept on the article.
      case "Added2PosME":
      {
        int newme = 0;
        int oldme = source.PosME;
        try{
          if(TextUtils.isEmpty((string)value)){
        if(oldme < 0){
          // syncarticle feature: basket row removed
          return false;
        }
        newme = 0;
          }else{
        try{
          newme = (int)FoodAppConstant.doubleFormat5.parse(((string)value).Trim());
        }catch(Exception x){
          sellyapp.handleEvent(x);
          newme = 0;
        }
          }
          if(oldme != newme){
        source.PosME = newme;
        if(source.LGP0 != null){
          doLGP_DML(new BrarivanArticle[]{source});
        }else if(source.EKP0 != null){
          doEKP_DML(new BrarivanArticle[]{source});
        }
        return true;
          }
        }catch(Exception x){
          sellyapp.handleException(x);
        }
        break;
      }
    }
    return false;
    }

    /// <summary>
    /// Flips the article's ABO subscription; articles without a product id are ignored. ackn comes
    /// from the existing ABO row's Subscription flag, or from ABOStatistics when there is no row,
    /// and it selects both the DML code sent and the new local State. A missing row is created
    /// locally, from PRD0 when present and otherwise from the id built from PrdIdStr. The DML and a
    /// refresh request go out in one event, after which the order service is asked to clear cached
    /// ABO data for this product.
    /// </summary>
    protected void toggleABO(BrarivanArticle article){
      try{
    if(article == null){return;}
    if(TextUtils.isEmpty(article.PrdIdStr)){return;}
    sellyapp.PresentationModel.setABOSelectedOnServerYet(false, false);
    ABO abo = article.ABO0;
    bool ackn = abo != null ? abo.Subscription : sellyapp.PresentationModel.ABOStatistics.needsAcknowledgement(article);
    int dml = ackn ? 4 : 3;
    int newState = ackn ? 32 : 0;
    if(abo != null){
      abo.NotYetChecked = false;
      abo.State = newState;
    }else{
      if(article.PRD0 == null){
        article.ABO0 = new ABO(FoodAppUtils.makeId(article.PrdIdStr), null, null, null, null, null, null, null, null, null, BigDecimal.valueOf(newState), DateTimeHelperClass.CurrentUnixTimeMillis(), -1, null, null);
      }else{
        article.ABO0 = new ABO(article.PRD0, newState, DateTimeHelperClass.CurrentUnixTimeMillis());
      }
    }
    sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("_WSTXX", "PRDABO_P_ABO_DML", new string[]{article.PrdIdStr, ConvertX.ToString(dml)}), new Property("_WSTXX", "PRDABO_REFRESH", null)}, ServerEventType4FoodAppConst.PRDABO_P_ABO_DML), false);
    if(abo == null){
      // new row
      sellyapp.PresentationModel.ABOSearchModel.remove(article.ABO0);
    }
    clearABOServiceCache(new String[]{article.PrdIdStr});
      }catch(Exception x){sellyapp.handleException(x);}
    }

    /// <summary>
    /// Acknowledges the product's ingredients. It follows the same flow as toggleABO, but with a
    /// fixed DML code, State 0, its own event type and a final update of ABOStatistics.
    /// </summary>
    protected void acknowledgeIngredients(PRD aprd){
      try{
    if(aprd == null){return;}
    if(TextUtils.isEmpty(aprd.PrdIdStr)){return;}
    sellyapp.PresentationModel.setABOSelectedOnServerYet(false, false);
    ABO abo = aprd.ABO0;
    int dml = 3;
    if(abo != null){
      abo.NotYetChecked = false;
      abo.State = 0;
    }else{
      aprd.ABO0 = new ABO(aprd, 0, DateTimeHelperClass.CurrentUnixTimeMillis());
    }
    sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("_WSTXX", "PRDABO_P_ABO_DML", new string[]{aprd.PrdIdStr, ConvertX.ToString(dml)}), new Property("_WSTXX", "PRDABO_REFRESH", null)}, ServerEventType4FoodAppConst.PRDABO_P_ABO_DML_ACKN), false);
    if(abo == null){
      // new row
      sellyapp.PresentationModel.ABOSearchModel.remove(aprd.ABO0);
    }
    clearABOServiceCache(new String[]{aprd.PrdIdStr});
    sellyapp.PresentationModel.ABOStatistics.acknowledgeIngredients(aprd);
      }catch(Exception x){sellyapp.handleException(x);}
    }

    /// <summary>
    /// Starts the order service; the callback fills the intent with the clear command and the
    /// product ids.
    /// </summary>
    private void clearABOServiceCache(string[] prdIds){
      sellyapp.Services.startOrderService(new StartServiceClearABOCacheCallback(prdIds));
    }

    /// <summary>
    /// Carries the ids from clearABOServiceCache into the service intent when the service starts.
    /// </summary>
    private class StartServiceClearABOCacheCallback : StartServiceCallback{
      readonly string[] prdIds;
      public StartServiceClearABOCacheCallback(string[] prdIds){
    this.prdIds = prdIds;
      }
      public void onStartService(Intent intent){
    intent.putExtra("order.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.ORDER_SERVICE_CLEAR_ABOS4PRD));
    intent.putExtra("order.query.params", prdIds);
      }
    }

    //
    // ESP-related code
    //

    public virtual void doESPAccept(E bean, WST masterWST, EKS aeks){
      // Accept mode over every EKS of masterWST, or over none when masterWST or its list is null.
      // Only monitored entries whose ESP has a non-zero id produce rows, and those rows are
      // updates.
      try{
    doESPDml0(bean, masterWST, ((masterWST != null) && (masterWST.EKSList != null)) ? masterWST.EKSList.ToArray() : new EKS[0], true);
      }catch(Exception x){sellyapp.handleException(x);}
    }

    /// <summary>
    /// Toggle mode for a single EKS; a null EKS does nothing.
    /// </summary>
    public void doESPDml(E bean, WST masterWST, EKS aeks){
      try{
    if(aeks == null){return;}
    doESPDml0(bean, masterWST, new EKS[]{aeks}, false);
      }catch(Exception x){sellyapp.handleException(x);}
    }

    /// <summary>
    /// Turns EKS entries into ESP rows with a DML_FLAG. In toggle mode, an unmonitored entry with a
    /// stored ESP (non-zero id) yields a flag-3 row. In both modes, a monitored entry with a
    /// non-zero ESP id yields flag 1. A monitored entry whose ESP id is zero yields flag 2 with a
    /// null ESP_ID, but only in toggle mode. Every entry that produced a row has its ESP cleared,
    /// is marked as being fetched and is removed from EKSStatistics; clearing the ESP also keeps it
    /// out of the second loop.
    /// </summary>
    private void doESPDml0(E bean, WST masterWST, EKS[] aekss, bool modeAccept){
      List<string[]> items = new List<string[]>();
      List<string> wstIds = new List<string>();
      EKSStatistics stat = sellyapp.PresentationModel.EKSStatistics;
      for(int i = 0; !modeAccept && (i < aekss.Length); i++){
        // generate DML_FLAG == 3 items
        if(!aekss[i].BeeingMonitored && (aekss[i].ESP != null) && !BigDecimal.ZERO.Equals(aekss[i].ESP.id)){
          items.Add(new string[]{ConvertX.ToString(3), aekss[i].ESP.id.toPlainString(), aekss[i].ESP.eksId.toPlainString(), aekss[i].wst.id.toPlainString(), aekss[i].wst.vlsId.toPlainString(), aekss[i].wst.lifId.toPlainString(), aekss[i].lkd.nr, aekss[i].lkd.pin});
          aekss[i].ESP = null;
          aekss[i].ESPBeeingFetched = true;
          wstIds.Add(aekss[i].wst.id.toPlainString());
          stat.removeWST(aekss[i].wst);
        }
      }
      for(int i = 0; i < aekss.Length; i++){
        int dmlFlag = -1;
        if(aekss[i].BeeingMonitored && (aekss[i].ESP != null)){
          if(BigDecimal.ZERO.Equals(aekss[i].ESP.id)){
        dmlFlag = !modeAccept ? 2 : -1;
          }else{
        dmlFlag = 1;
          }
        }
        if(dmlFlag != -1){
          items.Add(new string[]{ConvertX.ToString(dmlFlag), (dmlFlag == 1) ? aekss[i].ESP.id.toPlainString() : null, aekss[i].ESP.eksId.toPlainString(), aekss[i].wst.id.toPlainString(), aekss[i].wst.vlsId.toPlainString(), aekss[i].wst.lifId.toPlainString(), aekss[i].lkd.nr, aekss[i].lkd.pin});
          aekss[i].ESP = null;
          aekss[i].ESPBeeingFetched = true;
          wstIds.Add(aekss[i].wst.id.toPlainString());
          stat.removeWST(aekss[i].wst);
        }
      }
      // With at least one row, the method prepends the column names and sends the event. It then
      // clears masterWST's ESP and watch list (so that the refresh reads them again), asks the report service to drop cached ESPs for the touched WSTs,
      // and starts a thread that waits for the event before refreshing.
      if(items.Count > 0){
    items.Insert(0, new string[]{"DML_FLAG", "ESP_ID", "EKS_ID", "WST_ID", "VLS_ID", "LIF_ID", "LFK_NR", "LFK_PIN"});
    ServerEvent aevent = new DefaultServerEvent(new Property[]{new Property("EKS_SELLYREPORT", "EKSREP_ESPDML4MOBILE", items.ToArray())}, ServerEventType4FoodAppConst.ESP_DML_WITHINEKSDETAIL_FRAGMENT);
    sellyapp.executeRequest(aevent, false);
    if(masterWST != null){
      masterWST.ESP = null;
      masterWST.EKSList = null;
    }
    clearESPServiceCache(wstIds.ToArray());
    sellyapp.executeThread(new WaitForESPEventThenRefreshService(this, aevent, bean));
      }
    }

    /// <summary>
    /// Background wait for the sent event. It checks IsFinished every 50 ms, up to 60 times (about
    /// 3 seconds), then hands the refresh to WaitForESPEventThenRefreshServiceGUI through
    /// invokeLater whether or not the event finished.
    /// </summary>
    private class WaitForESPEventThenRefreshService : Runnable
    {
      private WST7ViewDetails2Transaction<E,F> wST7ViewDetails2Transaction;
      private ServerEvent aevent;
      private E bean;

      public WaitForESPEventThenRefreshService(WST7ViewDetails2Transaction<E, F> wST7ViewDetails2Transaction, ServerEvent aevent, E bean)
      {
        this.wST7ViewDetails2Transaction = wST7ViewDetails2Transaction;
        this.aevent = aevent;
        this.bean = bean;
      }


      public void run()
      {
        try
        {
          int c = 0;
          do
          {
            if (aevent.IsFinished)
            {
              break;
            }
            Thread.sleep(50L);
            c++;
          }
          while ((c < 60));
          wST7ViewDetails2Transaction.sellyapp.invokeLater(new WaitForESPEventThenRefreshServiceGUI(wST7ViewDetails2Transaction, bean));
        }
        catch (System.Exception x)
        {
          wST7ViewDetails2Transaction.sellyapp.handleException(x);
        }
      }
    }

    /// <summary>
    /// Asks the transaction to refresh the ESP model for bean. When refreshESPModelService returns
    /// false, onNotifyESPChanged is raised instead, so views still update.
    /// </summary>
    private class WaitForESPEventThenRefreshServiceGUI : Runnable
    {
      private WST7ViewDetails2Transaction<E,F> wST7ViewDetails2Transaction;
      private E bean;

      public WaitForESPEventThenRefreshServiceGUI(WST7ViewDetails2Transaction<E, F> wST7ViewDetails2Transaction, E bean)
      {
        this.wST7ViewDetails2Transaction = wST7ViewDetails2Transaction;
        this.bean = bean;
      }


      public void run()
      {
        try
        {
          if (!wST7ViewDetails2Transaction.refreshESPModelService(bean))
          {
            wST7ViewDetails2Transaction.onNotifyESPChanged();
          }
        }
        catch (System.Exception x)
        {
          wST7ViewDetails2Transaction.sellyapp.handleException(x);
        }
      }
    }

    /// <summary>
    /// Errors are passed to handleException, including the one raised when aeks is null.
    /// </summary>
    public virtual void doESADml(E bean, EKS aeks){
      try{
    doESADml0(bean, aeks);
      }catch(Exception x){sellyapp.handleException(x);}
    }

    /// <summary>
    /// Builds ESA rows from the EKS limit change. A limit of 0 or less, or an unmonitored entry,
    /// deletes the stored ESP with a flag-3 row (non-zero id only). A positive limit on a monitored
    /// entry with a stored ESP sends a flag-0 row with the limit as both ESA_MIN and ESA_MAX. For
    /// example, limit 5 on a monitored entry with ESP id 7 gives one row with "5", "5", and limit 0
    /// gives a delete row. A null limit on a monitored entry gives no rows, so nothing is sent.
    /// </summary>
    private void doESADml0(E bean, EKS aeks){
      List<string[]> items = new List<string[]>();
      double? limitChange = aeks.LimitChange;
      if(((limitChange != null) && (limitChange <= 0)) || !aeks.BeeingMonitored){
    if((aeks.ESP != null) && !BigDecimal.ZERO.Equals(aeks.ESP.id)){
      items.Add(new string[]{ConvertX.ToString(3), aeks.ESP.id.toPlainString(), null, null, null, null, null, null, null});
    }
      }
      int dmlFlag = -1;
      if(((limitChange != null) && (limitChange > 0)) && aeks.BeeingMonitored && (aeks.ESP != null) && !BigDecimal.ZERO.Equals(aeks.ESP.id)){
    dmlFlag = 0;
      }
      string az = ((limitChange != null) && (limitChange > 0)) ? ConvertX.ToString(limitChange) : null;
      if(dmlFlag != -1){
    items.Add(new string[]{ConvertX.ToString(dmlFlag), aeks.ESP.id.toPlainString(), az, az, "1", "1", null, ConvertX.ToString(15), "mobile4.0"});
      }
      // Same send, clear and wait sequence as doESPDml0, for the single WST of aeks.
      if(items.Count > 0){
    items.Insert(0, new string[]{"DML_FLAG", "ESP_ID", "ESA_MIN", "ESA_MAX", "ESA_0PRZ", "ESA_0MLT", "ESA_BIS", "ESA_BITS", "ESA_INFO"});
    ServerEvent aevent = new DefaultServerEvent(new Property[]{new Property("EKS_SELLYREPORT", "EKSREP_ESADML4MOBILE", items.ToArray())}, ServerEventType4FoodAppConst.ESA_DML_WITHINEKSDETAIL_FRAGMENT);
    sellyapp.executeRequest(aevent, false);
    aeks.wst.ESP = null;
    aeks.wst.EKSList = null;
    clearESPServiceCache(new string[]{aeks.wst.id.toPlainString()});
    sellyapp.executeThread(new WaitForESPEventThenRefreshService(this, aevent, bean));
      }
    }
    /// <summary>
    /// Starts the report service; the callback puts the clear command and the WST ids into the
    /// intent.
    /// </summary>
    private void clearESPServiceCache(string[] wstIds){
      sellyapp.Services.startReportService(new ClearESPServiceCacheStartServiceCallback(wstIds));
    }

    /// <summary>
    /// Carries the ids from clearESPServiceCache into the report service intent.
    /// </summary>
    private class ClearESPServiceCacheStartServiceCallback : StartServiceCallback
    {
      private string[] wstIds;

      public ClearESPServiceCacheStartServiceCallback(string[] wstIds)
      {
        this.wstIds = wstIds;
      }


      public void onStartService(Intent intent)
      {
        intent.putExtra("report.service.cmd", ConvertX.ToString(ServerEventType4FoodAppConst.REPORT_SERVICE_CLEAR_ESPS4WST));
        intent.putExtra("report.service.query.params", wstIds);
      }
    }


    /// <summary>
    /// Records the action with both beans so it can be read back through CurrentDataBeanMenuAction.
    /// </summary>
    public void setCurrentDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action){
      CurrentDataBeanMenuAction = new DataBeanMenuAction(this, masterBean, childBean, _action);
    }

    /// <summary>
    /// Source of the EKL lists offered for selection; subclasses may supply another model.
    /// </summary>
    protected virtual EKLSearchModel BaseEKLSelectSearchModel{
      get{
    return sellyapp.PresentationModel.EKLSelectSearchModel;
      }
    }
    /// <summary>
    /// Reads ObservedEKLSelectCollection first, so the filtered model and its observer exist before
    /// the model is returned.
    /// </summary>
    public EKLSearchModel FilteredEKLSelectCollection{
      get{
    if(ObservedEKLSelectCollection == null){return null;}
    return _filteredEKLSelectModel;
      }
    }
    /// <summary>
    /// Built on first access: creates the filtered model, registers an observer on the base model
    /// so later base changes refill it, and fills it once. The cached collection is the filtered
    /// model's ObservableViewModel, and commit clears both.
    /// </summary>
    public ObservableCollection<EKL> ObservedEKLSelectCollection{
      get{
    if(_filteredEKLSelectModel == null){
      _filteredEKLSelectModel = new EKLSearchModel(sellyapp, this);
      _EKLSelectModelObserver = new EKLSelectModelObserver (this);
      BaseEKLSelectSearchModel.registerObserver(_EKLSelectModelObserver);
      fillFilteredEKLSelectModel();
    }
    if(_observedEKLSelectModel == null){
      _observedEKLSelectModel = _filteredEKLSelectModel.ObservableViewModel;
    }
    return _observedEKLSelectModel;
    }
  }

    /// <summary>
    /// Refills the filtered selection whenever the base EKL model reports a change.
    /// </summary>
    private sealed class EKLSelectModelObserver : DataConsumerObserver<EKL>{
      private readonly WST7ViewDetails2Transaction<E,F> _outer;
      public EKLSelectModelObserver(WST7ViewDetails2Transaction<E,F> outer){
        _outer = outer;
      }
      public void notifyDataSetChanged(J2CList<EKL> observedList){
    // update selection model
    _outer.fillFilteredEKLSelectModel();
      }
    }
    /// <summary>
    /// Refills with notifications off, then turns them on and sends one update, also after an
    /// error. Does nothing before the model is built.
    /// </summary>
    protected void fillFilteredEKLSelectModel(){
      if(_filteredEKLSelectModel == null){return;}
      try{
    _filteredEKLSelectModel.NotifyObservers = false;
    OnFillFilteredEKLSelectModel(_filteredEKLSelectModel);
      }catch(Exception x){sellyapp.handleException(x);}
      finally{
    _filteredEKLSelectModel.NotifyObservers = true;
    _filteredEKLSelectModel.notifyDataHasChanged();
      }
    }
    /// <summary>
    /// Rebuilds the model from the base list, leaving out system, distributed and group lists as
    /// well as the list whose id is eklIdDyn4DiffList. Subclasses may change this filter.
    /// </summary>
    protected virtual void OnFillFilteredEKLSelectModel(EKLSearchModel amodel){
      amodel.clear(BaseEKLSelectSearchModel.Parent);
      foreach(EKL aeklitem in BaseEKLSelectSearchModel.List){
    if(!aeklitem.systemList && !aeklitem.distributedList && !aeklitem.ekfGroupList && !FoodAppConstant.eklIdDyn4DiffList.Equals(aeklitem.id)){
      amodel.add(aeklitem, false);
    }
      }
    }

    /// <summary>
    /// Errors are reported and produce false.
    /// </summary>
    protected bool doEKP2EKL_DML(EKL aekl, BrarivanArticle[] arts){
      try{
    return doEKP_DML0(aekl, arts);
      }catch(Exception x){sellyapp.handleException(x);}
      return false;
    }

    protected bool doEKP_DML(BrarivanArticle[] arts){
      try{
    return doEKP_DML1(arts);
      }catch(Exception x){sellyapp.handleException(x);}
      return false;
    }

    /// <summary>
    /// Adds the articles as new positions of list aekl; returns false for null or empty input. Each
    /// row has DML_FLAG 0, no EKP_ID, SORT set to the negative current Unix time in milliseconds,
    /// and the quantity PosME when set, otherwise "0". WST-derived fields fall back to "0" when
    /// there is no WST. Each article's Added2EKL0 is set to aekl.
    /// </summary>
    private bool doEKP_DML0(EKL aekl, BrarivanArticle[] arts){
      if(arts == null){return false;}
      if(arts.Length == 0){return false;}
      J2CVector<string[]> items = new J2CVector<string[]>();
      foreach(BrarivanArticle item in arts){
    WST wst = item.WST0;
    items.add(new string[]{0.ToString(), null, aekl.id.toPlainString() , (wst != null) ? wst.lifId.toPlainString() : "0", "0", (wst != null) ? wst.id.toPlainString() : "0", (wst != null) ? BigDecimal.valueOf(wst.prse.HasValue ? wst.prse.Value : 0).toPlainString() : "0", (wst != null) ? wst.wrgId.toPlainString() : "0", item.BSTNr, item.Name, item.PAKE, item.PAKI, (wst != null) ? wst.vlsId.toPlainString() : "0", (wst != null) ? wst.vstId.toPlainString() : "0", item.PrdIdStr, (-DateTimeHelperClass.CurrentUnixTimeMillis()).ToString(), item.IsPosME ? item.PosME.ToString() : "0"});
    item.Added2EKL0 = aekl;
      }
      if(items.Count <= 0){return false;}
      items.Insert(0, new string[]{"DML_FLAG", "EKP_ID", "EKL_ID", "LIF_ID", "ZLF_ID", "WST_ID", "WST_PRSE", "WRG_ID", "WST_BSTNR", "WST_NAME", "WST_PAKE", "WST_PAKI", "VLS_ID", "VST_ID", "PRD_ID", "SORT", "EKP_MENGE"});
      // The ENVIRONMENT property precedes the EKP rows in the same event.
      sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("EKL", "EKP0_DML", items.ToArray())}, ServerEventType4FoodAppConst.EKP_DML));
      return true;
    }

    /// <summary>
    /// Updates existing positions. Only articles with an EKP0 row contribute, using that row's id
    /// and list id, and there is no SORT column. Returns false and sends nothing when no article
    /// has such a row.
    /// </summary>
    private bool doEKP_DML1(BrarivanArticle[] arts){
      if(arts == null){return false;}
      if(arts.Length == 0){return false;}
      J2CVector<string[]> items = new J2CVector<string[]>();
      foreach(BrarivanArticle item in arts){
    EKP ekp = item.EKP0;
    if(ekp != null){
      WST wst = item.WST0;
      items.add(new string[]{0.ToString(), ekp.id.toPlainString(), ekp.eklId.toPlainString() , (wst != null) ? wst.lifId.toPlainString() : "0", "0", (wst != null) ? wst.id.toPlainString() : "0", (wst != null) ? BigDecimal.valueOf(wst.prse.HasValue ? wst.prse.Value : 0).toPlainString() : "0", (wst != null) ? wst.wrgId.toPlainString() : "0", item.BSTNr, item.Name, item.PAKE, item.PAKI, (wst != null) ? wst.vlsId.toPlainString() : "0", (wst != null) ? wst.vstId.toPlainString() : "0", item.PrdIdStr, item.IsPosME ? item.PosME.ToString() : "0"});
    }
      }
      if(items.Count <= 0){return false;}
      items.Insert(0, new string[]{"DML_FLAG", "EKP_ID", "EKL_ID", "LIF_ID", "ZLF_ID", "WST_ID", "WST_PRSE", "WRG_ID", "WST_BSTNR", "WST_NAME", "WST_PAKE", "WST_PAKI", "VLS_ID", "VST_ID", "PRD_ID", "EKP_MENGE"});
      sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("ENVIRONMENT", "TOGGLE_EKLMODE_MOBILE", "MODE_EKL_SELLYPING20"), new Property("EKL", "EKP0_DML", items.ToArray())}, ServerEventType4FoodAppConst.EKP_DML), false);
      return true;
    }

    protected bool doLGP_DML(BrarivanArticle[] arts){
      try{
    return doLGP_DML0(arts);
      }catch(Exception x){sellyapp.handleException(x);}
      return false;
    }

    /// <summary>
    /// Writes LGP positions. Only articles with an LGP0 row contribute; the WST fields come from
    /// that row's own WST0 and the quantity from the row. Returns false when no article qualifies.
    /// </summary>
    private bool doLGP_DML0(BrarivanArticle[] arts){
      if(arts == null){return false;}
      if(arts.Length == 0){return false;}
      J2CVector<string[]> items = new J2CVector<string[]>();
      foreach(BrarivanArticle item in arts){
    LGP lgp = item.LGP0;
    if(lgp != null){
      WST wst = lgp.WST0;
      items.add(new string[]{0.ToString(), (wst != null) ? wst.lifId.toPlainString() : "0", (wst != null) ? wst.id.toPlainString() : "0", lgp.IsPosME ? lgp.PosME.ToString() : "0" , (wst != null) ? BigDecimal.valueOf(wst.prse.HasValue ? wst.prse.Value : 0).toPlainString() : "0", (wst != null) ? wst.wrgId.toPlainString() : "0", item.BSTNr, item.Name, item.PAKE, item.PAKI, (wst != null) ? wst.vlsId.toPlainString() : "0", (wst != null) ? wst.vstId.toPlainString() : "0", lgp.id.toPlainString(), lgp.lgbId.toPlainString(), lgp.lgoId.toPlainString(), lgp.lgsId.toPlainString()});
    }
      }
      if(items.Count <= 0){return false;}
      items.Insert(0, new string[]{"DML_FLAG", "LIF_ID", "WST_ID", "LGP_MENGE", "WST_PRSE", "WRG_ID", "WST_BSTNR", "WST_NAME", "WST_PAKE", "WST_PAKI", "VLS_ID", "VST_ID", "LGP_ID", "LGB_ID", "LGO_ID", "LGS_ID"});
      sellyapp.executeRequest(new DefaultServerEvent(new Property[]{new Property("_LGL", "LGP_DML_4_MOBILE4", new object[]{items.ToArray()})}, ServerEventType4FoodAppConst.LGP_DML), false);
      return true;
    }



    //
    // util
    //
    protected virtual bool _OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action, ObservableCollection<E> _collection, E collectionitem, LIF globallySelectedLIF, LIF alif, LKD alkd){
      // Shared action dispatcher. Returns false when the action id is not a
      // ServerEventType4FoodApp, when masterBean is null, when the ESP or ESA cases lack an
      // article, or when the event type is not handled; otherwise returns true, even if no
      // descriptor matched. The line repeated in several cases writes the item back into its own
      // slot, which makes the ObservableCollection raise a Replace notification so the bound view
      // redraws that row.
      ServerEventType4FoodApp serverEventType = (_action.Id is ServerEventType4FoodApp) ? (_action.Id as ServerEventType4FoodApp) : null;
      if(serverEventType == null){return false;}
      if(masterBean == null){return false;}
      BrarivanArticle s = (masterBean is BrarivanArticle) ? (BrarivanArticle)masterBean : null;
      switch(serverEventType.enumValue()){
      case ServerEventType4FoodAppEnum.BSP_DML:
    switch(_action.Descriptor){
    case MenuActionDescriptor.DELETE_BSP:
      removeBSPFromAction(s);
      break;
    // INCR and ADD add one, SET re-sends the current quantity (or 1 when the article is not in the
    // basket), and DECR subtracts one.
    case MenuActionDescriptor.INCR_BSP_ME:
    case MenuActionDescriptor.ADD_BSP:
      updateBSPFromAction(s, 1, alkd);
      break;
    case MenuActionDescriptor.SET_BSPME:
      updateBSPFromAction(s, 0, alkd);
      break;
    case MenuActionDescriptor.DECR_BSP_ME:
      updateBSPFromAction(s, -1, alkd);
      break;
    case MenuActionDescriptor.EDIT1_BSPTINFO:
      doBSPTInfoDml(s);
      break;
    }
          if((_collection != null) && (collectionitem != null) && _collection.Contains(collectionitem)){
            _collection[_collection.IndexOf(collectionitem)] = collectionitem;  // aka notifyArrayItemChanged
          }
    break;
      case ServerEventType4FoodAppEnum.EKP_DML:
    bool reload = true;
    switch(_action.Descriptor){
    // The position quantity goes up by one, or starts at 1 when unset, before the EKP row is
    // written.
    case MenuActionDescriptor.INCR_POS_ME:
      if(s != null){
        s.PosME = s.IsPosME ? s.PosME + 1 : 1;
      }
      doEKP_DML(new BrarivanArticle[]{s});
      break;
    case MenuActionDescriptor.SET_POSME:
      doEKP_DML(new BrarivanArticle[]{s});
      break;
    // Here masterBean is the target EKL and childBean the article. On success a status message is
    // shown, and only the child row is redrawn; the outer redraw is skipped.
    case MenuActionDescriptor.ADD_2_EKL:
      if(doEKP2EKL_DML((EKL)masterBean, new BrarivanArticle[]{(BrarivanArticle)childBean})){
        ObservedTransactionStatus = new TransactionInfoMessage(sellyapp.Resources.getString("ekp_item_has_been_copied_2_ekl"));
      }
      // no need to reload articles
      if((_collection != null) && (childBean != null) && _collection.Contains((E)childBean)){
        _collection[_collection.IndexOf((E)childBean)] = (E)childBean;
      }
      reload = false;
      break;
    // The dialog handler picks the list later, so nothing is redrawn now.
    case MenuActionDescriptor.ADD_2_EKL_SELECT_DLG:
      if(EKLSelectHandler != null){
        EKLSelectHandler.OnEKLSelect4Bean(new BrarivanArticle[]{s}, this, _action);
      }
      // no need to reload articles
      reload = false;
      break;
    case MenuActionDescriptor.DELETE_LGP:
    case MenuActionDescriptor.DELETE_EKP:
      break;
    default:
      break;
    }
          if(reload && (_collection != null) && (collectionitem != null) && _collection.Contains(collectionitem)){
            _collection[_collection.IndexOf(collectionitem)] = collectionitem;  // aka notifyArrayItemChanged
          }
    break;
      case ServerEventType4FoodAppEnum.LGP_DML:
    switch(_action.Descriptor){
    case MenuActionDescriptor.INCR_POS_ME:
      if(s != null){
        s.PosME = s.IsPosME ? s.PosME + 1 : 1;
      }
      doLGP_DML(new BrarivanArticle[]{s});
      break;
    case MenuActionDescriptor.SET_POSME:
      doLGP_DML(new BrarivanArticle[]{s});
      break;
    case MenuActionDescriptor.DELETE_LGP:
      break;
    default:
      break;
    }
          if((_collection != null) && (collectionitem != null) && _collection.Contains(collectionitem)){
            _collection[_collection.IndexOf(collectionitem)] = collectionitem;  // aka notifyArrayItemChanged
          }
    break;
      case ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML:
    toggleABO(s);
    break;
      case ServerEventType4FoodAppEnum.PRDABO_P_ABO_DML_ACKN:
    acknowledgeIngredients((s != null) ? s.PRD0 : null);
    break;
      case ServerEventType4FoodAppEnum.ESP_DML_WITHINEKSDETAIL_FRAGMENT:
        {// c: EKS instance
          EKS c = (childBean is EKS) ? (EKS)childBean : null;
          if(s == null){return false;}
          if((c != null) && (c.wst != null)){
            if(_action.Descriptor == MenuActionDescriptor.TOGGLE_ACTION){
              doESPDml(collectionitem, s.WST0, c);
            }else if(_action.Descriptor == MenuActionDescriptor.ACKN_ACTION){
              doESPAccept(collectionitem, s.WST0, c);
            }
          }
        }
    break;
      case ServerEventType4FoodAppEnum.ESA_DML_WITHINEKSDETAIL_FRAGMENT:
        {// c: EKS instance
          EKS c = (childBean is EKS) ? (EKS)childBean : null;
          if(s == null){return false;}
          if((c != null) && (c.wst != null)){
            doESADml(collectionitem, c);
          }
        }
        break;
      case ServerEventType4FoodAppEnum.WST7_SEARCH:
        // Publishes a new WST7FISearch with a fresh id on the presentation model. It searches by
        // the article's WST id, restricted to the globally selected LIF, or by the ABO row's EAN13
        // when there is no WST. While ellRestriction holds, the other ELLs from
        // getELLsWithoutSelected are passed as well.
        if(_action.Descriptor == MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE){
          resetExtendedSearch();
          if((s != null) && (s.WST0 != null)){
            OnPropertyChanged("onDoPerformWST7SearchAlternative");
            // initiate search...
          sellyapp.PresentationModel.CurrentWST7FISearch = new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, s.WST0.id.toPlainString(), (globallySelectedLIF != null) ? globallySelectedLIF.id : null, ellRestriction ? FoodAppUtils.getELLsWithoutSelected(sellyapp.PresentationModel.ELLSearchModel, globallySelectedLIF) : null, s.WST0.id.toPlainString(), 100);
          }else if((s != null) && (s.ABO0 != null)){
            OnPropertyChanged("onDoPerformWST7SearchAlternative");
            // initiate search...
          sellyapp.PresentationModel.CurrentWST7FISearch = new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, null, null, ellRestriction ? FoodAppUtils.getELLsWithoutSelected(sellyapp.PresentationModel.ELLSearchModel, globallySelectedLIF) : null, s.ABO0.EAN13, 100);
          }
        }
        if((_collection != null) && (collectionitem != null) && _collection.Contains(collectionitem)){
          _collection[_collection.IndexOf(collectionitem)] = collectionitem;  // aka notifyArrayItemChanged
        }
        break;
      case ServerEventType4FoodAppEnum.WST7_SEARCH_0:
        // Runs the search directly through doPerformWST7Search instead of publishing it, and only
        // for articles that have a WST.
        if(_action.Descriptor == MenuActionDescriptor.WST4SEARCH_FIND_ALTERNATIVE){
          resetExtendedSearch();
          if((s != null) && (s.WST0 != null)){
            OnPropertyChanged("onDoPerformWST7Search");
            // initiate search...
          doPerformWST7Search(s.WST0.id.toPlainString(), true, new WST7FISearch(BigDecimal.valueOf(FoodAppUtils.nextUniqueID()), null, null, null, null, s.WST0.id.toPlainString(), (globallySelectedLIF != null) ? globallySelectedLIF.id : null, ellRestriction ? FoodAppUtils.getELLsWithoutSelected(sellyapp.PresentationModel.ELLSearchModel, globallySelectedLIF) : null, s.WST0.id.toPlainString(), 100));
          }
        }
        if((_collection != null) && (collectionitem != null) && _collection.Contains(collectionitem)){
          _collection[_collection.IndexOf(collectionitem)] = collectionitem;  // aka notifyArrayItemChanged
        }
        break;
      case ServerEventType4FoodAppEnum.WST7_R_PLB_INS:
        // The dialog variant hands the article to PRDXComplainHandler. The direct variant first
        // drops any previous consumer, because register creates one only when none exists. It then
        // builds the complaint XML and, if that is not blank, registers a consumer with the new
        // subject and text and sends PRDX_COMPLAIN_COMPLETED. Only the direct variant redraws the
        // row.
        if(_action.Descriptor == MenuActionDescriptor.PRDX_PLB_INS_COMPLAIN_DLG){
          if((s != null) && !TextUtils.isEmpty(s.PrdIdStr) && (PRDXComplainHandler != null)){
            PRDXComplainHandler.OnComplain4PRDX(new BrarivanArticle[]{s}, this, _action);
          }
        }else if(_action.Descriptor == MenuActionDescriptor.PRDX_PLB_INS_COMPLAIN){
          if((s != null) && !TextUtils.isEmpty(s.PrdIdStr)){
            removePRDXComplainCompleteConsumer();
            PRDXComplainXMLDocument xml = new PRDXComplainXMLDocument(sellyapp);
            string protocol = xml.createXMLMessage(s);
            if(!string.IsNullOrWhiteSpace(protocol)){
              // reestablish PRDXComplainCompleteConsumer
              registerPRDXComplainCompleteConsumer(sellyapp.Resources.getString("action_menu_plb_ins_complain"), protocol);
              sellyapp.executeRequest(new DefaultServerEvent(null, ServerEventType4FoodAppConst.PRDX_COMPLAIN_COMPLETED), true);
            }
          }
          if((_collection != null) && (collectionitem != null) && _collection.Contains(collectionitem)){
            _collection[_collection.IndexOf(collectionitem)] = collectionitem;  // aka notifyArrayItemChanged
          }
        }
        break;
      case ServerEventType4FoodAppEnum.PRD7_SEARCH:
        // Brand-shop browsing needs an article with a product id and a registered handler;
        // otherwise nothing happens, though true is still returned.
        if((_action.Descriptor == MenuActionDescriptor.PRDX_BROWSE_BRANDSHOP4ERZ) && (s != null) && !TextUtils.isEmpty(s.PrdIdStr) && (BrandshopInvokeHandler != null)){
          BrandshopInvokeHandler.OnBrowseBrandshop4ERZ(new BrarivanArticle[]{s}, this, _action);
        }
        break;
      default:
    return false;
      }
      return true;
    }

    /// <summary>
    /// Handler setters; passing null turns the matching action into a no-op.
    /// </summary>
    public void setEKLSelectHandler(IEKLSelectHandler aeklselecthandler){
      EKLSelectHandler = aeklselecthandler;
    }

    public void setPRDXComplainHandler(IPRDXComplainHandler aprdxcomplainhandler){
      PRDXComplainHandler = aprdxcomplainhandler;
    }

    public void setBrandshopInvokeHandler(IBrandshopInvokeHandler abrandshopinvokehandler){
      BrandshopInvokeHandler = abrandshopinvokehandler;
    }

    /// <summary>
    /// Creates and registers a consumer only when none exists; an existing consumer keeps its
    /// subject and protocol.
    /// </summary>
    private void registerPRDXComplainCompleteConsumer(string subject, string protocol){
      if(prdxComplainCompleteConsumer == null){
        prdxComplainCompleteConsumer = new PRDXComplainConsumer(sellyapp, null, subject, protocol);
        sellyapp.PresentationModel.registerServerEventConsumer(prdxComplainCompleteConsumer, EVENTS4PRDXComplainCompleted);
      }
    }

    /// <summary>
    /// Unregisters with the same event list that was used for registration.
    /// </summary>
    private void removePRDXComplainCompleteConsumer(){
      if(prdxComplainCompleteConsumer != null){
        sellyapp.PresentationModel.removeServerEventConsumer(prdxComplainCompleteConsumer, EVENTS4PRDXComplainCompleted);
        prdxComplainCompleteConsumer = null;
      }
    }

    private static readonly ServerEventType[] EVENTS4PRDXComplainCompleted = new ServerEventType[]{ServerEventType4FoodAppConst.PRDX_COMPLAIN_COMPLETED};

    /// <summary>
    /// Once this is called, later alternative searches pass no ELL list; nothing in this class sets
    /// the flag back.
    /// </summary>
    public void disableELLRestriction(){
      ellRestriction = false;
    }
    protected bool ellRestriction = true;
  }
}
