/*
 * Wraps a help, info or zoom text as a WST item and lets a menu action be attached. Each of the
 * three public constructors passes the base a fixed set of arguments and stores its topic. It puts
 * dummy values in the other two topics and sets type to 1, 2 or 4. The Parcel constructor reads
 * back the base part and six fields in the order writeToParcel writes them, and CREATORWSTHELP
 * builds instances through it. Equals and GetHashCode depend only on uniqueId and the base.
 */
using System;

using android.os;
using android.content;

using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.beans
{
    public class WSTHelp : WST
    {
        public readonly long uniqueId;
        /// <summary>
        /// Bit flags: 1 for help, 2 for info, 4 for zoom. Each Is property tests one bit, so type 4
        /// gives IsZoom true and the other two false.
        /// </summary>
        private readonly int type;
        public readonly string message;
        public readonly FoodAppHelpTopics helptopic;
        public readonly FoodAppInfoTopics infotopic;
        public readonly FoodAppZoomTopics zoomtopic;

        /// <summary>
        /// Not parcelled and not part of equality, so a copy built from a parcel starts with it
        /// null.
        /// </summary>
        public IFoodAppMenueAction MenueAction { set; get; }

        public WSTHelp(long guid, FoodAppHelpTopics atopic, string amessage) : base(BigDecimal.ZERO, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, -1)
        {
            this.uniqueId = guid;
            this.type = 1;
            this.message = amessage;
            this.helptopic = atopic;
            this.infotopic = FoodAppInfoTopics.INFO_DUMMY;
            this.zoomtopic = FoodAppZoomTopics.ZOOM_DUMMY;
        }
        public WSTHelp(long guid, FoodAppInfoTopics atopic, string amessage) : base(BigDecimal.ZERO, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, -1)
        {
            this.uniqueId = guid;
            this.type = 2;
            this.message = amessage;
            this.helptopic = FoodAppHelpTopics.HELP_DUMMY;
            this.infotopic = atopic;
            this.zoomtopic = FoodAppZoomTopics.ZOOM_DUMMY;
        }
        public WSTHelp(long guid, FoodAppZoomTopics atopic, string amessage) : base(BigDecimal.ZERO, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, -1)
        {
            this.uniqueId = guid;
            this.type = 4;
            this.message = amessage;
            this.helptopic = FoodAppHelpTopics.HELP_DUMMY;
            this.infotopic = FoodAppInfoTopics.INFO_DUMMY;
            this.zoomtopic = atopic;
        }

        public WSTHelp(Parcel @in) : base(@in)
        {
            uniqueId = @in.readLong();
            type = @in.readInt();
            message = @in.readString();
            // Enum.Parse maps the written name back to its value. An unknown name throws
            // ArgumentException, and a null string throws ArgumentNullException.
            helptopic = (FoodAppHelpTopics)Enum.Parse(typeof(FoodAppHelpTopics), @in.readString());
            infotopic = (FoodAppInfoTopics)Enum.Parse(typeof(FoodAppInfoTopics), @in.readString());
            zoomtopic = (FoodAppZoomTopics)Enum.Parse(typeof(FoodAppZoomTopics), @in.readString());
        }

        public override void writeToParcel(Parcel dest, int flags)
        {
            // The base part goes first so that the reads stay aligned with the base(@in) call,
            // which runs before the Parcel constructor's own body.
            base.writeToParcel(dest, flags);
            dest.writeLong(uniqueId);
            dest.writeInt(type);
            dest.writeString(message);
            dest.writeString(helptopic.ToString());
            dest.writeString(infotopic.ToString());
            dest.writeString(zoomtopic.ToString());
        }

        public override int GetHashCode()
        {
            int prime = 31;
            int result = 1;
            result = prime * result + base.GetHashCode();
            // Mixes the high half of the id into the low half before the int cast drops the high
            // bits. For 0x300000001 the shift gives 3, the xor gives 0x300000002, and the cast
            // keeps 2.
            result = prime * result + (int)(uniqueId ^ (uniqueId >> 32));
            return result;
        }

        public override bool Equals(object obj)
        {
            // The same reference counts as equal at once, without comparing any fields.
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
            WSTHelp other = (WSTHelp)obj;
            // Different ids decide inequality without calling the base. Message and topics never
            // take part.
            if (uniqueId != other.uniqueId)
            {
                return false;
            }
            return base.Equals(other);
        }


        public override string getPrimarySelectionLabel(Context ctx)
        {
            // The context is unused, and the label is the message as stored.
            return message;
        }

        public static readonly Parcelable_Creator<WSTHelp> CREATORWSTHELP = new Parcelable_CreatorAnonymousInnerClassHelper();

        private class Parcelable_CreatorAnonymousInnerClassHelper : Parcelable_Creator<WSTHelp>, Parcelable_CreatorIf
        {
            public Parcelable_CreatorAnonymousInnerClassHelper()
            {
            }
            public virtual WSTHelp createFromParcel(Parcel source)
            {
                return new WSTHelp(source);
            }
            public virtual WSTHelp[] newArray(int size)
            {
                return new WSTHelp[size];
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
        /// Always true for every WSTHelp, whatever its type.
        /// </summary>
        public override bool RemarkOrHeader { get { return true; } }
        public override bool IsHelp { get { return (type & 1) != 0; } }
        public override bool IsInfo { get { return (type & 2) != 0; } }
        public override bool IsZoom { get { return (type & 4) != 0; } }
    }
}
