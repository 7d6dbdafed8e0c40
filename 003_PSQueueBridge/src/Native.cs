using System.Runtime.InteropServices;

// The native cut geometry that 003_PSQueueBridge/src/Module1.2.cs reaches through pointers, with
// the native members it calls. A shape set (WI.Simple.et) holds a vector of 4-byte handles to
// paths (WI.Simple.fi, PT.fe), each holding a vector of 8-byte entries (a handle to a point list,
// WI.Simple.fh / PT.fg, and an int); a point list holds 40-byte points (five doubles: X, Y, a
// flatness value and two more) and a closed flag at 32. Each of these counts its references at 4
// and keeps its vector at 8. The cut-object list holds 32-byte cut objects of plain values.
namespace WI.Simple
{
    internal enum AXIS { X, Y }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct ew { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ey { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ez { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct et { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct fh { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct fi { }
}

namespace PT
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fa { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fb { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct fe { }
    [StructLayout(LayoutKind.Sequential, Size = 36)] internal struct fg { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct fq { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct eu { }
}

namespace cdl
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct es { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct fd { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ff { }
}

internal partial class Module1
{
    /// <summary>Destroys a shape set: releases its path handles and frees their vector.</summary>
    internal static unsafe void bau(PT.eu* self) => beg((std.fc*)((byte*)self + 8));

    /// <summary>Destroys a path: releases its point-list entries and frees their vector.</summary>
    internal static unsafe void bfg(WI.Simple.fi* self) => bfh((std.fp*)((byte*)self + 8));

    /// <summary>Destroys a point list: frees its points.</summary>
    internal static unsafe void bff(WI.Simple.fh* self) => bfk((std.fr*)((byte*)self + 8));

    /// <summary>Destroys a 4-byte path handle: one reference of the path is dropped.</summary>
    internal static unsafe void bbh(PT.fa* self) => bey(*(WI.Simple.fi**)self);

    /// <summary>Destroys an 8-byte entry: one reference of its point list is dropped, as bgy does.</summary>
    internal static unsafe void bbi(PT.fb* self)
    {
        WI.Simple.fh* points = *(WI.Simple.fh**)self;
        if (points != null && *(int*)((byte*)points + 4) > 0 && --*(int*)((byte*)points + 4) == 0)
        {
            bff(points);
            cmn(points);
        }
    }

    /// <summary>Copy-constructs a 32-byte cut object.</summary>
    internal static unsafe void bar(CCutObject* _Ptr, CCutObject* _Val) => bbc(_Ptr, _Val);

    /// <summary>Assigns a 32-byte cut object.</summary>
    internal static unsafe void bbc(CCutObject* target, CCutObject* source)
    {
        for (int i = 0; i < 32; i += 4) *(int*)((byte*)target + i) = *(int*)((byte*)source + i);
    }

    /// <summary>Swaps two 32-byte cut objects.</summary>
    internal static unsafe void bgt(CCutObject* left, CCutObject* right)
    {
        for (int i = 0; i < 32; i += 4)
        {
            int word = *(int*)((byte*)left + i);
            *(int*)((byte*)left + i) = *(int*)((byte*)right + i);
            *(int*)((byte*)right + i) = word;
        }
    }
}
