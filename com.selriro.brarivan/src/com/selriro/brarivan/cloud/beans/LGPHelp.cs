/*
 * Describes a help, info or zoom row shown as a remark or header among LGP rows, carrying a
 * message and the topic it refers to. Each constructor fixes type to one bean flag and sets the
 * other two topics to their dummy values. Each also builds the LGP base with a zero id and
 * FoodAppConstant.dummyWST. Identity comes from uniqueId together with the base class's own
 * equality.
 */
using System;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.beans
{

	using Context = android.content.Context;
	using Parcel = android.os.Parcel;
	using Parcelable = android.os.Parcelable;

	using FoodAppHelpTopics = com.selriro.brarivan.cloud.model.FoodAppHelpTopics;
	using FoodAppInfoTopics = com.selriro.brarivan.cloud.model.FoodAppInfoTopics;
	using FoodAppZoomTopics = com.selriro.brarivan.cloud.model.FoodAppZoomTopics;
	using IFoodAppMenueAction = com.selriro.brarivan.cloud.model.IFoodAppMenueAction;
	using FoodAppConstant = com.selriro.brarivan.cloud.model.FoodAppConstant;

	public class LGPHelp : LGP
	{
		public readonly long uniqueId;
		/// <summary>
		/// The constructors set exactly one of HELP_BEAN, INFO_BEAN or ZOOM_BEAN here; IsHelp,
		/// IsInfo and IsZoom test it bit by bit.
		/// </summary>
		private readonly int type;

		public readonly string message;
		public readonly FoodAppHelpTopics helptopic;
		public readonly FoodAppInfoTopics infotopic;
		public readonly FoodAppZoomTopics zoomtopic;

		public IFoodAppMenueAction MenueAction {get;set;}

		public LGPHelp(long guid, FoodAppHelpTopics atopic, string amessage) : base(BigDecimal.ZERO, null, null, FoodAppConstant.dummyWST, null, null, null, null, null, null, -1, null)
		{
			uniqueId = guid;
			type = HELP_BEAN;
			message = amessage;
			helptopic = atopic;
			infotopic = FoodAppInfoTopics.INFO_DUMMY;
			zoomtopic = FoodAppZoomTopics.ZOOM_DUMMY;
		}

		public LGPHelp(long guid, FoodAppInfoTopics atopic, string amessage) : base(BigDecimal.ZERO, null, null, FoodAppConstant.dummyWST, null, null, null, null, null, null, -1, null)
		{
			uniqueId = guid;
			type = INFO_BEAN;
			message = amessage;
			helptopic = FoodAppHelpTopics.HELP_DUMMY;
			infotopic = atopic;
			zoomtopic = FoodAppZoomTopics.ZOOM_DUMMY;
		}

		public LGPHelp(long guid, FoodAppZoomTopics atopic, string amessage) : base(BigDecimal.ZERO, null, null, FoodAppConstant.dummyWST, null, null, null, null, null, null, -1, null)
		{
			uniqueId = guid;
			type = ZOOM_BEAN;
			message = amessage;
			helptopic = FoodAppHelpTopics.HELP_DUMMY;
			infotopic = FoodAppInfoTopics.INFO_DUMMY;
			zoomtopic = atopic;
		}



		/// <summary>
		/// Topics travel as enum member names, so every name read must exist in its enum;
		/// Enum.Parse throws on an unknown name.
		/// </summary>
		public LGPHelp(Parcel @in) : base(@in)
		{
			uniqueId = @in.readLong();
			type = @in.readInt();
			message = @in.readString();
			helptopic = (FoodAppHelpTopics) Enum.Parse(typeof(FoodAppHelpTopics), @in.readString());
			infotopic = (FoodAppInfoTopics) Enum.Parse(typeof(FoodAppInfoTopics), @in.readString());
			zoomtopic = (FoodAppZoomTopics) Enum.Parse(typeof(FoodAppZoomTopics), @in.readString());
		}

		/// <summary>
		/// Base fields go first, then these in the order the Parcel constructor reads them.
		/// </summary>
		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeLong(uniqueId);
			dest.writeInt(type);
			dest.writeString(message);
			dest.writeString(helptopic.ToString());
			dest.writeString(infotopic.ToString());
			dest.writeString(zoomtopic.ToString());
		}

		public static readonly android.os.Parcelable_Creator<LGPHelp> CREATORLGPHELP = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<LGPHelp>
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual LGPHelp createFromParcel(Parcel source)
			{
				return new LGPHelp(source);
			}

			public virtual LGPHelp[] newArray(int size)
			{
				return new LGPHelp[size];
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

		/// <summary>
		/// Folds the 64-bit uniqueId into an int by xoring its high half onto its low half, then
		/// combines that with the base hash. For example, 0x100000002 gives 0x100000003, whose low
		/// 32 bits are 3.
		/// </summary>
		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + base.GetHashCode();
			result = prime * result + (int)(uniqueId ^ (long)((ulong)uniqueId >> 32));
			return result;
		}

		/// <summary>
		/// Rows are equal only with the same runtime type, the same uniqueId and equality in the
		/// base LGP.
		/// </summary>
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
			LGPHelp other = (LGPHelp) obj;
			if (uniqueId != other.uniqueId)
			{
				return false;
			}
			return base.Equals(other);
		}


		public override string getPrimarySelectionLabel(Context ctx)
		{
			return this.message;
		}

		/// <summary>
		/// Always true here, whereas DefaultArticleBean's default is false.
		/// </summary>
		public override bool RemarkOrHeader
		{
			get
			{
				return true;
			}
		}

		public override bool IsHelp
		{
			get
			{
				return (type & HELP_BEAN) != 0;
			}
		}

		public override bool IsInfo
		{
			get
			{
				return (type & INFO_BEAN) != 0;
			}
		}

		public override bool IsZoom
		{
			get
			{
				return (type & ZOOM_BEAN) != 0;
			}
		}

	}
}
