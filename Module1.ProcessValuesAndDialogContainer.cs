/*
 * Connects native wrapper objects to managed Cutting objects. Each native object keeps a 32-bit
 * GCHandle value 4 bytes past its start, and every accessor reads that slot to reach the managed
 * object before forwarding the call. Assignment makes a deep copy with the managed copy
 * constructor and swaps it into the target's slot, disposing whatever the slot held before. The
 * same partial class also holds hooks for an MFC dialog container and raw-offset accessors for
 * tree nodes, all of which assume 32-bit pointers.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using PSQueueNet;

unsafe partial class Module1
{
    /// <summary>
    /// Reads the 32-bit value at slot, rebuilds the GCHandle from it and returns the object that
    /// handle keeps alive. A slot holding 0, such as one already cleared by FreeGcRoot, makes
    /// GCHandle.FromIntPtr throw.
    /// </summary>
    private static unsafe object HandleTarget(void *slot)
    {
        return GCHandle.FromIntPtr(new IntPtr(*(int *)slot)).Target;
    }
    /// <summary>
    /// Every wrapper stores its handle 4 bytes past its start, so this works for any native type
    /// with that layout. The cast throws InvalidCastException if the managed object is not a T.
    /// </summary>
    private static unsafe T AttributeTarget<T>(void *owner) where T : class
    {
        return (T)HandleTarget((byte *)owner + 4);
    }
    /// <summary>
    /// Copies the condition rather than sharing it, so a and That stay independent afterwards. The
    /// check against self-assignment means assigning an object to itself creates and disposes
    /// nothing. Returning a lets the result be used in a further expression.
    /// </summary>
    internal static unsafe CProcessCondition *AssignProcessCondition(CProcessCondition *a, CProcessCondition *That)
    {
        if (a != That)
        {
            // Built before the reset so the source is still readable when the copy is made.
            Cutting.ProcessDatabase.ProcessCondition _new_ptr = new Cutting.ProcessDatabase.ProcessCondition(AttributeTarget<Cutting.ProcessDatabase.ProcessCondition>(That));
            ConditionReset((msclr.AutoRootProcessCondition *)((byte *)a + 4), _new_ptr);
        }

        return a;
    }
    /// <summary>
    /// The bool comes back as a single byte, matching the native bool's size.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessConditionEquals(CProcessCondition *a, CProcessCondition *That)
    {
        Cutting.ProcessDatabase.ProcessCondition _other = AttributeTarget<Cutting.ProcessDatabase.ProcessCondition>(That);
        return AttributeTarget<Cutting.ProcessDatabase.ProcessCondition>(a).Equals(_other);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessConditionNotEquals(CProcessCondition *a, CProcessCondition *That)
    {
        Cutting.ProcessDatabase.ProcessCondition _other = AttributeTarget<Cutting.ProcessDatabase.ProcessCondition>(That);
        // Exactly the negation of Equals, so for any pair only one of the two comparisons is true.
        return !AttributeTarget<Cutting.ProcessDatabase.ProcessCondition>(a).Equals(_other) ? true : false;
    }
    internal static unsafe void ClearProcessCondition(CProcessCondition *a)
    {
        AttributeTarget<Cutting.ProcessDatabase.ProcessCondition>(a).Clear();
    }
    /// <summary>
    /// The managed condition is checked against the managed Control found in the control wrapper's
    /// handle slot.
    /// </summary>
    internal static unsafe void ValidateProcessCondition(CProcessCondition *a, CCDControl *control)
    {
        Cutting.Control _target_control = AttributeTarget<Cutting.Control>(control);
        AttributeTarget<Cutting.ProcessDatabase.ProcessCondition>(a).Validate(_target_control);
    }
    /// <summary>
    /// Swaps the handle's target in place and keeps the handle itself, so the native slot's value
    /// never changes. The old target is disposed only when it is a different object and implements
    /// IDisposable. Setting the current object again does nothing.
    /// </summary>
    internal static unsafe void ResetProcessValueHandle(msclr.AutoRootProcessValue *a, Cutting.ProcessDatabase.ProcessValue _new_ptr)
    {
        GCHandle _handle = GCHandle.FromIntPtr(new IntPtr(*(int *)a));
        // Compares references, so passing the object already held neither disposes it nor rewrites
        // the slot.
        if (_handle.Target != (object)_new_ptr)
        {
            if (_handle.Target != null)
            {
                // Disposal happens before the new target is stored, so during Dispose the handle
                // still points at the outgoing object.
                IDisposable _dispose = _handle.Target as IDisposable;
                if (_dispose != null)
                _dispose.Dispose();
            }
            _handle.Target = _new_ptr;
        }
    }
    internal static unsafe void SerializeProcessValue(CProcessValue *a, CArchive *ar)
    {
    }
    /// <summary>
    /// Picks the copy constructor from the exact runtime type of the source, so the target receives
    /// a new object of the same concrete class. For example, a DoubleProcessValue source produces a
    /// new DoubleProcessValue that replaces the target's previous value through
    /// ResetProcessValueHandle.
    /// </summary>
    internal static unsafe CProcessValue *AssignProcessValue(CProcessValue *a, CProcessValue *That)
    {
        if (a != That)
        {
            msclr.AutoRootProcessValue *_source = (msclr.AutoRootProcessValue *)((byte *)That + 4);
            msclr.AutoRootProcessValue *_target = (msclr.AutoRootProcessValue *)((byte *)a + 4);
            // GetType() == typeof compares exact types, so a subclass of one of these classes
            // matches none of the branches.
            if (AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(That).GetType() == typeof(Cutting.ProcessDatabase.BooleanProcessValue))
            {
                Cutting.ProcessDatabase.BooleanProcessValue _new_ptr = new Cutting.ProcessDatabase.BooleanProcessValue(AttributeTarget<Cutting.ProcessDatabase.BooleanProcessValue>(That));
                ResetProcessValueHandle(_target, _new_ptr);
            }
            else
            if (AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(That).GetType() == typeof(Cutting.ProcessDatabase.DoubleProcessValue))
            {
                Cutting.ProcessDatabase.DoubleProcessValue _new_ptr = new Cutting.ProcessDatabase.DoubleProcessValue(AttributeTarget<Cutting.ProcessDatabase.DoubleProcessValue>(That));
                ResetProcessValueHandle(_target, _new_ptr);
            }
            else
            if (AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(That).GetType() == typeof(Cutting.ProcessDatabase.LongProcessValue))
            {
                Cutting.ProcessDatabase.LongProcessValue _new_ptr = new Cutting.ProcessDatabase.LongProcessValue(AttributeTarget<Cutting.ProcessDatabase.LongProcessValue>(That));
                ResetProcessValueHandle(_target, _new_ptr);
            }
            else
            if (GetProcessValue(_source).GetType() == typeof(Cutting.ProcessDatabase.StringProcessValue))
            {
                Cutting.ProcessDatabase.StringProcessValue _new_ptr = new Cutting.ProcessDatabase.StringProcessValue(AttributeTarget<Cutting.ProcessDatabase.StringProcessValue>(That));
                ResetProcessValueHandle(_target, _new_ptr);
            }
            else
            if (GetProcessValue(_source).GetType() == typeof(Cutting.ProcessDatabase.StringListProcessValue))
            {
                Cutting.ProcessDatabase.StringListProcessValue _new_ptr = new Cutting.ProcessDatabase.StringListProcessValue(AttributeTarget<Cutting.ProcessDatabase.StringListProcessValue>(That));
                ResetProcessValueHandle(_target, _new_ptr);
            }
            else
            if (GetProcessValue(_source).GetType() == typeof(Cutting.ProcessDatabase.CompositeProcessValue))
            {
                Cutting.ProcessDatabase.CompositeProcessValue _new_ptr = new Cutting.ProcessDatabase.CompositeProcessValue(AttributeTarget<Cutting.ProcessDatabase.CompositeProcessValue>(That));
                ResetProcessValueHandle(_target, _new_ptr);
            }
        }
        // If the source's type matches none of the six classes, the target keeps its old value and
        // no copy is made.
        return a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessValueEquals(CProcessValue *a, CProcessValue *That)
    {
        Cutting.ProcessDatabase.ProcessValue _other = AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(That);
        return AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(a).Equals(_other);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessValueNotEquals(CProcessValue *a, CProcessValue *That)
    {
        Cutting.ProcessDatabase.ProcessValue _other = AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(That);
        return !AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(a).Equals(_other) ? true : false;
    }
    /// <summary>
    /// Each string setter copies the native characters into a new managed string, so later changes
    /// to the CStringA do not reach the managed object.
    /// </summary>
    internal static unsafe void ProcessValueSetName(CProcessValue *a, ATL.CStringA *szValue)
    {
        // Unlike the other setters, this one only needs the target to be a Cutting.Base. The
        // others cast to Cutting.Control and throw when the object is not one.
        AttributeTarget<Cutting.Base>(a).Name = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetDisplayName(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).DisplayName = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetDescription(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).Description = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetFunctionOf(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).FunctionOf = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetDefaultValue(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).DefaultValue = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetSendTerminator(CProcessValue *a, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        AttributeTarget<Cutting.Control>(a).SendTerminator = bValue;
    }
    internal static unsafe void ProcessValueSetProcessOrder(CProcessValue *a, uint nValue)
    {
        AttributeTarget<Cutting.Control>(a).ProcessOrder = nValue;
    }
    internal static unsafe void ProcessValueSetVisible(CProcessValue *a, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        AttributeTarget<Cutting.Control>(a).Visible = bValue;
    }
    internal static unsafe void ProcessValueSetShowSetByCuttingSystemCheckbox(CProcessValue *a, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        AttributeTarget<Cutting.Control>(a).ShowSetByCuttingSystemCheckbox = bValue;
    }
    internal static unsafe void ProcessValueSetSetByCuttingSystem(CProcessValue *a, [MarshalAs(UnmanagedType.U1)] bool bValue)
    {
        AttributeTarget<Cutting.Control>(a).SetByCuttingSystem = bValue;
    }
    internal static unsafe void ProcessValueSetMinimumRange(CProcessValue *a, double dValue)
    {
        AttributeTarget<Cutting.Control>(a).MinimumRange = dValue;
    }
    internal static unsafe void ProcessValueSetMaximumRange(CProcessValue *a, double dValue)
    {
        AttributeTarget<Cutting.Control>(a).MaximumRange = dValue;
    }
    internal static unsafe void ProcessValueSetMachineUnits(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).MachineUnits = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetAlternativeUnits(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).AlternativeUnits = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetConversionFromStandardUnit(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).ConversionFromStandardUnit = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetConversionToStandardUnit(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).ConversionToStandardUnit = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetHelpString(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).HelpString = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetParentControl(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).ParentControl = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    internal static unsafe void ProcessValueSetListValues(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.Control>(a).ListValues = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    /// <summary>
    /// Getters read the managed Control's property on every call, so the native side always sees
    /// the current managed value without keeping a copy.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessValueGetSendTerminator(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).SendTerminator;
    }
    internal static unsafe uint ProcessValueGetProcessOrder(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).ProcessOrder;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessValueGetVisible(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).Visible;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessValueGetShowSetByCuttingSystemCheckbox(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).ShowSetByCuttingSystemCheckbox;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessValueGetSetByCuttingSystem(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).SetByCuttingSystem;
    }
    internal static unsafe double ProcessValueGetMinimumRange(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).MinimumRange;
    }
    internal static unsafe double ProcessValueGetMaximumRange(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).MaximumRange;
    }
    internal static unsafe CCDControl.CONTROL_TYPE ProcessValueGetControlType(CProcessValue *a)
    {
        return AttributeTarget<Cutting.Control>(a).ControlType;
    }
    /// <summary>
    /// Tests each MeasurementTypes value in turn and returns at the first that matches. Area,
    /// Volume, Resolution, Celsius and Fahrenheit all map to MT_NONE, as does any value not listed.
    /// </summary>
    internal static unsafe CCDControl.MEASUREMENT_TYPE ProcessValueGetMeasurementType(CProcessValue *a)
    {
        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.None))
            return CCDControl.MEASUREMENT_TYPE.MT_NONE;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Length))
            return CCDControl.MEASUREMENT_TYPE.MT_LENGTH;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Area))
            return CCDControl.MEASUREMENT_TYPE.MT_NONE;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Volume))
            return CCDControl.MEASUREMENT_TYPE.MT_NONE;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Time))
            return CCDControl.MEASUREMENT_TYPE.MT_TIME;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Velocity))
            return CCDControl.MEASUREMENT_TYPE.MT_VELOCITY;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Acceleration))
            return CCDControl.MEASUREMENT_TYPE.MT_ACCELERATION;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Angle))
            return CCDControl.MEASUREMENT_TYPE.MT_ANGLE;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Percentage))
            return CCDControl.MEASUREMENT_TYPE.MT_PERCENTAGE;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Resolution))
            return CCDControl.MEASUREMENT_TYPE.MT_NONE;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Celsius))
            return CCDControl.MEASUREMENT_TYPE.MT_NONE;

        if (AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Fahrenheit))
            return CCDControl.MEASUREMENT_TYPE.MT_NONE;

        // The last test: Weight gives MT_WEIGHT and anything else still unmatched gives MT_NONE.
        return AttributeTarget<Cutting.Control>(a).MeasurementType.Equals(Utilities.MeasurementTypes.Weight) ? CCDControl.MEASUREMENT_TYPE.MT_WEIGHT : CCDControl.MEASUREMENT_TYPE.MT_NONE;
    }
    /// <summary>
    /// Sets the value through the ProcessValue base type, so it works for every concrete
    /// process-value class.
    /// </summary>
    internal static unsafe void ProcessValueSetValue(CProcessValue *a, ATL.CStringA *szValue)
    {
        AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(a).Value = new System.String(GetCString((ATL.CSimpleStringA *)szValue));
    }
    /// <summary>
    /// Counts children only when the object is exactly a CompositeProcessValue. For example, a
    /// composite with 3 children returns 3, while a BooleanProcessValue returns 0.
    /// </summary>
    internal static unsafe uint ProcessValueGetChildCount(CProcessValue *a)
    {
        int numChildren = 0;

        if (AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(a).GetType() == typeof(Cutting.ProcessDatabase.CompositeProcessValue))
        {
            numChildren = AttributeTarget<Cutting.ProcessDatabase.CompositeProcessValue>(a).Children.Count;
        }

        return (uint)numChildren;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ProcessValueHasChild(CProcessValue *a, ATL.CStringA *szKey)
    {
        // A non-composite value has no children, so any key gives false.
        if (AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(a).GetType() == typeof(Cutting.ProcessDatabase.CompositeProcessValue))
        {
            return AttributeTarget<Cutting.ProcessDatabase.CompositeProcessValue>(a).Children.ContainsKey(new System.String(GetCString((ATL.CSimpleStringA *)szKey)));
        }
        else
            return false;
    }
    /// <summary>
    /// Stores the child itself, not a copy, in the child wrapper's slot, so the parent and the
    /// wrapper share that object. If a is not a composite, child is left unchanged. nIndex is cast
    /// to int before indexing.
    /// </summary>
    internal static unsafe void ProcessValueGetChild(CProcessValue *a, uint nIndex, CProcessValue *child)
    {
        if (AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(a).GetType() == typeof(Cutting.ProcessDatabase.CompositeProcessValue))
        {
            Cutting.ProcessDatabase.ProcessValue _target_child = AttributeTarget<Cutting.ProcessDatabase.CompositeProcessValue>(a).Children[(int)nIndex];
            ResetProcessValueHandle((msclr.AutoRootProcessValue *)((byte *)child + 4), _target_child);
        }
    }
    /// <summary>
    /// Looks up the key's position with IndexOf and then reads that position. As with the index
    /// overload, the child object is shared and a non-composite leaves child untouched.
    /// </summary>
    internal static unsafe void ProcessValueGetChild(CProcessValue *a, ATL.CStringA *szKey, CProcessValue *child)
    {
        if (AttributeTarget<Cutting.ProcessDatabase.ProcessValue>(a).GetType() == typeof(Cutting.ProcessDatabase.CompositeProcessValue))
        {
            Cutting.ProcessDatabase.CompositeProcessValue _target = AttributeTarget<Cutting.ProcessDatabase.CompositeProcessValue>(a);
            Cutting.ProcessDatabase.ProcessValue _target_child = _target.Children[_target.Children.IndexOf(new System.String(GetCString((ATL.CSimpleStringA *)szKey)))];
            ResetProcessValueHandle((msclr.AutoRootProcessValue *)((byte *)child + 4), _target_child);
        }
    }
    /// <summary>
    /// The cast throws when the handle's target is not a ProcessValue.
    /// </summary>
    internal static unsafe Cutting.ProcessDatabase.ProcessValue GetProcessValue(msclr.AutoRootProcessValue *a)
    {
        return (Cutting.ProcessDatabase.ProcessValue)HandleTarget(a);
    }
    /// <summary>
    /// Frees the GCHandle and writes 0 into the slot, so the managed object is no longer kept alive
    /// by this root. DebuggerStepThrough makes the debugger step over this method.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeGcRoot(HandleRootProcessValue *a)
    {
        GCHandle _handle = GCHandle.FromIntPtr(new IntPtr(*(int *)a));
        _handle.Free();
        *(int *)a = 0;
    }
    /// <summary>
    /// Copies the first 32-bit field of a into offset 12 of the current MFC module state. The
    /// earlier value at that offset is not kept here.
    /// </summary>
    internal static unsafe void ApplyResourceHandle(MakeResourceHandlerCurrentDll *a)
    {
        byte *_mod_state = (byte *)AfxGetModuleState();
        *(int *)(_mod_state + 12) = *(int *)a;
    }
    /// <summary>
    /// Returns a after cfz has run, so the result can be used in a further expression.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.ix *AssignTree(std.ix *a, std.ix *b)
    {
        cfz((std.iw *)a, (std.iw *)b);
        return a;
    }
    internal static unsafe CRuntimeClass *GetThisClass()
    {
        CRuntimeClass *_return_value = cqx();
        return _return_value;
    }
    internal static unsafe void DoDataExchange(CCutActionDialogContainer *a, CDataExchange *pDX)
    {
      // Do nothing
    }
    internal static unsafe AFX_MSGMAP *GetMessageMap(CCutActionDialogContainer *a)
    {
      AFX_MSGMAP *_return_value = cfv();
      return _return_value;
    }
    /// <summary>
    /// Calls cqp first and then ORs 0x02000000 into the style field at offset 32 of CREATESTRUCTA,
    /// keeping every style bit already set. The result of cqp is returned unchanged.
    /// </summary>
    internal static unsafe int PreCreateWindow(CCutActionDialogContainer *a, tagCREATESTRUCTA *cs)
    {
      int _return_value = cqp((CWnd *)a, cs);
      // WS_CLIPCHILDREN
      *(int *)((byte *)cs + 32) |= 33554432;
      return _return_value;
    }
    internal static unsafe void FreeAllocator(std.iy *a)
    {
      delete(*(void **)a);
    }
    /// <summary>
    /// Returns the address of the byte at offset 41 rather than its value, so the caller can read
    /// or write the flag.
    /// </summary>
    internal static unsafe sbyte *NodeIsNil(std.iz._Node *_Pnode)
    {
      return (sbyte *)((byte *)_Pnode + 41);
    }
    /// <summary>
    /// The left link is the node's first field, at offset 0.
    /// </summary>
    internal static unsafe std.iz._Node **NodeLeft(std.iz._Node *_Pnode)
    {
      return (std.iz._Node **)_Pnode;
    }
    /// <summary>
    /// The parent link sits at offset 4, right after the 4-byte left link.
    /// </summary>
    internal static unsafe std.iz._Node **NodeParent(std.iz._Node *_Pnode)
    {
      return (std.iz._Node **)((byte *)_Pnode + 4);
    }
    /// <summary>
    /// The right link sits at offset 8, after the left and parent links.
    /// </summary>
    internal static unsafe std.iz._Node **NodeRight(std.iz._Node *_Pnode)
    {
      return (std.iz._Node **)((byte *)_Pnode + 8);
    }
    /// <summary>
    /// Reads the 32-bit pointer at offset 24 of a and returns the address 4 bytes into that node.
    /// That matches the NodeParent offset, so the result is that node's parent link.
    /// </summary>
    internal static unsafe std.iz._Node **TreeRoot(std.iw *a)
    {
      return (std.iz._Node **)(*(int *)((byte *)a + 24) + 4);
    }
}
