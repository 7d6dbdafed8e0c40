using System;
using System.IO;

// Does the native host's part: builds cut objects in native memory, one for each page given on
// the command line or in a file (one number a line), keeps them in a native vector through the
// bridge, and prints what the bridge reads back.
unsafe static class Program
{
    static int Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.Error.WriteLine("usage: example PAGE... | example FILE");
            return 2;
        }
        string[] pages = File.Exists(args[0]) ? File.ReadAllLines(args[0]) : args;
        var vector = Module1.ConstructCutObjectVector((std.bu*)Module1.@new(16u));
        var cutObject = (CCutObject*)Module1.@new(88u);
        Module1.CreatePolygonsIfMissing((cdl.cc*)((byte*)cutObject + 8));
        foreach (string page in pages)
        {
            Module1.SetPage(cutObject, int.Parse(page));
            std.bg end;
            Module1.Insert(vector, *Module1.End(vector, &end), 1u, cutObject);
        }
        Console.WriteLine("cut objects: " + Module1.GetSize(vector));
        for (uint i = 0; i < Module1.GetSize(vector); i++)
        {
            Console.WriteLine("  page " + Module1.GetPage(Module1.GetAt(vector, i)));
        }
        Console.WriteLine("polygon set references: " + *(int*)(*(byte**)((byte*)cutObject + 8) + 4));
        Module1.DestroyCutObjectVector(vector);
        return 0;
    }
}
