/*
 * Bridges native structures and managed objects for styles, the cut renderer, process database
 * roots and cut stream variables. Vectors of node entries and style references are copied forward,
 * copied backward and filled slot by slot. Each pointee keeps a reference count four bytes in,
 * which is raised for the new pointer before the old pointer's count is lowered, and the pointee
 * is destroyed when its count reaches zero. Native wrappers keep a GCHandle slot whose target is
 * the managed object; an assignment moves the target out of the source handle and installs it with
 * ResetRoot, which disposes what the destination held before. Variable accessors turn CStringA
 * keys into strings and forward them to the managed CutStreamVariables, while the remaining
 * helpers read fields of a keyed tree by fixed offsets.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WI;
using Cutting;
using Rect = System.Windows.Rect;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Xml.Schema;
using Cutting.ProcessDatabase;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Copies the 8-byte entries of [_First, _Last) backward, so the last source entry lands just
    /// before _Dest; this suits overlapping ranges where the destination lies after the source.
    /// Each step moves both pointers back first, assigns the node pointer with reference counting
    /// and then copies the int at offset 4. Returns the start of the written range, or _Dest
    /// unchanged when the range is empty.
    /// </summary>
    internal static unsafe WI.Simple.NodeEntry* CopyBackwardNodeEntries(WI.Simple.NodeEntry* _First, WI.Simple.NodeEntry* _Last, WI.Simple.NodeEntry* _Dest, std.forward_iterator_tag forwardTag, std._Nonscalar_ptr_iterator_tag nonscalarTag, std._Range_checked_iterator_tag rangeCheckedTag)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (WI.Simple.NodeEntry*)((byte*)_Last - 8);
                _Dest = (WI.Simple.NodeEntry*)((byte*)_Dest - 8);
                // When both pointers address the same slot, the pointer is left as it is and the
                // counting below runs only for distinct slots.
                if (_Dest != _Last)
                {
                    WI.Simple.Node* previous = *(WI.Simple.Node**)_Dest;
                    WI.Simple.Node* assigned = *(WI.Simple.Node**)_Last;
                    *(WI.Simple.Node**)_Dest = assigned;
                    // The new node's count is raised before the old one is lowered, so when both
                    // slots already point at the same node its count never passes through zero and
                    // the node survives. A negative count is left as it is.
                    if (assigned != null)
                    {
                        int* count = (int*)((byte*)assigned + 4);
                        if (*count >= 0)
                        {
                            *count = *count + 1;
                        }
                    }
                    // Only a positive count is lowered, and reaching zero destroys and frees the
                    // node. For example, a count of 1 drops to 0 and the node is released, while a
                    // count of 3 drops to 2 and the node stays.
                    if (previous != null)
                    {
                        int* count = (int*)((byte*)previous + 4);
                        if (*count > 0)
                        {
                            *count = *count - 1;
                            if (*count == 0)
                            {
                                DestroyNode(previous);
                                FreeObject(previous);
                            }
                        }
                    }
                }
                *(int*)((byte*)_Dest + 4) = *(int*)((byte*)_Last + 4);
            }
            while (_Last != _First);
        }
        // Points at the first destination entry written.
        return _Dest;
    }

    /// <summary>
    /// Assigns the style pointer held at _Val to every 4-byte slot in [_First, _Last), with the
    /// same count-raising and count-lowering rules as the copy helpers. A slot whose address equals
    /// _Val is skipped, so the source slot is never assigned to itself.
    /// </summary>
    internal static unsafe void FillStyleRefs(WI.Simple.StyleRef* _First, WI.Simple.StyleRef* _Last, WI.Simple.StyleRef* _Val)
    {
        if (_First != _Last)
        {
            do
            {
                if (_First != _Val)
                {
                    WI.Simple.Style* previous = *(WI.Simple.Style**)_First;
                    WI.Simple.Style* assigned = *(WI.Simple.Style**)_Val;
                    *(WI.Simple.Style**)_First = assigned;
                    if (assigned != null)
                    {
                        int* count = (int*)((byte*)assigned + 4);
                        if (*count >= 0)
                        {
                            *count = *count + 1;
                        }
                    }
                    if (previous != null)
                    {
                        int* count = (int*)((byte*)previous + 4);
                        if (*count > 0)
                        {
                            *count = *count - 1;
                            // A style whose count reaches zero here is destroyed and freed, so a
                            // caller must not keep an uncounted pointer to it.
                            if (*count == 0)
                            {
                                DestroyStyle(previous);
                                FreeObject(previous);
                            }
                        }
                    }
                }
                // StyleRef slots are 4 bytes wide and hold one pointer each.
                _First = (WI.Simple.StyleRef*)((byte*)_First + 4);
            }
            while (_First != _Last);
        }
    }

    /// <summary>
    /// Copies style pointers forward from [_First, _Last) into the slots starting at _Dest and
    /// returns one past the last slot written. Forward order suits overlapping ranges where the
    /// destination starts at or before the source.
    /// </summary>
    internal static unsafe WI.Simple.StyleRef* CopyStyleRefs(WI.Simple.StyleRef* _First, WI.Simple.StyleRef* _Last, WI.Simple.StyleRef* _Dest, std.forward_iterator_tag forwardTag, std._Nonscalar_ptr_iterator_tag nonscalarTag, std._Range_checked_iterator_tag rangeCheckedTag)
    {
        if (_First != _Last)
        {
            do
            {
                if (_Dest != _First)
                {
                    WI.Simple.Style* previous = *(WI.Simple.Style**)_Dest;
                    WI.Simple.Style* assigned = *(WI.Simple.Style**)_First;
                    *(WI.Simple.Style**)_Dest = assigned;
                    // Raised before the old pointer's count is lowered, for the same reason as in
                    // the node entry copy.
                    if (assigned != null)
                    {
                        int* count = (int*)((byte*)assigned + 4);
                        if (*count >= 0)
                        {
                            *count = *count + 1;
                        }
                    }
                    if (previous != null)
                    {
                        int* count = (int*)((byte*)previous + 4);
                        if (*count > 0)
                        {
                            *count = *count - 1;
                            if (*count == 0)
                            {
                                DestroyStyle(previous);
                                FreeObject(previous);
                            }
                        }
                    }
                }
                _Dest = (WI.Simple.StyleRef*)((byte*)_Dest + 4);
                _First = (WI.Simple.StyleRef*)((byte*)_First + 4);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Backward counterpart of CopyStyleRefs for a destination that starts after the source; it
    /// returns the first slot written. Example: copying source slots 0..2 to slots 1..3 writes slot
    /// 3, then 2, then 1, so each source slot is read before it is overwritten.
    /// </summary>
    internal static unsafe WI.Simple.StyleRef* CopyBackwardStyleRefs(WI.Simple.StyleRef* _First, WI.Simple.StyleRef* _Last, WI.Simple.StyleRef* _Dest, std.forward_iterator_tag forwardTag, std._Nonscalar_ptr_iterator_tag nonscalarTag, std._Range_checked_iterator_tag rangeCheckedTag)
    {
        if (_First != _Last)
        {
            do
            {
                _Last = (WI.Simple.StyleRef*)((byte*)_Last - 4);
                _Dest = (WI.Simple.StyleRef*)((byte*)_Dest - 4);
                if (_Dest != _Last)
                {
                    WI.Simple.Style* previous = *(WI.Simple.Style**)_Dest;
                    WI.Simple.Style* assigned = *(WI.Simple.Style**)_Last;
                    *(WI.Simple.Style**)_Dest = assigned;
                    if (assigned != null)
                    {
                        int* count = (int*)((byte*)assigned + 4);
                        if (*count >= 0)
                        {
                            *count = *count + 1;
                        }
                    }
                    if (previous != null)
                    {
                        int* count = (int*)((byte*)previous + 4);
                        if (*count > 0)
                        {
                            *count = *count - 1;
                            if (*count == 0)
                            {
                                DestroyStyle(previous);
                                FreeObject(previous);
                            }
                        }
                    }
                }
            }
            while (_Last != _First);
        }
        return _Dest;
    }

    /// <summary>
    /// Reads a style from the archive in a fixed order: the string at offset 8, two colours at
    /// offsets 32 and 40 read as two 4-byte pieces each, then one byte at offset 48. WriteStyle
    /// uses the same order, and the two must stay in step for a written style to read back.
    /// </summary>
    internal static unsafe void ReadStyle(WI.Simple.Style* style, PT.Archive* si)
    {
        ReadString(si, (std.StdString*)((byte*)style + 8));
        WI.Colour* firstColour = (WI.Colour*)((byte*)style + 32);
        // Each raw read passes the int found at the start of the archive.
        ReadBytes(*(int*)si, firstColour, 4u);
        ReadBytes(*(int*)si, (byte*)firstColour + 4, 4u);
        WI.Colour* secondColour = (WI.Colour*)((byte*)style + 40);
        ReadBytes(*(int*)si, secondColour, 4u);
        ReadBytes(*(int*)si, (byte*)secondColour + 4, 4u);
        ReadBytes(*(int*)si, (byte*)style + 48, 1u);
    }

    /// <summary>
    /// Writes the same fields in the same order that ReadStyle reads them.
    /// </summary>
    internal static unsafe void WriteStyle(WI.Simple.Style* style, PT.Archive* si)
    {
        WriteString(si, (std.StdString*)((byte*)style + 8));
        WI.Colour* firstColour = (WI.Colour*)((byte*)style + 32);
        WriteBytes(*(int*)si, firstColour, 4u);
        WriteBytes(*(int*)si, (byte*)firstColour + 4, 4u);
        WI.Colour* secondColour = (WI.Colour*)((byte*)style + 40);
        WriteBytes(*(int*)si, secondColour, 4u);
        WriteBytes(*(int*)si, (byte*)secondColour + 4, 4u);
        WriteBytes(*(int*)si, (byte*)style + 48, 1u);
    }

    /// <summary>
    /// Forward counterpart of CopyBackwardNodeEntries. It walks the 8-byte entries from _First,
    /// assigns each node pointer with reference counting, copies the int at offset 4, and returns
    /// one past the last entry written.
    /// </summary>
    internal static unsafe WI.Simple.NodeEntry* CopyNodeEntries(WI.Simple.NodeEntry* _First, WI.Simple.NodeEntry* _Last, WI.Simple.NodeEntry* _Dest, std.forward_iterator_tag forwardTag, std._Nonscalar_ptr_iterator_tag nonscalarTag, std._Range_checked_iterator_tag rangeCheckedTag)
    {
        if (_First != _Last)
        {
            do
            {
                if (_Dest != _First)
                {
                    WI.Simple.Node* previous = *(WI.Simple.Node**)_Dest;
                    WI.Simple.Node* assigned = *(WI.Simple.Node**)_First;
                    *(WI.Simple.Node**)_Dest = assigned;
                    if (assigned != null)
                    {
                        int* count = (int*)((byte*)assigned + 4);
                        if (*count >= 0)
                        {
                            *count = *count + 1;
                        }
                    }
                    if (previous != null)
                    {
                        int* count = (int*)((byte*)previous + 4);
                        if (*count > 0)
                        {
                            *count = *count - 1;
                            if (*count == 0)
                            {
                                DestroyNode(previous);
                                FreeObject(previous);
                            }
                        }
                    }
                }
                *(int*)((byte*)_Dest + 4) = *(int*)((byte*)_First + 4);
                // Each entry is 8 bytes: the node pointer followed by an int.
                _Dest = (WI.Simple.NodeEntry*)((byte*)_Dest + 8);
                _First = (WI.Simple.NodeEntry*)((byte*)_First + 8);
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    internal static double abs(double _X)
    {
        return Math.Abs(_X);
    }

    /// <summary>
    /// Raises _X to an integer power by repeated squaring, using about log2(|_Y|) multiplications.
    /// Example: for _X = 2 and _Y = 5 the exponent is 101 in binary; result becomes 2, _X squares
    /// to 4 and then 16, and the top bit multiplies result up to 32.
    /// </summary>
    internal static double PowInt(double _X, int _Y)
    {
        // Under default unchecked arithmetic, negating int.MinValue gives int.MinValue again, and
        // its uint cast is 2147483648, which is the correct magnitude.
        uint exponent = _Y >= 0 ? (uint)_Y : (uint)(-_Y);
        double result = 1d;
        while (true)
        {
            if ((exponent & 1u) != 0u)
            {
                result = result * _X;
            }
            exponent = exponent >> 1;
            // Breaking here skips a final squaring whose value would never be used.
            if (exponent == 0u)
            {
                break;
            }
            _X = _X * _X;
        }
        // A negative exponent returns the reciprocal, so _X = 2 with _Y = -2 gives 1/4 = 0.25.
        // With _Y = 0 the result stays 1, and with _X = 0 and a negative _Y the division yields
        // infinity.
        return _Y < 0 ? 1d / result : result;
    }

    /// <summary>
    /// Integer-exponent overload that delegates to PowInt.
    /// </summary>
    internal static double pow(double _X, int _Y)
    {
        return PowInt(_X, _Y);
    }

    /// <summary>
    /// The line width is the int at the start of the renderer, and the dash flag is the byte at
    /// offset 4.
    /// </summary>
    internal static unsafe int GetLineWidth(CCutRenderer* renderer)
    {
        return *(int*)renderer;
    }

    internal static unsafe void SetLineWidth(CCutRenderer* renderer, int nLineWidth)
    {
        *(int*)renderer = nLineWidth;
    }

    /// <summary>
    /// Any non-zero byte at offset 4 counts as dashed.
    /// </summary>
    internal static unsafe bool IsDash(CCutRenderer* renderer)
    {
        return *((byte*)renderer + 4) != 0;
    }

    internal static unsafe void SetDash(CCutRenderer* renderer, bool bDash)
    {
        *(bool*)((byte*)renderer + 4) = bDash;
    }

    /// <summary>
    /// Moves the managed record held through the source's handle at offset 4 into the target's
    /// handle at the same offset. The source handle is cleared first, and ResetRoot then disposes
    /// the target's previous record if it differs. When source and target are the same wrapper, the
    /// handle is briefly null and ResetRoot puts the record back without disposing it.
    /// </summary>
    internal static unsafe CCutProcessDatabaseRecord* AssignProcessDatabaseRecord(CCutProcessDatabaseRecord* target, CCutProcessDatabaseRecord* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)source + 4)));
        Cutting.ProcessDatabase.CutProcessDatabaseRecord record = (Cutting.ProcessDatabase.CutProcessDatabaseRecord)sourceHandle.Target;
        sourceHandle.Target = null;
        ResetRoot((msclr.AutoRootRecord*)((byte*)target + 4), record);
        return target;
    }

    /// <summary>
    /// Same transfer as AssignProcessDatabaseRecord, applied to a process database.
    /// </summary>
    internal static unsafe CCutProcessDatabase* AssignProcessDatabase(CCutProcessDatabase* target, CCutProcessDatabase* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)source + 4)));
        Cutting.ProcessDatabase.CutProcessDatabase database = (Cutting.ProcessDatabase.CutProcessDatabase)sourceHandle.Target;
        sourceHandle.Target = null;
        ResetRoot((msclr.AutoRootDatabase*)((byte*)target + 4), database);
        return target;
    }

    /// <summary>
    /// Returns the renderer unchanged; the width and dash fields are not set here.
    /// </summary>
    internal static unsafe CCutRenderer* ConstructRenderer(CCutRenderer* renderer)
    {
        return renderer;
    }

    /// <summary>
    /// Converts the native cut objects into a managed CutObjects, copies the line width and dash
    /// flag into a new managed renderer, and passes the file name and sizes through. The file name
    /// is read from pFileName as a null-terminated 8-bit string.
    /// </summary>
    internal static unsafe void Render(CCutRenderer* renderer, CCutObjects* pCutObjects, sbyte* pFileName, double dFileWidth, double dFileHeight, double dImageWidth, double dImageHeight, bool vectoronly)
    {
        NativeCuttingNest.CutObjects cutObjects = new CutObjectConverter().ConvertCutObjects(pCutObjects);
        WPFUserInterface.CutRenderer cutRenderer = new WPFUserInterface.CutRenderer();
        // Reads the same offsets that GetLineWidth and IsDash use.
        cutRenderer.LineWidth = *(int*)renderer;
        cutRenderer.IsDash = *((byte*)renderer + 4) != 0;
        string fileName = new string(pFileName);
        cutRenderer.Render(cutObjects, fileName, dFileWidth, dFileHeight, dImageWidth, dImageHeight, vectoronly);
    }

    /// <summary>
    /// Transfers the object out of _right, leaving _right's handle holding null. The root's own
    /// handle is retargeted to that object through ResetRoot, which disposes the object it held.
    /// </summary>
    internal static unsafe msclr.AutoRootRecord* AssignRoot(msclr.AutoRootRecord* root, msclr.AutoRootRecord* _right)
    {
        GCHandle rightHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)_right));
        object target = rightHandle.Target;
        // If root and _right are the same root, the target is nulled here and then restored by
        // ResetRoot without being disposed.
        rightHandle.Target = null;
        ResetRoot(root, (Cutting.ProcessDatabase.CutProcessDatabaseRecord)target);
        return root;
    }

    /// <summary>
    /// Database counterpart of the record AssignRoot above.
    /// </summary>
    internal static unsafe msclr.AutoRootDatabase* AssignRoot(msclr.AutoRootDatabase* root, msclr.AutoRootDatabase* _right)
    {
        GCHandle rightHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)_right));
        object target = rightHandle.Target;
        rightHandle.Target = null;
        ResetRoot(root, (Cutting.ProcessDatabase.CutProcessDatabase)target);
        return root;
    }

    /// <summary>
    /// Releases the GCHandle stored in the slot and zeroes the slot. Each allocated handle must be
    /// freed exactly once; after this the slot holds null, and passing that zero to
    /// GCHandle.FromIntPtr throws.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeRoot(HandleRootA* root)
    {
        GCHandle.FromIntPtr(new IntPtr(*(void**)root)).Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Same release for this handle root kind.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeRoot(HandleRootB* root)
    {
        GCHandle.FromIntPtr(new IntPtr(*(void**)root)).Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Retargets the handle to _new_ptr and first disposes the current target when it is a
    /// different IDisposable object. Because references are compared first, assigning an object the
    /// root already holds leaves it undisposed; a null current target, or one that is not
    /// IDisposable, is simply replaced.
    /// </summary>
    internal static unsafe void ResetRoot(msclr.AutoRootRecord* root, Cutting.ProcessDatabase.CutProcessDatabaseRecord _new_ptr)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        if (handle.Target != (object)_new_ptr)
        {
            IDisposable disposable = handle.Target as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            handle.Target = _new_ptr;
        }
    }

    /// <summary>
    /// Same retargeting rules for a process database root.
    /// </summary>
    internal static unsafe void ResetRoot(msclr.AutoRootDatabase* root, Cutting.ProcessDatabase.CutProcessDatabase _new_ptr)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        if (handle.Target != (object)_new_ptr)
        {
            IDisposable disposable = handle.Target as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            handle.Target = _new_ptr;
        }
    }

    /// <summary>
    /// Moves the managed Global out of the source's handle at offset 4 into the target's handle, as
    /// the process database assignments do.
    /// </summary>
    internal static unsafe CCDGlobal* AssignGlobal(CCDGlobal* target, CCDGlobal* source)
    {
        GCHandle sourceHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)source + 4)));
        Cutting.Global global = (Cutting.Global)sourceHandle.Target;
        sourceHandle.Target = null;
        ResetRoot((msclr.AutoRootGlobal*)((byte*)target + 4), global);
        return target;
    }

    /// <summary>
    /// Every variable accessor reads the managed CutStreamVariables through the GCHandle stored at
    /// offset 36 of the native object and converts the CStringA key into a managed string before
    /// the lookup.
    /// </summary>
    internal static unsafe bool HasVariable(CutStreamVariables* variables, ATL.CStringA* sKey)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        return ((Cutting.CutStreamVariables)handle.Target).HasVariable(new string(GetCString((ATL.CSimpleStringA*)sKey)));
    }

    /// <summary>
    /// The Z mode is read and written at offset 40 of the native object, not through the managed
    /// object.
    /// </summary>
    internal static unsafe CV_Z_MODES GetZMode(CutStreamVariables* variables)
    {
        return *(CV_Z_MODES*)((byte*)variables + 40);
    }

    internal static unsafe double GetStandardValue(CutStreamVariables* variables, ATL.CStringA* sKey)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        return ((Cutting.CutStreamVariables)handle.Target).GetStandardValue(new string(GetCString((ATL.CSimpleStringA*)sKey)));
    }

    internal static unsafe double GetMachineValue(CutStreamVariables* variables, ATL.CStringA* szKey)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        return ((Cutting.CutStreamVariables)handle.Target).GetMachineValue(new string(GetCString((ATL.CSimpleStringA*)szKey)));
    }

    internal static unsafe double GetPreviousStandardValue(CutStreamVariables* variables, ATL.CStringA* szKey)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        return ((Cutting.CutStreamVariables)handle.Target).GetPreviousStandardValue(new string(GetCString((ATL.CSimpleStringA*)szKey)));
    }

    internal static unsafe double GetPreviousMachineValue(CutStreamVariables* variables, ATL.CStringA* szKey)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        return ((Cutting.CutStreamVariables)handle.Target).GetPreviousMachineValue(new string(GetCString((ATL.CSimpleStringA*)szKey)));
    }

    internal static unsafe void SetValue(CutStreamVariables* variables, ATL.CStringA* sKey, double dValue, double dMachineMultiplier, bool bOverridePrevious)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        ((Cutting.CutStreamVariables)handle.Target).SetValue(new string(GetCString((ATL.CSimpleStringA*)sKey)), dValue, dMachineMultiplier);
    }

    internal static unsafe void SetMachineValue(CutStreamVariables* variables, ATL.CStringA* szKey, double dValue, bool bOverridePrevious)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        ((Cutting.CutStreamVariables)handle.Target).SetMachineValue(new string(GetCString((ATL.CSimpleStringA*)szKey)), dValue);
    }

    internal static unsafe void SetZMode(CutStreamVariables* variables, CV_Z_MODES* eZMode)
    {
        *(CV_Z_MODES*)((byte*)variables + 40) = *eZMode;
    }

    /// <summary>
    /// Gets the managed CutterData behind the wrapper's handle at offset 4 and assigns a new
    /// CutterData constructed from it to the variables object.
    /// </summary>
    internal static unsafe void SetCutterData(CutStreamVariables* variables, CCutterData* pCutterData)
    {
        Cutting.CutterData cutterData = (Cutting.CutterData)GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)pCutterData + 4))).Target;
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        ((Cutting.CutStreamVariables)handle.Target).CutterData = new Cutting.CutterData(cutterData);
    }

    /// <summary>
    /// Process, Condition and GlobalCondition follow the same pattern: the wrapper's handle at
    /// offset 4 yields the managed object, and a new instance constructed from it is assigned.
    /// </summary>
    internal static unsafe void SetProcess(CutStreamVariables* variables, CCDProcess* process)
    {
        Cutting.Process managedProcess = (Cutting.Process)GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)process + 4))).Target;
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        ((Cutting.CutStreamVariables)handle.Target).Process = new Cutting.Process(managedProcess);
    }

    internal static unsafe void SetCondition(CutStreamVariables* variables, CProcessCondition* condition)
    {
        Cutting.ProcessDatabase.ProcessCondition managedCondition = (Cutting.ProcessDatabase.ProcessCondition)GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)condition + 4))).Target;
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        ((Cutting.CutStreamVariables)handle.Target).Condition = new Cutting.ProcessDatabase.ProcessCondition(managedCondition);
    }

    internal static unsafe void SetGlobalCondition(CutStreamVariables* variables, CProcessCondition* globalCondition)
    {
        Cutting.ProcessDatabase.ProcessCondition managedCondition = (Cutting.ProcessDatabase.ProcessCondition)GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)globalCondition + 4))).Target;
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        ((Cutting.CutStreamVariables)handle.Target).GlobalCondition = new Cutting.ProcessDatabase.ProcessCondition(managedCondition);
    }

    /// <summary>
    /// Looks up a pause by name. When one is found, it becomes the target of pauseWrapper's handle
    /// at offset 4 through ResetRoot, which disposes the wrapper's previous pause if it differs.
    /// When none is found, the wrapper is left unchanged and false is returned.
    /// </summary>
    internal static unsafe bool GetPause(CutStreamVariables* variables, ATL.CStringA* szLookup, CCDPause* pauseWrapper)
    {
        bool found = false;
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        Cutting.Pause pause = ((Cutting.CutStreamVariables)handle.Target).GetPause(new string(GetCString((ATL.CSimpleStringA*)szLookup)));
        if ((object)pause != null)
        {
            ResetRoot((msclr.AutoRootPause*)((byte*)pauseWrapper + 4), pause);
            found = true;
        }
        return found;
    }

    internal static unsafe void UpdateNonSourceCodeVars(CutStreamVariables* variables)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)((byte*)variables + 36)));
        ((Cutting.CutStreamVariables)handle.Target).UpdateNonSourceCodeVars();
    }

    /// <summary>
    /// Casts the handle target, so a target of another type throws InvalidCastException and a null
    /// target is returned as null.
    /// </summary>
    internal static unsafe Cutting.CutStreamVariables GetRootTarget(msclr.AutoRootVariables* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (Cutting.CutStreamVariables)handle.Target;
    }

    internal static unsafe Cutting.CutterData GetRootTarget(msclr.AutoRootCutterData* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        return (Cutting.CutterData)handle.Target;
    }

    /// <summary>
    /// Global counterpart of AssignRoot: it takes the object out of _right and installs it in root,
    /// disposing root's previous Global if it differs.
    /// </summary>
    internal static unsafe msclr.AutoRootGlobal* AssignRoot(msclr.AutoRootGlobal* root, msclr.AutoRootGlobal* _right)
    {
        GCHandle rightHandle = GCHandle.FromIntPtr(new IntPtr(*(void**)_right));
        object target = rightHandle.Target;
        rightHandle.Target = null;
        ResetRoot(root, (Cutting.Global)target);
        return root;
    }

    /// <summary>
    /// Deletes the object the owner points to; the owner's own pointer slot is not cleared here.
    /// </summary>
    internal static unsafe void DestroyOwned(std.OwnedPointer* owner)
    {
        delete(*(void**)owner);
    }

    /// <summary>
    /// Tree nodes keep the left link at offset 0, the parent at 4, the right at 8, the CStringA key
    /// at 12, a colour byte at 20 and a nil flag at 21. The accessors below return addresses within
    /// that layout.
    /// </summary>
    internal static unsafe ATL.CStringA* NodeKey(std.KeyTree._Node* _Pnode)
    {
        return (ATL.CStringA*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Builds the end iterator. Its first word takes the map's first word, which IteratorEquals
    /// treats as the owning container, and its node is the head node stored at offset 24.
    /// </summary>
    internal static unsafe std.KeyMap.iterator* MapEnd(std.KeyMap* map, std.KeyMap.iterator* result)
    {
        *(void**)((byte*)result + 4) = *(void**)((byte*)map + 24);
        *(void**)result = *(void**)map;
        return result;
    }

    /// <summary>
    /// The root is read from the parent link of the head node at offset 24.
    /// </summary>
    internal static unsafe std.KeyTree._Node** RootOf(std.KeyMap* map)
    {
        return (std.KeyTree._Node**)((byte*)*(void**)((byte*)map + 24) + 4);
    }

    /// <summary>
    /// Orders keys by CompareCString and returns true only when _Left sorts before _Right, so equal
    /// keys compare false in both directions.
    /// </summary>
    internal static unsafe bool IsKeyLess(std.KeyLess* comparer, ATL.CStringA* _Left, ATL.CStringA* _Right)
    {
        return CompareCString(_Left, GetCString((ATL.CSimpleStringA*)_Right)) < 0;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeRoot(HandleRootC* root)
    {
        GCHandle.FromIntPtr(new IntPtr(*(void**)root)).Free();
        *(void**)root = null;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeRoot(HandleRootD* root)
    {
        GCHandle.FromIntPtr(new IntPtr(*(void**)root)).Free();
        *(void**)root = null;
    }

    /// <summary>
    /// Advances in place through Increment and returns the same iterator, as a prefix increment
    /// does.
    /// </summary>
    internal static unsafe std.KeyMap.const_iterator* PreIncrement(std.KeyMap.const_iterator* iterator)
    {
        Increment(iterator);
        return iterator;
    }

    /// <summary>
    /// Both iterators must belong to the same non-null container; otherwise
    /// _invalid_parameter_noinfo is called before the node pointers at offset 4 are compared.
    /// </summary>
    internal static unsafe bool IteratorEquals(std.KeyMap.const_iterator* iterator, std.KeyMap.const_iterator* _Right)
    {
        void* container = *(void**)iterator;
        if (container == null || container != *(void**)_Right)
        {
            _invalid_parameter_noinfo();
        }
        return *(void**)((byte*)iterator + 4) == *(void**)((byte*)_Right + 4);
    }

    /// <summary>
    /// Returns the address of the nil flag, not its value.
    /// </summary>
    internal static unsafe sbyte* IsNil(std.KeyTree._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 21);
    }

    internal static unsafe std.KeyTree._Node** LeftOf(std.KeyTree._Node* _Pnode)
    {
        return (std.KeyTree._Node**)_Pnode;
    }

    internal static unsafe std.KeyTree._Node** ParentOf(std.KeyTree._Node* _Pnode)
    {
        return (std.KeyTree._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.KeyTree._Node** RightOf(std.KeyTree._Node* _Pnode)
    {
        return (std.KeyTree._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// The key sits at the start of the key-value pair, so the pair's address is also the key's
    /// address.
    /// </summary>
    internal static unsafe ATL.CStringA* KeyOf(std.KeyValuePair* _Val)
    {
        return (ATL.CStringA*)_Val;
    }

    internal static unsafe void Deallocate(std.NodeAllocator* allocator, std.KeyTree._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Same retargeting rules as the other ResetRoot overloads, applied to the variables root.
    /// </summary>
    internal static unsafe void ResetRoot(msclr.AutoRootVariables* root, Cutting.CutStreamVariables _new_ptr)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        if (handle.Target != (object)_new_ptr)
        {
            IDisposable disposable = handle.Target as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            handle.Target = _new_ptr;
        }
    }

    internal static unsafe void ResetRoot(msclr.AutoRootGlobal* root, Cutting.Global _new_ptr)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(void**)root));
        if (handle.Target != (object)_new_ptr)
        {
            IDisposable disposable = handle.Target as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            handle.Target = _new_ptr;
        }
    }

    /// <summary>
    /// Returns the address of the node's colour byte, which Swap can exchange between two nodes.
    /// </summary>
    internal static unsafe sbyte* ColorOf(std.KeyTree._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 20);
    }

    /// <summary>
    /// Exchanges two bytes and leaves them untouched when both addresses are equal.
    /// </summary>
    internal static unsafe void Swap(sbyte* _Left, sbyte* _Right)
    {
        if (_Left != _Right)
        {
            sbyte value = *_Left;
            *_Left = *_Right;
            *_Right = value;
        }
    }
}
