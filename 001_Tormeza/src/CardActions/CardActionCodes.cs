/*
 * Ten codes, the two-digit strings "01" to "10", kept as static readonly fields of an internal
 * class that COM does not see.
 */
using System.Runtime.InteropServices;

namespace CardActions
{
    [ComVisible(false)]
    static class CardActionCodes
    {
        public static readonly string RequestAction = "01";
        public static readonly string ExtendedRequestAction = "02";
        public static readonly string ShortRequestAction = "03";
        public static readonly string PaymentAction = "04";
        public static readonly string TileRequestAction = "05";
        public static readonly string VoidAction = "06";
        public static readonly string BalanceAction = "07";
        public static readonly string StatusAction = "08";
        public static readonly string ResultAction = "09";
        public static readonly string InquiryAction = "10";
    }
}
