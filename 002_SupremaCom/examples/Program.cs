// A COM client's part: creates SupremaTS and runs one job per command.
using System;
using SupremaCom;

static class Program
{
    static int Main(string[] args)
    {
        var suprema = new SupremaTS();
        string job = args.Length > 0 ? args[0] : "";
        // Arg gives the argument at position i, or the fallback when fewer arguments were given.
        string Arg(int i, string otherwise) => args.Length > i ? args[i] : otherwise;
        switch (job)
        {
            case "count":
                Console.WriteLine(suprema.ScannersCount());
                return 0;
            case "capture":
                Console.WriteLine(suprema.Capture(Arg(1, "")));
                return 0;
            case "enroll":
            case "update":
                // enroll and update share one call, and the boolean passed is true only for
                // enroll; too few arguments fall through to the usage text and exit code 2.
                if (args.Length < 4) break;
                // args[3] is the finger index and must parse as an integer, or int.Parse throws.
                Console.WriteLine(suprema.Enroll("localhost", "WIN", "", "", args[1], job == "enroll", args[2], int.Parse(args[3]), Arg(4, "")));
                return 0;
            case "identify":
                if (args.Length < 2) break;
                Console.WriteLine(suprema.Identify("localhost", "WIN", "", "", args[1]));
                // Identify's result is printed first, then the Ret properties read from the object
                // after the call.
                Console.WriteLine("RetSerialId={0} RetUserId={1} RetFingerIndex={2} RetMemo={3}",
                    suprema.RetSerialId, suprema.RetUserId, suprema.RetFingerIndex, suprema.RetMemo);
                return 0;
        }
        Console.Error.WriteLine("usage: count | capture [file] | enroll DB USER FINGER [MEMO] | update DB USER FINGER [MEMO] | identify DB");
        return 2;
    }
}
