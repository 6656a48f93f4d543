/*
 * Shows ABO details by observing the app's ABO search model and keeping a separate filtered
 * ABOSearchModel, which is refilled when the source list changes or rebuilt by a word search.
 * Outside dashboard mode the whole source list is copied over. In dashboard mode the filtered list
 * is a random mix of entries with and without a picture, filled until ten or more are placed. A
 * trailing placeholder entry then reports how many more exist. Dashboard refreshes run only when
 * the app's ABO statistics object changes, and service prefetching is skipped there. Commit
 * unregisters both models and drops the cached filtered and observable models.
 */
using System;
using System.Collections.Generic;

using  com.selriro.brarivan.cloud.lists;
using com.selriro.brarivan.cloud.model;
using  com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.consumer;
using com.selriro.brarivan.cloud.app;

using com.selriro.brarivan.j2pcl.util;

using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using android.text;

namespace com.selriro.brarivan.cloud.transactions
{
	/// <summary>
	/// siehe WST7ViewDetails2Transaction 
	/// </summary>
	public class WST7ViewDetails4ABOTransaction : WST7ViewDetails2Transaction<ABO,ABO>,INotifyPropertyChanged,IBrarivanDataBeanContext,IDataBeanMenuActionHandler,IObservedBrarivanDataBeanPropertyChannel
	{
		class WST7ViewDetails4ABOServiceActivity : DefaultServiceActivity<ABO,ABO>
		{
			private readonly FoodApp sellyapp;
			public WST7ViewDetails4ABOServiceActivity(FoodApp sellyapp):base(sellyapp)
			{
				this.sellyapp = sellyapp;
			}
		}


		/// <summary>
		/// Filled lazily from the filtered model's ObservableViewModel and set back to null on
		/// commit.
		/// </summary>
		private ObservableCollection<ABO> _observedABOModel = null;
		private readonly bool dashboardmode;
		/// <summary>
		/// Last search text; while it is non-empty, a data change reruns this search instead of
		/// refilling the list.
		/// </summary>
		public string ObservedArtSearch {get;set;}

		/// <summary>
		/// only for dashboard
		/// </summary>
		private ABOStatistics currentABOStats = FoodAppConstant.ABOStatisticDummy;

		public  WST7ViewDetails4ABOTransaction(FoodApp sellyapp, ABO aselected, Type caller,string title, bool dashboardmode):base(sellyapp, TransactionType4FoodApp.WST7VIEWDETAILS4ABO_TRANSACTION, aselected, caller, title, new WST7ViewDetails4ABOServiceActivity(sellyapp))
		{
			this.dashboardmode = dashboardmode;

		}


		/// <summary>
		/// True makes the first FilteredModel access register this transaction as an observer of
		/// SearchModel.
		/// </summary>
		protected internal override  bool SearchModelObserver
		{
			get
			{
				return true;
			}
		}
		/// <summary>
		/// Hook that the FI subclass overrides to use a different model.
		/// </summary>
		protected internal virtual ABOSearchModel getABOSearchModel()
		{
			return sellyapp.PresentationModel.ABOSearchModel;
		}

		protected internal override SearchModelIf<ABO,ABO> SearchModel
		{
			get
			{
				return getABOSearchModel();
			}
		}
		/// <summary>
		/// fillFilteredModel both copies the entries through the transporter and sets the
		/// selection, falling back to the first item when none is set.
		/// </summary>
		protected internal override SearchModelIf<ABO,ABO> createAndFillFilteredModel()
		{
			ABOSearchModel destModel = new ABOSearchModel(sellyapp,this);
			fillFilteredModel(destModel,new BeanTransporterAnonymousInnerClassHelper(sellyapp,SearchModel,destModel,dashboardmode));
			return destModel;
		}

		private class BeanTransporterAnonymousInnerClassHelper : BeanTransporter<ABO>
		{
			private readonly FoodApp sellyapp;

			private readonly SearchModelIf<ABO,ABO> srcModel;

			private readonly ABOSearchModel destModel;

			private readonly bool dashboardmode;

			public BeanTransporterAnonymousInnerClassHelper(FoodApp sellyapp, SearchModelIf<ABO,ABO> srcModel, ABOSearchModel destModel, bool dashboardmode)
			{
				this.sellyapp = sellyapp;
				this.srcModel = srcModel;
				this.destModel = destModel;
				this.dashboardmode = dashboardmode;
			}

