/*
 * Defines the table and column names for the bspt, bspt_grp and bspt_grp_type tables, plus row
 * classes for SQLite.Net whose property names equal those column strings, so mapping by name lines
 * up. BSTTGroupSelectable is a separate list bean for a group. It carries the group's columns as
 * BigDecimal values plus a row count and two display flags. Its labels come from a resource string
 * for dummy entries and from the group's name otherwise. Equality and hashing look only at _id and
 * the two flags.
 */
using android.content;
using android.content.res;
using android.database.sqlite;
using android.provider;
using System;
using SQLite.Net.Attributes;
using android.graphics;
using com.selriro.brarivan.j2pcl.math;

using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.beans;

namespace com.selriro.brarivan.cloud.db
{
    public sealed class BSPTContract
    {

        public BSPTContract()
        {
        }

        /// <summary>
        /// Besides its own keys, bspt carries group columns (grp, grp_t, grp_sort, grp_name), so a
        /// row holds its group's type, sort and name without a join.
        /// </summary>
        public abstract class BSPTEntry : BaseColumns
        {
            public const string TABLE_NAME = "bspt";
            public const string COLUMN_NAME_SEARCH = "search";
            public const string COLUMN_NAME_WST_ID = "wst_id";
            public const string COLUMN_NAME_BSPME = "bsp_me";
            public const string COLUMN_NAME_LIF_ID = "lif_id";
            public const string COLUMN_NAME_LFK_NR = "lfk_nr";
            public const string COLUMN_NAME_STMP = "stmp";
            public const string COLUMN_NAME_GRP = "grp";
            public const string COLUMN_NAME_GRP_TYPE = "grp_t";
            public const string COLUMN_NAME_GRP_SORT = "grp_sort";
            public const string COLUMN_NAME_GRP_NAME = "grp_name";
        }

        public abstract class BSPTGRPEntry : BaseColumns
        {
            public const string TABLE_NAME = "bspt_grp";
            public const string COLUMN_NAME_LBL = "name";
            public const string COLUMN_NAME_INFO = "info";
            public const string COLUMN_NAME_TYPE = "type";
            public const string COLUMN_NAME_STS = "sts";
            public const string COLUMN_NAME_SORT = "sort";
            public const string COLUMN_NAME_STMP = "stmp";
        }

        public abstract class BSPTGRPTypeEntry : BaseColumns
        {
            public const string TABLE_NAME = "bspt_grp_type";
            public const string COLUMN_NAME_LBL = "name";
            public const string COLUMN_NAME_INFO = "info";
            public const string COLUMN_NAME_STMP = "stmp";
        }

        /// <summary>
        /// Each property matches a BSPTEntry constant, for example COLUMN_NAME_BSPME is "bsp_me"
        /// and maps to bsp_me.
        /// </summary>
        public sealed class bspt
        {
            /// <summary>
            /// AutoIncrement lets the database assign _id on insert, so callers leave it unset for
            /// new rows.
            /// </summary>
            [PrimaryKey, AutoIncrement]
            public long _id { set; get; }

            public string search { set; get; }

            public long wst_id { set; get; }

            public long bsp_me { set; get; }

            public long lif_id { set; get; }

            public string lfk_nr { set; get; }

            public long stmp { set; get; }

            public long grp { set; get; }

            public long grp_t { set; get; }

            public long grp_sort { set; get; }

            public string grp_name { set; get; }
        }

        public sealed class bspt_grp_type
        {
            public const long coldstore_type = 1;
            /// <summary>
            /// _id has no AutoIncrement, so type ids such as coldstore_type come from the data
            /// written rather than from the database.
            /// </summary>
            [PrimaryKey]
            public long _id { set; get; }

            public string name { set; get; }

            public string info { set; get; }

            public long stmp { set; get; }
        }

        public sealed class bspt_grp
        {
            public const long dummy_grp_sts = -1;
            [PrimaryKey, AutoIncrement]
            public long _id { set; get; }

            public string name { set; get; }

            public string info { set; get; }

            public long type { set; get; }

            public long sts { set; get; }

            public long sort { set; get; }

            public long stmp { set; get; }
        }


        /// <summary>
        /// Mirrors the bspt_grp columns as BigDecimal values and adds display-only state: the row
        /// count and the dummy and all-groups flags.
        /// </summary>
        public sealed class BSTTGroupSelectable : DefaultDataBean<BSP>, SelectableDataBean
        {
            public BigDecimal _id { get; set; }
            public string name { set; get; }
            public string info { set; get; }
            public BigDecimal type { set; get; }
            public BigDecimal sts { set; get; }
            public BigDecimal sort { set; get; }
            public BigDecimal stmp { set; get; }

            public long bsptcount { get; set; }
            /// <summary>
            /// The isdummy and isallgroups flags together choose the primary label, and both take
            /// part in Equals and GetHashCode.
            /// </summary>
            public bool isdummy { get; set; }
            public bool isallgroups { get; set; }

            public int getPrimarySelectionImage(android.content.Context ctx)
            {
                // No image is supplied for a group; callers receive 0.
                return 0;
            }

            public bool RemarkOrHeader
            {
                get { return false; }
            }

            public string getSecondarySelectionLabel(android.content.Context ctx)
            {
                // The secondary label is the count as text, for example a bsptcount of 5 gives
                // "5".
                return bsptcount.ToString();
            }

            public string getPrimarySelectionLabel(android.content.Context ctx)
            {
                // Dummy entries have no name of their own, so isallgroups picks between two
                // resource keys. A real group returns name, which may be null.
                if (isdummy)
                {
                    if (isallgroups)
                    {
                        return ctx.getString("coldstore_bsptgroup_0_primary_label");
                    }
                    return ctx.getString("coldstore_bsptgroup_00_primary_label");
                }
                else
                {
                    return name;
                }
            }
            /// <summary>
            /// This combines the same three fields Equals compares, so equal objects hash alike. It
            /// uses 1231 and 1237 for true and false. With a null _id and both flags false, the
            /// hash goes 1 to 31, then 31*31+1237=2198, then 31*2198+1237=69375.
            /// </summary>
            public override int GetHashCode()
            {
                int result = 1;
                result = 31 * result + ((_id == null) ? 0 : _id.GetHashCode());
                result = 31 * result + ((isdummy) ? 1231 : 1237);
                result = 31 * result + ((isallgroups) ? 1231 : 1237);
                return result;
            }

            /// <summary>
            /// Name, count, sort and the other columns are ignored, so two beans for the same group
            /// id and flags are equal even if their counts differ.
            /// </summary>
            public override bool Equals(Object obj)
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
                BSPTContract.BSTTGroupSelectable other = (BSPTContract.BSTTGroupSelectable)obj;
                // A null _id matches only another null _id. Otherwise the BigDecimal values are
                // compared with Equals.
                if (_id == null)
                {
                    if (other._id != null)
                    {
                        return false;
                    }
                } else
                    if (!_id.Equals(other._id))
                    {
                        return false;
                    }
                if (isdummy != other.isdummy)
                {
                    return false;
                }
                if (isallgroups != other.isallgroups)
                {
                    return false;
                }
                return true;
            }

        }
    }
}
