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

// The native wrappers of the colour actions and cutters: each keeps the GCHandle of its managed
// object at 4. A cutter holds its colour action interface at 28.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CColorAction
{
    internal enum AdjustStartPointTypes { }
    internal enum OutlineTypes { }
}
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CColorActionInterface { }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CCutterBase { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct SmartOpenColorList { }
/// <summary>An instruction: an int at 4 and a CStringA at 8.</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CCutInstruction { }
/// <summary>A list of instructions at 4 (std.dr).</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct INSTRUCTION_LIST { }
internal struct CCutInstructionFactory { }
/// <summary>A handle slot: the 32-bit value of a GCHandle.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gcroot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct di { }

namespace msclr
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct df { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dh { }
}

internal partial class Module1
{
    /// <summary>Copy-constructs a colour action: the target roots its own copy of the source's.</summary>
    internal static unsafe void CColorAction_CColorAction(CColorAction* target, CColorAction* source)
    {
        *(int*)target = *(int*)source;
        var color = (PSQueueNet.Cutting.ColorAction)GCHandle.FromIntPtr(new System.IntPtr(*(int*)((byte*)source + 4))).Target;
        ColorActionRoot_Construct((msclr.df*)((byte*)target + 4), new PSQueueNet.Cutting.ColorAction(color));
    }

    internal static unsafe void clp(CColorAction* target, CColorAction* source) => CColorAction_CColorAction(target, source);

    /// <summary>Copy-constructs a colour action interface through its root's constructor.</summary>
    internal static unsafe void CColorActionInterface_CColorActionInterface(CColorActionInterface* target, CColorActionInterface* source)
    {
        *(int*)target = *(int*)source;
        ColorActionListRoot_Construct((msclr.dh*)((byte*)target + 4), (msclr.dh*)((byte*)source + 4));
    }

    internal static unsafe void openbracketequalclosebracket_CColorAction_CColorAction(CColorAction* slot, PSQueueNet.Cutting.ColorAction color) => ColorActionRoot_Assign((msclr.df*)slot, color);

    /// <summary>Constructs a cutter's handle slot rooting the given cutter.</summary>
    internal static unsafe void gcroot_gcroot_PSQueueNetCutting_CutterBase_gcroot_PSQueueNetCutting_CutterBase(gcroot* slot, PSQueueNet.Cutting.CutterBase cutter)
    {
        *(int*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(cutter)).ToInt32();
    }

    /// <summary>The cutter's colour action interface.</summary>
    internal static unsafe CColorActionInterface* bpf(CCutterBase* cutter) => (CColorActionInterface*)((byte*)cutter + 28);

    internal static unsafe bool bnz(CCutterBase* cutter, uint nIndex, CColorAction* color) => PSQueueBridge.Module1.CCutterBase_GetColorActionAt(cutter, nIndex, color);

    /// <summary>
    /// Assigns an instruction list (std::list: head node at 4, size at 8; a node holds next and
    /// previous at 0 and 4 and the instruction at 8): the target's nodes are freed, the source's
    /// copied.
    /// </summary>
    internal static unsafe void axf(std.dr* self, std.dr* other)
    {
        if (self == other)
        {
            return;
        }
        byte* head = *(byte**)((byte*)self + 4);
        for (byte* node = *(byte**)head; node != head;)
        {
            byte* next = *(byte**)node;
            clu((ATL.bw*)(node + 16));
            delete(node);
            node = next;
        }
        *(byte**)head = *(byte**)(head + 4) = head;
        byte* from = *(byte**)((byte*)other + 4);
        for (byte* node = *(byte**)from; node != from; node = *(byte**)node)
        {
            byte* copy = (byte*)@new(20u);
            *(byte**)copy = head;
            *(byte**)(copy + 4) = *(byte**)(head + 4);
            *(byte**)(*(byte**)(head + 4)) = copy;
            *(byte**)(head + 4) = copy;
            *(int*)(copy + 8) = *(int*)(node + 8);
            CCutInstruction_Assign((CCutInstruction*)(copy + 8), (CCutInstruction*)(node + 8));
        }
        *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8);
    }
}
