namespace com.selriro.brarivan.app.transfer
{
	/// <summary>
	/// Basisklasse f√ºr Events welche client seitig ausgel√∂st werden k√∂nnen
	/// und welche bei einem Aufruf einer Operation auf dem Transport erzeugt werden.<br/>
	/// 
	/// Dieses Event wird registriert bevor eine Anfrage abgeschickt wird.<br/>
	/// 
	/// For internal purpose only!<br/>
	/// </summary>
	public abstract class AbstractServerEvent
	{
		private readonly weldedex.brarivan.transfer.Property[] props;
		private readonly ServerEventType type;

		protected internal AbstractServerEvent(weldedex.brarivan.transfer.Property[] aprops, ServerEventType atype)
		{
			this.props = aprops;
			this.type = atype;
		}

		public virtual ServerEventType EventType
		{
			get
			{
				return type;
			}
		}

		public virtual weldedex.brarivan.transfer.Property[] RequestProperties
		{
			get
			{
				return props;
			}
		}
	}


}
