/*
 * Writes one object to the wrapped output stream as JSON with DataContractJsonSerializer. It uses
 * the same known-types list as ObjectInputStream so the output can be read back.
 */
using System;
using com.selriro.brarivan.j2pcl.util;
using System.Runtime.Serialization.Json;
using weldedex.brarivan.transfer;

namespace com.selriro.brarivan.j2pcl.io
{
	public class ObjectOutputStream : OutputStream
	{

		public ObjectOutputStream(OutputStream @out) : base(@out)
		{

		}

		public void writeObject(object obj)
		{
			// The root contract is obj's runtime type, so a null obj throws before anything is
			// written.
			var dataContractJsonSerializer = new DataContractJsonSerializer(obj.GetType(), new[]
			{
				TypeHelper.TYPEOF_S,TypeHelper.TYPEOF_S_A,TypeHelper.TYPEOF_S_A_A,
				TypeHelper.TYPEOF_BD,TypeHelper.TYPEOF_BD_A,
				TypeHelper.TYPEOF_D,TypeHelper.TYPEOF_D_N,TypeHelper.TYPEOF_D_A,
				TypeHelper.TYPEOF_L,TypeHelper.TYPEOF_L_N,TypeHelper.TYPEOF_L_A,
				TypeHelper.TYPEOF_I,TypeHelper.TYPEOF_I_N,TypeHelper.TYPEOF_I_A,
				TypeHelper.TYPEOF_B,TypeHelper.TYPEOF_B_N,TypeHelper.TYPEOF_B_A,
				typeof(PropertyT),typeof(PropertyT[]),
				TypeHelper.TYPEOF_O,TypeHelper.TYPEOF_O_A,
				typeof(VTYPES),
				typeof(RTYPES),
				typeof(Hashtable<string, bool?>),
				typeof(Hashtable<string, int?>),
				typeof(Hashtable<string, long?>),
				typeof(Hashtable<string, android.os.Parcel[]>),
				typeof(Hashtable<string, android.os.Parcel>),
				typeof(Hashtable<string, Exception>),
				typeof(Hashtable<string, string>),
				typeof(Hashtable<string, string[]>),
				typeof(Type)
			});
			try
			{
				dataContractJsonSerializer.WriteObject(this, obj);
			}
			catch (Exception e)
			{
				throw e;
			}
			// Reached only after a successful write; it pushes the JSON on to the underlying
			// stream.
			Flush();
		}
	}
}
