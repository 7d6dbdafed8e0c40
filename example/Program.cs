/*
 * Takes the driver path from the first argument, or Plotter.xml beside the executable, and treats
 * each further argument as a process name to look up. It returns 1 when loading fails and 0
 * otherwise. One CCDProcess wrapper is reused for the default process and for every named one.
 */
using System;
using System.Runtime.InteropServices;

// Does the native host's part: it allocates native wrappers, roots a new managed object in each
// one's slot at offset 4 (what the native constructors did), loads a cutter driver file into the
// cutter data through the bridge and prints what the bridge reads back.
unsafe static class Program
{
    /// <summary>
    /// Allocates size bytes through Module1.@new and stores the 32-bit value of a GCHandle to
    /// managed at offset 4; null gives a handle with no target. IntPtr.ToInt32 throws
    /// OverflowException if the handle value needs more than 32 bits.
    /// </summary>
    static byte* Wrapper(object managed, int size)
    {
        byte* wrapper = (byte*)Module1.@new((uint)size);
        *(int*)(wrapper + 4) = GCHandle.ToIntPtr(GCHandle.Alloc(managed)).ToInt32();
        return wrapper;
    }

    static ATL.CStringA* Text(string value)
    {
        // Four bytes hold the CStringA that Module1.CStringSet then fills from the managed string.
        var text = (ATL.CStringA*)Module1.@new(4u);
        Module1.CStringSet(text, value);
        return text;
    }

    static int Main(string[] args)
    {
        string driver = args.Length > 0 ? args[0] : AppDomain.CurrentDomain.BaseDirectory + "Plotter.xml";
        var data = (CCutterData*)Wrapper(new Cutting.CutterData(), 132);
        CD_ERROR error = Module1.CutterDataLoadDriver(data, Text(driver));
        Console.WriteLine("load " + driver + ": " + error);
        if (error != CD_ERROR.CD_ERROR_NONE)
        {
            return 1;
        }
        Console.WriteLine("device type " + Module1.CutterDataGetCoreDeviceType(data) + ", version " + Module1.CutterDataGetMajorVersion(data)
            + "." + Module1.CutterDataGetMinorVersion(data) + "." + Module1.CutterDataGetRevision(data));
        var process = (CCDProcess*)Wrapper(null, 40);
        if (Module1.CutterDataHasDefaultProcess(data))
        {
            Module1.CutterDataGetDefaultProcess(data, process);
            Console.WriteLine("default process: tool type " + (int)Module1.application_XGetType(process) + ", " + Module1.application_XControlsSize(process)
                + " controls, " + Module1.application_XEventsSize(process) + " events"
                + (Module1.application_XDefaultColorExists(process) ? ", colour " + Module1.application_XDefaultColorRed(process) + "/"
                    + Module1.application_XDefaultColorGreen(process) + "/" + Module1.ProcessGetDefaultColorBlue(process) : ""));
        }
        if (Module1.CutterDataHasDefaultPort(data))
        {
            var port = (CCDPort*)Wrapper(null, 104);
            Module1.CutterDataGetDefaultPort(data, port);
            Console.WriteLine("default port: baud rate " + (int)Module1.application_XBaudRate(port) + ", " + Module1.application_XRetries(port) + " retries");
        }
        Console.WriteLine("default registration mark: " + (Module1.CutterDataHasDefaultRegistrationMark(data) ? "yes" : "no"));
        // Each argument after the first is a process name, passed in a freshly allocated CStringA.
        for (int i = 1; i < args.Length; i++)
        {
            bool has = Module1.CutterDataHasProcess(data, Text(args[i]));
            if (has)
            {
                // process is filled only when the name exists. For a missing name its earlier
                // contents remain, but "none" is printed instead.
                Module1.CutterDataGetProcess(data, Text(args[i]), process);
            }
            Console.WriteLine("process " + args[i] + ": " + (has ? "tool type " + (int)Module1.application_XGetType(process) + ", "
                + Module1.application_XControlsSize(process) + " controls" : "none"));
        }
        return 0;
    }
}
