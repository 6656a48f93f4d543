/*
 * Holds one shelf. The constructor turns a null id into zero and a null sort into 0, and equality
 * and hash rest on the concrete type and the id alone.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	/// <summary>
	/// A shelf (LGS), the second level of the storage filter (LGO, LGS, LGB).
	/// </summary>
	public class LGS : DefaultDataBean<LGS>
	{
		public readonly BigDecimal id;
		private readonly string name;
		public readonly string info;

		public LGS(BigDecimal id, string name, string info, BigDecimal sort)
		{
			this.id = id != null ? id : BigDecimal.ZERO;
			this.name = name;
			this.info = info;
			this.Sort = sort != null ? sort.longValue() : 0;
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
			// The type check keeps LGSAll and LGSNone, whose ids both end up zero, apart from each
			// other and from a shelf with id zero.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			LGS other = (LGS) obj;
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
			return "LGS [id=" + id + ", name=" + name + "]";
		}
	}
}
