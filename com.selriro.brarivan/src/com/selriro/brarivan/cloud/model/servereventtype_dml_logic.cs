namespace com.selriro.brarivan.cloud.model
{
	/// <summary>
	/// The DML_FLAG of a row sent with a *_DML server command (as with the ESP rows: 1 update, 2 insert, 3 delete).
	/// </summary>
	public enum servereventtype_dml_logic
	{
		UPDATE = 1,
		INSERT = 2,
		DELETE = 3
	}
}
