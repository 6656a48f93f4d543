/*
 * Central presentation contract: it routes server events to consumers and listeners registered per
 * ServerEventType and tracks transactions by a long id. It also saves and restores state through a
 * Bundle and reads and writes typed preferences.
 */
namespace com.selriro.brarivan.app.model
{
    using System;

    using android.os;

    using com.selriro.brarivan.app.transfer;

    using weldedex.brarivan.transfer;

    public interface BrarivanPresentationInterface
    {
        void fireServerEvent(ServerEvent e);

        IfDataConsumer[] getDataConsumer4Event(ServerEvent e);

        void initServerEventHandling();

        void registerServerEventConsumer(ServerEventType atype, IfDataConsumer aconsumer);

        void removeServerEventConsumer(ServerEventType atype, IfDataConsumer aconsumer);

        /// <summary>
        /// The params overloads cover several event types in one call, for example
        /// registerServerEventConsumer(c, t1, t2).
        /// </summary>
        void registerServerEventConsumer(IfDataConsumer aconsumer, params ServerEventType[] types);

        void removeServerEventConsumer(IfDataConsumer aconsumer, params ServerEventType[] types);

        void removeServerEventConsumer(params ServerEventType[] types);

        void registerServerEventListener(ServerEventType atype, ServerEventListener alistener);

        void removeServerEventListener(ServerEventType atype, ServerEventListener alistener);

        /// <summary>
        /// Returns the long id that getTransaction accepts; Transaction.Id is a settable long of
        /// the same kind.
        /// </summary>
        long startTransaction(Transaction atransaction);

        Transaction getTransaction(long id);

        void removeTransaction(Transaction transaction);

        void onRestoreInstanceState(Bundle savedInstanceState);
        void onSaveInstanceState(Bundle savedInstanceState);

        /// <summary>
        /// Preference accessors come in string and long pairs, and each getter takes a default
        /// value. removePref deletes a key whatever its type.
        /// </summary>
        String getPrefString(String param, String defvalue);
        long getPrefLong(String param, long defvalue);
        void putPrefString(String param, String value);
        void putPrefLong(String param, long value);
        void removePref(String param);


        /// <summary>
        /// Replaces the whole preference set at once from one Parcelable, instead of key by key.
        /// </summary>
        void replaceApplicationPrefs(Parcelable prefs);

        string TransactionModule{set;get;}
    }
}
