/*
 * Defines the row state bits kept in a bean's rowflag and the DML operation codes, and maps a
 * rowflag value to the operation to run for that row.
 */
namespace com.selriro.brarivan.cloud.beans
{
	using BigDecimal = com.selriro.brarivan.j2pcl.math.BigDecimal;

	public class DbFlags
	{

		public const int ROW_INVISIBLE = 0x00000001;

		public const int ROW_EDITED = 0x00000002;
		public const int ROW_NEW = 0x00000004;


		public const int ROW_MARKDEL = 8;

		public const int ROW_SELECTED = 16;

		public const int ROW_USRFLAG1 = 32;

		public const int ROW_USRFLAG2 = 64;

		public const int DML_NOOP = -1;
		public const int DML_UPDINS = 0;
		public const int DML_UPDATE = 1;
		public const int DML_INSERT = 2;
		public const int DML_DELETE = 3;
		public const int DML_ERASE = 4;

		/// <summary>
		/// Only the edited, new and delete-mark bits count, and the delete mark wins over
		/// everything. Edited plus new gives insert, edited alone gives update, and new without
		/// edited gives no operation. Example: 0x16 masks to 0x06 and yields DML_INSERT.
		/// </summary>
		public static int getDmlInt(int aFlags)
		{
			// Ignore other flags.
			int myflags = aFlags & 0x0E;
			// Like delete
			if ((myflags & 0x08) != 0)
			{
				return DML_DELETE;
			}
			if ((myflags & 0x06) == 0x06)
			{
				return DML_INSERT;
			}
			if ((myflags & 0x02) != 0)
			{
				return DML_UPDATE;
			}
			return DML_NOOP;
		}

		public static BigDecimal getDmlBigDecimal(int aFlags)
		{
			return BigDecimal.valueOf(getDmlInt(aFlags));
		}

		public static bool isRowChanged(int aFlags)
		{
			return (aFlags & (ROW_EDITED | ROW_MARKDEL)) != 0;
		}

		public static bool isDeleted(int aFlags)
		{
			return (aFlags & ROW_MARKDEL) != 0;
		}

		/// <summary>
		/// Is any type of delete, DELETE or ERASE
		/// </summary>
		public static bool isDmlDeleted(BigDecimal aDmlOp)
		{
			return aDmlOp == null? false: isDmlDeleted((int) aDmlOp);
		}

		/// <summary>
		/// Masks to the low four bits, so DML_NOOP (-1) becomes 15 and counts as not deleted.
		/// </summary>
		public static bool isDmlDeleted(int aDmlOp)
		{
			int x = aDmlOp & 0x0F;
			return (x == DML_DELETE) || (x == DML_ERASE);
		}
	}
}
