/*
 * Holds a snapshot of three article counters together with a list of WSTPRSEUpdated records and
 * EKL records, and answers per-article lookups from it. Both public constructors build two hash
 * tables from the arrays: EKL id to its updatedWSTPRSEs count, and wstId to its WSTPRSEUpdated
 * record. The get...4Article methods and Equals read those tables. The object moves between
 * components as a Parcel, written and read field by field in one fixed order. It is stored in
 * SharedPreferences as one key per scalar and one semicolon-joined string per record field, and
 * instanceFromPreferences rebuilds it from those keys.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.selriro.brarivan.j2pcl;
using com.selriro.brarivan.j2pcl.math;
using com.selriro.brarivan.j2pcl.util;

namespace com.selriro.brarivan.cloud.beans
{
	using Parcel = android.os.Parcel;
	using android.os;
	using Parcelable_CreatorIf = android.os.Parcelable_CreatorIf;
	using SharedPreferences = android.content.SharedPreferences;
	using Editor = android.content.SharedPreferences.Editor;

	using FoodAppConstant = com.selriro.brarivan.cloud.model.FoodAppConstant;
	using FoodAppUtils = com.selriro.brarivan.cloud.model.FoodAppUtils;

	public class EKSStatistics : DefaultDataBean<EKSStatistics>
	{
		public static readonly android.os.Parcelable_Creator<EKSStatistics> CREATOR = new Parcelable_CreatorAnonymousInnerClassHelper();

		/// <summary>
		/// Parcel factory for this type; the ...0 methods return the same results typed as the base
		/// Parcelable types.
		/// </summary>
		private class Parcelable_CreatorAnonymousInnerClassHelper : android.os.Parcelable_Creator<EKSStatistics>, android.os.Parcelable_CreatorIf
		{
			public Parcelable_CreatorAnonymousInnerClassHelper()
			{
			}

			public virtual EKSStatistics createFromParcel(Parcel source)
			{
				return new EKSStatistics(source);
			}

			public virtual EKSStatistics[] newArray(int size)
			{
				return new EKSStatistics[size];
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

		public readonly int watchedArticleCount;
		public readonly int updatedArticleCount;
		public readonly int duplicateArticleCount;
		public readonly WSTPRSEUpdated[] wstPrseUpdatedList;
		public readonly BigDecimal wstPrseUpdatedEKLId;
		public readonly EKL[] wstPrseUpdatedEKLs;

		/// <summary>
		/// Maps each EKL id to its updatedWSTPRSEs value; read by getUpdatedEKPCount4EKL and
		/// compared by key in Equals.
		/// </summary>
		private readonly Hashtable<BigDecimal, int?> eklTable;
		/// <summary>
		/// Maps wstId to its record. removeWST can shrink this table while wstPrseUpdatedList stays
		/// unchanged.
		/// </summary>
		private readonly Hashtable<BigDecimal, WSTPRSEUpdated> wstPrseUpdatedTable;

		/// <summary>
		/// Used only when loading from preferences, so the restored object keeps the stored
		/// BeanStmp instead of the one set by the base bean.
		/// </summary>
		private EKSStatistics(long beanStmp, int watchedArticleCount, int updatedArticleCount, int duplicateArticleCount, WSTPRSEUpdated[] wstPrseUpdated, BigDecimal wstPrseEKLId, EKL[] ekllist) : this(watchedArticleCount, updatedArticleCount, duplicateArticleCount, wstPrseUpdated, wstPrseEKLId, ekllist)
		{
			BeanStmp = beanStmp;
		}

		public EKSStatistics(int watchedArticleCount, int updatedArticleCount, int duplicateArticleCount, WSTPRSEUpdated[] wstPrseUpdated, BigDecimal wstPrseEKLId, EKL[] ekllist)
		{
			this.watchedArticleCount = watchedArticleCount;
			this.updatedArticleCount = updatedArticleCount;
			this.duplicateArticleCount = duplicateArticleCount;
			this.wstPrseUpdatedList = wstPrseUpdated;
			this.wstPrseUpdatedEKLId = wstPrseEKLId;
			this.wstPrseUpdatedEKLs = ekllist;

			this.eklTable = new Hashtable<BigDecimal, int?>();
			this.wstPrseUpdatedTable = new Hashtable<BigDecimal, WSTPRSEUpdated>();

			initEklTable(this.eklTable, ekllist);
			initWSTPrseUpdatedTable(this.wstPrseUpdatedTable, wstPrseUpdatedList);
		}

		/// <summary>
		/// Reads fields in exactly the order writeToParcel writes them, after the base bean's own
		/// fields; any change to one side must be made on the other. The lookup tables are not
		/// parcelled but rebuilt from the two arrays.
		/// </summary>
		public EKSStatistics(Parcel @in) : base(@in)
		{
			watchedArticleCount = @in.readInt();
			updatedArticleCount = @in.readInt();
			duplicateArticleCount = @in.readInt();
			wstPrseUpdatedList = (WSTPRSEUpdated[]) @in.createTypedArray(WSTPRSEUpdated.CREATOR);
			wstPrseUpdatedEKLId = new BigDecimal(@in.readString());
			wstPrseUpdatedEKLs = (EKL[]) @in.createTypedArray(EKL.CREATOR);

			this.eklTable = new Hashtable<BigDecimal, int?>();
			this.wstPrseUpdatedTable = new Hashtable<BigDecimal, WSTPRSEUpdated>();

			initEklTable(this.eklTable, wstPrseUpdatedEKLs);
			initWSTPrseUpdatedTable(this.wstPrseUpdatedTable, wstPrseUpdatedList);
		}

		public override void writeToParcel(Parcel dest, int flags)
		{
			base.writeToParcel(dest, flags);
			dest.writeInt(watchedArticleCount);
			dest.writeInt(updatedArticleCount);
			dest.writeInt(duplicateArticleCount);
			dest.writeTypedArray(wstPrseUpdatedList, 0);
			// toPlainString keeps the id free of exponent notation, so the BigDecimal string
			// constructor on the reading side gets it back unchanged.
			dest.writeString(wstPrseUpdatedEKLId.toPlainString());
			dest.writeTypedArray(wstPrseUpdatedEKLs, 0);
		}

		/// <summary>
		/// Each record overwrites any earlier one with the same wstId, so for duplicate ids the
		/// last record in the array wins.
		/// </summary>
		private static void initWSTPrseUpdatedTable(Hashtable<BigDecimal, WSTPRSEUpdated> updatedTable, WSTPRSEUpdated[] wstPrseUpdatedList)
		{
			foreach (WSTPRSEUpdated wp in wstPrseUpdatedList)
			{
				updatedTable[wp.wstId] = wp;
			}
		}

		/// <summary>
		/// As with the WST table, a later EKL with the same id replaces an earlier one.
		/// </summary>
		private static void initEklTable(Hashtable<BigDecimal, int?> eklTable, EKL[] eklUpdatedList)
		{
			foreach (EKL s in eklUpdatedList)
			{
				eklTable[s.id] = s.updatedWSTPRSEs;
			}
		}

		/// <summary>
		/// Returns -1 when the EKL id has no entry in the table.
		/// </summary>
		public virtual int getUpdatedEKPCount4EKL(EKL s)
		{
			int? child = eklTable[s.id];
			return child == null ? -1 : child.Value;
		}

		/// <summary>
		/// Returns 0.0 when no record exists for the WST id.
		/// </summary>
		private double? getDiff4WST(WST s)
		{
			WSTPRSEUpdated u = wstPrseUpdatedTable[s.id];
			if (u == null)
			{
				return 0.0;
			}
			return u.PrseDiff;
		}

		private double? getIst4Diff4WST(WST s)
		{
			WSTPRSEUpdated u = wstPrseUpdatedTable[s.id];
			if (u == null)
			{
				return 0.0;
			}
			return u.PrseIst;
		}

		/// <summary>
		/// An article without a WST0 also yields 0.0, so callers cannot tell "no WST" from "no
		/// record" or a real zero difference.
		/// </summary>
		public virtual double? getDiff4Article(BrarivanArticle article)
		{
			WST wst = article.WST0;
			if (wst != null)
			{
				return getDiff4WST(wst);
			}
			return 0.0;
		}

		public virtual double? getIst4Diff4Article(BrarivanArticle article)
		{
			WST wst = article.WST0;
			if (wst != null)
			{
				return getIst4Diff4WST(wst);
			}
			return 0.0;
		}

		/// <summary>
		/// Writes every value through one editor and commits once at the end. Record fields are
		/// split into parallel lists: position i in every list belongs to the i-th record of
		/// wstPrseUpdatedList.
		/// </summary>
		public virtual void putPreferences(SharedPreferences prefs, string keyprefix)
		{
			Editor edit = prefs.edit();
			edit.putInt(keyprefix + ".watchedArticleCount", watchedArticleCount);
			edit.putInt(keyprefix + ".updatedArticleCount", updatedArticleCount);
			edit.putInt(keyprefix + ".duplicateArticleCount", duplicateArticleCount);
			edit.putLong(keyprefix + ".beanStmp", BeanStmp);
			edit.putString(keyprefix + ".wstPrseUpdatedEKLId", wstPrseUpdatedEKLId.toPlainString());

			J2CVector<string> lifIds = new J2CVector<string>();
			J2CVector<string> lfkIds = new J2CVector<string>();
			J2CVector<string> lfkNrs = new J2CVector<string>();
			J2CVector<string> wstIds = new J2CVector<string>();
			J2CVector<string> vlsIds = new J2CVector<string>();
			J2CVector<string> prseIsts = new J2CVector<string>();
			J2CVector<string> prseSollss = new J2CVector<string>();
			J2CVector<string> prseDiffs = new J2CVector<string>();
			J2CVector<string> alarmCodes = new J2CVector<string>();
			J2CVector<string> espIds = new J2CVector<string>();
			J2CVector<string> eksIds = new J2CVector<string>();
			J2CVector<string> esaMinPrzs = new J2CVector<string>();
			J2CVector<string> esaMaxPrzs = new J2CVector<string>();

			// PrseSoll and the other fields are written here, but instanceFromPreferences0 passes
			// null for three string arguments and one BigDecimal, so only these thirteen fields
			// survive a round trip.
			foreach (WSTPRSEUpdated wp in wstPrseUpdatedList)
			{
				lifIds.Add(wp.lifId.toPlainString());
				lfkIds.Add(wp.lfkId.toPlainString());
				lfkNrs.Add(wp.lfkNr);
				wstIds.Add(wp.wstId.toPlainString());
				vlsIds.Add(wp.vlsId.toPlainString());
				prseIsts.Add(ConvertX.ToString(wp.PrseIst));
				prseSollss.Add(ConvertX.ToString(wp.PrseSoll));
				prseDiffs.Add(ConvertX.ToString(wp.PrseDiff));
				alarmCodes.Add(ConvertX.ToString(wp.alarmCode));
				espIds.Add(wp.espId.toPlainString());
				eksIds.Add(wp.eksId.toPlainString());
				esaMinPrzs.Add(ConvertX.ToString(wp.esaMinPrz));
				esaMaxPrzs.Add(ConvertX.ToString(wp.esaMaxPrz));
			}

			putPreferences(edit, keyprefix + ".prseUpdated.lifIds", lifIds);
			putPreferences(edit, keyprefix + ".prseUpdated.lfkIds", lfkIds);
			putPreferences(edit, keyprefix + ".prseUpdated.lfkNrs", lfkNrs);
			putPreferences(edit, keyprefix + ".prseUpdated.wstIds", wstIds);
			putPreferences(edit, keyprefix + ".prseUpdated.vlsIds", vlsIds);
			putPreferences(edit, keyprefix + ".prseUpdated.prseIsts", prseIsts);
			putPreferences(edit, keyprefix + ".prseUpdated.prseSolls", prseSollss);
			putPreferences(edit, keyprefix + ".prseUpdated.prseDiffs", prseDiffs);
			putPreferences(edit, keyprefix + ".prseUpdated.alarmCodes", alarmCodes);
			putPreferences(edit, keyprefix + ".prseUpdated.espIds", espIds);
			putPreferences(edit, keyprefix + ".prseUpdated.eksIds", eksIds);
			putPreferences(edit, keyprefix + ".prseUpdated.esaMinPrz", esaMinPrzs);
			putPreferences(edit, keyprefix + ".prseUpdated.esaMaxPrz", esaMaxPrzs);

			J2CVector<string> eklIds = new J2CVector<string>();
			J2CVector<string> eklUpdatets = new J2CVector<string>();

			// EKL records keep only their id and updatedWSTPRSEs count in preferences; the key
			// suffix ".ekl.cl" holds the counts.
			foreach (EKL s in wstPrseUpdatedEKLs)
			{
				eklIds.Add(s.id.toPlainString());
				eklUpdatets.Add(ConvertX.ToString(s.updatedWSTPRSEs));
			}

			putPreferences(edit, keyprefix + ".prseUpdated.eklIds", eklIds);
			putPreferences(edit, keyprefix + ".prseUpdated.ekl.cl", eklUpdatets);

			edit.commit();
		}

		/// <summary>
		/// Any exception while reading, such as a malformed number or lists of unequal length,
		/// yields FoodAppConstant.EKSStatisticDummy instead of a partial object.
		/// </summary>
		public static EKSStatistics instanceFromPreferences(SharedPreferences prefs, string keyprefix)
		{
			try
			{
				return instanceFromPreferences0(prefs, keyprefix);
			}
			catch (Exception)
			{
			}
			return FoodAppConstant.EKSStatisticDummy;
		}

		private static EKSStatistics instanceFromPreferences0(SharedPreferences prefs, string keyprefix)
		{
			// Missing counters read as -1, and a missing timestamp reads as the current time.
			int watchedArticleCount = prefs.getInt(keyprefix + ".watchedArticleCount", -1);
			int updatedArticleCount = prefs.getInt(keyprefix + ".updatedArticleCount", -1);
			int duplicateArticleCount = prefs.getInt(keyprefix + ".duplicateArticleCount", -1);
			long beanStmp = prefs.getLong(keyprefix + ".beanStmp", DateTimeHelperClass.CurrentUnixTimeMillis());
			BigDecimal wstPrseUpdatedEKLId = FoodAppUtils.makeId(prefs.getString(keyprefix + ".wstPrseUpdatedEKLId", "0"));

			string[] lifIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.lifIds", ""));
			string[] lfkIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.lfkIds", ""));
			string[] lfkNrs = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.lfkNrs", ""));
			string[] wstIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.wstIds", ""));
			string[] vlsIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.vlsIds", ""));
			string[] prseIsts = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.prseIsts", ""));
			string[] prseSollss = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.prseSolls", ""));
			string[] prseDiffs = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.prseDiffs", ""));
			string[] alarmCodes = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.alarmCodes", ""));
			string[] espIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.espIds", ""));
			string[] eksIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.eksIds", ""));
			string[] esaMinPrzs = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.esaMinPrz", ""));
			string[] esaMaxPrzs = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.esaMaxPrz", ""));

			J2CVector<WSTPRSEUpdated> temp = new J2CVector<WSTPRSEUpdated>();

			// Loop length comes from lifIds alone. If any other list is shorter, indexing throws
			// and the caller returns the dummy instance.
			for (int i = 0; i < lifIds.Length; i++)
			{
				WSTPRSEUpdated wp = new WSTPRSEUpdated(FoodAppUtils.makeId(lifIds[i]), FoodAppUtils.makeId(lfkIds[i]), lfkNrs[i], FoodAppUtils.makeId(wstIds[i]), FoodAppUtils.makeId(vlsIds[i]), (string) null, (string) null, (string) null, FoodAppUtils.makeInteger(alarmCodes[i], 0), (BigDecimal) null, FoodAppUtils.makeId(espIds[i]), FoodAppUtils.makeId(eksIds[i]), FoodAppUtils.makeDouble(esaMinPrzs[i]), FoodAppUtils.makeDouble(esaMaxPrzs[i]));
				// The three Prse values are set after construction because the constructor call
				// passes null for them.
				wp.PrseIst = FoodAppUtils.makeDouble(prseIsts[i]);
				wp.PrseSoll = FoodAppUtils.makeDouble(prseSollss[i]);
				wp.PrseDiff = FoodAppUtils.makeDouble(prseDiffs[i]);
				temp.Add(wp);
			}

			string[] eklIds = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.eklIds", ""));
			string[] eklUpdated = createStringArrayFromPreference(prefs.getString(keyprefix + ".prseUpdated.ekl.cl", ""));

			J2CVector<EKL> tempEkl = new J2CVector<EKL>();

			for (int i = 0; i < eklIds.Length; i++)
			{
				tempEkl.Add(new EKL(FoodAppUtils.makeId(eklIds[i]), (string) null, (BigDecimal) null, (string) null, (string) null, (BigDecimal) null, (BigDecimal) null, (BigDecimal) null, FoodAppUtils.makeInteger(eklUpdated[i], 0), (BigDecimal) null, (BigDecimal) null, (BigDecimal) null));
			}

			return new EKSStatistics(beanStmp, watchedArticleCount, updatedArticleCount, duplicateArticleCount, temp.ToArray(), wstPrseUpdatedEKLId, tempEkl.ToArray());
		}

		/// <summary>
		/// Reverses the encoding of putPreferences: "" gives a zero-length array, otherwise the
		/// text is split on ';' and each "{#003B}" is turned back into ';'.
		/// </summary>
		private static string[] createStringArrayFromPreference(string flattenedString)
		{
			string[] parts = flattenedString.Length == 0 ? new string[0] : flattenedString.Split(';');
			J2CVector<string> result = new J2CVector<string>();
			foreach (string part in parts)
			{
				result.Add(part.Replace("{#003B}", ";"));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Joins values with ';' after replacing each ';' inside a value with "{#003B}". Example:
		/// ["a;b", "c"] becomes "a{#003B}b;c", which createStringArrayFromPreference splits back
		/// into ["a;b", "c"]. An empty list is stored as "".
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
		/// Uses only the EKL count and updatedArticleCount, both of which Equals also checks.
		/// Example: 2 EKLs and 5 updated articles give 31 * (31 * 1 + 2) + 5 = 1028.
		/// </summary>
		public override int GetHashCode()
		{
			int prime = 31;
			int result = 1;
			result = prime * result + wstPrseUpdatedEKLs.Length;
			result = prime * result + updatedArticleCount;
			return result;
		}

		/// <summary>
		/// Equal when updatedArticleCount and EKL count match and every key in the other object's
		/// two tables is also a key here; map values and the other counters are not compared.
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
			EKSStatistics other = (EKSStatistics) obj;
			if (updatedArticleCount != other.updatedArticleCount)
			{
				return false;
			}
			if (wstPrseUpdatedEKLs.Length != other.wstPrseUpdatedEKLs.Length)
			{
				return false;
			}

			foreach (BigDecimal s in other.eklTable.Keys)
			{
				if (!eklTable.ContainsKey(s))
				{
					return false;
				}
			}
			foreach (BigDecimal key in other.wstPrseUpdatedTable.Keys)
			{
				if (!wstPrseUpdatedTable.ContainsKey(key))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Appends each record flagged NotifyRequired4BelowLimt to resultlist and returns how many
		/// were appended. Reads the list, not the table, so removeWST has no effect here.
		/// </summary>
		public virtual int getBelowLimitCount(J2CList<WSTPRSEUpdated> resultlist)
		{
			int c = 0;
			foreach (WSTPRSEUpdated p in wstPrseUpdatedList)
			{
				if (p.NotifyRequired4BelowLimt)
				{
					resultlist.Add(p);
					c++;
				}
			}
			return c;
		}

		public virtual int getAboveLimitCount(J2CList<WSTPRSEUpdated> resultlist)
		{
			int c = 0;
			foreach (WSTPRSEUpdated p in wstPrseUpdatedList)
			{
				if (p.NotifyRequired4AboveLimt)
				{
					resultlist.Add(p);
					c++;
				}
			}
			return c;
		}

		public override string ToString()
		{
			return "EKSStatistics [watchedArticleCount=" + watchedArticleCount + ", updatedArticleCount=" + updatedArticleCount + ", duplicateArticleCount=" + duplicateArticleCount + "]";
		}

		/// <summary>
		/// Removes the WST only from the lookup table, so the get...4Article methods then return
		/// their no-record defaults for it. A null argument is ignored.
		/// </summary>
		public virtual void removeWST(WST awst)
		{
			if (awst == null)
			{
				return;
			}
			wstPrseUpdatedTable.Remove(awst.id);
		}

		/// <summary>
		/// Returns null when the WST id has no record.
		/// </summary>
		private string getLFKNr4WST(WST s)
		{
			WSTPRSEUpdated u = wstPrseUpdatedTable[s.id];
			if (u == null)
			{
				return null;
			}
			return u.lfkNr;
		}

		/// <summary>
		/// Returns null both for an article without a WST0 and for a WST with no record.
		/// </summary>
		public string getLFKNr4Article(BrarivanArticle article)
		{
			WST wst = article.WST0;
			if (wst != null)
			{
				return getLFKNr4WST(wst);
			}
			return null;
		}
	}

}
