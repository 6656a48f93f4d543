using com.selriro.brarivan.j2pcl.math;

namespace com.selriro.brarivan.cloud.beans
{
	/// <summary>
	/// The price watch (ESP) of one article (WST) for one customer account (LKD). The ESP is the
	/// state stored on the server; BeeingMonitored and LimitChange hold what the user wants, and
	/// are compared with the ESP when the change is written (ESP/ESA DML).
	/// </summary>
	public class EKS : DefaultDataBean<EKS>
	{
		public readonly WST wst;
		public readonly LKD lkd;

		private ESP esp;
		private bool espBeeingFetched;
		private bool beeingMonitored;
		private double? limitChange;

		public EKS(WST wst, LKD lkd)
		{
			this.wst = wst;
			this.lkd = lkd;
			this.esp = null;
			this.espBeeingFetched = false;
			this.beeingMonitored = false;
			this.limitChange = null;
		}

		/// <summary>
		/// Setting a stored ESP (non-zero id) marks the entry as monitored; setting null leaves the
		/// flag as it is.
		/// </summary>
		public virtual ESP ESP
		{
			get
			{
				return esp;
			}
			set
			{
				this.esp = value;
				if (value != null)
				{
					this.beeingMonitored = !BigDecimal.ZERO.Equals(value.id);
				}
			}
		}

		/// <summary>
		/// True while a changed ESP is being read again from the server.
		/// </summary>
		public virtual bool ESPBeeingFetched
		{
			get
			{
				return espBeeingFetched;
			}
			set
			{
				this.espBeeingFetched = value;
			}
		}

		public virtual bool BeeingMonitored
		{
			get
			{
				return beeingMonitored;
			}
			set
			{
				this.beeingMonitored = value;
			}
		}

		/// <summary>
		/// The new price limit; null when it was not changed.
		/// </summary>
		public virtual double? LimitChange
		{
			get
			{
				return limitChange;
			}
			set
			{
				this.limitChange = value;
			}
		}

		public override int GetHashCode()
		{
			int result = 1;
			result = 31 * result + ((wst == null) ? 0 : wst.GetHashCode());
			result = 31 * result + ((lkd == null) ? 0 : lkd.GetHashCode());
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
			EKS other = (EKS) obj;
			if (wst == null)
			{
				if (other.wst != null)
				{
					return false;
				}
			}
			else if (!wst.Equals(other.wst))
			{
				return false;
			}
			if (lkd == null)
			{
				if (other.lkd != null)
				{
					return false;
				}
			}
			else if (!lkd.Equals(other.lkd))
			{
				return false;
			}
			return true;
		}

		public override string ToString()
		{
			return "EKS [wst=" + wst + ", lkd=" + lkd + ", esp=" + esp + "]";
		}
	}
}
