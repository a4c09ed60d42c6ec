/*
 * Declares an internal interface for reading integer trace codes, hidden from COM.
 */
namespace Tracing
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal interface ITraceSource
    {
        int ReadTraceCode();

        int LastTrace
        {
            get;
        }
    }
}
