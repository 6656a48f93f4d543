/*
 * Holds one service entry for a user: ids, an app code, a service name, a numeric service id, a
 * service flag, and begin and end times kept as millisecond values. Null ids become zero and a
 * null flag value becomes false. A negative time value stands for an open bound, so ServiceBegin
 * and ServiceEnd return null for it and IsValidPeriod treats that side as unlimited. The parcel
 * carries the base fields and then every field in declaration order, and reads them back the same
 * way. Equality and hash use only the id.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;
	using DateTimeMillis = com.selriro.brarivan.j2pcl.util.DateTimeMillis;

	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf	= android.os.Parcelable_CreatorIf;

	public class S4U : DefaultDataBean<S4U>
	{

		public readonly BigDecimal id;
		public readonly string appcode;
		public readonly string svcname;
		public readonly BigDecimal svcid;
		public readonly bool svc0f;
	    private readonly long ls4ubegv;
	    private readonly long ls4uendv;
		public readonly BigDecimal usr_id_s;
		public readonly BigDecimal qll_id;

		public S4U(BigDecimal aid, string appcode, string svcname, BigDecimal svcid, BigDecimal svc0f, long s4ubegv, long s4uendv, BigDecimal ausrids,	BigDecimal aqllid)
		{
			this.id = aid != null ? aid : BigDecimal.ZERO;
			this.appcode = appcode;
			this.svcname = svcname;
			this.svcid = svcid != null ? svcid : BigDecimal.ZERO;
			// The flag is true only for a positive integer value: 1 gives true, while 0 or -1 give
			// false.
			this.svc0f = svc0f != null ? svc0f.intValue() > 0 : false;
		    this.ls4ubegv = s4ubegv;
		    this.ls4uendv = s4uendv;
			this.usr_id_s = ausrids != null ? ausrids : BigDecimal.ZERO;
			this.qll_id = aqllid != null ? aqllid : BigDecimal.ZERO;
		}

		public S4U(Parcel @in) : base(@in)
		{
			id = new BigDecimal(@in.readString());
			appcode = @in.readString();
			svcname = @in.readString();
			svcid = new BigDecimal(@in.readString());
			// Read as element 0 of a one-element boolean array, matching writeToParcel.
			svc0f = @in.createBooleanArray()[0];
		    ls4ubegv = @in.readLong();
		    ls4uendv = @in.readLong();
			usr_id_s = new BigDecimal(@in.readString());
			qll_id = new BigDecimal(@in.readString());
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(id.toPlainString());
			dest.writeString(appcode);
			dest.writeString(svcname);
			dest.writeString(svcid.toPlainString());
			dest.writeBooleanArray(new bool[]{svc0f});
		    dest.writeLong(ls4ubegv);
		    dest.writeLong(ls4uendv);
			dest.writeString(usr_id_s.toPlainString());
			dest.writeString(qll_id.toPlainString());
		}

		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + ((id == null) ? 0 : id.GetHashCode());
			return result;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			S4U other = (S4U) obj;
			if (id == null)
			{
				if (other.id != null)
				{
					return false;
				}
			}
			else if (!id.Equals(other.id))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Gets the U_SVC_ID out of <seealso cref="svcid"/> by performing a look-up against the values of <seealso cref="U_SVC_ID"/>
		/// </summary>
		/// <returns> Equivalent <seealso cref="U_SVC_ID"/> for the value of <seealso cref="svcid"/>, <seealso cref="U_SVC_ID.UNKNOWN"/> otherwise.
		///  </returns>
		public U_SVC_ID U_SVC_ID
		{
			get
			{
				if (!System.Enum.IsDefined(typeof(U_SVC_ID), svcid.intValue()))
				{
					return cloud.beans.U_SVC_ID.UNKNOWN;
				}
				return (U_SVC_ID)svcid.intValue();
			}
		}

	    public System.DateTime? ServiceBegin
	    {
	        get
	        {
		        // Only negative values mean no begin; 0 is converted like any other millisecond
		        // value.
		        return ls4ubegv < 0 ? null : new System.DateTime?(new DateTimeMillis(ls4ubegv).getDateTime());
	        }
	    }

	    public System.DateTime? ServiceEnd
	    {
	        get
	        {
				return ls4uendv < 0 ? null : new System.DateTime?(new DateTimeMillis(ls4uendv).getDateTime());
	        }
	    }

	    public bool IsValidPeriod
	    {
	        get
	        {
	            var b = ServiceBegin;
	            var e = ServiceEnd;
	            // The current time is taken in UTC, and each bound is compared against it
	            // separately.
	            var now = System.DateTime.UtcNow;

	            if (b != null)
	            {
	                // A begin later than now fails; a begin equal to now still passes.
	                if (b.Value.CompareTo(now) > 0)
	                {
	                    return false;
	                }
	            }

	            if (e != null)
	            {
	                // An end earlier than now fails; with both bounds open, the period is always
	                // valid.
	                if (e.Value.CompareTo(now) < 0)
	                {
	                    return false;
	                }
	            }

	            return true;
	        }
	    }

		public new static readonly android.os.Parcelable_Creator<S4U> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<S4U>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual S4U createFromParcel(Parcel source)
			{
				return new S4U(source);
			}

			public virtual S4U[] newArray(int size)
			{
				return new S4U[size];
			}

			public virtual Parcelable createFromParcel0(Parcel source)
			{
				return createFromParcel(source);
			}

			public virtual Parcelable[] newArray0(int size)
			{
				return newArray(size);
			}
		}
	}
}
