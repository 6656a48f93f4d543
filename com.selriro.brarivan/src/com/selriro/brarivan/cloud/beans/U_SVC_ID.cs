/*
 * Service ids with fixed values 100 to 107; UNKNOWN is 0, so default(U_SVC_ID) is UNKNOWN.
 */
namespace com.selriro.brarivan.cloud.beans
{
    public enum U_SVC_ID
    {
        UNKNOWN = 0,
        SELLYORDER_WEB = 100,
        SELLYMOBILE3 = 101,
        SELLYORDER_APP = 102,
        BRARIVAN_PORTAL = 103,
        WSTSUCHE = 104,
        PRICEALARM = 105,
        QUICKORDER = 106,
        SELLYPING_FOOD_INSPECTION=107
    }
}
