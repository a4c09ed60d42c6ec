// A COM client's part: PosExample PORT [begin] REQUEST ARG... runs one request of IHPosDriver
// (Sale, SaleWithCashier, Refund, BillPayment, BalanceInquiry, ReportCashierStatus, LockUnlock,
// Initialize, Settlement) on the terminal at PORT, in its X form or, after "begin", its BeginX form.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Tormeza.PCPOS;

static class Program
{
    static int Main(string[] args)
    {
        bool begin = args.Length > 1 && args[1] == "begin";
        int first = begin ? 2 : 1;
        MethodInfo request = args.Length > first ? typeof(IHPosDriver).GetMethod((begin ? "Begin" : "") + args[first]) : null;
        object[] arguments = args.Skip(first + 1).ToArray();
        if (request == null || request.GetParameters().Length != arguments.Length)
        {
            Console.Error.WriteLine("usage: PosExample PORT [begin] REQUEST ARG...");
            return 2;
        }

        var driver = new HPosDriver();
        var received = new ManualResetEvent(false);
        driver.ResponseReceived += result =>
        {
            Console.WriteLine("ResponseReceived: " + result);
            received.Set();
        };
        Console.WriteLine("InitiateService: " + driver.InitiateService(args[0], 9600, "None", 8, "One", 5000));
        Console.WriteLine("ServiceState: " + driver.ServiceState);
        Console.WriteLine(request.Name + ": " + request.Invoke(driver, arguments));
        if (begin)
            received.WaitOne(10000);
        Console.WriteLine("RequestState: " + driver.RequestState + ", RequestType: " + driver.RequestType + ", ServiceState: " + driver.ServiceState);
        Console.WriteLine("TerminateService: " + driver.TerminateService() + ", ServiceState: " + driver.ServiceState);
        return 0;
    }
}
