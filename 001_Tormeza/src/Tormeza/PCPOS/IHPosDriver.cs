/*
 * Declares the COM surface of a PC POS driver: three read-only status properties, service start,
 * reset and stop, and paired request methods. Each request kind has a Begin method returning bool
 * and a same-named method returning a string, and every request takes a pass phrase and payment
 * type. The enums give the integer codes of the status properties, and IObjectSafety is the
 * standard COM interface hosts use to query and set script-safety options.
 */
using System;
using System.Runtime.InteropServices;

namespace Tormeza.PCPOS
{
    /// <summary>
    /// 	IHPosDriver Interface
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch )]
    public interface IHPosDriver
    {

        /// <summary>
        /// The DispId values are what late-bound callers bind to, so changing one breaks existing
        /// clients.
        /// </summary>
        [DispId(1)]
        ServiceStates ServiceState
        {
            get;
        }

        [DispId(2)]
        RequestStates RequestState
        {
            get;
        }

        [DispId(3)]
        RequestTypes RequestType
        {
            get;
        }

        /// <summary>
        /// Serial port settings; parity and stop bits are passed as strings, not enum values.
        /// </summary>
        [DispId(4)]
        bool InitiateService(String comPortName, Int32 baudRate, String parity, Int32 dataBits, String stopBits, Int32 timeOutInterval);
        [DispId(5)]
        bool ResetService();
        [DispId(6)]
        bool BeginLockUnlock(String passPhrase, String paymentType);
        [DispId(7)]
        String LockUnlock(String passPhrase, String paymentType);
        [DispId(10)]
        bool BeginBalanceInquiry(String passPhrase, String paymentType);
        [DispId(11)]
        String BalanceInquiry(String passPhrase, String paymentType);
        [DispId(12)]
        bool BeginBillPayment(String passPhrase, String paymentType, String billId, String paymentId);
        [DispId(13)]
        String BillPayment(String passPhrase, String paymentType, String billId, String paymentId);
        [DispId(14)]
        bool BeginSale(String passPhrase, String paymentType, String amount);
        [DispId(15)]
        String Sale(String passPhrase, String paymentType, String amount);
        [DispId(16)]
        bool BeginSaleWithCashier(String passPhrase, String paymentType, String amount, String tileId);
        [DispId(17)]
        String SaleWithCashier(String passPhrase, String paymentType, String amount, String tileId);
        [DispId(18)]
        bool BeginRefund(String passPhrase, String paymentType, String refNumber, String amount);
        [DispId(19)]
        String Refund(String passPhrase, String paymentType, String refNumber, String amount);
        [DispId(20)]
        bool BeginReportCashierStatus(String passPhrase, String paymentType, String tileId, String reportId);
        [DispId(21)]
        String ReportCashierStatus(String passPhrase, String paymentType, String tileId, String reportId);
        [DispId(22)]
        bool BeginInitialize(String passPhrase, String paymentType);
        [DispId(23)]
        String Initialize(String passPhrase, String paymentType);
        [DispId(24)]
        bool BeginSettlement(String passPhrase, String paymentType);
        [DispId(25)]
        String Settlement(String passPhrase, String paymentType);

        [DispId(26)]
        bool TerminateService();
    }

    /// <summary>
    /// ComImport with this GUID declares the existing COM interface, so the method order must match
    /// its vtable.
    /// </summary>
    [ComImport ]
    [Guid("CB5BDC81-93C1-11CF-8F20-00805F2CD064")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown )]
    interface IObjectSafety
    {

        /// <summary>
        /// PreserveSig returns the HRESULT as an int instead of turning failures into exceptions.
        /// </summary>
        [PreserveSig]
        int GetInterfaceSafetyOptions( ref Guid riid,out int pdwSupportedOptions, out  int pdwEnabledOptions);
        [PreserveSig]
        int SetInterfaceSafetyOptions( ref Guid riid,  int dwOptionSetMask, int dwEnabledOptions);
    }

    /// <summary>
    /// Known HPOS States 
    /// Inactive=0, Initiating=1,Active=2,Busy=3,Terminating=4,
    /// </summary>
    public enum ServiceStates
    {
        /// <summary>
        /// These explicit values are the integers COM clients receive from ServiceState.
        /// </summary>
        Inactive = 0,
        Initiating = 1,
        Active = 2,
        Busy = 3,
        Terminating = 4
    }

    public enum RequestTypes
    {
        AckOnly = 0,
        AckAndResponse = 1
    }

    /// <summary>
    /// Known HPOS Request States
    /// Idle=0, WaitingForAck=1,WaitingForResponse=2,Done=3,
    /// </summary>
    public enum RequestStates
    {
        /// <summary>
        /// These explicit values are the integers COM clients receive from RequestState.
        /// </summary>
        Idle = 0,
        WaitingForAck=1,
        WaitingForResponse=2,
        Done=3
    }
}
