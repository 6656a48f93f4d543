/*
 * Holds one storage bin for selection lists. The constructor turns a null id or storage place id
 * into zero and a null sort into 0. Identity rests on the id alone, and the picker uses the name
 * as the primary label and the info as the secondary label, shows no image and never treats the
 * bin as a remark or header row.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	using Context = android.content.Context;

	/// <summary>
	/// A storage bin (LGB) of a storage place (LGO), the level the storage positions (LGP) are
	/// listed for.
	/// </summary>
	public class LGB : DefaultDataBean<LGB>, SelectableDataBean
	{
		public readonly BigDecimal id;
		private readonly string name;
		public readonly BigDecimal lgoId;
		public readonly string info;

		public LGB(BigDecimal id, string name, BigDecimal sort, BigDecimal lgoId, string info)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			// Sort is set from the server's sort value: 3 gives 3, and null gives 0.
			this.Sort = sort != null ? sort.longValue() : 0;
			this.lgoId = lgoId != null ? lgoId : BigDecimal.ZERO;
			this.info = info;
		}

		public virtual string Name
		{
			get
			{
				return name;
			}
		}

		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((id == null) ? 0 : id.GetHashCode());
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
			// Comparing the type keeps the LGBAll and LGBNone entries, whose ids both end up zero,
			// apart from each other and from a plain bin with id zero.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			LGB other = (LGB) obj;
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

		public override string ToString()
		{
			return "LGB [id=" + id + ", name=" + name + ", lgoId=" + lgoId + "]";
		}

		public virtual string getSecondarySelectionLabel(Context ctx)
		{
			return info;
		}

		public virtual string getPrimarySelectionLabel(Context ctx)
		{
			return name;
		}

		public virtual bool RemarkOrHeader
		{
			get
			{
				return false;
			}
		}

		public virtual int getPrimarySelectionImage(Context ctx)
		{
			return 0;
		}
	}
}
