/*
 * Holds message templates, each decoded once from Base64 text through TextHelper when the type is
 * initialized. TagFormatter takes one template per message kind, replaces the keys defined in
 * PlaceholderKeys with caller values, and frames the result. Each message kind has its own field,
 * so editing one template leaves the others unchanged.
 */
using System.Runtime.InteropServices;

namespace Fragments
{
    [ComVisible(false)]
    static class TemplateFragments
    {
        /// <summary>
        /// A template must contain the exact key strings from PlaceholderKeys, because substitution
        /// is plain string replacement. A key missing from a template is simply left unreplaced,
        /// without any error.
        /// </summary>
        public static readonly string RequestFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFMAdQBiAFQAbwB0AGEAbAB9AA==");
        public static readonly string ExtendedRequestFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFIAZQBmAE4AdQBtAGIAZQByAH0ALgB7AFMAdQBiAFQAbwB0AGEAbAB9AA==");

        public static readonly string ShortRequestFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string PaymentFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AEIAaQBsAGwASQBkAH0ALgB7AFAAYQB5AG0AZQBuAHQASQBkAH0A");

        public static readonly string TileRequestFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFMAdQBiAFQAbwB0AGEAbAB9AC4AewBUAGkAbABlAEkAZAB9AA==");
        public static readonly string VoidFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFQAaQBsAGUASQBkAH0ALgB7AFIAZQBwAG8AcgB0AEkAZAB9AA==");
        /// <summary>
        /// BalanceFragment, StatusFragment, ResultFragment, InquiryFragment and
        /// ShortRequestFragment share the same encoded text. Those message kinds differ only by the
        /// card action code that TagFormatter substitutes.
        /// </summary>
        public static readonly string BalanceFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string StatusFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string ResultFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string InquiryFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
    }
}
