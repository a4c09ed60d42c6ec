/*
 * Holds the placeholder keys that TagFormatter looks for in the TemplateFragments templates and
 * replaces with caller values, each decoded once through TextHelper when the type is initialized.
 */
using System.Runtime.InteropServices;

namespace Placeholders
{
    [ComVisible(false)]
    static class PlaceholderKeys
    {
        /// <summary>
        /// String.Replace matches ordinally and is case-sensitive, so a key must match the template
        /// text exactly. Every occurrence of the key is replaced.
        /// </summary>
        public static readonly string PassPhraseKey = TextHelper.DecodeUnicodeBase64("ewOZTODZmxVhGCOXwWWnZPQLwlDsQE1U");
        public static readonly string PaymentTypeKey = TextHelper.DecodeUnicodeBase64("ewBQAGEAeQBtAGUAbgB0AFQAeQBwAGUAfQA=");
        /// <summary>
        /// CardAction
        /// </summary>
        public static readonly string CardActionKey = TextHelper.DecodeUnicodeBase64("ewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string SubTotalKey = TextHelper.DecodeUnicodeBase64("ewBTAHUAYgBUAG8AdABhAGwAfQA=");
        public static readonly string RefNumberKey = TextHelper.DecodeUnicodeBase64("ewBSAGUAZgBOAHUAbQBiAGUAcgB9AA==");
        public static readonly string TileIdKey = TextHelper.DecodeUnicodeBase64("ewBUAGkAbABlAEkAZAB9AA==");
        public static readonly string ReportIdKey = TextHelper.DecodeUnicodeBase64("ewBSAGUAcABvAHIAdABJAGQAfQA=");
        public static readonly string BillIdKey = TextHelper.DecodeUnicodeBase64("ewBCAGkAbABsAEkAZAB9AA==");
        public static readonly string PaymentIdKey = TextHelper.DecodeUnicodeBase64("ewBQAGEAeQBtAGUAbgB0AEkAZAB9AA==");
    }
}
