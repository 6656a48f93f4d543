/*
 * Wraps one ServerEventType4FoodAppEnum value with a flag for whether the event needs a logged-in
 * user, and compares, hashes and prints itself only by that enum value. Instances are built
 * through internal constructors, and the full list comes from ServerEventType4FoodAppConst.
 */
using System;
namespace com.selriro.brarivan.cloud.model
{
	/// <summary>
	/// 手機App的 serverEvent列表
	/// </summary>
	public class ServerEventType4FoodApp : com.selriro.brarivan.app.transfer.ServerEventType
	{
		/// <summary>
		/// 列出所有的Server事件 </summary>
		private readonly ServerEventType4FoodAppEnum eventValue;

		//  是否需要登入才能使用
		private readonly bool isLoginRequiredEvent;

		/// <summary>
		/// Events created without a flag default to requiring login.
		/// </summary>
		internal ServerEventType4FoodApp(ServerEventType4FoodAppEnum aEventValue) : this(aEventValue, true)
		{
		}
		internal ServerEventType4FoodApp(ServerEventType4FoodAppEnum aEventValue, bool loginReguired)
		{
			this.isLoginRequiredEvent = loginReguired;
			eventValue = aEventValue;
		}

		public virtual bool LoginRequiredEvent
		{
			get
			{
				return isLoginRequiredEvent;
			}
		}

		/// <summary>
		/// 取得登打入的值轉換成ServerCommand列舉值.
		/// 
		/// @param cmd
		///            伺服器命令
		/// @return 伺服器命令列舉值 </summary>
		public static ServerEventType4FoodAppEnum valueOf(string cmd)
		{
			// Enum.Parse here is case-sensitive and throws for null or for text that matches no
			// name.
			return (ServerEventType4FoodAppEnum) System.Enum.Parse(typeof(ServerEventType4FoodAppEnum), cmd);
		}

		/// <summary>
		/// 取得該登打入的Server命令列舉值. 
		/// 
		/// @return
		/// </summary>
		public virtual ServerEventType4FoodAppEnum enumValue()
		{
			return eventValue;
		}

		public static ServerEventType4FoodApp[] EventValues
		{
			get
			{
				return ServerEventType4FoodAppConst.EventValues;
			}
		}

		public override string ToString()
		{
			return enumValue().ToString();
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
			// An exact type match is required, so a subclass instance is never equal, even with
			// the same enum value.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			// The login flag is ignored, so two events that differ only in that flag are equal;
			// GetHashCode agrees with this.
			if (((ServerEventType4FoodApp) obj).enumValue() != enumValue())
			{
				return false;
			}

			return true;
		}

		public override int GetHashCode()
		{
			return enumValue().GetHashCode();
		}

	}

}
