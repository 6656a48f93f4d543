/*
 * Wraps a help or info text as a BSP item. Both public constructors give the base the same fixed
 * arguments. Each records one topic, leaves the other at its dummy value and sets a type bit that
 * IsHelp and IsInfo test. writeToParcel writes the base part and then this class's fields in an
 * order that the Parcel constructor reads back. Equality rests on uniqueId plus the base.
 */
using System;

using android.os;
using android.content;

using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;


namespace com.selriro.brarivan.cloud.beans
{
    public class BSPTHelp : BSP
    {
        public readonly long uniqueId;
        /// <summary>
        /// Bit flags tested by the Is properties: 1 for help, 2 for info. Each constructor here
        /// sets exactly one bit.
        /// </summary>
        private readonly int type;
        public readonly string message;
        public readonly FoodAppHelpTopics helptopic;
        public readonly FoodAppInfoTopics infotopic;

        public BSPTHelp(long guid, FoodAppHelpTopics atopic, string amessage) : base(-1, BigDecimal.ZERO, null, FoodAppConstant.dummyWST, null, null, null, null, null, null, null, null, null)
        {
            this.uniqueId = guid;
            this.type = 1;
            this.message = amessage;
            this.helptopic = atopic;
            this.infotopic = FoodAppInfoTopics.INFO_DUMMY;
        }

        public BSPTHelp(long guid, FoodAppInfoTopics atopic, string amessage) : base(-1, BigDecimal.ZERO, null, FoodAppConstant.dummyWST, null, null, null, null, null, null, null, null, null)
        {
            this.uniqueId = guid;
            this.type = 2;
            this.message = amessage;
            this.helptopic = FoodAppHelpTopics.HELP_DUMMY;
            this.infotopic = atopic;
        }

        /// <summary>
        /// Must read in exactly the order that writeToParcel writes. Any mismatch shifts every
        /// later read, and the enum parsing then fails or picks the wrong values.
        /// </summary>
        public BSPTHelp(Parcel @in) : base(@in)
        {
            uniqueId = @in.readLong();
            type = @in.readInt();
            message = @in.readString();
            // Enum.Parse maps the written member name back to its value. A name that is not a
            // member of the enum makes it throw ArgumentException.
            helptopic = (FoodAppHelpTopics)Enum.Parse(typeof(FoodAppHelpTopics), @in.readString());
            infotopic = (FoodAppInfoTopics)Enum.Parse(typeof(FoodAppInfoTopics), @in.readString());
        }

        public override void writeToParcel(Parcel dest, int flags)
        {
            base.writeToParcel(dest, flags);
            dest.writeLong(uniqueId);
            dest.writeInt(type);
            dest.writeString(message);
            dest.writeString(helptopic.ToString());
            dest.writeString(infotopic.ToString());
        }

        public override int GetHashCode()
        {
            int prime = 31;
            int result = 1;
            result = prime * result + base.GetHashCode();
            // Folds the 64-bit id into 32 bits. For 0x100000002 the shift gives 1, the xor gives
            // 0x100000003, and the int cast keeps 3. Because the shift is arithmetic, -1 folds to
            // -1 ^ -1 = 0.
            result = prime * result + (int)(uniqueId ^ (uniqueId >> 32));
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
            if (GetType() != obj.GetType())
            {
                return false;
            }
            BSPTHelp other = (BSPTHelp)obj;
            // Only uniqueId and the base take part, so message, type and topics are never
            // compared.
            if (uniqueId != other.uniqueId)
            {
                return false;
            }
            return base.Equals(other);
        }


        public override string getPrimarySelectionLabel(Context ctx)
        {
            // Ignores the context and returns the stored message as is.
            return message;
        }
        public static readonly Parcelable_Creator<BSPTHelp> CREATORBSPTHELP = new Parcelable_CreatorAnonymousInnerClassHelper();

        private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<BSPTHelp>, Parcelable_CreatorIf
        {
            public Parcelable_CreatorAnonymousInnerClassHelper()
            {
            }
            public virtual BSPTHelp createFromParcel(Parcel source)
            {
                return new BSPTHelp(source);
            }
            public virtual BSPTHelp[] newArray(int size)
            {
                return new BSPTHelp[size];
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

        public override bool RemarkOrHeader { get { return true; } }
        public override bool IsHelp { get { return (type & 1) != 0; } }
        public override bool IsInfo { get { return (type & 2) != 0; } }
        /// <summary>
        /// No constructor here sets bit 4, so IsZoom is true only if a parcel carried a type value
        /// with that bit.
        /// </summary>
        public override bool IsZoom { get { return (type & 4) != 0; } }
    }
}
