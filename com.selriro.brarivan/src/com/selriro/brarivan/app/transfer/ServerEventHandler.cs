/*
 * Keeps two registries keyed by ServerEventType, one of listeners and one of data consumers.
 * Registering removes the item before appending it, so each item appears at most once per type and
 * a re-registered item moves to the end. fireServerEvent calls the listeners for the event's type
 * in that order, and getDataConsumer4Event returns a copy of the consumers as an array.
 */
using System;

namespace com.selriro.brarivan.app.transfer
{

	using com.selriro.brarivan.j2pcl.util;
	using IfDataConsumer = weldedex.brarivan.transfer.IfDataConsumer;

	/// <summary>
	/// This interface may be implemented by a transport sending a client to server request.<br/>
	/// While sending the request, the transport registers an event to be used on the client side when the response
	/// is being returned from the server.<br/>
	/// 
	/// For internal purpose only!<br/>
	/// </summary>
	public class ServerEventHandler
	{
		private readonly Hashtable<ServerEventType, J2CVector<ServerEventListener>> serverEventListener = new Hashtable<ServerEventType, J2CVector<ServerEventListener>>();
		private readonly Hashtable<ServerEventType, J2CVector<IfDataConsumer>> serverEventConsumer = new Hashtable<ServerEventType, J2CVector<IfDataConsumer>>();
		public ServerEventHandler()
		{
		}
		public virtual void registerServerEventListener(ServerEventType atype, ServerEventListener alistener)
		{
			// A null entry means no listener was ever registered for this type; the list is
			// created on first use.
			J2CVector<ServerEventListener> listeners = serverEventListener[atype];
			if (listeners == null)
			{
				listeners = new J2CVector<ServerEventListener>();
				serverEventListener[atype] = listeners;
			}
			listeners.Remove(alistener);
			listeners.Add(alistener);
		}
		public virtual void removeServerEventListener(ServerEventType atype, ServerEventListener alistener)
		{
			J2CVector<ServerEventListener> listeners = serverEventListener[atype];
			if (listeners == null)
			{
				return;
			}
			listeners.Remove(alistener);
		}
		public virtual void registerServerEventConsumer(ServerEventType atype, IfDataConsumer aconsumer)
		{
			J2CVector<IfDataConsumer> listeners = serverEventConsumer[atype];
			if (listeners == null)
			{
				listeners = new J2CVector<IfDataConsumer>();
				serverEventConsumer[atype] = listeners;
			}
			listeners.Remove(aconsumer);
			listeners.Add(aconsumer);
		}
		public virtual void removeServerEventConsumer(ServerEventType atype, IfDataConsumer aconsumer)
		{
			J2CVector<IfDataConsumer> consumers = serverEventConsumer[atype];
			if (consumers == null)
			{
				return;
			}
			consumers.Remove(aconsumer);
		}
		/// <summary>
		/// Registers one consumer for several types at once with the same remove-then-add rule per
		/// type.
		/// </summary>
		public virtual void registerServerEventConsumer(IfDataConsumer aconsumer, params ServerEventType[] types)
		{
			J2CVector<IfDataConsumer> consumers;
			foreach (ServerEventType type in types)
			{
				consumers = serverEventConsumer[type];
				if (consumers == null)
				{
					consumers = new J2CVector<IfDataConsumer>();
					serverEventConsumer[type] = consumers;
				}
				consumers.Remove(aconsumer);
				consumers.Add(aconsumer);
			}
		}
		public virtual void removeServerEventConsumer(IfDataConsumer aconsumer, params ServerEventType[] types)
		{
			J2CVector<IfDataConsumer> consumers;
			foreach (ServerEventType type in types)
			{
				consumers = serverEventConsumer[type];
				if (consumers == null)
				{
					continue;
				}
				consumers.Remove(aconsumer);
			}
		}
		/// <summary>
		/// Empties the consumer lists of the given types but keeps the emptied lists in the table.
		/// </summary>
		public virtual void removeServerEventConsumer(params ServerEventType[] types)
		{
			J2CVector<IfDataConsumer> consumers;
			foreach (ServerEventType type in types)
			{
				consumers = serverEventConsumer[type];
				if (consumers == null)
				{
					continue;
				}
				consumers.Clear();
			}
		}

		/// <summary>
		/// Returns an empty array for unknown types, never null; the array is a copy, so later
		/// registration changes do not alter it.
		/// </summary>
		public virtual IfDataConsumer[] getDataConsumer4Event(ServerEvent e)
		{
			J2CVector<IfDataConsumer> consumers = serverEventConsumer[e.EventType];
			if (consumers == null)
			{
				return new IfDataConsumer[0];
			}
			IfDataConsumer[] result = new IfDataConsumer[consumers.Count];
			consumers.CopyTo(result);
			return result;
		}

		/// <summary>
		/// Events whose type has no listener list are ignored.
		/// </summary>
		public virtual void fireServerEvent(ServerEvent e)
		{
			J2CVector<ServerEventListener> lv = serverEventListener[e.EventType];
			if (lv == null)
			{
				return;
			}
			for (int i = 0, leni = lv.Count; i < leni; i++)
			{
				((ServerEventListener)lv[i]).handleServerEvent(e);
			}
		}
	}


}
