namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	/// <summary>
	/// One instance per running app process (AppInstanceSearchModel holds it). An activity saves it
	/// in its instance state; a restored copy equals the current one only in the same process,
	/// because the id is the creation time of the instance.
	/// </summary>
	public class AppInstance : DefaultDataBean<AppInstance>
	{
		public static readonly android.os.Parcelable_Creator<AppInstance> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<AppInstance>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual AppInstance createFromParcel(Parcel source)
			{
				return new AppInstance(source);
			}

			public virtual AppInstance[] newArray(int size)
			{
				return new AppInstance[size];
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

		public readonly long id;

		public AppInstance()
		{
			this.id = BeanStmp;
		}

		public AppInstance(Parcel @in) : base(@in)
		{
			id = @in.readLong();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeLong(id);
		}

		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + (int)(id ^ (long)((ulong)id >> 32));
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
			AppInstance other = (AppInstance) obj;
			return id == other.id;
		}

		public override string ToString()
		{
			return "AppInstance [id=" + id + "]";
		}
	}
}
