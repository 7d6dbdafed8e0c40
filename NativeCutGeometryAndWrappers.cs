using System.Runtime.InteropServices;

// The native cut geometry that Module1.CutGeometry.cs reaches through pointers, with
// the native members it calls. A shape set (WI.Simple.et) holds a vector of 4-byte handles to
// paths (WI.Simple.fi, PT.fe), each holding a vector of 8-byte entries (a handle to a point list,
// WI.Simple.fh / PT.fg, and an int); a point list holds 40-byte points (five doubles: X, Y, a
// flatness value and two more) and a closed flag at 32. Each of these counts its references at 4
// and keeps its vector at 8. The cut-object list holds 32-byte cut objects of plain values.
namespace WI.Simple
{
    internal enum AXIS { X, Y }
    [StructLayout(LayoutKind.Sequential, Size = 40)] internal struct Point { }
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

namespace WI
{
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Colour { }
}

// Styles and nodes count their references at 4. A style (52 bytes) holds its name, a std::string,
// at 8, two colours at 32 and 40 and a flag at 48; a node holds plain values. A reference is the
// 4-byte pointer; a node entry adds an int.
namespace WI.Simple
{
    [StructLayout(LayoutKind.Sequential, Size = 52)] internal struct Style { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct StyleRef { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct Node { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct NodeEntry { }
}

namespace PT
{
    /// <summary>An archive: the 32-bit GCHandle, at 0, of the stream it reads or writes.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct Archive { }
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

// The other native wrappers of the driver, the process database and the dialog container: each
// keeps the GCHandle of its managed object at 4.
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCutterList { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCDRegistrationMark { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCDInterrogationEvent { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCDPause { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CLanguageParserResult { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CProcessCondition { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CProcessValue { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCutProcessDatabase { }
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCutProcessDatabaseRecord { }
/// <summary>The native side of the cut stream variables: the managed ones' handle at 36, the Z mode at 40.</summary>
[StructLayout(LayoutKind.Sequential, Size = 44)] internal struct CutStreamVariables { }
internal enum CV_Z_MODES { }
/// <summary>A renderer's settings: an int line width at 0, a dash flag at 4.</summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] internal struct CCutRenderer { }
/// <summary>The MFC window that holds the cut action dialog.</summary>
[StructLayout(LayoutKind.Sequential, Size = 64)] internal struct CCutActionDialogContainer { }

internal partial class Module1
{
    /// <summary>Copy-constructs a colour action: the target roots its own copy of the source's.</summary>
    internal static unsafe void CColorAction_CColorAction(CColorAction* target, CColorAction* source)
    {
        *(int*)target = *(int*)source;
        var color = AttributeTarget<PSQueueNet.Cutting.ColorAction>(source);
        ColorActionRoot_Construct((msclr.AutoRootColorAction*)((byte*)target + 4), new PSQueueNet.Cutting.ColorAction(color));
    }

    /// <summary>Copy-constructs a colour action interface: the target roots its own copy of the source's list.</summary>
    internal static unsafe void CColorActionInterface_CColorActionInterface(CColorActionInterface* target, CColorActionInterface* source)
    {
        *(int*)target = *(int*)source;
        var list = AttributeTarget<PSQueueNet.Cutting.ColorActionList>(source);
        *(int*)((byte*)target + 4) = GCHandle.ToIntPtr(GCHandle.Alloc(new PSQueueNet.Cutting.ColorActionList(list))).ToInt32();
    }

    /// <summary>Constructs a cutter's handle slot rooting the given cutter.</summary>
    internal static unsafe void CutterBaseRoot_Construct(gcroot* slot, PSQueueNet.Cutting.CutterBase cutter)
    {
        *(int*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(cutter)).ToInt32();
    }

    /// <summary>The cutter's colour action interface.</summary>
    internal static unsafe CColorActionInterface* GetColorActionInterface(CCutterBase* cutter) => (CColorActionInterface*)((byte*)cutter + 28);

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
            CStringRelease((ATL.CStringA*)(node + 16));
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

    internal static unsafe void ResetRoot(msclr.AutoRootPause* root, Cutting.Pause _new_ptr) => Retarget(root, _new_ptr);
    internal static unsafe void ResetRoot(msclr.AutoRootProcess* root, Cutting.Process _new_ptr) => Retarget(root, _new_ptr);
    internal static unsafe void ResetRoot(msclr.AutoRootCommand* root, Cutting.Command _new_ptr) => Retarget(root, _new_ptr);
    internal static unsafe void ResetRoot(msclr.AutoRootCuttingEvent* root, Cutting.CuttingEvent _new_ptr) => Retarget(root, _new_ptr);

    /// <summary>
    /// Retargets a handle slot as its neighbours do: the same object is kept; otherwise the old
    /// target is disposed first when it is IDisposable.
    /// </summary>
    static unsafe void Retarget(void* slot, object _new_ptr)
    {
        GCHandle handle = GCHandle.FromIntPtr(new System.IntPtr(*(void**)slot));
        if (handle.Target != _new_ptr)
        {
            (handle.Target as System.IDisposable)?.Dispose();
            handle.Target = _new_ptr;
        }
    }

    /// <summary>A node holds plain values: nothing to destroy.</summary>
    internal static unsafe void DestroyNode(WI.Simple.Node* node) { }

    internal static unsafe void DestroyStyle(WI.Simple.Style* style) => StdStringRelease((std.StdString*)((byte*)style + 8));

    internal static unsafe void FreeObject(void* memory) => delete(memory);

    static System.IO.Stream ArchiveStream(int archive) => (System.IO.Stream)GCHandle.FromIntPtr(new System.IntPtr(archive)).Target;

    /// <summary>Reads exactly count bytes from the archive's stream.</summary>
    internal static unsafe void ReadBytes(int archive, void* buffer, uint count)
    {
        var bytes = new byte[count];
        for (int read = 0, got; read < count; read += got)
        {
            if ((got = ArchiveStream(archive).Read(bytes, read, (int)count - read)) == 0)
            {
                throw new System.IO.EndOfStreamException();
            }
        }
        Marshal.Copy(bytes, 0, (System.IntPtr)buffer, (int)count);
    }

    internal static unsafe void WriteBytes(int archive, void* buffer, uint count)
    {
        var bytes = new byte[count];
        Marshal.Copy((System.IntPtr)buffer, bytes, 0, (int)count);
        ArchiveStream(archive).Write(bytes, 0, (int)count);
    }

    /// <summary>A string goes to an archive as its length (4 bytes) and its characters.</summary>
    internal static unsafe void WriteString(PT.Archive* archive, std.StdString* text)
    {
        int length = *(int*)((byte*)text + 16);
        WriteBytes(*(int*)archive, &length, 4u);
        WriteBytes(*(int*)archive, StdStringData(text), (uint)length);
    }

    internal static unsafe void ReadString(PT.Archive* archive, std.StdString* text)
    {
        int length;
        ReadBytes(*(int*)archive, &length, 4u);
        byte* characters = (byte*)@new((uint)length + 1u);
        ReadBytes(*(int*)archive, characters, (uint)length);
        StdStringAssign(text, characters, length);
        delete(characters);
    }
}
