/*
 * Declares a dispatch event interface with one callback that carries a result string.
 */
using System;
using System.Runtime.InteropServices;

namespace Tormeza.PCPOS
{
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHPosDriverEvents
    {

        /// <summary>
        /// DispId 100 is the identifier event sinks bind to for this callback.
        /// </summary>
        [DispId(100)]
        void ResponseReceived(String Result);
    }
}
