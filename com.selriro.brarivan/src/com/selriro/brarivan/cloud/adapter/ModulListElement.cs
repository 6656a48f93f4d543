/*
 * List rows report their row type and the module that opens next; ModulListElement_Fields defines
 * the type flags.
 */
namespace com.selriro.brarivan.cloud.adapter
{
    public interface ModulListElement
    {
        int RowType { get; }
        int NextModule{get;}
    }

    /// <summary>
    /// Each value is a single bit, so several fit in one int: TYPE_SEARCH | TYPE_SETTINGS is 0x14,
    /// and x &amp; TYPE_SEARCH tests for one of them.
    /// </summary>
    public static class ModulListElement_Fields
    {
        public const int TYPE_UPDATES4WSTPRSES = 0x01;
        public const int TYPE_MYARTICLES = 0x02;
        public const int TYPE_SEARCH = 0x04;
        public const int TYPE_LOGOUT = 0x08;
        public const int TYPE_SETTINGS = 0x10;
        public const int TYPE_SHOPPINGLISTS = 0x20;
        public const int TYPE_HOME = 0x40;
        public const int TYPE_BASKETS = 0x80;
        public const int TYPE_LOGIN = 0x0100;
        public const int TYPE_UPDATES4INGREDIENTS = 0x0200;
        public const int TYPE_WATCHEDINGREDIENTS = 0x0400;
        public const int TYPE_WST4WGR_DETAILS = 0x0800;
        /// <summary>
        /// 0x0100000 is bit 20 (1048576), well above the other flags.
        /// </summary>
        public const int TYPE_SHOW_URL_FROM_NOTIFICATION = 0x0100000;
    }
}
