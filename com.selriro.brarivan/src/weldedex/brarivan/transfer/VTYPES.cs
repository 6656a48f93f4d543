namespace weldedex.brarivan.transfer {
	/**
	 * Property-Types enumeration
	 *
	 * this is used to be set into the containers
	 */
	public enum VTYPES        {
	VTNONE = 1,
	VTSTRING,
	VTSTRINGA,
	VTBIGDECIMAL,
	VTBIGDECIMALA,
	VTDOUBLE,
	VTDOUBLEA,
	VTLONG,
	VTLONGA,
	VTINT,
	VTINTA,
	VTPROPERTY,
	VTPROPERTYA,
	VTBOOL,
	VTBOOLA,
	VTOBJECTA,
    VTSTRINGAA
    }
}
