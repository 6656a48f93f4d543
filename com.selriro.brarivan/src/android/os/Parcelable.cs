/*
 * Objects write themselves into a Parcel, and creators rebuild them; the generic creator extends
 * the non-generic one that Parcel.createTypedArray accepts.
 */
namespace android.os
{
    public interface Parcelable
    {
        void writeToParcel(Parcel dest, int flags);

        int describeContents();
    }

    public interface Parcelable_CreatorIf
    {
        Parcelable[] newArray0(int p);
        Parcelable createFromParcel0(Parcel parcel);
    }

    public interface Parcelable_Creator<T> : Parcelable_CreatorIf
    {
        T createFromParcel(Parcel source);

        T[] newArray(int size);
    }
}
