/*
 * Collects changed property names from any thread and delivers them to a listener in batches. The
 * first name after a delivery starts a background pass, and later names only increase a counter.
 * The pass waits until the counter stops growing, then uses invokeLater to hand the names to the
 * listener. notifyRelay is both that counter and the lock for every shared field.
 */
using System;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.util;
using com.selriro.brarivan.cloud;

namespace com.selriro.brarivan.android
{
    public class RelayedNotifaction
    {
        private readonly FoodApp sellyapp;
        private readonly RelayedNotifactionListener listener;

        public RelayedNotifaction(FoodApp sellyapp, RelayedNotifactionListener listener)
        {
            this.sellyapp = sellyapp;
            this.listener = listener;
        }

        /// <summary>
        /// Zero means no delivery is pending, so the next call starts one. notifyStmp[0] is the
        /// time in milliseconds at which the last pass began.
        /// </summary>
        private readonly int[] notifyRelay = new int[1];
        private readonly long[] notifyStmp = new long[1];
        /// <summary>
        /// Names waiting for delivery, each held at most once.
        /// </summary>
        private readonly J2CVector<string> changedproperties = new J2CVector<string>();

        public void relayedNotification(string propertyname)
        {
            // wir benachrichtigen immer nur einen thread gleichzeitig 
            // der thread kann die objekte thread-sicher abholen
            // um zeit zu sparen wird die notifikation gedrosselt
            lock (notifyRelay)
            {
                if (!changedproperties.Contains(propertyname))
                { // filter duplicates
                    changedproperties.add(propertyname);
                }
                if (notifyRelay[0] <= 0)
                {
                    // mach direkt die erste notifikation
                    notifyRelay[0] = 1;
                    relayedNotificationX();
                }
                else
                {
                    // While a pass is pending, calls only raise the counter, which tells the pass
                    // that changes are still arriving.
                    notifyRelay[0]++;
                }
            }
        }

        private void relayedNotificationX()
        {
            sellyapp.executeThread(new RunnableAnonymousInnerClassHelper(this));
        }

        private class RunnableAnonymousInnerClassHelper : Runnable
        {
            private readonly RelayedNotifaction outerInstance;

            public RunnableAnonymousInnerClassHelper(RelayedNotifaction outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public void run()
            {
                outerInstance.relayedNotificationAsync();
            }

        }
        /// <summary>
        /// If the previous pass began within 2222 ms, the pass is throttled and sleeps 222 ms each
        /// round; otherwise it sleeps 44 ms once. It loops while the counter keeps growing, and
        /// growth switches it to throttled mode. Example: 3 calls arriving during the 44 ms sleep
        /// raise the counter from 1 to 4, so the pass sleeps 222 ms rounds until a round sees no
        /// increase.
        /// </summary>
        private void relayedNotificationAsync()
        {
            bool @lock = false;
            long now = DateTimeHelperClass.CurrentUnixTimeMillis();
            int relayCount = 0;
            bool droplock = false;
            lock (notifyRelay)
            {
                @lock = notifyStmp[0] > (now - 2222);
                notifyStmp[0] = now;
                relayCount = notifyRelay[0];
            }
            try
            {
                if (!@lock)
                {
                    Thread.sleep(44);
                }
            }
            catch (Exception t)
            {
                sellyapp.handleException(t);
            }
            do
            {
                droplock = false;
                try
                {
                    if (@lock)
                    {
                        Thread.sleep(222);
                    }
                }
                catch (Exception t)
                {
                    sellyapp.handleException(t);
                }
                lock (notifyRelay)
                {
                    if (notifyRelay[0] > relayCount)
                    {
                        droplock = true;
                        @lock = true;
                    }
                    relayCount = notifyRelay[0];
                }
            } while (droplock);
            sellyapp.invokeLater(new RunnableAnonymousInnerClassHelper2(this));
        }

        private class RunnableAnonymousInnerClassHelper2 : Runnable
        {
            private readonly RelayedNotifaction outerInstance;

            public RunnableAnonymousInnerClassHelper2(RelayedNotifaction outerInstance)
            {
                this.outerInstance = outerInstance;
            }

            public void run()
            {
                outerInstance.notifyDataSetChangedGUI();
            }
        }

        /// <summary>
        /// Takes the names and resets the counter together under the lock, so later names start a
        /// fresh pass. The listener is called outside the lock.
        /// </summary>
        private void notifyDataSetChangedGUI()
        {
            string[] ar = null;
            lock (notifyRelay)
            {
                ar = changedproperties.ToArray();
                changedproperties.clear();
                notifyRelay[0] = 0;
            }
            try
            {
                listener.relayedDataSetChanged(ar);
            }
            catch (Exception t)
            {
                sellyapp.handleException(t);
            }
        }
    }

}
