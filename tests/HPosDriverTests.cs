/*
 * Runs HPosDriver end to end against a terminal program behind a pseudo-terminal. TerminalLine
 * starts socat with a pty linked at a fresh temporary path and the given shell command on the
 * other end, waits for the link to appear, and on Dispose kills socat and deletes the link. The
 * tests cover the service state transitions, that each blocking request returns the body of the
 * frame its builder makes, the Begin form's event, empty results on a NAK or silence, and the
 * reported safety options.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Templating;
using Tormeza.PCPOS;
using Xunit;

/// <summary>
/// Through HPosDriver over a pseudo-terminal that socat wires to a terminal program; the process
/// runs with LD_PRELOAD of stubs/ModemLines (test.sh), so that SerialPort opens the pty.
/// </summary>
public class HPosDriverTests
{
    /// <summary>
    /// Terminal.exe is looked for beside the test assembly and run under mono; it answers each
    /// well-formed frame with ACK and a frame carrying the same body, which is why a response
    /// equals the request's body.
    /// </summary>
    static readonly string TerminalStandIn = "mono " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Terminal.exe");

    sealed class TerminalLine : IDisposable
    {
        /// <summary>
        /// A new GUID per line keeps links of separate tests or leftover runs from colliding.
        /// </summary>
        public readonly string Port = Path.Combine(Path.GetTempPath(), "pos-" + Guid.NewGuid().ToString("N"));
        readonly Process socat;

        public TerminalLine(string command)
        {
            socat = Process.Start(new ProcessStartInfo("socat", "PTY,raw,echo=0,link=" + Port + " SYSTEM:\"" + command + "\"") { UseShellExecute = false });
            // Waits up to 100 times 50 ms, about five seconds, for socat to create the link; if it
            // never appears the constructor returns anyway and InitiateService fails later.
            for (int i = 0; i < 100 && !File.Exists(Port); i++)
                Thread.Sleep(50);
        }

        public void Dispose()
        {
            socat.Kill();
            socat.WaitForExit();
            File.Delete(Port);
        }
    }

    static HPosDriver Initiated(TerminalLine line, int timeout = 5000)
    {
        var driver = new HPosDriver();
        Assert.True(driver.InitiateService(line.Port, 9600, "none", 8, "One", timeout));
        return driver;
    }

    static string Body(string frame)
    {
        // Strips STX at the front and ETX and the check character at the end, leaving the body
        // that Exchange returns.
        return frame.Substring(1, frame.Length - 3);
    }

    [Fact]
    public void ServiceStatesThroughInitiateResetAndTerminate()
    {
        using (var line = new TerminalLine(TerminalStandIn))
        {
            var driver = new HPosDriver();
            Assert.Equal(ServiceStates.Inactive, driver.ServiceState);
            Assert.False(driver.ResetService());
            // An unknown parity name and a missing device both make InitiateService give false and
            // leave the service Inactive.
            Assert.False(driver.InitiateService(line.Port, 9600, "Nothing", 8, "One", 5000));
            Assert.Equal(ServiceStates.Inactive, driver.ServiceState);
            Assert.False(driver.InitiateService(line.Port + ".missing", 9600, "None", 8, "One", 5000));
            Assert.True(driver.InitiateService(line.Port, 9600, "None", 8, "One", 5000));
            Assert.Equal(ServiceStates.Active, driver.ServiceState);
            Assert.True(driver.ResetService());
            Assert.Equal(ServiceStates.Active, driver.ServiceState);
            Assert.Equal(RequestStates.Idle, driver.RequestState);
            Assert.True(driver.TerminateService());
            Assert.Equal(ServiceStates.Inactive, driver.ServiceState);
        }
    }

    [Fact]
    public void EachRequestGivesTheBodyItsBuilderFramed()
    {
        using (var line = new TerminalLine(TerminalStandIn))
        {
            HPosDriver driver = Initiated(line);
            var requests = new Tuple<string, string>[]
            {
                Tuple.Create(driver.Sale("p", "t", "1000"), TagFormatter.BuildRequest("p", "t", "1000")),
                Tuple.Create(driver.SaleWithCashier("p", "t", "1000", "7"), TagFormatter.BuildTileRequest("p", "t", "1000", "7")),
                Tuple.Create(driver.Refund("p", "t", "55", "1000"), TagFormatter.BuildExtendedRequest("p", "t", "55", "1000")),
                Tuple.Create(driver.BillPayment("p", "t", "b1", "p2"), TagFormatter.BuildPaymentMessage("p", "t", "b1", "p2")),
                Tuple.Create(driver.BalanceInquiry("p", "t"), TagFormatter.BuildBalanceMessage("p", "t")),
                Tuple.Create(driver.ReportCashierStatus("p", "t", "7", "9"), TagFormatter.BuildVoidMessage("p", "t", "7", "9")),
                Tuple.Create(driver.LockUnlock("p", "t"), TagFormatter.BuildShortRequest("p", "t")),
                Tuple.Create(driver.Initialize("p", "t"), TagFormatter.BuildStatusMessage("p", "t")),
                Tuple.Create(driver.Settlement("p", "t"), TagFormatter.BuildResultMessage("p", "t")),
            };
            foreach (var request in requests)
                Assert.Equal(Body(request.Item2), request.Item1);
            // After the last request RequestState ends at Done and the service is Active again, so
            // consecutive blocking requests on one driver work.
            Assert.Equal(RequestStates.Done, driver.RequestState);
            Assert.Equal(RequestTypes.AckAndResponse, driver.RequestType);
            Assert.Equal(ServiceStates.Active, driver.ServiceState);
            driver.TerminateService();
        }
    }

    [Fact]
    public void BeginRequestRaisesResponseReceived()
    {
        var idle = new HPosDriver();
        // A driver never initiated refuses both forms: "" from the blocking one, false from the
        // Begin one.
        Assert.Equal("", idle.Sale("p", "t", "1000"));
        Assert.False(idle.BeginSale("p", "t", "1000"));

        using (var line = new TerminalLine(TerminalStandIn))
        {
            HPosDriver driver = Initiated(line);
            string received = null;
            var done = new ManualResetEvent(false);
            driver.ResponseReceived += result =>
            {
                received = result;
                done.Set();
            };
            Assert.True(driver.BeginSale("p", "t", "1000"));
            // The event comes on a pool thread; the wait gives it ten seconds before the test
            // fails.
            Assert.True(done.WaitOne(10000));
            Assert.Equal(Body(TagFormatter.BuildRequest("p", "t", "1000")), received);
            Assert.Equal(RequestStates.Done, driver.RequestState);
            driver.TerminateService();
        }
    }

    [Fact]
    public void NakOrSilenceGivesAnEmptyResult()
    {
        string nak = Path.GetTempFileName();
        File.WriteAllBytes(nak, new byte[] { 0x15 });
        // This line sends a single NAK byte, 0x15, and then stays silent, so the Sale is refused
        // at the ACK step.
        using (var line = new TerminalLine("cat " + nak + "; sleep 30"))
        {
            HPosDriver driver = Initiated(line);
            Assert.Equal("", driver.Sale("p", "t", "1000"));
            Assert.Equal(ServiceStates.Active, driver.ServiceState);
            driver.TerminateService();
        }
        File.Delete(nak);
        using (var line = new TerminalLine("sleep 30"))
        {
            // Against silence the timeout is 300 ms, so the first ReadByte gives up quickly and
            // Exchange returns "".
            HPosDriver driver = Initiated(line, 300);
            Assert.Equal("", driver.Sale("p", "t", "1000"));
            Assert.Equal(ServiceStates.Active, driver.ServiceState);
            driver.TerminateService();
        }
    }

    [Fact]
    public void SafeForScripting()
    {
        Guid riid = Guid.Empty;
        int supported, enabled;
        Assert.Equal(0, ((IObjectSafety)new HPosDriver()).GetInterfaceSafetyOptions(ref riid, out supported, out enabled));
        // 3 is the two flags 1 and 2 combined.
        Assert.Equal(3, supported);
        Assert.Equal(3, enabled);
    }
}
