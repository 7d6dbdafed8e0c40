/*
 * Connects native structs to managed cutting objects. Each CColorAction and CColorActionInterface
 * keeps, in the 32-bit word at byte offset 4, the integer value of a GCHandle. Every accessor
 * rebuilds the GCHandle from that word, reads its Target and casts it to ColorAction or
 * ColorActionList before forwarding the get, set or call. The Root helpers own those handle slots:
 * Construct allocates a handle or takes over another slot's object, Assign swaps the target in
 * place, and Destroy frees the handle and zeroes the word, so a slot must be constructed before
 * any accessor reads it and destroyed last. The remaining helpers copy or set up plain native
 * fields of cut-instruction and container structs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
    /// <summary>
    /// Chooses the channel by color model. When the wrapped ColorAction exists and IsRGB is true,
    /// the red byte is returned widened to double; when IsRGB is false, the cyan value is returned.
    /// For example, an RGB action with R = 200 gives 200.0. The handle is resolved afresh from the
    /// slot for the null test, the IsRGB test and the read.
    /// </summary>
    internal static double CColorAction_GetCyanOrRed(CColorAction* self)
    {
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null && ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).IsRGB)
        {
            return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.R;
        }
        else
        {
            return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.C;
        }
    }

    /// <summary>
    /// Uses the same model switch as CColorAction_GetCyanOrRed, returning G for RGB actions and M
    /// when IsRGB is false.
    /// </summary>
    internal static double CColorAction_GetMagentaOrGreen(CColorAction* self)
    {
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null && ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).IsRGB)
        {
            return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.G;
        }
        else
        {
            return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.M;
        }
    }

    /// <summary>
    /// Uses the same model switch as CColorAction_GetCyanOrRed, returning B for RGB actions and Y
    /// when IsRGB is false.
    /// </summary>
    internal static double CColorAction_GetYellowOrBlue(CColorAction* self)
    {
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null && ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).IsRGB)
        {
            return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.B;
        }
        else
        {
            return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.Y;
        }
    }

    /// <summary>
    /// Black has no RGB counterpart, so K is returned without consulting IsRGB.
    /// </summary>
    internal static double CColorAction_GetBlack(CColorAction* self)
    {
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.K;
    }

    /// <summary>
    /// For RGB actions the double is truncated to an unsigned integer and only its low eight bits
    /// are kept, so 255.9 stores 255 and 300.0 stores 44 (300 &amp; 0xFF). For other actions the
    /// double is stored in C unchanged, fractions included.
    /// </summary>
    internal static void CColorAction_SetCyanOrRed(CColorAction* self, double value)
    {
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null && ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).IsRGB)
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.R = (byte)((uint)value & 0xFF);
        }
        else
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.C = value;
        }
    }

    /// <summary>
    /// Uses the same conversion as CColorAction_SetCyanOrRed, writing G for RGB actions and M
    /// otherwise. For example, 256.0 becomes 0 in G.
    /// </summary>
    internal static void CColorAction_SetMagentaOrGreen(CColorAction* self, double value)
    {
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null && ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).IsRGB)
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.G = (byte)((uint)value & 0xFF);
        }
        else
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.M = value;
        }
    }

    /// <summary>
    /// Uses the same conversion as CColorAction_SetCyanOrRed, writing B for RGB actions and Y
    /// otherwise. For example, 511.0 becomes 511 &amp; 0xFF = 255 in B.
    /// </summary>
    internal static void CColorAction_SetYellowOrBlue(CColorAction* self, double value)
    {
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null && ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).IsRGB)
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.B = (byte)((uint)value & 0xFF);
        }
        else
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.Y = value;
        }
    }

    /// <summary>
    /// K is written as a double whatever IsRGB says, so black keeps fractional values even on RGB
    /// actions.
    /// </summary>
    internal static void CColorAction_SetBlack(CColorAction* self, double value)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Color.K = value;
    }

    /// <summary>
    /// The native char pointer is read as a null-terminated string through the string(sbyte*)
    /// constructor and passed to CreateAction along with a constant true.
    /// </summary>
    internal static void CColorAction_CreateAction(CColorAction* self, sbyte* process)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).CreateAction(new string(process), true);
    }

    /// <summary>
    /// Forwards to ClearAction on the wrapped object; the handle slot itself stays allocated and
    /// keeps the same object.
    /// </summary>
    internal static void CColorAction_ClearAction(CColorAction* self)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).ClearAction();
    }

    /// <summary>
    /// The start-point settings live on the wrapped object's Action member rather than on the
    /// ColorAction itself. The bool crosses to native code as a single byte (U1).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorAction_GetAdjustStartPoint(CColorAction* self)
    {
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.AdjustStartPoint;
    }

    internal static void CColorAction_SetAdjustStartPoint(CColorAction* self, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.AdjustStartPoint = bValue;
    }

    /// <summary>
    /// The value is returned with no conversion, so Action.AdjustStartPointType is typed as
    /// CColorAction.AdjustStartPointTypes.
    /// </summary>
    internal static CColorAction.AdjustStartPointTypes CColorAction_GetAdjustStartPointType(CColorAction* self)
    {
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.AdjustStartPointType;
    }

    internal static void CColorAction_SetAdjustStartPointType(CColorAction* self, CColorAction.AdjustStartPointTypes adjustStartPointType)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.AdjustStartPointType = adjustStartPointType;
    }

    /// <summary>
    /// Builds a new ColorAction with the ColorAction(ColorAction) constructor from src's wrapped
    /// object. Unlike CColorActionInterface_Assign, src's handle keeps its own target.
    /// </summary>
    internal static CColorAction* CColorAction_Assign(CColorAction* self, CColorAction* src)
    {
        PSQueueNet.Cutting.ColorAction _right = new PSQueueNet.Cutting.ColorAction((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)src + 4))).Target);
        // Reuses self's existing handle. ColorActionRoot_Assign retargets it and disposes the
        // previous object if that object is IDisposable, so no GCHandle is allocated or freed
        // here.
        ColorActionRoot_Assign((msclr.AutoRootColorAction*)((IntPtr)self + 4), _right);
        return self;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorAction_GetBasicWeld(CColorAction* self)
    {
        // A slot with a null target yields false here instead of being dereferenced.
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null)
        {
            return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.BasicWeld;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// There is no null check on this path, so the slot is expected to hold an object.
    /// </summary>
    internal static void CColorAction_SetBasicWeld(CColorAction* self, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.BasicWeld = bValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorAction_GetPeelTabs(CColorAction* self)
    {
        // The native name PeelTabs maps to Action.ApplyPeelTab.
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.ApplyPeelTab;
    }

    internal static void CColorAction_SetPeelTabs(CColorAction* self, [MarshalAs(UnmanagedType.U1)] bool bPeelTabs)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.ApplyPeelTab = bPeelTabs;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorAction_GetOutline(CColorAction* self)
    {
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.Outline;
    }

    internal static void CColorAction_SetOutline(CColorAction* self, [MarshalAs(UnmanagedType.U1)] bool bOutline)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.Outline = bOutline;
    }

    internal static double CColorAction_GetOutlineOffset(CColorAction* self)
    {
        // The offset passes through as a double with no range check or unit conversion at this
        // layer.
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineOffset;
    }

    internal static void CColorAction_SetOutlineOffset(CColorAction* self, double dOutlineOffset)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineOffset = dOutlineOffset;
    }

    internal static CColorAction.OutlineTypes CColorAction_GetOutlineType(CColorAction* self)
    {
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineType;
    }

    internal static void CColorAction_SetOutlineType(CColorAction* self, CColorAction.OutlineTypes eOutlineType)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineType = eOutlineType;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorAction_GetOutlineKeepExistingObject(CColorAction* self)
    {
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineKeepExistingObject;
    }

    internal static void CColorAction_SetOutlineKeepExistingObject(CColorAction* self, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineKeepExistingObject = bValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorAction_GetOutlineUsesDifferentColor(CColorAction* self)
    {
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineUsesDifferentColor;
    }

    internal static void CColorAction_SetOutlineUsesDifferentColor(CColorAction* self, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.OutlineUsesDifferentColor = bValue;
    }

    /// <summary>
    /// new string copies the characters returned by GetCString, so later changes to the native
    /// CStringA do not reach Cutter.
    /// </summary>
    internal static void CColorAction_SetCutter(CColorAction* self, ATL.CStringA* szCutter)
    {
        ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Cutter = new string(GetCString((ATL.CSimpleStringA*)szCutter));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorAction_IsEnabled(CColorAction* self)
    {
        // A slot with no target reports the action as disabled.
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target == null)
        {
            return false;
        }
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Enabled;
    }

    internal static void CColorAction_SetEnabled(CColorAction* self, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        // Setting Enabled on an empty slot is silently ignored.
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null)
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Enabled = value;
        }
    }

    internal static double CColorAction_GetSmoothAmount(CColorAction* self)
    {
        // An empty slot reads as 0.0 smoothing.
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target == null)
        {
            return 0.0;
        }
        return ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.SmoothAmount;
    }

    internal static void CColorAction_SetSmoothAmount(CColorAction* self, double value)
    {
        // Setting the amount on an empty slot is silently ignored.
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null)
        {
            ((PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Action.SmoothAmount = value;
        }
    }

    /// <summary>
    /// GCHandle.Alloc without a type creates a normal, strong handle, so the ColorAction stays
    /// alive while only native memory refers to it. The handle's integer value goes into the slot's
    /// first word, and the slot owns the handle until ColorActionRoot_Destroy frees it.
    /// </summary>
    internal static msclr.AutoRootColorAction* ColorActionRoot_Construct(msclr.AutoRootColorAction* self, PSQueueNet.Cutting.ColorAction _ptr)
    {
        IntPtr _new_pin = (IntPtr)GCHandle.Alloc(_ptr);
        *(int*)self = _new_pin.ToInt32();
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static msclr.AutoRootColorAction* ColorActionRoot_Construct(msclr.AutoRootColorAction* self, msclr.AutoRootColorAction* _right)
    {
        IntPtr _new_pin;
        GCHandle _right_handle = (GCHandle)new IntPtr(*(int*)_right);
        object _la = _right_handle.Target;
        // Clearing _right's target before allocating for self makes the transfer exclusive:
        // afterwards only self's new handle reaches the object. _right's handle is still allocated
        // with a null target and must be released by its own Destroy.
        _right_handle.Target = null;
        _new_pin = (IntPtr)GCHandle.Alloc(_la);
        *(int*)self = _new_pin.ToInt32();
        return self;
    }

    /// <summary>
    /// Free releases the handle, and writing zero afterwards marks the slot as holding no handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ColorActionRoot_Destroy(HandleRootColorAction* self)
    {
        ((GCHandle)new IntPtr(*(int*)self)).Free();
        *(int*)self = (int)IntPtr.Zero;
    }

    internal static void ColorActionRoot_Assign(msclr.AutoRootColorAction* self, PSQueueNet.Cutting.ColorAction _new_ptr)
    {
        IDisposable _old_ptr;
        GCHandle _handle = (GCHandle)new IntPtr(*(int*)self);
        // This is a reference comparison, so assigning the object already held does nothing, which
        // keeps that object from being disposed while still in use.
        if ((object)(_handle.Target) != _new_ptr)
        {
            if ((_handle.Target != null))
            {
                // Only targets implementing IDisposable are disposed. Other targets are simply
                // dropped from the handle and left to the garbage collector.
                _old_ptr = _handle.Target as IDisposable;
                if (_old_ptr != null)
                {
                    _old_ptr.Dispose();
                }
            }
            // The target is replaced on the same handle, so the integer stored in the slot does
            // not change.
            _handle.Target = _new_ptr;
        }
    }

    /// <summary>
    /// Both native strings are converted to managed strings before ParseColorFromStdErr runs on the
    /// wrapped list.
    /// </summary>
    internal static void CColorActionInterface_ParseColorFromStdErr(CColorActionInterface* self, sbyte* output, sbyte* cutter)
    {
        ((PSQueueNet.Cutting.ColorActionList)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).ParseColorFromStdErr(new string(output), new string(cutter));
    }

    /// <summary>
    /// Despite its name, this moves the list rather than copying it. from's list is taken and
    /// from's handle target set to null, then ColorActionListRoot_Assign places it in self and
    /// disposes self's previous list if it is IDisposable. Self is returned to the caller.
    /// </summary>
    internal static CColorActionInterface* CColorActionInterface_Assign(CColorActionInterface* self, CColorActionInterface* from)
    {
        GCHandle _from_handle = (GCHandle)new IntPtr(*(int*)((IntPtr)from + 4));
        PSQueueNet.Cutting.ColorActionList _right = (PSQueueNet.Cutting.ColorActionList)_from_handle.Target; _from_handle.Target = null;
        ColorActionListRoot_Assign((msclr.AutoRootColorActionList*)((IntPtr)self + 4), _right);
        return self;
    }

    /// <summary>
    /// Performs the same move as CColorActionInterface_Assign but returns nothing.
    /// </summary>
    internal static void CColorActionInterface_Move(CColorActionInterface* self, CColorActionInterface* from)
    {
        GCHandle _from_handle = (GCHandle)new IntPtr(*(int*)((IntPtr)from + 4));
        PSQueueNet.Cutting.ColorActionList _right = (PSQueueNet.Cutting.ColorActionList)_from_handle.Target; _from_handle.Target = null;
        ColorActionListRoot_Assign((msclr.AutoRootColorActionList*)((IntPtr)self + 4), _right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorActionInterface_Add(CColorActionInterface* self, CColorAction* color)
    {
        // The ColorAction is handed to the list's Add method as is, and the bool Add returns goes
        // back to native code as one byte.
        PSQueueNet.Cutting.ColorAction _color = (PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)color + 4))).Target;
        return ((PSQueueNet.Cutting.ColorActionList)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Add(_color);
    }

    internal static int CColorActionInterface_GetCount(CColorActionInterface* self)
    {
        // Count is read through a cast to List<ColorAction>, so this call relies on the wrapped
        // list being a List<ColorAction>.
        return ((List<PSQueueNet.Cutting.ColorAction>)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Count;
    }

    internal static void CColorActionInterface_Clear(CColorActionInterface* self)
    {
        // Clearing an empty slot does nothing.
        if (((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target != null)
        {
            ((PSQueueNet.Cutting.ColorActionList)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Clear();
        }
    }

    internal static uint CColorActionInterface_GetEnabledCount(CColorActionInterface* self)
    {
        // EnabledCount is returned as an unsigned count.
        return ((PSQueueNet.Cutting.ColorActionList)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).EnabledCount;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorActionInterface_IsProcessInUse(CColorActionInterface* self, sbyte* process)
    {
        return ((PSQueueNet.Cutting.ColorActionList)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).IsProcessInUse(new string(process));
    }

    internal static void CColorActionInterface_UpdateColorActions(CColorActionInterface* self, CColorActionInterface* from)
    {
        // Unlike the assign and move operations, from's handle keeps its list here; self's list
        // receives that object directly in UpdateColorActions.
        PSQueueNet.Cutting.ColorActionList _ColorActionList = (PSQueueNet.Cutting.ColorActionList)((GCHandle)new IntPtr(*(int*)((IntPtr)from + 4))).Target;
        ((PSQueueNet.Cutting.ColorActionList)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).UpdateColorActions(_ColorActionList);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool CColorActionInterface_Contains(CColorActionInterface* self, CColorAction* color)
    {
        PSQueueNet.Cutting.ColorAction _color = (PSQueueNet.Cutting.ColorAction)((GCHandle)new IntPtr(*(int*)((IntPtr)color + 4))).Target;
        // List<T>.Contains compares with EqualityComparer<ColorAction>.Default. That means
        // reference equality unless ColorAction overrides Equals.
        return ((List<PSQueueNet.Cutting.ColorAction>)((GCHandle)new IntPtr(*(int*)((IntPtr)self + 4))).Target).Contains(_color);
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static msclr.AutoRootColorActionList* ColorActionListRoot_Construct(msclr.AutoRootColorActionList* self, msclr.AutoRootColorActionList* _right)
    {
        IntPtr _new_pin;
        GCHandle _right_handle = (GCHandle)new IntPtr(*(int*)_right);
        // This is the same ownership transfer as ColorActionRoot_Construct: _right ends up with an
        // allocated handle whose target is null.
        object _la = _right_handle.Target;
        _right_handle.Target = null;
        _new_pin = (IntPtr)GCHandle.Alloc(_la);
        *(int*)self = _new_pin.ToInt32();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    internal static void ColorActionListRoot_Destroy(HandleRootColorActionList* self)
    {
        ((GCHandle)new IntPtr(*(int*)self)).Free();
        *(int*)self = (int)IntPtr.Zero;
    }

    internal static void ColorActionListRoot_Assign(msclr.AutoRootColorActionList* self, PSQueueNet.Cutting.ColorActionList _new_ptr)
    {
        IDisposable _old_ptr;
        GCHandle _handle = (GCHandle)new IntPtr(*(int*)self);
        // Reassigning the list already held is a no-op, so that list is not disposed.
        if ((object)(_handle.Target) != _new_ptr)
        {
            if ((_handle.Target != null))
            {
                _old_ptr = _handle.Target as IDisposable;
                if (_old_ptr != null)
                {
                    _old_ptr.Dispose();
                }
            }
            _handle.Target = _new_ptr;
        }
    }

    /// <summary>
    /// Copies field by field from other into self. Other is only read, and self is returned to the
    /// caller.
    /// </summary>
    internal static CCutInstruction* CCutInstruction_Assign(CCutInstruction* self, CCutInstruction* other)
    {
        *(int*)((IntPtr)self + 4) = *(int*)((IntPtr)other + 4);
        // The word at offset 4 is copied directly, while the field at offset 8 goes through CStringAssign.
        CStringAssign((ATL.CStringA*)((IntPtr)self + 8), (ATL.CStringA*)((IntPtr)other + 8));
        return self;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    internal static std.dq* AuxContainer_Construct(std.dq* self, std.dq* other)
    {
        // Allocates a four-byte block through @new and writes self's address into it. Self's first
        // word then points at the block, linking container and block both ways. If @new returns
        // null, that word becomes 0.
        void* ptr = @new(4u);
        std._Aux_cont* _cont = null;
        // Other is never read, so constructing from another container links a fresh block to self
        // rather than sharing other's.
        if (ptr != null)
        {
            *(int*)ptr = (int)self;
            _cont = (std._Aux_cont*)ptr;
        }
        *(int*)self = (int)_cont;
        return self;
    }

    internal static void AuxContainer_Destroy(std.dq* self)
    {
        // Releases the block whose address sits in self's first word; the word itself is not
        // reset.
        delete(*(int*)self);
    }

    internal static std.dq* AuxContainer_Assign(std.dq* self, std.dq* other)
    {
        // Returns self with nothing copied, so the block linked at construction and its
        // back-pointer to self stay as they were.
        return self;
    }

    internal static void AuxContainer_Allocate(std.dq* self)
    {
        // Performs the same allocation and two-way linking as AuxContainer_Construct, without
        // returning self.
        void* ptr = @new(4u);
        std._Aux_cont* _cont = null;
        if (ptr != null)
        {
            *(int*)ptr = (int)self;
            _cont = (std._Aux_cont*)ptr;
        }
        *(int*)self = (int)_cont;
    }

    internal static INSTRUCTION_LIST* InstructionList_Assign(INSTRUCTION_LIST* self, INSTRUCTION_LIST* other)
    {
        // A null other becomes a null source pointer. Otherwise the source is the member starting
        // 4 bytes into other, matching the destination at self + 4.
        INSTRUCTION_LIST* _List_val = (other != null ? (INSTRUCTION_LIST*)((IntPtr)other + 4) : null);
        // axf works on those two members only; the first word of self is not touched before self
        // is returned.
        axf((std.dr*)((IntPtr)self + 4), (std.dr*)_List_val);
        return self;
    }

    internal static CCutInstructionFactory* CCutInstructionFactory_Assign(CCutInstructionFactory* self, CCutInstructionFactory* other)
    {
        // Returns self without reading other, so assignment leaves the factory unchanged.
        return self;
    }
}
