/*
 * Records a product id with an age in milliseconds and reports that age as it grows with the
 * clock. The stored age is taken relative to BeanStmp from the base bean, so AgeInMillis adds the
 * time passed since that stamp. Instances move through a Parcel in prdId, age order, or through a
 * two-element string array made by toSerializedString and read back by fromSerializedString.
 * Equality and hashing use prdId alone.
 */
using System;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.beans
{

	using Parcel = android.os.Parcel;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;

	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;

	public class INGREDIENTUpdated : DefaultDataBean<INGREDIENTUpdated>
	{
		public static readonly android.os.Parcelable_Creator<INGREDIENTUpdated> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<INGREDIENTUpdated>, android.os.Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual INGREDIENTUpdated createFromParcel(Parcel source)
			{
				return new INGREDIENTUpdated(source);
			}

			public virtual INGREDIENTUpdated[] newArray(int size)
			{
				return new INGREDIENTUpdated[size];
			}
			public virtual android.os.Parcelable createFromParcel0(Parcel source)
			{
					return createFromParcel(source);
			}
			public virtual android.os.Parcelable[] newArray0(int size)
			{
					return newArray(size);
			}
		}

		public readonly BigDecimal prdId;
		private readonly long ageInMillis;

		/// <summary>
		/// A null prdId becomes BigDecimal.ZERO, so prdId is never null after this constructor.
		/// </summary>
		public INGREDIENTUpdated(BigDecimal prdId, long age)
		{
			this.prdId = prdId == null ? BigDecimal.ZERO : prdId;
			this.ageInMillis = age;
		}

		public INGREDIENTUpdated(Parcel @in) : base(@in)
		{
			prdId = new BigDecimal(@in.readString());
			ageInMillis = @in.readLong();
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeString(prdId.toPlainString());
			dest.writeLong(ageInMillis);
		}

		/// <summary>
		/// Writes the raw stored age, not AgeInMillis, so elapsed time since BeanStmp is not
		/// included in the text.
		/// </summary>
		public virtual string[] toSerializedString()
		{
			return new string[]{prdId.toPlainString(), ConvertX.ToString(ageInMillis)};
		}

		/// <summary>
		/// Expects at least two elements: the id text and the age text. The age text is passed to
		/// FoodAppUtils.makeLong together with stmp.
		/// </summary>
		public static INGREDIENTUpdated fromSerializedString(string[] flattenedString, long stmp)
		{
			return new INGREDIENTUpdated(FoodAppUtils.makeId(flattenedString[0]), FoodAppUtils.makeLong(flattenedString[1], stmp));
		}

		public override int GetHashCode()
		{
			const int prime = 31;
			int result = 1;
			result = prime * result + ((prdId == null) ? 0 : prdId.GetHashCode());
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
			INGREDIENTUpdated other = (INGREDIENTUpdated) obj;
			if (prdId == null)
			{
				if (other.prdId != null)
				{
					return false;
				}
			}
			else if (!prdId.Equals(other.prdId))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Converts the live AgeInMillis, not the stored age, through FoodAppUtils.getAgeInDays.
		/// </summary>
		public virtual int AgeInDays
		{
			get
			{
				return FoodAppUtils.getAgeInDays(AgeInMillis);
			}
		}


		public override string ToString()
		{
			return "INGREDIENTUpdated [prdId=" + prdId + ", ageInDays=" + AgeInDays + "]";
		}

		/// <summary>
		/// Example: a stored age of 1000 ms with BeanStmp set 5000 ms ago gives 1000 + 5000 = 6000
		/// ms.
		/// </summary>
		public virtual long AgeInMillis
		{
			get
			{
				return ageInMillis + (DateTimeHelperClass.CurrentUnixTimeMillis() - BeanStmp);
			}
		}
	}
}
