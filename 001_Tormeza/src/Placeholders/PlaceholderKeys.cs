using System.Runtime.InteropServices;

namespace Placeholders
{
    [ComVisible(false)]
    static class PlaceholderKeys
    {
        public static readonly string FirstTagKey = TextHelper.DecodeUnicodeBase64("ewBQAGEAcwBzAFAAaAByAGEAcwBlAH0A");
        public static readonly string SecondTagKey = TextHelper.DecodeUnicodeBase64("ewBQAGEAeQBtAGUAbgB0AFQAeQBwAGUAfQA=");
        /// <summary>
        /// CardAction
        /// </summary>
        public static readonly string ThirdTagKey = TextHelper.DecodeUnicodeBase64("ewBDAGEAcgBkAEEAYwB0AGkAbwBuAH0A");
        public static readonly string FourthTagKey = TextHelper.DecodeUnicodeBase64("ewBTAHUAYgBUAG8AdABhAGwAfQA=");
        public static readonly string FifthTagKey = TextHelper.DecodeUnicodeBase64("ewBSAGUAZgBOAHUAbQBiAGUAcgB9AA==");
        public static readonly string SixthTagKey = TextHelper.DecodeUnicodeBase64("ewBUAGkAbABlAEkAZAB9AA==");
        public static readonly string SeventhTagKey = TextHelper.DecodeUnicodeBase64("ewBSAGUAcABvAHIAdABJAGQAfQA=");
        public static readonly string EighthTagKey = TextHelper.DecodeUnicodeBase64("ewBCAGkAbABsAEkAZAB9AA==");
        public static readonly string NinthTagKey = TextHelper.DecodeUnicodeBase64("ewBQAGEAeQBtAGUAbgB0AEkAZAB9AA==");
    }
}