			/// <summary>
			/// Outside dashboard mode, source and dest are ignored, and the whole source model,
			/// with its selection and parent, is added to destModel.
			/// </summary>
			public virtual void getFilteredList(J2CList<ABO> source, J2CList<ABO> dest)
			{
				if(! dashboardmode)
				{
					destModel.addAll(srcModel.List ,srcModel.Selected ,srcModel.Parent);
					return;
				}
				// Nulls and remark or header entries are skipped. Each remaining entry goes to a
				// random position, and any value from getNextRandom at or above the current count
				// appends it.
				J2CVector<ABO> picvec = new J2CVector<ABO>();
				J2CVector<ABO> noPicvec = new J2CVector<ABO>();

				foreach(ABO aabo in source)
				{
					if(aabo == null || aabo.RemarkOrHeader)
						continue;
					if(!TextUtils.isEmpty(aabo.PicIdStr))
					{
						int random = sellyapp.getNextRandom(picvec.Count);
						if(random >= picvec.Count)
							picvec.Add(aabo);
						else
							picvec.Insert(random, aabo);
					}
					else
					{//bei den ohne Bild müssen wir random reinmixen
						int random = sellyapp.getNextRandom(noPicvec.Count);
						if(random >= noPicvec.Count)
							noPicvec.Add(aabo);
						else
							noPicvec.Insert(random,aabo);
					}
				}
				// With 5 picture entries, v is 2.0, cutv is round(2.5) = 3 and cutnoPicv is
				// round(1.0) = 1. With 20 entries, v is 3.5 and cutv is 4. Since v is at least
				// 1.5, 1/v + 0.5 stays between 0.5 and about 1.17, so cutnoPicv is 1.
				double v = ((double)picvec.Count)/10+1.5;
				int cutv = (int) System.Math.Round(v+0.5,0,MidpointRounding.AwayFromZero);
				int cutnoPicv = (int) System.Math.Round(1/v+0.5,0,MidpointRounding.AwayFromZero);

				int picvindex=0, noPicvindex=0;
				int afterpicvAddzero = 0;
				// Each round adds up to cutv picture entries, or one fewer on every second round,
				// then cutnoPicv entries without a picture, each at a random position. The size
				// check only runs between rounds, so dest can pass ten. The loop ends early if a
				// round adds nothing.
				while(dest.Count < picvec.Count + noPicvec.Count && dest.Count<10)
				{
					bool someAdded = false;
					for(int i=0;i< cutv+afterpicvAddzero;i++)
					{
						if(picvindex<picvec.Count)
						{
							int random = sellyapp.getNextRandom(dest.Count);
							if(random >= dest.Count)
								dest.Add(picvec[picvindex]);
							else
								dest.Insert(random, picvec[picvindex]);
							picvindex++;
							someAdded = true;
						}
					}
					for(int j=0;j<cutnoPicv;j++)
					{
						if(noPicvindex<noPicvec.Count)
						{
							int random = sellyapp.getNextRandom(dest.Count);
							if(random >= dest.Count)
								dest.Add(noPicvec[noPicvindex]);
							else
								dest.Insert(random, noPicvec[noPicvindex]);
							noPicvindex++;
							someAdded = true;
						}
					}
					if(afterpicvAddzero == 0)afterpicvAddzero = -1;else afterpicvAddzero = 0;
					if(!someAdded)
						break;
				}
				// For 14 candidates with 11 placed, additem is 3, and the plural text is used with
				// {0} replaced by 3. Exactly one left uses the singular text. The message becomes
				// an extra ABO with a zero id.
				if(dest.Count < picvec.Count + noPicvec.Count)
				{
					int additem = picvec.Count + noPicvec.Count - dest.Count;
					string msg = null;
					if(additem != 1)
					{
						msg = sellyapp.Resources.getString("dashboard_more_products_available").Replace("{0}", additem.ToString());
					}
					else
					{
						msg = sellyapp.Resources.getString("dashboard_1_more_product_available");
					}
					dest.Add(new ABO(com.selriro.brarivan.j2pcl.math.BigDecimal.ZERO, msg, null, null, null, null, null, null, null, null, null, 0L, -1, null, null));
				}
			}
		}

		internal void resetFilters()
		{
		}

		/// <summary>
		/// Returns true only when the app's current statistics differ from the stored ones, and it
		/// stores the current ones as a side effect. Outside dashboard mode it is always false, so
		/// notifyDataSetChanged then changes nothing.
		/// </summary>
		protected internal virtual bool needsUpdate()
		{
			if(!dashboardmode)
				return false;
			bool result = currentABOStats.Equals(sellyapp.PresentationModel.ABOStatistics);
			currentABOStats = sellyapp.PresentationModel.ABOStatistics;
			return !result;
		}

