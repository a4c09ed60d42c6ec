using System.Runtime.InteropServices;

namespace Fragments
{
    [ComVisible(false)]
    static class TemplateFragments
    {
        public static readonly string FirstFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFMAdQBiAFQAbwB0AGEAbAB9AA==");
        public static readonly string SecondFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFIAZQBmAE4AdQBtAGIAZQByAH0ALgB7AFMAdQBiAFQAbwB0AGEAbAB9AA==");

        public static readonly string ThirdFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string FourthFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AEIAaQBsAGwASQBkAH0ALgB7AFAAYQB5AG0AZQBuAHQASQBkAH0A");

        public static readonly string FifthFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFMAdQBiAFQAbwB0AGEAbAB9AC4AewBUAGkAbABlAEkAZAB9AA==");
        public static readonly string SixthFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0ALgB7AFQAaQBsAGUASQBkAH0ALgB7AFIAZQBwAG8AcgB0AEkAZAB9AA==");
        public static readonly string SeventhFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string EighthFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string NinthFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string TenthFragment = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0ALgB7AFAAYQB5AG0AZQBuAHQAVAB5AHAAZQB9AC4AewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
    }
}
