/*
 * Drives a card terminal on a serial port as a COM object. InitiateService opens the port and
 * makes the service Active; each request's plain and Begin forms build one frame with TagFormatter
 * and pass it to Request or BeginRequest. Both go through TakeService, which admits one exchange
 * at a time by moving the service from Active to Busy, and Exchange sets it back to Active however
 * it ends. The Begin forms run Exchange on a thread-pool thread and hand its result to
 * ResponseReceived, so the port and both states are shared by two threads.
 */
using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ControlChars;
using Templating;

namespace Tormeza.PCPOS
{
    /// <summary>
    /// The form of IHPosDriverEvents.ResponseReceived.
    /// </summary>
    [ComVisible(false)]
    public delegate void ResponseReceivedEventHandler(String Result);

    /// <summary>
    /// The PC-POS driver: sends each request's frame to the terminal on the serial port, waits for
    /// its ACK and its response frame, and answers that with an ACK.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IHPosDriverEvents))]
    [ProgId("Tormeza.PCPOS.HPosDriver")]
    public class HPosDriver : IHPosDriver, IObjectSafety
    {
        /// <summary>
        /// IObjectSafety option bits; GetInterfaceSafetyOptions reports both as supported and
        /// enabled, 1 | 2 = 3.
        /// </summary>
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 1;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 2;

        /// <summary>
        /// Guards only the Active-to-Busy step in TakeService, so two callers cannot both start an
        /// exchange; other state writes take no lock.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Null until InitiateService opens a port, and again after a failed open or
        /// TerminateService.
        /// </summary>
        private SerialPort port;
        private ServiceStates serviceState = ServiceStates.Inactive;
        private RequestStates requestState = RequestStates.Idle;

        public event ResponseReceivedEventHandler ResponseReceived;

        public ServiceStates ServiceState
        {
            get { return serviceState; }
        }

        public RequestStates RequestState
        {
            get { return requestState; }
        }

        /// <summary>
        /// Fixed: every exchange waits for an ACK and then a response frame.
        /// </summary>
        public RequestTypes RequestType
        {
            get { return RequestTypes.AckAndResponse; }
        }

        /// <summary>
        /// parity and stopBits are Parity and StopBits names matched case-insensitively, so "none"
        /// works; an unknown name or a port that will not open gives false with port null and the
        /// service Inactive.
        /// </summary>
        public bool InitiateService(String comPortName, Int32 baudRate, String parity, Int32 dataBits, String stopBits, Int32 timeOutInterval)
        {
            serviceState = ServiceStates.Initiating;
            try
            {
                port = new SerialPort(comPortName, baudRate, (Parity)Enum.Parse(typeof(Parity), parity, true),
                    dataBits, (StopBits)Enum.Parse(typeof(StopBits), stopBits, true));
                // Each ReadByte and Write gets this many milliseconds on its own, so an exchange
                // whose bytes keep arriving can run longer in total.
                port.ReadTimeout = timeOutInterval;
                port.WriteTimeout = timeOutInterval;
                port.Open();
            }
            catch (Exception)
            {
                port = null;
                serviceState = ServiceStates.Inactive;
                return false;
            }
            requestState = RequestStates.Idle;
            serviceState = ServiceStates.Active;
            return true;
        }

        /// <summary>
        /// Discards bytes waiting in both directions and sets Idle and Active without reopening the
        /// port; false only when no port is open.
        /// </summary>
        public bool ResetService()
        {
            if (port == null)
                return false;
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            requestState = RequestStates.Idle;
            serviceState = ServiceStates.Active;
            return true;
        }

        /// <summary>
        /// After this, TakeService refuses every request until InitiateService runs again, since it
        /// needs Active.
        /// </summary>
        public bool TerminateService()
        {
            if (port == null)
                return false;
            serviceState = ServiceStates.Terminating;
            port.Close();
            port = null;
            serviceState = ServiceStates.Inactive;
            return true;
        }

        /// <summary>
        /// Each plain and Begin pair below calls the same builder with the same arguments, so both
        /// forms send identical frames.
        /// </summary>
        public bool BeginLockUnlock(String passPhrase, String paymentType)
        {
            return BeginRequest(TagFormatter.BuildShortRequest(passPhrase, paymentType));
        }

        public String LockUnlock(String passPhrase, String paymentType)
        {
            return Request(TagFormatter.BuildShortRequest(passPhrase, paymentType));
        }

        public bool BeginBalanceInquiry(String passPhrase, String paymentType)
        {
            return BeginRequest(TagFormatter.BuildBalanceMessage(passPhrase, paymentType));
        }

        public String BalanceInquiry(String passPhrase, String paymentType)
        {
            return Request(TagFormatter.BuildBalanceMessage(passPhrase, paymentType));
        }

        public bool BeginBillPayment(String passPhrase, String paymentType, String billId, String paymentId)
        {
            return BeginRequest(TagFormatter.BuildPaymentMessage(passPhrase, paymentType, billId, paymentId));
        }

        public String BillPayment(String passPhrase, String paymentType, String billId, String paymentId)
        {
            return Request(TagFormatter.BuildPaymentMessage(passPhrase, paymentType, billId, paymentId));
        }

