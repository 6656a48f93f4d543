/*
 * Holds a client's login data (user, password, encryption flag, host) together with person names,
 * a service list and two BigDecimal ids, and implements Parcelable so it can travel between
 * Android components. Equality and hashing use only host and user name, with the user name
 * compared case-insensitively.
 */
using System;

namespace com.selriro.brarivan.app.model
{
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;

	using S4U = com.selriro.brarivan.cloud.beans.S4U;
	using U_SVC_ID = com.selriro.brarivan.cloud.beans.U_SVC_ID;
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	/// <summary>
	/// This class provides client-side user-authentication data. This class is
	/// Parcelable.<br/>
	/// </summary>
	/// <seealso cref= Parcelable </seealso>
	public class UserCredentials : Parcelable
	{
        /// <summary>
        /// Android uses CREATOR to rebuild instances and arrays from a Parcel; the "0" methods
        /// forward the untyped calls to the typed ones.
        /// </summary>
        public static readonly android.os.Parcelable_Creator<UserCredentials> CREATOR  = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<UserCredentials>, android.os.Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual UserCredentials createFromParcel(Parcel source)
			{
				return new UserCredentials(source);
			}

			public virtual UserCredentials[] newArray(int size)
			{
				return new UserCredentials[size];
			}

            public virtual Parcelable createFromParcel0(android.os.Parcel source)
			{
				return createFromParcel(source);
			}

			public virtual Parcelable[] newArray0(int size)
			{
				return newArray(size);
			}
		}


		public readonly string usr;
		public readonly string pwd;
		public readonly bool encryptedpwd;
		public readonly string host;
		private string perFirst;
		private string perLast;
		private S4U[] s4us;
		private BigDecimal usr_id;
		private BigDecimal qll_id;

		public UserCredentials(string usr, string pwd, bool encrypted, string host)
		{
			// Null user and host are stored as empty strings, and both ids start at ZERO.
			this.usr = (usr == null) ? "" : usr;
			this.pwd = pwd;
			this.encryptedpwd = encrypted;
			this.host = (host == null) ? "" : host;
			this.usr_id = BigDecimal.ZERO;
			this.qll_id = BigDecimal.ZERO;
		}

		/// <summary>
		/// Fields are read in exactly the order writeToParcel writes them; changing one side
		/// without the other corrupts every later field.
		/// </summary>
		public UserCredentials(Parcel @in)
		{
			usr = @in.readString();
			pwd = @in.readString();
			// The flag travels as a one-element boolean array, and element 0 is read back.
			encryptedpwd = @in.createBooleanArray()[0];
			host = @in.readString();
			perFirst = @in.readString();
			perLast = @in.readString();
			s4us = (S4U[])@in.createTypedArray(S4U.CREATOR);
			// The ids travel as plain decimal strings, written by toPlainString and parsed back
			// here.
			usr_id = new BigDecimal(@in.readString());
			qll_id = new BigDecimal(@in.readString());
		}

		public virtual void writeToParcel(Parcel dest, int flags)
		{
			dest.writeString(usr);
			dest.writeString(pwd);
			dest.writeBooleanArray(new bool[]{encryptedpwd});
			dest.writeString(host);
			dest.writeString(perFirst);
			dest.writeString(perLast);
			dest.writeTypedArray(s4us, 0);
			dest.writeString(usr_id.toPlainString());
			dest.writeString(qll_id.toPlainString());
		}

		public virtual int describeContents()
		{
			return 0;
		}

		/// <summary>
		/// Consistent with Equals: the user name is hashed with OrdinalIgnoreCase, so "Bob" and
		/// "BOB" at the same host give the same hash, 31 * (31 + hostHash) + userHash.
		/// </summary>
		public override int GetHashCode()
		{
			const int prime = 31;
			int result = 1;
			result = prime * result + ((host == null) ? 0 : host.GetHashCode());
			result = prime * result + ((usr == null) ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(usr));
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
			// Requires the exact same runtime type, so an instance of a subclass never equals a
			// UserCredentials.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			UserCredentials other = (UserCredentials) obj;
			if (host == null)
			{
				if (other.host != null)
				{
					return false;
				}
			}
			else if (!host.Equals(other.host))
			{
				return false;
			}
			if (usr == null)
			{
				if (other.usr != null)
				{
					return false;
				}
			}
			else if (!usr.Equals(other.usr, StringComparison.OrdinalIgnoreCase))
			{
				return false;
			}
			return true;
		}

		public virtual string PerFirst
		{
			get
			{
				return perFirst;
			}
			set
			{
				this.perFirst = value;
			}
		}


		public virtual string PerLast
		{
			get
			{
				return perLast;
			}
			set
			{
				this.perLast = value;
			}
		}


		public override string ToString()
		{
			return "UserCredentials [usr=" + usr + ", host=" + host + ", perFirst=" + perFirst + ", perLast=" + perLast + "]";
		}

		/// <summary>
		/// Linear scan that returns the first non-null entry whose U_SVC_ID is == asvcid; returns
		/// null when no list is set or nothing matches.
		/// </summary>
		public S4U getService4Usr(U_SVC_ID asvcid)
		{
			if (s4us == null)
			{
				return null;
			}
			for (int s = 0;s < s4us.Length;s++)
			{
				if (s4us[s] != null && s4us[s].U_SVC_ID == asvcid)
				{
					return s4us[s];
				}
			}
			return null;
		}

		public S4U[] Services4Usr
		{
			// Stores the given array as is; getService4Usr searches it.
			set
			{
				this.s4us = value;
			}
		}

		public BigDecimal USR_ID
		{
			get
			{
				return usr_id;
			}
			set
			{
				// A null assignment is ignored and the previous value is kept.
				if (value == null)
				{
					return;
				}
				this.usr_id = value;
			}
		}


		public BigDecimal QLL_ID
		{
			get
			{
				return qll_id;
			}
			set
			{
				// Same rule as USR_ID: null is ignored.
				if (value == null)
				{
					return;
				}
				this.qll_id = value;
			}
		}
	}


}
