/*
 * Drives a report screen that exposes eight filter lists (range, period, and the EKG, EKF, ELL,
 * LKD, WGR and WUG groups) to data binding. Changing any selection builds a new ReportQUERY from
 * the selected positions of all eight lists and hands it to a view-details transaction that is
 * created on demand. When a query comes back through onNotifyReportPeriodEntitiesChanged, every
 * list is cleared and refilled with its notifications held off. The query is then stored, the
 * bound properties are refreshed and the outer observer is told. Almost every entry point does
 * nothing while the inherited filteredModel is null, and commit or rollback nulls it, so the
 * object is inert afterwards.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;



using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.lists;

using com.selriro.brarivan.cloud.receiver;

using com.selriro.brarivan.j2pcl.util;

using com.selriro.brarivan.j2pcl.math;


namespace com.selriro.brarivan.cloud.transactions
{
	/// <summary>
	/// The inherited search and filtered models work on ReportPERIOD, while the report rows are
	/// ReportREPORT; those rows live in the view-details transaction and are only forwarded from
	/// here.
	/// </summary>
	public class WSTDetails4BrarivanReportTransaction : WST4WGRDetailsTransaction<ReportPERIOD, ReportPERIOD, ReportREPORT>, INotifyPropertyChanged, BrarivanReportObserver
	{

		private const string LOGTAG = "WSTDetails4BrarivanReportTransaction";


		/// <summary>
		/// Child transaction that receives the queries and holds the report rows. It is created on
		/// first use by getViewDetailsTransaction, and commit and rollback roll it back and set
		/// this field to null.
		/// </summary>
		private WSTViewDetails4BrarivanReportTransaction viewDetailsTransaction = null;
		/// <summary>
		/// Backing field for the SearchModel getter; it is filled on first read and dropped on
		/// commit or rollback.
		/// </summary>
		private SearchModelIf<ReportPERIOD, ReportPERIOD> dummySearchModel = null;

		/// <summary>
		/// Each filter model is created once, with a null data bean context, and is only cleared
		/// and refilled, never replaced, so bindings to its ObservableViewModel collection stay
		/// attached to the same object.
		/// </summary>
		private readonly ReportRangeSearchModel _rangeSearchModel;
		private readonly ReportPeriodSearchModel _periodSearchModel;

		private readonly EKGSearchModel _ekgSearchModel;
		private readonly EKFSearchModel _ekfSearchModel;
		private readonly ELLSearchModel _ellSearchModel;
		private readonly LKDSearchModel _lkdSearchModel;
		private readonly WGRSearchModel _wgrSearchModel;
		private readonly WUGSearchModel _wugSearchModel;


		/// <summary>
		/// May be null; it is checked before each notification.
		/// </summary>
		private readonly BrarivanReportObserver _outerReportObserver;
		
		/// <summary>
		/// Holds the last query whose lists were applied. It is null between a new request and its
		/// answer, and again after commit or rollback.
		/// </summary>
		public ReportQUERY CurrentReportQUERY{ get; set; }
		


		public WSTDetails4BrarivanReportTransaction(FoodApp sellyapp, ReportPERIOD aselected, Type caller, string title, BrarivanReportObserver outerObserver) : base(sellyapp, TransactionType4FoodApp.WSTDETAILS4SELLYREPORT_TRANSACTION, aselected, caller, title)
		{
			this._outerReportObserver = outerObserver;
			

			this._rangeSearchModel = new ReportRangeSearchModel(sellyapp, null);
			this._periodSearchModel = new ReportPeriodSearchModel(sellyapp, null);

			
			this._ekgSearchModel = new EKGSearchModel(sellyapp, null);
			this._ekfSearchModel = new EKFSearchModel(sellyapp, null);
			this._ellSearchModel = new ELLSearchModel(sellyapp, null);
			this._lkdSearchModel = new LKDSearchModel(sellyapp, null);
			this._wgrSearchModel = new WGRSearchModel(sellyapp, null);
			this._wugSearchModel = new WUGSearchModel(sellyapp, null);


		}//WSTDetails4BrarivanReportTransaction



		public event PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// Filled on first read, so a read after commit or rollback creates a fresh
		/// DummySearchModel.
		/// </summary>
		protected internal override SearchModelIf<ReportPERIOD, ReportPERIOD> SearchModel
		{
			get
			{
				if (dummySearchModel == null)
				{
					dummySearchModel = new DummySearchModel(sellyapp, null);
				}
				return dummySearchModel;
			}
		}

		


		/// <summary>
		/// The model returned here must stay a ReportPeriodSearchModel, because commit and rollback
		/// cast filteredModel to that type.
		/// </summary>
		protected internal override SearchModelIf<ReportPERIOD, ReportPERIOD> createAndFillFilteredModel()
		{
			return new ReportPeriodSearchModel(sellyapp, null);
		}

		

		public override void notifyDataSetChanged(J2CList<ReportPERIOD> observedList)
		{
			if (filteredModel == null)
			{
				return;
			}
		}

		


		/// <summary>
		/// The base commit runs before the local teardown. The child is closed with rollback, not
		/// commit. Each filter's observable view model is dismissed, this object is unregistered
		/// from filteredModel, and filteredModel is nulled, which turns later selections and
		/// searches into no-ops.
		/// </summary>
		public override void commit()
		{
			base.commit();

			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.rollback();
				viewDetailsTransaction = null;
			}

			if (filteredModel != null)
			{
				ReportPeriodSearchModel.dismissObservableViewModel();
				ReportRangeSearchModel.dismissObservableViewModel();

				EKGSearchModel.dismissObservableViewModel();
				EKFSearchModel.dismissObservableViewModel();
				ELLSearchModel.dismissObservableViewModel();
				LKDSearchModel.dismissObservableViewModel();
				WGRSearchModel.dismissObservableViewModel();
				WUGSearchModel.dismissObservableViewModel();
                filteredModel.unregisterObserver(this);
				
				((ReportPeriodSearchModel)filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}

			dummySearchModel = null;

			CurrentReportQUERY = null;
		}//commit
		

		/// <summary>
		/// Performs the same teardown as commit, step for step, after the base rollback.
		/// </summary>
		public override void rollback()
		{
			base.rollback();
			
			if (viewDetailsTransaction != null)
			{
				viewDetailsTransaction.rollback();
				viewDetailsTransaction = null;
			}

			if (filteredModel != null)
			{
				ReportPeriodSearchModel.dismissObservableViewModel();
				ReportRangeSearchModel.dismissObservableViewModel();
			
				EKGSearchModel.dismissObservableViewModel();
				EKFSearchModel.dismissObservableViewModel();
				ELLSearchModel.dismissObservableViewModel();
				LKDSearchModel.dismissObservableViewModel();
				WGRSearchModel.dismissObservableViewModel();
				WUGSearchModel.dismissObservableViewModel();
                filteredModel.unregisterObserver(this);
				
				((ReportPeriodSearchModel)filteredModel).dismissObservableViewModel();
				filteredModel = null;
			}

			dummySearchModel = null;

			CurrentReportQUERY = null;
		}//rollback
		

		/// <summary>
		/// The defaults are used for filter picks, giving bat_id 0 and selector -1. For example,
		/// choosing a new WGR sends the current positions of all eight lists with 0 and -1. A
		/// report row instead passes 19 or 22 and that row's selector.
		/// </summary>
		private void executeRequest(int bat_id = 0, int areportSelector = -1)
		{
			try
			{
				// Every request gets a new id from FoodAppUtils.nextUniqueID, wrapped as a
				// BigDecimal.
				BigDecimal unique_id = BigDecimal.valueOf(FoodAppUtils.nextUniqueID());
				// Filters are sent as selected positions, not as items. All eight are sent every
				// time, so a change to one filter still carries the current picks of the others.
				ReportQUERY aselected = new ReportQUERY(unique_id, ReportRangeSearchModel.SelectedPos, ReportPeriodSearchModel.SelectedPos, EKGSearchModel.SelectedPos, EKFSearchModel.SelectedPos, ELLSearchModel.SelectedPos, LKDSearchModel.SelectedPos, WGRSearchModel.SelectedPos, WUGSearchModel.SelectedPos, bat_id, areportSelector);
				doPerformSearch0(aselected);
			}
			catch (Exception e)
			{
				// A failure goes to sellyapp.handleException; the caller sees neither an exception
				// nor a result.
				sellyapp.handleException(e);
			}
		}//executeRequest



		protected internal override bool SearchModelObserver
		{
			get
			{
                return false;
			}
		}




		/// <summary>
		/// Stores bean as the filtered model's selection without running a request. It is ignored
		/// when there is no filtered model or when bean is null.
		/// </summary>
		public virtual void executeSelection(ReportPERIOD bean)
		{   
			if (filteredModel == null)
			{
				return;
			}
			if (bean == null)
			{
				return;
			}

			filteredModel.Selected = bean;
		
			try
			{
			}//try
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}//catch
			finally
			{
			}//finally
		}//executeSelection
		

		/// <summary>
		/// Raises PropertyChanged for each filter's Selected and Visible property so that views
		/// reread them after a refill. Bindings match on these strings, so each one must equal a
		/// property name below exactly.
		/// </summary>
		private void synchronizeGUI()
		{
			OnPropertyChanged("ObservedReportPERIODSelected");
			OnPropertyChanged("ObservedReportPERIODVisible");

			OnPropertyChanged("ObservedReportRANGESelected");
			OnPropertyChanged("ObservedReportRANGEVisible");

			OnPropertyChanged("ObservedEKGSelected");
			OnPropertyChanged("ObservedEKGVisible");
			
			OnPropertyChanged("ObservedEKFSelected");
			OnPropertyChanged("ObservedEKFVisible");
			
			OnPropertyChanged("ObservedELLSelected");
			OnPropertyChanged("ObservedELLVisible");
			
			OnPropertyChanged("ObservedLKDSelected");
			OnPropertyChanged("ObservedLKDVisible");
			
			OnPropertyChanged("ObservedWGRSelected");
			OnPropertyChanged("ObservedWGRVisible");
			
			OnPropertyChanged("ObservedWUGSelected");
			OnPropertyChanged("ObservedWUGVisible");
		}//synchronizeGUI





		
		

		
		/// <returns> the childTransaction </returns>
		public WSTViewDetails4BrarivanReportTransaction getViewDetailsTransaction()
		{
			// The child is created only here, so a search sent before the first call to this
			// method reaches no child.
			if (viewDetailsTransaction == null)
			{
				// The child gets this transaction as its last argument; the other three arguments
				// are null.
				viewDetailsTransaction = new WSTViewDetails4BrarivanReportTransaction(sellyapp, null, null, null, this);
			}
			return viewDetailsTransaction;
		}//getViewDetailsTransaction



		/// <summary>
		/// Reading this creates the child if it does not exist, including after commit or rollback.
		/// </summary>
		public override ObservableCollection<ReportREPORT> ObservedBrarivanArticleSearchModel
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleSearchModel;
			}
		}
		
		public override ReportREPORT ObservedBrarivanArticleSelected
		{
			get
			{
				return getViewDetailsTransaction().ObservedBrarivanArticleSelected;
			}
			set
			{
                getViewDetailsTransaction().ObservedBrarivanArticleSelected = value;
			}
		}//ObservedBrarivanArticleSelected
		

		public void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}//OnPropertyChanged
		

		
		/// <summary>
		/// Sends a null query, which is forwarded to the child unchanged.
		/// </summary>
		public virtual bool doPerformSearch()
		{
			return doPerformSearch0(null);
		}//doPerformSearch
		

		/// <summary>
		/// Example: a row with BAT_ID_ORDER true and reportSelector 3 gives executeRequest(19, 3);
		/// with BAT_ID_ORDER false it gives executeRequest(22, 3). A null row, or a missing
		/// filtered model, returns false and sends nothing.
		/// </summary>
		public virtual bool doPerformSearch(ReportREPORT bean)
		{   
			if (bean == null)
			{
				return false;
			}
			if (filteredModel == null)
			{
				return false;
			}
            executeRequest(((bean.BAT_ID_ORDER == true) ? 19 : 22), bean.reportSelector);
			return true;
		}//doPerformSearch
		



		/// <summary>
		/// CurrentReportQUERY is cleared first in every case, so it stays null until an answer is
		/// applied. Returns false when there is no filtered model or an exception occurs, and true
		/// otherwise.
		/// </summary>
		private bool doPerformSearch0(ReportQUERY aquery)
		{

			try
			{
				CurrentReportQUERY = null;

				if (filteredModel == null)
				{
					return false;
				}
				// When no child exists yet, the query is dropped, but the method still returns
				// true.
				if (viewDetailsTransaction != null)
				{
					viewDetailsTransaction.doPerformSearch(aquery);
				}
				return true;
			}//try
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}//catch

			return false;
		}//doPerformSearch0
		


		
		/// <summary>
		/// Refills the filter lists from a query that has come back. It is ignored when there is no
		/// filtered model or the query is null. Any exception goes to sellyapp.handleException, and
		/// the outer observer is then not called.
		/// </summary>
		public void onNotifyReportPeriodEntitiesChanged(ReportQUERY aquery)
		{
			try
			{   
				if (filteredModel == null)
				{
					return;
				}
				if (aquery == null)
				{
					return;
				}
				

				// Notifications are held off so that clear and addAll raise no change per step,
				// and bound lists never show a half-filled state.
				_rangeSearchModel.NotifyObservers = false;
				_periodSearchModel.NotifyObservers = false;

				_ekgSearchModel.NotifyObservers = false;
				_ekfSearchModel.NotifyObservers = false;
				_ellSearchModel.NotifyObservers = false;
				_lkdSearchModel.NotifyObservers = false;
				_wgrSearchModel.NotifyObservers = false;
				_wugSearchModel.NotifyObservers = false;
				
				
                _rangeSearchModel.clear();

				_periodSearchModel.clear();
				

                _ekgSearchModel.clear();
                _ekfSearchModel.clear();
				_ellSearchModel.clear();
                _lkdSearchModel.clear();
                _wgrSearchModel.clear();
				_wugSearchModel.clear();


				

				// Each list gets its items together with the selection carried by the query, for
				// example ranges with selrange. The selection is set on the model directly, so no
				// request is triggered.
				_rangeSearchModel.addAll(aquery.ranges, aquery.selrange, null);
				_periodSearchModel.addAll(aquery.periods, aquery.selperiod, null);

				
				_ekgSearchModel.addAll(aquery.ekgs, aquery.selekg, null);
				_ekfSearchModel.addAll(aquery.ekfs, aquery.selekf, null);
				_ellSearchModel.addAll(aquery.ells, aquery.selell, null);
				_lkdSearchModel.addAll(aquery.lkds, aquery.sellkd, null);
				_wgrSearchModel.addAll(aquery.wgrs, aquery.selwgr, null);
				_wugSearchModel.addAll(aquery.wugs, aquery.selwug, null);

				

				// Notifications are switched back on before notifyDataHasChanged, so that the
				// single call per list reaches the observers.
				_rangeSearchModel.NotifyObservers = true;
				_periodSearchModel.NotifyObservers = true;

				
				_ekgSearchModel.NotifyObservers = true;
				_ekfSearchModel.NotifyObservers = true;
				_ellSearchModel.NotifyObservers = true;
				_lkdSearchModel.NotifyObservers = true;
				_wgrSearchModel.NotifyObservers = true;
				_wugSearchModel.NotifyObservers = true;


				

                _rangeSearchModel.notifyDataHasChanged();
                
				_periodSearchModel.notifyDataHasChanged();

				
				_ekgSearchModel.notifyDataHasChanged();
				_ekfSearchModel.notifyDataHasChanged();
				_ellSearchModel.notifyDataHasChanged();
				_lkdSearchModel.notifyDataHasChanged();
				_wgrSearchModel.notifyDataHasChanged();
				_wugSearchModel.notifyDataHasChanged();

				

				// The query is stored only after every list holds the new data, and before
				// synchronizeGUI, so the refreshed bindings and the outer observer see matching
				// state.
				CurrentReportQUERY = aquery;

                synchronizeGUI();

                // The outer observer is told last, after the local lists and bindings are up to
                // date.
                if (_outerReportObserver != null)
                {
                    _outerReportObserver.onNotifyReportPeriodEntitiesChanged(aquery);
                }
			}//try
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}//catch
		}//onNotifyReportPeriodEntitiesChanged


        /// <summary>
        /// Adds nothing to DefaultSearchModel; it lets SearchModel return a concrete ReportPERIOD
        /// model.
        /// </summary>
        private sealed class DummySearchModel : DefaultSearchModel<ReportPERIOD, ReportPERIOD>
        {
            public DummySearchModel(FoodApp foodApp, IBrarivanDataBeanContext _dataBeanContext)
                : base(foodApp, _dataBeanContext)
            {
            }
        }
	

		

		
		/// <summary>
		/// Always reads as empty text and discards anything written to it.
		/// </summary>
		public string ObservedArtSearch
		{
			get
			{
				return "";
			}
			set
			{
			}
		}//ObservedArtSearch


		/// <summary>
		/// The getter reads the ELL model. The setter goes through onItemSelected(LIF), which
		/// reruns the report only for a new, non-null item.
		/// </summary>
		public override LIF ObservedELLSelected
		{
			get
			{
				return ELLSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}

		public ObservableCollection<LIF> ObservedELLSearchModel
		{
			get
			{
				return this.ELLSearchModel.ObservableViewModel;
			}
		}

		public virtual ELLSearchModel ELLSearchModel
		{
			get
			{
				return this._ellSearchModel;
			}
		}

		public bool ObservedELLVisible
		{
			get
			{
				return this.ObservedELLSearchModel.Count > 0;
			}
			set
			{
				//DO NOT REMOVE!!!
				//Why doing such a void action? It prevents the app wrapper 
				//to crash when Android calls this setter!!!!!
			}
		}


		public override LKD ObservedLKDSelected
		{
			get
			{
				return LKDSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}

		public ObservableCollection<LKD> ObservedLKDSearchModel
		{
			get
			{
				return this.LKDSearchModel.ObservableViewModel;
			}
		}

		public virtual LKDSearchModel LKDSearchModel
		{
			get
			{
				return this._lkdSearchModel;
			}
		}

		public bool ObservedLKDVisible
		{
			get
			{
				return this.ObservedLKDSearchModel.Count > 0;
			}
			set
			{
				//DO NOT REMOVE!!!
				//Why doing such a void action? It prevents the app wrapper 
				//to crash when Android calls this setter!!!!!
			}
		}//ObservedLKDVisible



	    /// <summary>
	    /// The setter picks the ReportPERIOD overload of onItemSelected from the static type of
	    /// value. Each Selected setter below resolves the same way.
	    /// </summary>
	    public ReportPERIOD ObservedReportPERIODSelected
	    {
	    	get
	    	{
	    		return ReportPeriodSearchModel.Selected;
	    	}
	    	set
	    	{
		        onItemSelected(value);
	    	}
	    }
	    
		public ObservableCollection<ReportPERIOD> ObservedReportPeriodSearchModel
	    {
	    	get
	    	{
	    		return this.ReportPeriodSearchModel.ObservableViewModel;
	    	}
	    }
	    
	    public virtual ReportPeriodSearchModel ReportPeriodSearchModel
	    {
	  		get
	    	{
	    		return this._periodSearchModel;
	    	}
	    }
        
        public bool ObservedReportPERIODVisible
        {
            get
            {
                return this.ObservedReportPeriodSearchModel.Count > 0;
            }
            set
            {
                //DO NOT REMOVE!!!
                //Why doing such a void action? It prevents the app wrapper 
                //to crash when Android calls this setter!!!!!
            }
        }//ObservedReportPERIODVisible


        public ReportRANGE ObservedReportRANGESelected
        {
            get
            {
                return ReportRangeSearchModel.Selected;
            }
            set
            {
                onItemSelected(value);
            }
        }
        
	    public ObservableCollection<ReportRANGE> ObservedReportRangeSearchModel
	    {
	    	get
	    	{
	    		return this.ReportRangeSearchModel.ObservableViewModel;
	    	}
	    }
	    
	    public virtual ReportRangeSearchModel ReportRangeSearchModel
	    {
	  		get
	    	{
	    		return this._rangeSearchModel;
	    	}
	    }
        
        public bool ObservedReportRANGEVisible
        {
            get
            {
                return this.ObservedReportRangeSearchModel.Count > 0;
            }
            set
            {
                //DO NOT REMOVE!!!
                //Why doing such a void action? It prevents the app wrapper 
                //to crash when Android calls this setter!!!!!
            }
        }//ObservedReportRANGEVisible

		
		
		

		public EKG ObservedEKGSelected
		{
			get
			{
				return EKGSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}
	    
		public ObservableCollection<EKG> ObservedEKGSearchModel
	    {
	    	get
	    	{
	    		return EKGSearchModel.ObservableViewModel;
	    	}
	    }
	    
	    public virtual EKGSearchModel EKGSearchModel
	    {
	  		get
	    	{
	    		return _ekgSearchModel;
	    	}
	    }
        
        public bool ObservedEKGVisible
        {
            get
            {
                return ObservedEKGSearchModel.Count > 0;
            }
            set
            {
                //DO NOT REMOVE!!!
                //Why doing such a void action? It prevents the app wrapper 
                //to crash when Android calls this setter!!!!!
            }
        }//ObservedEKGVisible
		
		
		

		public EKF ObservedEKFSelected
		{
			get
			{
				return EKFSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}
	    
		public ObservableCollection<EKF> ObservedEKFSearchModel
	    {
	    	get
	    	{
	    		return EKFSearchModel.ObservableViewModel;
	    	}
	    }
	    
	    public virtual EKFSearchModel EKFSearchModel
	    {
	  		get
	    	{
	    		return _ekfSearchModel;
	    	}
	    }
        
        public bool ObservedEKFVisible
        {
            get
            {
                return ObservedEKFSearchModel.Count > 0;
            }
            set
            {
                //DO NOT REMOVE!!!
                //Why doing such a void action? It prevents the app wrapper 
                //to crash when Android calls this setter!!!!!
            }
        }//ObservedEKFVisible

		
		

		public WGR ObservedWGRSelected
		{
			get
			{
				return WGRSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}
	    
		public ObservableCollection<WGR> ObservedWGRSearchModel
	    {
	    	get
	    	{
	    		return WGRSearchModel.ObservableViewModel;
	    	}
	    }
	    
	    public virtual WGRSearchModel WGRSearchModel
	    {
	  		get
	    	{
	    		return _wgrSearchModel;
	    	}
	    }
        
        public bool ObservedWGRVisible
        {
            get
            {
                return ObservedWGRSearchModel.Count > 0;
            }
            set
            {
                //DO NOT REMOVE!!!
                //Why doing such a void action? It prevents the app wrapper 
                //to crash when Android calls this setter!!!!!
            }
        }//ObservedWGRVisible
		
		
		

		public WUG ObservedWUGSelected
		{
			get
			{
				return WUGSearchModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}
	    
		public ObservableCollection<WUG> ObservedWUGSearchModel
	    {
	    	get
	    	{
	    		return WUGSearchModel.ObservableViewModel;
	    	}
	    }
	    
	    public virtual WUGSearchModel WUGSearchModel
	    {
	  		get
	    	{
	    		return _wugSearchModel;
	    	}
	    }
        
        public bool ObservedWUGVisible
        {
            get
            {
                return ObservedWUGSearchModel.Count > 0;
            }
            set
            {
                //DO NOT REMOVE!!!
                //Why doing such a void action? It prevents the app wrapper 
                //to crash when Android calls this setter!!!!!
            }
        }//ObservedWUGVisible


        /// <summary>
        /// Every onItemSelected overload ignores null and ignores the item already selected,
        /// compared with Equals on the incoming item. So if a view writes the current selection
        /// back, for example after synchronizeGUI, no new request starts. Otherwise the overload
        /// stores the item in its own filter model and calls executeRequest with its defaults.
        /// </summary>
        private void onItemSelected(LIF aell)
        {
            try
            {
                if (aell == null)
                {
                    return;
                }
                if (aell.Equals(ELLSearchModel.Selected) == true)
                {
                    return;
                }


                // The selection must be stored before executeRequest, which reads SelectedPos from
                // every model.
                ELLSearchModel.Selected = aell;
                executeRequest();
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }//aell

        private void onItemSelected(LKD alkd)
        {
            try
            {
                if (alkd == null)
                {
                    return;
                }
                if (alkd.Equals(LKDSearchModel.Selected) == true)
                {
                    return;
                }


                LKDSearchModel.Selected = alkd;
                executeRequest();
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }//alkd

        private void onItemSelected(ReportPERIOD aperiod)
        {
            try
            {
                if (aperiod == null)
                {
                    return;
                }
                if (aperiod.Equals(ReportPeriodSearchModel.Selected) == true)
                {
                    return;
                }


                ReportPeriodSearchModel.Selected = aperiod;
                executeRequest();
            }
            catch (Exception e)
            {
                sellyapp.handleException(e);
            }
        }//aperiod

        /// <summary>
        /// Same guard and order as the other overloads; a new range reruns the report with the
        /// positions of all eight lists.
        /// </summary>
        private void onItemSelected(ReportRANGE arange)
        {
	    	try
	    	{
	    		if (arange == null)
	    		{
	    			return;
	    		}
                if (arange.Equals(ReportRangeSearchModel.Selected) == true)
	    		{
	    			return;
	    		}


                ReportRangeSearchModel.Selected = arange;
	    		executeRequest();
	    	}
	    	catch (Exception e)
	    	{
	    		sellyapp.handleException(e);
	    	}
        }//onItemSelected



		private void onItemSelected(EKG aekg)
		{
			try
			{
				if (aekg == null)
				{
					return;
				}
				if (aekg.Equals(EKGSearchModel.Selected) == true)
				{
					return;
				}


				EKGSearchModel.Selected = aekg;
				executeRequest();
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}//aekg

		private void onItemSelected(EKF aekf)
		{
			try
			{
				if (aekf == null)
				{
					return;
				}
				if (aekf.Equals(EKFSearchModel.Selected) == true)
				{
					return;
				}


				EKFSearchModel.Selected = aekf;
				executeRequest();
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}//aekf

		private void onItemSelected(WGR awgr)
		{
			try
			{
				if (awgr == null)
				{
					return;
				}
				if (awgr.Equals(WGRSearchModel.Selected) == true)
				{
					return;
				}


				WGRSearchModel.Selected = awgr;
				executeRequest();
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}//awgr

		/// <summary>
		/// A new WUG pick is stored first and then reruns the report. Exceptions go to
		/// sellyapp.handleException, like in the other overloads.
		/// </summary>
		private void onItemSelected(WUG awug)
		{
			try
			{
				if (awug == null)
				{
					return;
				}
				if (awug.Equals(WUGSearchModel.Selected) == true)
				{
					return;
				}


				WUGSearchModel.Selected = awug;
				executeRequest();
			}
			catch (Exception e)
			{
				sellyapp.handleException(e);
			}
		}//awug
		


        
		/// <summary>
		/// Forwards to ObservedBrarivanArticleSearchModel, so reading it can create the view-details
		/// child.
		/// </summary>
		public ObservableCollection<ReportREPORT> ObservedSelectableSearchModel
		{
			get
			{
			    return ObservedBrarivanArticleSearchModel;
			}
		}
		
		/// <summary>
		/// Reads and writes pass straight through to ObservedBrarivanArticleSelected, and from there
		/// to the view-details child.
		/// </summary>
		public ReportREPORT ObservedSelectableSelected
		{
			get
			{
			    return ObservedBrarivanArticleSelected;
			}
			set
			{
			    ObservedBrarivanArticleSelected = value;
			}
		}
		
		
	}//WSTDetails4BrarivanReportTransaction

}
