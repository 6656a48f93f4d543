/*
 * Holds the counts of watched, updated and duplicate products and the list of products whose
 * ingredients were updated. Every constructor also builds a lookup table from that list, keyed by
 * product id. acknowledgeIngredients removes entries from the table only, so the list stays
 * unchanged. Parcels and the SharedPreferences store therefore still contain acknowledged
 * products. Stored values are read back under the same key prefix, and any failure while reading
 * gives FoodAppConstant.ABOStatisticDummy. Equality is decided by the two counts and the table's
 * keys.
 */
using System;
using System.Text;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;
	using SharedPreferences = android.content.SharedPreferences;
	using Editor = android.content.SharedPreferences.Editor;

	using FoodAppConstant = com.selriro.brarivan.cloud.model.FoodAppConstant;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;

	/// <summary>
	/// The statistics of the watched products (ABO) as the report server gathers them: how many
	/// products are watched, how many had their ingredients updated, and the updated products
	/// (INGREDIENTUpdated) that still need an acknowledgement. Counterpart of EKSStatistics.
	/// </summary>
	public class ABOStatistics : DefaultDataBean<ABOStatistics>
	{
		/// <summary>
		/// Android uses this creator to rebuild an instance from a parcel; createFromParcel passes
		/// the parcel to the parcel constructor.
		/// </summary>
		public static readonly android.os.Parcelable_Creator<ABOStatistics> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<ABOStatistics>, Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual ABOStatistics createFromParcel(Parcel source)
			{
				return new ABOStatistics(source);
			}

			public virtual ABOStatistics[] newArray(int size)
			{
				return new ABOStatistics[size];
			}

			/// <summary>
			/// The untyped variants return the plain Parcelable types and delegate to the typed
			/// methods above.
			/// </summary>
			public virtual android.os.Parcelable createFromParcel0(Parcel source)
			{
				return createFromParcel(source);
			}

			public virtual android.os.Parcelable[] newArray0(int size)
			{
				return newArray(size);
			}
		}

		public readonly int watchedProductCount;
		public readonly int updatedProductCount;
		public readonly int duplicateProductCount;
		/// <summary>
		/// The list exactly as given; acknowledging a product does not remove it from here.
		/// </summary>
		public readonly INGREDIENTUpdated[] ingredientsUpdatedList;

		/// <summary>
		/// Only pending acknowledgements: product id to update, reduced by acknowledgeIngredients.
		/// </summary>
		private readonly Hashtable<BigDecimal, INGREDIENTUpdated> ingredientsUpdatedTable;

		/// <summary>
		/// Used when restoring from preferences, so that the stored BeanStmp replaces the one the
		/// other constructor leaves.
		/// </summary>
		private ABOStatistics(long beanStmp, int watchedProductCount, int updatedProductCount, int duplicateProductCount, INGREDIENTUpdated[] ingredientsUpdated) : this(watchedProductCount, updatedProductCount, duplicateProductCount, ingredientsUpdated)
		{
			BeanStmp = beanStmp;
		}

		public ABOStatistics(int watchedProductCount, int updatedProductCount, int duplicateProductCount, INGREDIENTUpdated[] ingredientsUpdated)
		{
			this.watchedProductCount = watchedProductCount;
			this.updatedProductCount = updatedProductCount;
			this.duplicateProductCount = duplicateProductCount;
			this.ingredientsUpdatedList = ingredientsUpdated;

			this.ingredientsUpdatedTable = new Hashtable<BigDecimal, INGREDIENTUpdated>();
			// The list must not be null, because the foreach over a null array throws a
			// NullReferenceException.
			initIngredientsUpdatedTable(this.ingredientsUpdatedTable, ingredientsUpdatedList);
		}

		public ABOStatistics(Parcel @in) : base(@in)
		{
			watchedProductCount = @in.readInt();
			updatedProductCount = @in.readInt();
			duplicateProductCount = @in.readInt();
			// The read order must match writeToParcel: base fields, the three counts, then the
			// typed array.
			ingredientsUpdatedList = (INGREDIENTUpdated[]) @in.createTypedArray(INGREDIENTUpdated.CREATOR);

			this.ingredientsUpdatedTable = new Hashtable<BigDecimal, INGREDIENTUpdated>();
			initIngredientsUpdatedTable(this.ingredientsUpdatedTable, ingredientsUpdatedList);
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeInt(watchedProductCount);
			dest.writeInt(updatedProductCount);
			dest.writeInt(duplicateProductCount);
			dest.writeTypedArray(ingredientsUpdatedList, 0);
		}

		/// <summary>
		/// When two entries share a prdId, the later one overwrites the earlier one, so the table
		/// can be smaller than the list.
		/// </summary>
		private static void initIngredientsUpdatedTable(Hashtable<BigDecimal, INGREDIENTUpdated> updatedTable, INGREDIENTUpdated[] ingredientsUpdatedList)
		{
			foreach (INGREDIENTUpdated iu in ingredientsUpdatedList)
			{
				updatedTable[iu.prdId] = iu;
			}
		}

		/// <summary>
		/// The age of the most recent ingredient update; the current time when there is none.
		/// </summary>
		public virtual long MinAgeInMillis
		{
			get
			{
				// Starts at the current Unix time in milliseconds, so any smaller age replaces it.
				// For ages 5000 and 200 the result is 200.
				long minage = DateTimeHelperClass.CurrentUnixTimeMillis();
				foreach (INGREDIENTUpdated iu in ingredientsUpdatedList)
				{
					minage = Math.Min(iu.AgeInMillis, minage);
				}
				return minage;
			}
		}

		/// <summary>
		/// True when the ingredients of the article's product were updated and not yet acknowledged.
		/// </summary>
		public virtual bool needsAcknowledgement(BrarivanArticle article)
		{
			if (article == null)
			{
				return false;
			}
			// An article whose product id string makeId cannot turn into an id needs no
			// acknowledgement.
			BigDecimal prdId = FoodAppUtils.makeId(article.PrdIdStr);
			if (prdId == null)
			{
				return false;
			}
			// Checks the table, not the list, so a product that has been acknowledged returns
			// false.
			return ingredientsUpdatedTable.ContainsKey(prdId);
		}

		/// <summary>
		/// The ingredient update of the product is acknowledged: it no longer needs one.
		/// </summary>
		public virtual void acknowledgeIngredients(PRD aprd)
		{
			if (aprd == null)
			{
				return;
			}
			BigDecimal prdId = FoodAppUtils.makeId(aprd.PrdIdStr);
			if (prdId == null)
			{
				return;
			}
			// Only the table changes; the list, and therefore putPreferences and writeToParcel,
			// still include the product.
			ingredientsUpdatedTable.Remove(prdId);
		}

		public virtual void putPreferences(SharedPreferences prefs, string keyprefix)
		{
			// Every key is the prefix plus a fixed suffix, e.g. prefix "abo" gives "abo.beanStmp".
			// All keys are written in one commit at the end.
			Editor edit = prefs.edit();
			edit.putInt(keyprefix + ".watchedProductCount", watchedProductCount);
			edit.putInt(keyprefix + ".updatedProductCount", updatedProductCount);
			edit.putInt(keyprefix + ".duplicateProductCount", duplicateProductCount);
			edit.putLong(keyprefix + ".beanStmp", BeanStmp);

			J2CVector<string> prdIds = new J2CVector<string>();
			J2CVector<string> ages = new J2CVector<string>();

			foreach (INGREDIENTUpdated iu in ingredientsUpdatedList)
			{
				// Element 0 is the product id and element 1 the age. They go into two parallel
				// lists, so index i in both refers to the same product.
				string[] s = iu.toSerializedString();
				prdIds.Add(s[0]);
				ages.Add(s[1]);
			}

			putPreferences(edit, keyprefix + ".ingredientsUpdated.prdIds", prdIds);
			putPreferences(edit, keyprefix + ".ingredientsUpdated.ages", ages);

			edit.commit();
		}

		public static ABOStatistics instanceFromPreferences(SharedPreferences prefs, string keyprefix)
		{
			try
			{
				// Any exception, such as an unparsable entry or fewer ages than ids, makes the
				// caller fall back to the dummy instance.
				return instanceFromPreferences0(prefs, keyprefix);
			}
			catch (Exception)
			{
			}
			return FoodAppConstant.ABOStatisticDummy;
		}

		private static ABOStatistics instanceFromPreferences0(SharedPreferences prefs, string keyprefix)
		{
			// Missing counts read back as -1, and a missing stamp becomes the current time.
			int watchedProductCount = prefs.getInt(keyprefix + ".watchedProductCount", -1);
			int updatedProductCount = prefs.getInt(keyprefix + ".updatedProductCount", -1);
			int duplicateProductCount = prefs.getInt(keyprefix + ".duplicateProductCount", -1);
			long beanStmp = prefs.getLong(keyprefix + ".beanStmp", DateTimeHelperClass.CurrentUnixTimeMillis());

			// A missing key gives "", which yields empty arrays and so no updated products.
			string[] prdIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".ingredientsUpdated.prdIds", ""));
			string[] ages = createStringArrayFromPreference(prefs.getString(keyprefix + ".ingredientsUpdated.ages", ""));

			J2CVector<INGREDIENTUpdated> temp = new J2CVector<INGREDIENTUpdated>();
			// The loop runs over prdIds.Length; if ages has fewer entries, the index throws and
			// instanceFromPreferences returns the dummy.
			for (int i = 0; i < prdIds.Length; i++)
			{
				temp.Add(INGREDIENTUpdated.fromSerializedString(new string[] {prdIds[i], ages[i]}, 0));
			}

			return new ABOStatistics(beanStmp, watchedProductCount, updatedProductCount, duplicateProductCount, temp.ToArray());
		}

		/// <summary>
		/// Reverses the joining helper below: splits at ';' and turns each "{#003B}" back into ';'.
		/// </summary>
		private static string[] createStringArrayFromPreference(string flattenedString)
		{
			StringTokenizer stk = new StringTokenizer(flattenedString, ";");
			J2CVector<string> result = new J2CVector<string>();
			while (stk.hasMoreTokens())
			{
				result.Add(stk.nextToken().Replace("{#003B}", ";"));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Joins the values with ';' after escaping each ';' as "{#003B}". For example, ["1;2","3"]
		/// becomes "1{#003B}2;3".
		/// </summary>
		private static void putPreferences(Editor edit, string key, J2CList<string> values)
		{
			StringBuilder sb = new StringBuilder(values.Count * 10);
			for (int i = 0; i < values.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(";");
				}
				sb.Append(values[i].Replace(";", "{#003B}"));
			}
			edit.putString(key, sb.ToString());
		}

		/// <summary>
		/// Built only from fields that Equals also compares, so equal objects get equal hashes. For
		/// counts 4 and 2: (31+4)*31+2 = 1087.
		/// </summary>
		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + watchedProductCount;
			result = prime * result + updatedProductCount;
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
			ABOStatistics other = (ABOStatistics) obj;
			if (watchedProductCount != other.watchedProductCount)
			{
				return false;
			}
			if (updatedProductCount != other.updatedProductCount)
			{
				return false;
			}
			// Equal sizes plus every key of other being found here means both key sets are the
			// same. The update ages and duplicateProductCount are not compared.
			if (ingredientsUpdatedTable.Count != other.ingredientsUpdatedTable.Count)
			{
				return false;
			}
			foreach (BigDecimal key in other.ingredientsUpdatedTable.Keys)
			{
				if (!ingredientsUpdatedTable.ContainsKey(key))
				{
					return false;
				}
			}
			return true;
		}

		public override string ToString()
		{
			return "ABOStatistics [watchedProductCount=" + watchedProductCount + ", updatedProductCount=" + updatedProductCount + ", duplicateProductCount=" + duplicateProductCount + "]";
		}
	}
}
