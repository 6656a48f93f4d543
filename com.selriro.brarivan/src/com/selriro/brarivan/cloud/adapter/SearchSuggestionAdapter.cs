/*
 * Delays suggestion lookups while the shopper keeps typing. performSuggestionLookup stores the
 * newest pattern and a start time under the shared LOOKUPTASK lock, and starts one background
 * worker through the app only when none is pending. The worker waits until the start time stops
 * moving, then sends a single server request unless lookups are interrupted or the pattern
 * repeats. The response consumer replaces the presentation model's suggestion list and calls
 * OnPropertyChanged, which updates the observable collection in place and raises PropertyChanged.
 * interrupt blocks lookups for a time window and wakes the waiting worker.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections;
using com.selriro.brarivan.cloud.app;
using weldedex.brarivan.toolkit;
using weldedex.brarivan.transfer;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using android.text;

namespace com.selriro.brarivan.cloud.adapter
{
    public class SearchSuggestionAdapter : INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so every adapter instance shares this one lock object and its task state slot,
        /// which holds TASKINIT, TASKPENDING or TASKWAITING.
        /// </summary>
        private static readonly int[] LOOKUPTASK = new int[1];
        private const String LOGTAG = "SearchSuggestionAdapter";

        private const int TASKINIT = 0;
        private const int TASKPENDING = 1;
        private const int TASKWAITING = 2;

        /// <summary>
        /// Start delays in milliseconds: 1 for the very first lookup, 500 per keystroke while a
        /// worker is pending, and 1000 after a worker has finished. For example, typing at t=0 and
        /// t=200 while pending moves the start to t=700.
        /// </summary>
        private const long PICKDELAY = 1L;
        private const long WAITDELAY_OTHER = 500L;
        private const long WAITDELAY = 1000L;
        private const long INTERRUPT_INTERVALL = 2000L;
        private const long INTERRUPT_INTERVALL_THROTTLING = 7500L;

        private String lastLookedUpPattern;
        private String nextPattern;
        private long nextStartStmp;
        /// <summary>
        /// Unix time in milliseconds until which lookups are suppressed; the initial 0 lies in the
        /// past, so nothing is blocked.
        /// </summary>
        private long interrupted;

        private readonly FoodApp brarivanApplet;
        private readonly DataConsumer suggestionConsumer;

        public event PropertyChangedEventHandler PropertyChanged;
        private ObservableSearchModel _observableSearchModel;

        public SearchSuggestionAdapter(FoodApp brarivanApplet)
        {
            this.brarivanApplet = brarivanApplet;

            suggestionConsumer = new DataConsumerAnonymousInnerClassHelper(brarivanApplet, this);
        }

        private class DataConsumerAnonymousInnerClassHelper : DataConsumer
        {
            private readonly J2CList<String> suggestionlist;
            private readonly FoodApp sellyapp;
            private readonly SearchSuggestionAdapter adapterinstance;
            public DataConsumerAnonymousInnerClassHelper(FoodApp sellyapp, SearchSuggestionAdapter adapterinstance)
            {
                this.sellyapp = sellyapp;
                this.adapterinstance = adapterinstance;
                suggestionlist = sellyapp.PresentationModel.SearchSuggestionListModel;
            }

            public override Property[] getResponseProperties(Boolean datarequestahead)
            {
                // The property arrays are built once, on the first call; the response array gets
                // the same length as the two default properties.
                if (fieldDefaultResponseProperties == null)
                {
                    fieldDefaultResponseProperties = new Property[] {
									new Property("SORTIMENT", TypeHelper.TYPEOF_S, "SEARCH_KEYWORD"),
									new Property("SORTIMENT", TypeHelper.TYPEOF_S_A, "SEARCH_SUGGESTIONS")
								};
                    fieldResponseProperties = new Property[fieldDefaultResponseProperties.Length];
                }
                return base.getResponseProperties(datarequestahead);
            }

            public override void executeResponse()
            {
                try
                {
                    // Index 0 holds the keyword and index 1 the suggestion array, in the order
                    // declared in getResponseProperties.
                    String lastsearchpattern = (String)fieldResponseProperties[0].Value;
                    String[] suggestions = (String[])fieldResponseProperties[1].Value;

                    // A missing or empty answer keeps the previous suggestions and pattern shown.
                    if (suggestions == null || suggestions.Length == 0) return;
                    if (suggestionlist != null)
                    {
                        // Clear followed by addAll replaces the whole list, and the pattern is
                        // stored alongside so both describe the same answer.
                        suggestionlist.clear();
                        sellyapp.PresentationModel.CurrentSearchSuggestionPattern = lastsearchpattern;
                        suggestionlist.addAll(suggestions);
                        adapterinstance.OnPropertyChanged("SearchSuggestionList");
                    }
                }
                catch (Exception e)
                {
                    sellyapp.handleException(e);
                }
            }
        }

        public void OnPropertyChanged(String propertyName)
        {
            // The observable copy is only kept in sync while ObservableViewModel has been
            // requested and not dismissed.
            if (_observableSearchModel != null)
            {
                _observableSearchModel.notifyDataSetChanged(brarivanApplet.PresentationModel.SearchSuggestionListModel);
            }

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }



        public void performSuggestionLookup(String pattern)
        {
            lock (LOOKUPTASK)
            {

                long taskwait;
                switch (LOOKUPTASK[0])
                {
                    case TASKINIT:
                        taskwait = PICKDELAY;
                        break;
                    case TASKPENDING:
                        taskwait = WAITDELAY_OTHER;
                        break;
                    default:
                        taskwait = WAITDELAY;
                        break;
                }
                nextPattern = pattern;
                nextStartStmp = DateTimeHelperClass.CurrentUnixTimeMillis() + taskwait;

                // A pending worker rereads nextStartStmp after each wait, so moving it here is
                // enough and no second worker is started.
                if (LOOKUPTASK[0] == TASKPENDING)
                { // just replace nextstart to nextsearchpattern
                    return;
                }
                // During an interrupt window the pattern is stored but the state stays
                // non-pending, so no worker starts.
                if (Interrupted)
                { // no lookup while interval?
                    return;
                }
                // Marking pending before the lock is released stops concurrent calls from starting
                // a second worker.
                LOOKUPTASK[0] = TASKPENDING;
            }
            Runnable runSuggestionLookup = new RunnableAnonymousInnerClassHelper(this);
            brarivanApplet.executeThread(runSuggestionLookup);
        }

        private class RunnableAnonymousInnerClassHelper : Runnable
        {
            private readonly SearchSuggestionAdapter outerInstance;

            public RunnableAnonymousInnerClassHelper(SearchSuggestionAdapter outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public void run()
            {
                String pattern = null;
                lock (LOOKUPTASK)
                { // wait for search start pause
                    long nextonstmp;
                    // Monitor.Wait releases the lock, so new keystrokes can move the start time
                    // meanwhile. The loop repeats only if the stamp changed during the wait: with
                    // start 1000 and now 600 it waits 400; if a call at 800 moved the start to
                    // 1300, the stamps differ and it waits another 500. A null pattern or an
                    // interrupt ends the loop at once.
                    do {
		        long now = DateTimeHelperClass.CurrentUnixTimeMillis();
		        nextonstmp = outerInstance.nextStartStmp;
		        try {
		          if (now < nextonstmp && outerInstance.nextPattern != null && !outerInstance.Interrupted) 
		            System.Threading.Monitor.Wait(LOOKUPTASK, TimeSpan.FromMilliseconds(nextonstmp - now));

		        }catch (InterruptedException) {}

		      } while ((nextonstmp != outerInstance.nextStartStmp) && (outerInstance.nextPattern != null && !outerInstance.Interrupted)); 	// until real timeout
                    pattern = outerInstance.nextPattern;
                    // From here on the next keystroke starts a fresh worker with the 1000 ms
                    // delay.
                    LOOKUPTASK[0] = TASKWAITING;
                }
                // After an interrupt the pattern is null, so this check outside the lock skips the
                // request.
                if (!outerInstance.Interrupted && !TextUtils.isEmpty(pattern))
                {
                    outerInstance.performSuggestionLookup0(pattern);
                }
            }
        }

        private void performSuggestionLookup0(String pattern)
        {
            try
            {
                // Only the most recently requested pattern is compared, so switching from A to B
                // and back to A requests A again.
                if (pattern.Equals(lastLookedUpPattern)) return; // do not request the same again
                lastLookedUpPattern = pattern;

                // Get a list of autocomplete suggestions.
                brarivanApplet.ServerConnector.executeRequest(brarivanApplet,
                            new Property[] { new Property("SORTIMENT", "SET_SEARCH_KEYWORD", pattern) },
                            null,
                            new IfDataConsumer[] { suggestionConsumer },
                            brarivanApplet, false, null);
            }
            catch (Exception e)
            {
                brarivanApplet.handleException(e);
            }
        }

        public virtual void interrupt(Boolean longdelay)
        {
            lock (LOOKUPTASK)
            {
                // The window starts from now and lasts 7500 ms or 2000 ms, so calling again
                // restarts it.
                interrupted = DateTimeHelperClass.CurrentUnixTimeMillis() + (longdelay ? INTERRUPT_INTERVALL_THROTTLING : INTERRUPT_INTERVALL);
                // Clearing the pattern and pulsing makes a waiting worker leave its loop and skip
                // the lookup.
                nextPattern = null;
                System.Threading.Monitor.PulseAll(LOOKUPTASK);
            }
        }

        public virtual bool Interrupted
        {
            get
            {
                lock (LOOKUPTASK)
                {
                    return DateTimeHelperClass.CurrentUnixTimeMillis() < interrupted;
                }
            }
        }

        public ObservableCollection<string> ObservableViewModel
        {
            get
            {
                // Created on first access from the current suggestion list; later calls return the
                // same instance.
                if (_observableSearchModel != null)
                    return _observableSearchModel;

                _observableSearchModel = new ObservableSearchModel(brarivanApplet.PresentationModel.SearchSuggestionListModel);
                return _observableSearchModel;
            }
        }

        public void dismissObservableViewModel()
        {
            if (_observableSearchModel == null)
                return;

            // Once it is dismissed, responses no longer update a collection; the next getter call
            // builds a new one.
            _observableSearchModel = null;
        }

        class ObservableSearchModel : ObservableCollection<string>
        {
            public ObservableSearchModel(IList<string> listItems) : base(listItems)
            {

            }

            /// <summary>
            /// Brings this collection in line with the list without rebuilding it. Shared positions
            /// are overwritten, then items are appended or the surplus is removed from the end. For
            /// example, with 5 own items and 3 observed, positions 0 to 2 are overwritten and
            /// positions 4 and 3 are removed; with 2 own and 4 observed, positions 0 and 1 are
            /// overwritten and 2 and 3 are added.
            /// </summary>
            public void notifyDataSetChanged(J2CList<String> observedList)
            {
                var ownobservedcount = this.Count;
                var observercount = observedList.size();

                for (int i = 0; i < observercount && i < ownobservedcount; i++)
                {
                    this[i] = observedList.get(i);
                }

                if (ownobservedcount < observercount)
                {
                    for (int i = ownobservedcount; i < observercount; i++) this.Add(observedList.get(i));
                }
                else
                {
                    if (ownobservedcount > observercount)
                    {
                        // Removing from the last position keeps the remaining indices valid while
                        // the loop runs.
                        int remove_pos = ownobservedcount - 1;

                        for (int i = 0; i < ownobservedcount - observercount; i++)
                        {
                            this.RemoveAt(remove_pos);
                            remove_pos--;
                        }
                    }
                }
            }

        }
    }
}
