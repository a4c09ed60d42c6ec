// Stand-in for the scanner SDK's matcher: a template matches when it equals the probe.
namespace Suprema
{
    public class UFMatcher
    {
        public int SecurityLevel { get; set; }

        public static bool NotSuccess(UFM_STATUS status)
        {
            return status != UFM_STATUS.OK;
        }

        public static UFM_STATUS GetErrorString(UFM_STATUS status, out string text)
        {
            text = status.ToString();
            return UFM_STATUS.OK;
        }

        /// <summary>
        /// SecurityLevel and timeout have no effect in this stub, which matches only byte-equal
        /// templates, while the SDK's matcher scores similarity against a threshold the security
        /// level sets.
        /// </summary>
        public UFM_STATUS Identify(byte[] probe, int probeSize, byte[][] templates, int[] templateSizes, int templateCount, int timeout, out int matchIndex)
        {
            for (matchIndex = 0; matchIndex < templateCount; matchIndex++)
                if (templateSizes[matchIndex] == probeSize && Same(probe, templates[matchIndex], probeSize))
                    return UFM_STATUS.OK;
            matchIndex = -1;
            return UFM_STATUS.OK;
        }

        private static bool Same(byte[] a, byte[] b, int size)
        {
            for (int i = 0; i < size; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }
    }
}