        public bool BeginSale(String passPhrase, String paymentType, String amount)
        {
            return BeginRequest(TagFormatter.BuildRequest(passPhrase, paymentType, amount));
        }

        public String Sale(String passPhrase, String paymentType, String amount)
        {
            return Request(TagFormatter.BuildRequest(passPhrase, paymentType, amount));
        }

        public bool BeginSaleWithCashier(String passPhrase, String paymentType, String amount, String tileId)
        {
            return BeginRequest(TagFormatter.BuildTileRequest(passPhrase, paymentType, amount, tileId));
        }

        public String SaleWithCashier(String passPhrase, String paymentType, String amount, String tileId)
        {
            return Request(TagFormatter.BuildTileRequest(passPhrase, paymentType, amount, tileId));
        }

        public bool BeginRefund(String passPhrase, String paymentType, String refNumber, String amount)
        {
            return BeginRequest(TagFormatter.BuildExtendedRequest(passPhrase, paymentType, refNumber, amount));
        }

        public String Refund(String passPhrase, String paymentType, String refNumber, String amount)
        {
            return Request(TagFormatter.BuildExtendedRequest(passPhrase, paymentType, refNumber, amount));
        }

        public bool BeginReportCashierStatus(String passPhrase, String paymentType, String tileId, String reportId)
        {
            return BeginRequest(TagFormatter.BuildVoidMessage(passPhrase, paymentType, tileId, reportId));
        }

        public String ReportCashierStatus(String passPhrase, String paymentType, String tileId, String reportId)
        {
            return Request(TagFormatter.BuildVoidMessage(passPhrase, paymentType, tileId, reportId));
        }

        public bool BeginInitialize(String passPhrase, String paymentType)
        {
            return BeginRequest(TagFormatter.BuildStatusMessage(passPhrase, paymentType));
        }

        public String Initialize(String passPhrase, String paymentType)
        {
            return Request(TagFormatter.BuildStatusMessage(passPhrase, paymentType));
        }

        public bool BeginSettlement(String passPhrase, String paymentType)
        {
            return BeginRequest(TagFormatter.BuildResultMessage(passPhrase, paymentType));
        }

        public String Settlement(String passPhrase, String paymentType)
        {
            return Request(TagFormatter.BuildResultMessage(passPhrase, paymentType));
        }

        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            pdwSupportedOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            pdwEnabledOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;
            return 0;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            return 0;
        }

        /// <summary>
        /// Takes the service from Active to Busy; false when it is not Active.
        /// </summary>
        private bool TakeService()
        {
            lock (sync)
            {
                if (serviceState != ServiceStates.Active)
                    return false;
                serviceState = ServiceStates.Busy;
                return true;
            }
        }

        private String Request(string frame)
        {
            // A refused request gives "" without touching the port, the same text Exchange gives
            // on a NAK or a timeout.
            return TakeService() ? Exchange(frame) : "";
        }

        private bool BeginRequest(string frame)
        {
            // Busy is set on the caller's thread before true is returned, so a second Begin call
            // right after gets false until Exchange ends.
            if (!TakeService())
                return false;
            ThreadPool.QueueUserWorkItem(delegate
            {
                string result = Exchange(frame);
                // The copy keeps a handler removed after the null test from being called through a
                // null field; handlers run on the pool thread.
                ResponseReceivedEventHandler handler = ResponseReceived;
                if (handler != null)
                    handler(result);
            });
            return true;
        }

        /// <summary>
        /// Writes the frame, waits for the ACK, then for the response frame STX body ETX check, which it
        /// acknowledges; gives the body, or "" on a NAK or a timeout.
        /// </summary>
        private String Exchange(string frame)
        {
            try
            {
                requestState = RequestStates.WaitingForAck;
                port.Write(frame);
                // Any other first byte, such as a NAK, ends the exchange with "" and leaves
                // RequestState at WaitingForAck.
                if (port.ReadByte() != ControlCharacters.Acknowledge[0])
                    return "";
                requestState = RequestStates.WaitingForResponse;
                // Bytes before STX are skipped; if none comes, ReadByte times out and the catch
                // gives "".
                while (port.ReadByte() != ControlCharacters.StartOfText[0])
                {
                }
                StringBuilder body = new StringBuilder();
                int b;
                // Each byte becomes the char of the same value, so bytes 0 to 255 come through
                // unchanged.
                while ((b = port.ReadByte()) != ControlCharacters.EndOfText[0])
                    body.Append((char)b);
                // Reads the check character after ETX so it is not left in the input buffer for
                // the next exchange.
                port.ReadByte();
                // The terminal gets its ACK, and RequestState becomes Done, only after a whole
                // frame has been read.
                port.Write(ControlCharacters.Acknowledge);
                requestState = RequestStates.Done;
                return body.ToString();
            }
            catch (TimeoutException)
            {
                // Only a timeout becomes ""; any other exception from the port leaves the method
                // after the finally block has run.
                return "";
            }
            finally
            {
                // Runs on every exit, so an exchange that fails or times out does not leave the
                // service Busy.
                serviceState = ServiceStates.Active;
            }
        }
    }
}
