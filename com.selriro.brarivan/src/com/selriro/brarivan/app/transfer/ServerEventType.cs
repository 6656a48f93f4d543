namespace com.selriro.brarivan.app.transfer
{
	/// <summary>
	/// Basisklasse der Event-Typen, unter welchen Listener und Consumer registriert werden.<br/>
	/// Subklassen muessen Equals und GetHashCode ueberschreiben (Schluessel im Hashtable).
	/// </summary>
	public abstract class ServerEventType
	{
	}
}
