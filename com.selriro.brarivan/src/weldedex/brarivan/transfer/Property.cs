/*
 * A serializable RPC data item holding a remote object reference, a request parameter, a response
 * value, optional row ranges and type information. Constructors that take a System.Type record the
 * expected response type and its name; constructors that take values set the response type to
 * RTNONE. Before sending, prepareTransfer wraps Param and Value into paramT and valueT, recursing
 * into nested Property items and Property arrays. After receipt, finishTransfer reads the values
 * back and clears the wrappers. Only members marked DataMember are serialized, so Param and Value
 * travel only through paramT and valueT.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using com.selriro.brarivan.j2pcl;
using com.selriro.brarivan.j2pcl.io;
using com.selriro.brarivan.j2pcl.lang;
using com.selriro.brarivan.j2pcl.math;

namespace weldedex.brarivan.transfer
{
    /// <summary>
    /// The container applet handles the container as an RPCJavaX data object and provides
    /// the value types as provided by RPCJavaX.
    /// The <code>get[Value|Type|Param]</code> methods are supported for the value, value type
    /// and the request param.
    /// <para>
    /// For a typical RPC pattern the value type cast to the result type.
    /// <ul><code>System.String id = (java.lang.String)property.getValue();</code></ul>
    /// <para>
    /// You can specify the property container value type by 'valueType' or the java value type
    /// (e.g. (java.lang.)Integer.class.toString())
    /// <para>
    /// serialVersionUID
    /// </para>
    /// </summary>
    
    [DataContract]
    public sealed class Property : Serializable, Cloneable
    {
        internal const long serialVersionUID = -888396789299615496L;

        /// <summary>
        /// With EmitDefaultValue false, this member is left out of the serialized output while it
        /// is null.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
        public String RemoteObjectReference
        {
            /// <summary>
            /// Gets or sets the backing data for the RemoteObjectReference property,
            /// which identifies a language specific remote object reference.
            /// 
            /// 
            /// </summary> 
            get;
            set;
        }
     

        [DataMemberAttribute(EmitDefaultValue = false)]
        public String ValueType
        {
            /// <summary>
            /// Gets or sets the backing data for the ValueType property,
            /// which identifies the result value type by name.
            /// 
            /// 
            /// </summary> 
            get;
            set;
        }
 

        public Object Param
        {
            /// <summary>
            /// Gets or sets the backing data for the Param property,
            /// which identifies the request transfer value.
            /// 
            /// 
            /// </summary> 
            get;
            set;
        }
 

        public Object Value
        {
            /// <summary>
            /// Gets or sets the backing data for the Value property,
            /// which identifies the result transfer value.
            /// 
            /// 
            /// </summary> 
            get;
            set;
        }

        /// <summary>
        /// setRequestRange stores four values, in order minrow, maxrow, viewModelMin, viewModelMax,
        /// or null when no range applies.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
        public int[] requestRange
        {
            /// <summary>
            /// requestRange specifies the minrow, maxrow, and the experted max rows to receive
            /// </summary> 
            get ;
            set;
        }
        [DataMemberAttribute(EmitDefaultValue = false)]
        public int[] responseRange
        {
            /// <summary>
            /// reponseRange specifies the minrow, maxrow, and max rows to receive
            /// </summary> 
            get;
            set;
        }
        [DataMemberAttribute(EmitDefaultValue = false)]
        public String targetApp
        {
            /// <summary>
            /// targetApp specifies the reponse data event value of order 1 id (=container order)
            /// </summary> 
            get;
            set ;
        }

        [DataMemberAttribute(EmitDefaultValue = false)]
        public PropertyT paramT
        {
            /// <summary>
            /// paramT specifies the request value-type-information
            /// </summary> 
            get;
            set;
        }

        [DataMemberAttribute(EmitDefaultValue = false)]
        public PropertyT valueT
        {
            /// <summary>
            /// valueT specifies the response value-type-information
            /// </summary> 
            get;
            set;
        }

        /// <summary>
        /// Set by the Type-taking constructors through getResponseType, and set to RTNONE by the
        /// value-taking ones.
        /// </summary>
        [DataMemberAttribute(EmitDefaultValue = false)]
        public RTYPES responseType
        {
            /// <summary>
            /// responseType specifies the result type
            /// </summary> 
            get;
            set;
        }
 
        /// <summary>Creates a new instance of Property</summary>
        /// <seealso cref='Property'/>
        public Property()
		{
		}

        /// <summary>Creates a new instance of Property</summary>
        /// <seealso cref='Property'/>
        public Property(String aRemoteObjectReference, System.Type aValueType, Object aParam)
			: this(null, aRemoteObjectReference, aValueType, aParam)
		{
            
		}

        /// <summary>Creates a new instance of Property</summary>
        /// <seealso cref='Property'/>
        public Property(String aTargetApp, String aRemoteObjectReference, System.Type aValueType, Object aParam)
        {
            targetApp = aTargetApp;

            RemoteObjectReference = aRemoteObjectReference;
            // Stores the Type's string form, for example System.String for typeof(string); a null
            // type gives an empty string.
            ValueType = aValueType != null ? "" + aValueType : "";
            // A type that getResponseType does not list gives RTNONE.
            responseType = getResponseType(aValueType);
            Param = aParam;
		}

        /// <summary>Creates a new instance of Property</summary>
        /// <seealso cref='Property'/>
        public Property(String aRemoteObjectReference, Object aParam, Object aValue)
			: this(null, aRemoteObjectReference, aParam, aValue)
		{
		}
        /// <summary>Creates a new instance of Property</summary>
        /// <seealso cref='Property'/>
        public Property(String aRemoteObjectReference, Object aParam)
			: this(null, aRemoteObjectReference, aParam, null)
		{
		}
        /// <summary>Creates a new instance of Property</summary>
        /// <seealso cref='Property'/>
        public Property(String aTargetApp, String aRemoteObjectReference, Object aParam, Object aValue)
		{
            targetApp = aTargetApp;
            RemoteObjectReference = aRemoteObjectReference;
            Param = aParam;
            Value = aValue;
            
            // These constructors leave ValueType null and never derive a response type from
            // aValue.
            responseType = RTYPES.RTNONE;
		}

        // --------------------------------------------------------------------

        /// <summary>
        /// implements the minrow to maxrow request throttling
        /// </summary>
        public void setRequestRange(int minrow, int maxrow, int viewModelMin, int viewModelMax)
        {
            // A negative minrow or maxrow clears the range; the view model bounds are not checked.
            // Example: (0, 49, 0, 100) stores [0, 49, 0, 100], while (-1, 49, 0, 100) stores null.
            if (minrow < 0 || maxrow < 0)
            {
                requestRange = null;
                return;
            }
            requestRange = new[] { minrow, maxrow, viewModelMin, viewModelMax };
        }
        /// <summary>
        /// Follows the same rule as setRequestRange, but for the response side.
        /// </summary>
        public void setResponseRange(int minrow, int maxrow, int viewModelMin, int viewModelMax)
        {
            if (minrow < 0 || maxrow < 0)
            {
                responseRange = null;
                return;
            }
            responseRange = new[] { minrow, maxrow, viewModelMin, viewModelMax };
        }

        // ----------------------------------------------------------------------
        // ---- toString --
        // ----------------------------------------------------------------------

        public override String ToString()
        {
            // Writes one labelled line for each non-null member. When Param or Value holds a
            // Property array, each element's own text is appended after a plus sign, so nested
            // items print recursively.
            StringBuilder b = new StringBuilder();

            if (RemoteObjectReference != null)
            {
                b.Append("-> ro: " + RemoteObjectReference + "\n");
            }

            if (Param != null)
            {
                b.Append("-> p: " + ConvertX.ToString(Param) + "\n");

                if (Param is Property[])
                {
                    for (int i = 0; i < ((Property[])Param).Length; i++)
                    {
                        b.Append("+" + ConvertX.ToString(((Property[])Param)[i]));
                    }
                }
            }

            if (Value != null)
            {
                b.Append("-> v: " + ConvertX.ToString(Value) + "\n");

                if (Value is Property[])
                {
                    for (int i = 0; i < ((Property[])Value).Length; i++)
                    {
                        b.Append("+" + ConvertX.ToString(((Property[])Value)[i]));
                    }
                }
            }


            b.Append("----\n");

            return b.ToString();
        }

        /// <summary>
        /// Param and Value are replaced from the wrappers, so a missing wrapper sets its member to
        /// null. Calling this twice therefore empties both, because the wrappers are cleared after
        /// the first call.
        /// </summary>
        public void finishTransfer()
        {
            Param = finishTransfer(this.paramT);
            Value = finishTransfer(this.valueT);

            paramT = null;
            valueT = null;
        }
        private Object finishTransfer(PropertyT _field)
        {
            if (_field == null)
            {
                return null;
            }
            return _field.getValue();
        }
        /// <exception cref="com.selriro.brarivan.j2pcl.io.IOException"/>
        public void prepareTransfer()
        {
            // Call before serializing; an unsupported runtime type in Param, Value or any nested
            // item throws IOException.
            paramT = prepareTransfer(Param);
            valueT = prepareTransfer(Value);
        }
        /// <exception cref="com.selriro.brarivan.j2pcl.io.IOException"/>
        private PropertyT prepareTransfer(Object _field)
        {
            // Classification uses the value's exact runtime type; null gives VTNONE and, below, an
            // empty PropertyT.
            VTYPES _t = _field != null ? getValueType(_field.GetType()) : VTYPES.VTNONE;

            PropertyT _tc = createPropertyT(_field, _t);

            // The nested Property also gets its own paramT and valueT, so a whole tree of
            // properties is prepared by one call on the root.
            if (_t == VTYPES.VTPROPERTY)
            {
                //simple complex recursion via aggregation of a complex property

                ((Property)_field).prepareTransfer();
            }
            else if (_t == VTYPES.VTPROPERTYA)
            {
                //simple complex recursion via aggregation of multiple complex properties

                Property[] _vpa = (Property[])_field;
                // Null entries are skipped; the others are prepared in place.
                for (int i = 0; i < _vpa.Length; i++)
                {
                    if (_vpa[i] != null)
                    {
                        _vpa[i].prepareTransfer();
                    }
                }
            }

            return _tc;
        }
        /// <exception cref="com.selriro.brarivan.j2pcl.io.IOException"/>
        private PropertyT createPropertyT(Object _field, VTYPES _t)
        {
            // Null is checked first, so a null value never reaches the unsupported-type exception.
            if (_field == null)
            {
                return new PropertyT();
            }

            switch (_t)
            {

                case VTYPES.VTSTRING:
                    return new PropertyT((String)_field);

                case VTYPES.VTSTRINGA:
                    return new PropertyT((String[])_field);

                case VTYPES.VTSTRINGAA:
                    return new PropertyT((String[][])_field);

                case VTYPES.VTBIGDECIMAL:
                    return new PropertyT((decimal?)((BigDecimal)_field).decimalValue());

                case VTYPES.VTBIGDECIMALA:
                   
                    // The converted array keeps the same length; null elements stay null and the
                    // rest go through decimalValue.
                    decimal?[] _bd_v = new decimal?[((BigDecimal[])_field).Length];
                    for (int i = 0; i < _bd_v.Length; i++)
                    {
                        if ((((BigDecimal[])_field)[i]) != null)
                        {
                            _bd_v[i] = ((BigDecimal[])_field)[i].decimalValue();
                        }
                    }
                    return new PropertyT(_bd_v);

                case VTYPES.VTDOUBLE:
                    return new PropertyT((double?)_field);

                case VTYPES.VTDOUBLEA:
                    return new PropertyT((double[])_field);

                case VTYPES.VTLONG:
                    return new PropertyT((long?)_field);

                case VTYPES.VTLONGA:
                    return new PropertyT((long[])_field);

                case VTYPES.VTINT:
                    return new PropertyT((int?)_field);

                case VTYPES.VTINTA:
                    return new PropertyT((int[])_field);

                case VTYPES.VTPROPERTY:
                    return new PropertyT((Property)_field);

                case VTYPES.VTPROPERTYA:
                    return new PropertyT((Property[])_field);

                case VTYPES.VTBOOL:
                    return new PropertyT((bool?)_field);

                case VTYPES.VTBOOLA:
                    return new PropertyT((bool[])_field);

                // Each non-null element is wrapped through prepareTransfer, so elements may be any
                // supported type, including nested properties. A single unsupported element makes
                // the whole call throw, and null elements stay null.
                case VTYPES.VTOBJECTA:
                    PropertyT[] _vta = new PropertyT[((object[])_field).Length];
                    for (int i = 0; i < _vta.Length; i++)
                    {
                        if (((object[])_field)[i] != null)
                        {
                            _vta[i] = prepareTransfer(((object[])_field)[i]);
                        }
                    }
                    return new PropertyT(_vta);

                // A non-null value whose type maps to VTNONE ends here, and the message names its
                // runtime type.
                default:

                    throw new IOException("unsupported value type: " + _field.GetType());
                
            }
        }
        /// <summary>
        /// Compares the exact Type with TypeHelper constants, checking scalars and arrays
        /// separately, so subclasses and unlisted types give VTNONE. Some pairs of constants, such
        /// as TYPEOF_D and TYPEOF_D_N, share one code.
        /// </summary>
        private VTYPES getValueType(System.Type atype)
        {
            if (atype == null)
            {
                return VTYPES.VTNONE;
            }
            if (!atype.IsArray)
            {
                if (TypeHelper.TYPEOF_S.Equals(atype))
                {
                    return VTYPES.VTSTRING;
                }
                if (TypeHelper.TYPEOF_BD.Equals(atype))
                {
                    return VTYPES.VTBIGDECIMAL;
                }
                if (TypeHelper.TYPEOF_D.Equals(atype))
                {
                    return VTYPES.VTDOUBLE;
                }
                if (TypeHelper.TYPEOF_L.Equals(atype))
                {
                    return VTYPES.VTLONG;
                }
                if (TypeHelper.TYPEOF_I.Equals(atype))
                {
                    return VTYPES.VTINT;
                }
                if (TypeHelper.TYPEOF_D_N.Equals(atype))
                {
                    return VTYPES.VTDOUBLE;
                }
                if (TypeHelper.TYPEOF_L_N.Equals(atype))
                {
                    return VTYPES.VTLONG;
                }
                if (TypeHelper.TYPEOF_I_N.Equals(atype))
                {
                    return VTYPES.VTINT;
                }
                if (TypeHelper.TYPEOF_P.Equals(atype))
                {
                    return VTYPES.VTPROPERTY;
                }
                if (TypeHelper.TYPEOF_B.Equals(atype))
                {
                    return VTYPES.VTBOOL;
                }
                if (TypeHelper.TYPEOF_B_N.Equals(atype))
                {
                    return VTYPES.VTBOOL;
                }
                return VTYPES.VTNONE;

            }
            
            else
            {
                if (TypeHelper.TYPEOF_S_A.Equals(atype))
                {
                    return VTYPES.VTSTRINGA;
                }
                if (TypeHelper.TYPEOF_S_A_A.Equals(atype))
                {
                    return VTYPES.VTSTRINGAA;
                }
                if (TypeHelper.TYPEOF_BD_A.Equals(atype))
                {
                    return VTYPES.VTBIGDECIMALA;
                }
                if (TypeHelper.TYPEOF_D_A.Equals(atype))
                {
                    return VTYPES.VTDOUBLEA;
                }
                if (TypeHelper.TYPEOF_L_A.Equals(atype))
                {
                    return VTYPES.VTLONGA;
                }
                if (TypeHelper.TYPEOF_I_A.Equals(atype))
                {
                    return VTYPES.VTINTA;
                }
                if (TypeHelper.TYPEOF_P_A.Equals(atype))
                {
                    return VTYPES.VTPROPERTYA;
                }
                if (TypeHelper.TYPEOF_B_A.Equals(atype))
                {
                    return VTYPES.VTBOOLA;
                }
                if (TypeHelper.TYPEOF_O_A.Equals(atype))
                {
                    return VTYPES.VTOBJECTA;
                }
                return VTYPES.VTNONE;
            }
        }
        /// <summary>
        /// Uses a different list from getValueType. TYPEOF_O and TYPEOF_O_A are recognised here;
        /// TYPEOF_D_N, TYPEOF_L_N and TYPEOF_I_N are not. TYPEOF_B and TYPEOF_B_N give separate
        /// codes, so a type known on one side may give NONE on the other.
        /// </summary>
        private RTYPES getResponseType(System.Type atype)
        {
            if (atype == null)
            {
                return RTYPES.RTNONE;
            }
            if (!atype.IsArray)
            {
                if (TypeHelper.TYPEOF_S.Equals(atype))
                {
                    return RTYPES.RTSTRING;
                }
                if (TypeHelper.TYPEOF_BD.Equals(atype))
                {
                    return RTYPES.RTBIGDECIMAL;
                }
                if (TypeHelper.TYPEOF_D.Equals(atype))
                {
                    return RTYPES.RTDOUBLE;
                }
                if (TypeHelper.TYPEOF_L.Equals(atype))
                {
                    return RTYPES.RTLONG;
                }
                if (TypeHelper.TYPEOF_I.Equals(atype))
                {
                    return RTYPES.RTINT;
                }
                if (TypeHelper.TYPEOF_P.Equals(atype))
                {
                    return RTYPES.RTPROPERTY;
                }
                if (TypeHelper.TYPEOF_B.Equals(atype))
                {
                    return RTYPES.RTBOOL;
                }
                if (TypeHelper.TYPEOF_B_N.Equals(atype))
                {
                    return RTYPES.RTBOOLEAN;
                }
                if (TypeHelper.TYPEOF_O.Equals(atype))
                {
                    //the java.leng.Object type by objectArgument= jackSON convert
                    return RTYPES.RTOBJECT;
                }

                return RTYPES.RTNONE;
            }
            else
            {
                if (TypeHelper.TYPEOF_S_A.Equals(atype))
                {
                    return RTYPES.RTSTRINGA;
                }
                if (TypeHelper.TYPEOF_S_A_A.Equals(atype))
                {
                    return RTYPES.RTSTRINGAA;
                }
                if (TypeHelper.TYPEOF_BD_A.Equals(atype))
                {
                    return RTYPES.RTBIGDECIMALA;
                }
                if (TypeHelper.TYPEOF_D_A.Equals(atype))
                {
                    return RTYPES.RTDOUBLEA;
                }
                if (TypeHelper.TYPEOF_L_A.Equals(atype))
                {
                    return RTYPES.RTLONGA;
                }
                if (TypeHelper.TYPEOF_I_A.Equals(atype))
                {
                    return RTYPES.RTINTA;
                }
                if (TypeHelper.TYPEOF_P_A.Equals(atype))
                {
                    return RTYPES.RTPROPERTYA;
                }
                if (TypeHelper.TYPEOF_B_A.Equals(atype))
                {
                    return RTYPES.RTBOOLA;
                }
                // Only this mapping lists TYPEOF_B_N_A; getValueType has no case for it, so such a
                // value cannot be prepared for transfer.
                if (TypeHelper.TYPEOF_B_N_A.Equals(atype))
                {
                    return RTYPES.RTBOOLEANA;
                }
                if (TypeHelper.TYPEOF_O_A.Equals(atype))
                {
                    //the java.leng.Object[] type by objectArgument= jackSON convert
                    return RTYPES.RTOBJECTA;
                }
                return RTYPES.RTNONE;
            }
        }
    }
}