		public override void notifyDataSetChanged(J2CList<ABO> observedList)
		{
			// Nothing happens until FilteredModel has been read once.
			if(filteredModel == null)
				return;
			bool origINotify = ((ABOSearchModel)filteredModel).NotifyObservers;
			ABO origSelected = ((ABOSearchModel)filteredModel).Selected;
			if(!needsUpdate())return;
			// An active search replaces the refill, so the user's filter survives source changes.
			if(!TextUtils.isEmpty(ObservedArtSearch))
			{
				doPerformSearch0(ObservedArtSearch);
				return;
			}
			// Notifications are off while the list is cleared and refilled. The finally block
			// restores the flag, then sends a single change notice and resyncs the GUI even if the
			// refill fails.
			try
			{
				((ABOSearchModel)filteredModel).NotifyObservers = false;
				((ABOSearchModel)filteredModel).clear(SearchModel.Parent);
				ABO alreadysel = getABOSearchModel().Selected;
				fillFilteredModel(filteredModel,new BeanTransporterAnonymousInnerClassHelper(sellyapp,SearchModel,(ABOSearchModel)filteredModel,dashboardmode));
				resetStatus();
				prefetchModelServices();
			}
			finally
			{
				((ABOSearchModel)filteredModel).NotifyObservers = origINotify;
				((ABOSearchModel)filteredModel).notifyDataHasChanged();
				reEnableExtendedSearch(filteredModel.List);
				synchronizeGUI();
			}
		}

		public virtual bool doPerformSearch(string asearch, bool simpleListSearch, bool extendedSearch, bool forceExtendedSearch)
		{
			// Returns true only if the simple search actually ran. Without a simple search, the
			// extended search is re-enabled on the current list. Exceptions are handled, and the
			// method then returns false.
			bool result = false;
			try
			{
				// 2. reset extended matches
				if(extendedSearch)
					resetExtendedSearch();
				// 3. apply search
				if(simpleListSearch)
				{
					result |= doPerformSearch0(asearch);
				}
				else
				{
					reEnableExtendedSearch(filteredModel.List);
				}

			}
			catch(System.Exception t)
			{
				sellyapp.handleException(t);
			}
			return result;
		}


		/// <summary>
		///  searches in filteredModel 
		/// @param asearch
		/// </summary>
		private bool doPerformSearch0(string asearch)
		{
			if(filteredModel == null)
				return false;
			ObservedArtSearch = asearch;
			bool origINotify = ((ABOSearchModel)filteredModel).NotifyObservers;
			bool somedone = false;
			try
			{
				 List<ABO> tomb = (List<ABO>) SearchModel.List;
				 List<ABO> result = tomb;

				// Each word filters the previous result, so an entry must match every word. A
				// match is a BSTNr containing the lowercased word, or a LIFName or Name containing
				// it after umlaut replacement.
				if(!TextUtils.isEmpty(asearch))
				{
					asearch = asearch.Trim().ToLower();
					// A null separator splits on whitespace, so double spaces give empty words,
					// and an empty word is contained in any string it is checked against.
					string[] words = asearch.Split((char[])null);

					for(int i=0;i<words.Length;i++)
					{
						string worduml = FoodAppUtils.replaceUml(words[i]);
						result = tomb.FindAll(delegate(ABO aabo) {
						  if(aabo == null) return false;
						  if(aabo.RemarkOrHeader) return false;
						  string name = FoodAppUtils.replaceUml(aabo.Name);
						  string lifname = FoodAppUtils.replaceUml(aabo.LIFName);

						  if(!TextUtils.isEmpty(aabo.BSTNr) && (aabo.BSTNr.ToLower().Contains(words[i])))return true;
						  if(lifname.Contains(worduml))return true;
						  return name.Contains(worduml);
						}
					   );
						tomb = result;
					}
				}
				 
				
				// When the count is the same and every result entry is found in the filtered
				// model, the model is left untouched and false is returned. The finally block
				// still restores the flag and re-enables the extended search.
				bool somethingChanged = result.Count != filteredModel.size();
				if(!somethingChanged)
				{
					// reorder is needed, or model has changed!
					for(int i=0; i<result.Count; i++)
					{
						ABO aabo = result[i];
						if(filteredModel.getItem(aabo) == null)
						{
							somethingChanged = true;
							break;
						}
					}
				}
				if(!somethingChanged)
					return false;
				somedone = true;
				((ABOSearchModel)filteredModel).NotifyObservers = false;
				// The previous selection is handed to addAll so that it can be kept after the
				// rebuild.
				ABO alreadysel = filteredModel.Selected;
				((ABOSearchModel)filteredModel).clear(SearchModel.Parent);
				((ABOSearchModel)filteredModel).addAll(result, alreadysel, SearchModel.Parent);
				resetStatus();
				prefetchModelServices();
			}
			finally
			{
				((ABOSearchModel)filteredModel).NotifyObservers = origINotify ;
				if(somedone)
				{
					((ABOSearchModel)filteredModel).notifyDataHasChanged();
					synchronizeGUI();
				}
				reEnableExtendedSearch(filteredModel.List);
			}
			return true;

		}



		/// <summary>
		/// The base commit unregisters from SearchModel. Here the filtered model is also
		/// unregistered and dismissed, so a later FilteredModel read would build a new one.
		/// </summary>
		public override void commit()
		{
			base.commit();
			// remove observer 
			if(filteredModel != null)
			{
				filteredModel.unregisterObserver(this);
				((ABOSearchModel)filteredModel).dismissObservableViewModel();
				_observedABOModel = null;
				filteredModel = null;
			}
		}


		/// <summary>
		/// Needs filteredModel to exist. The collection is cached until commit.
		/// </summary>
		public ObservableCollection<ABO> ObservedBrarivanArticleSearchModel
		{
			get
			{
				if(_observedABOModel == null)
				 _observedABOModel = ((ABOSearchModel)filteredModel).ObservableViewModel;
				return _observedABOModel;
			}
		}

		public ABO ObservedBrarivanArticleSelected
		{
			get
			{
				return filteredModel.Selected;
			}
			set
			{
				onItemSelected(value);
			}
		}

		private void  onItemSelected(ABO aabo)
		{
			try
			{
				// A null or already selected entry is ignored. Otherwise the selection changes,
				// services are prefetched and the GUI is synced.
				if(aabo == null)return;
				if(aabo.Equals(filteredModel.Selected))
						return;
				filteredModel.Selected = aabo; 
				prefetchModelServices(); 
				synchronizeGUI();
			}
			catch(System.Exception t)
			{
				sellyapp.handleException(t);
			}
		}

		public override void OnDataBeanMenuAction(BrarivanDataBeanIf masterBean, BrarivanDataBeanIf childBean, IFoodAppMenueAction _action)
		{
			try
			{
				setCurrentDataBeanMenuAction(masterBean, childBean, _action);
				// Workaround, da der ABO in den Artikeln nicht mitkommt.
				BrarivanArticle art = masterBean is BrarivanArticle?(BrarivanArticle)masterBean:null;

				// Passes the cached observable model and the article's ABO0, or null when the
				// master bean is not a BrarivanArticle.
				_OnDataBeanMenuAction(masterBean,childBean,_action,_observedABOModel, art != null?art.ABO0:null,null,null,null);
			}
			catch(System.Exception t)
			{
				sellyapp.handleException(t);
			}


		}

		public override void ObservedPropertyChanged(BrarivanDataBeanIf _source, string property, object value)
		{
			try
			{
			}
			catch(System.Exception t)
			{
				sellyapp.handleException(t);
			}

		}

		/// <summary>
		/// Null means this transaction offers no menu items.
		/// </summary>
		public override J2CList<IFoodAppMenueAction> getDataBeanMenuActions(BrarivanDataBeanIf _source, DataBeanMenuActionEvent eventsource)
		{
			return null;
		}


		public void refreshABOStats4Dashboard()
		{
			if(!dashboardmode)return;
			// Resetting to the dummy makes needsUpdate see a change, unless the app's statistics
			// equal the dummy, and this forces a dashboard refill.
			currentABOStats = FoodAppConstant.ABOStatisticDummy;
			notifyDataSetChanged(SearchModel.List);
		}



		public ABOStatistics CurrentABOStats
		{
			get
			{
				return currentABOStats;
			}
		}

		protected internal override void prefetchModelServices()
		{
			// Dashboard mode skips prefetching, and for the same reason refreshESPModelService
			// returns false there.
			if(dashboardmode)return;
			base.prefetchModelServices();
		}

		protected internal override bool refreshESPModelService(ABO bean)
		{
			if(dashboardmode)return false;
			return base.refreshESPModelService(bean);
		}

	}


}
