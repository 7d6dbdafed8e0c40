/*
 * Connects native wrapper objects to managed Cutting objects. Each native wrapper keeps a GCHandle
 * as a 32-bit value at byte offset 4. Each accessor turns that value back into a GCHandle, casts
 * its Target to the expected managed type, and then either returns one property or looks up a
 * keyed member. A lookup that hands back an object passes it, together with the address of the
 * out-wrapper's slot at offset 4, to an Assign or Reset helper; it does not create a new handle.
 * The Assign helpers dispose the object a slot held before, when it differs from the new one. The
 * wrapper-to-wrapper Assign overloads move an object by clearing the source handle first. A
 * separate group of helpers copies, constructs and destroys ranges of 4-byte native string
 * elements for a vector whose three pointers sit at byte offsets 12, 16 and 20.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
	// ------------------------------------------------------
	// CCDControl
	internal static unsafe CCDControl.MEASUREMENT_TYPE application_XGetMeasurementUnit(CCDControl* self)
	{
		// FromIntPtr only rebuilds a GCHandle from the stored value and allocates nothing, so the
		// accessors in this file have nothing to free afterwards.
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// The branches test MeasurementTypes values in turn with Equals, re-reading Target each
		// time, and the first match wins. Length, Time, Velocity, Acceleration, Angle, Percentage
		// and Weight map to the native value of the same name. None, Area, Volume, Resolution,
		// Celsius, Fahrenheit and any value not listed all come out as MT_NONE.
		if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.None))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_NONE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Length))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_LENGTH;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Area))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_NONE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Volume))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_NONE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Time))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_TIME;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Velocity))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_VELOCITY;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Acceleration))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_ACCELERATION;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Angle))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_ANGLE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Percentage))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_PERCENTAGE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Resolution))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_NONE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Celsius))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_NONE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Fahrenheit))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_NONE;
		}
		else if (((Cutting.Control)widget.Target).MeasurementType.Equals(PSQueueNet.Utilities.MeasurementTypes.Weight))
		{
			return CCDControl.MEASUREMENT_TYPE.MT_WEIGHT;
		}
		else
		{
			return CCDControl.MEASUREMENT_TYPE.MT_NONE;
		}
	}

	internal static unsafe CCDControl.ROUNDING_TYPE application_XGetRoundingType(CCDControl* self)
	{
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// RoundingType is already of the native ROUNDING_TYPE enum type, so it is returned with no
		// mapping step, unlike the measurement unit above.
		return ((Cutting.Control)widget.Target).RoundingType;
	}

	internal static unsafe uint application_XGetDecimalPlaces(CCDControl* self)
	{
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// The managed DecimalPlaces value is handed back unchanged.
		return ((Cutting.Control)widget.Target).DecimalPlaces;
	}

	internal static unsafe double application_XGetMultiplier(CCDControl* self)
	{
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Control)widget.Target).Multiplier;
	}

	internal static unsafe uint application_XChildrenSize(CCDControl* self)
	{
		int childrenCount = 0;
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// GetType() matches the exact type only, so an object of a class derived from
		// CompositeControl takes the else path and reports 0 children.
		if (widget.Target.GetType() == typeof(Cutting.CompositeControl))
		{
			widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
			childrenCount = ((Cutting.CompositeControl)widget.Target).Children.Count;
		}
		// The managed int count is cast to the native unsigned size; a plain Control yields 0
		// here.
		return (uint)childrenCount;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XChildrenContains(CCDControl* self, ATL.CStringA* szKey)
	{
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// The exact-type test from XChildrenSize applies here too: any control that is not exactly
		// a CompositeControl reports false for every key.
		if (widget.Target.GetType() == typeof(Cutting.CompositeControl))
		{
			widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
			// The native key is converted through GetCString into a managed string before the
			// lookup, so matching follows the managed collection's key comparison.
			return ((Cutting.CompositeControl)widget.Target).Children.ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szKey)));
		}

		return false;
	}

	internal static unsafe void application_XChildrenObject(CCDControl* self, ATL.CStringA* szKey, CCDControl* child)
	{
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// When the control is not exactly a CompositeControl, the child wrapper is left exactly as
		// it was.
		if (widget.Target.GetType() == typeof(Cutting.CompositeControl))
		{
			widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
			Cutting.Control control = ((Cutting.CompositeControl)widget.Target).Children[new string(GetCString((ATL.CSimpleStringA*)szKey))];
			// Writes the found control into the child wrapper's handle slot at offset 4. If that
			// slot held a different IDisposable object, Assign disposes it first.
			Assign((msclr.AutoRootControl*)((byte*)child + 4), control);
		}
	}

	[DebuggerStepThrough]
	internal static unsafe void Release(HandleRootControl* self)
	{
		// Freeing releases the handle, and zeroing the slot leaves the native wrapper with no
		// handle value.
		GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Free();
		*(int*)self = 0;
	}

	// Assignment operator
	internal static unsafe void Assign(msclr.AutoRootControl* _this, Cutting.Control _new_ptr)
	{
		// The reference comparison makes assigning the object already held a no-op, so a
		// self-assignment never disposes the live object.
		if (GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target != (object)_new_ptr)
		{
			if (GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target != null)
			{
				// The slot is treated as owning its target: a previous IDisposable object is
				// disposed before it is replaced, and a non-disposable one is simply dropped.
				IDisposable disposable = GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
			// Setting Target on the existing handle keeps the handle value stored in the native
			// slot unchanged, so no native code needs updating.
			handle.Target = _new_ptr;
		}
	}

	// ------------------------------------------------------
	// String vector helpers
	internal static unsafe void DestroyRange(std.hw* allocator, ATL.CStringA* _First, ATL.CStringA* _Last)
	{
		// Elements are 4 bytes apart, so stepping by 4 calls CStringRelease once for each string
		// in the half-open range [_First, _Last); an empty range releases nothing.
		for (ATL.CStringA* item = _First; item != _Last; item = (ATL.CStringA*)((byte*)item + 4))
		{
			CStringRelease(item);
		}
	}

	internal static unsafe void Deallocate(std.ia* allocator, ATL.CStringA* _Ptr, uint count)
	{
		// The whole element block is freed with a single delete.
		delete((void*)_Ptr);
	}

	internal static unsafe ATL.CStringA* CopyBackward(ATL.CStringA* _First, ATL.CStringA* _Last, ATL.CStringA* _Dest)
	{
		// The result is where the copied range starts in the destination. The byte distance is
		// shifted right then left by 2 to a whole number of 4-byte elements. Example: _First=0x100
		// and _Last=0x10C give 12 bytes, or 3 elements, so the result is _Dest - 12.
		ATL.CStringA* result = (ATL.CStringA*)((byte*)_Dest - ((((byte*)_Last - (byte*)_First) >> 2) << 2));
		ATL.CStringA* source = _Last;
		// Going from the last element down reads each source element before an overlapping
		// destination that lies above the source can overwrite it.
		while (source != _First)
		{
			source = (ATL.CStringA*)((byte*)source - 4);
			_Dest = (ATL.CStringA*)((byte*)_Dest - 4);
			CStringAssign(_Dest, source);
		}
		return result;
	}

	internal static unsafe void Construct(std.ia* allocator, ATL.CStringA* _Ptr, ATL.CStringA* _Val)
	{
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				CStringConstruct(_Ptr, _Val);
			}
			constructed = true;
		}
		finally
		{
			// If CStringConstruct throws, _Ptr is deleted here. A null _Ptr skips construction but
			// still counts as success.
			if (!constructed)
			{
				delete((void*)_Ptr, (void*)_Ptr);
			}
		}
	}

	internal static unsafe void DeleteBuffer(std.ib* buffer)
	{
		// The buffer's first 4 bytes hold the storage pointer that is freed; the pointer itself is
		// left as it was.
		delete((void*)*(int*)buffer);
	}

	internal static unsafe void Tidy(std.hw* vector)
	{
		// The vector's first-element pointer is at offset 12 and its end-of-elements pointer is at
		// offset 16; the pointer at offset 20 is only zeroed below.
		ATL.CStringA* first = (ATL.CStringA*)*(int*)((byte*)vector + 12);
		// A null first pointer means there is no storage, so only the zeroing of the three
		// pointers runs.
		if (first != null)
		{
			ATL.CStringA* last = (ATL.CStringA*)*(int*)((byte*)vector + 16);
			// Each element in [first, last) is released before the block holding them is deleted,
			// because the release reads the elements themselves.
			for (ATL.CStringA* item = first; item != last; item = (ATL.CStringA*)((byte*)item + 4))
			{
				CStringRelease(item);
			}
			delete((void*)*(int*)((byte*)vector + 12));
		}
		*(int*)((byte*)vector + 12) = 0;
		*(int*)((byte*)vector + 16) = 0;
		*(int*)((byte*)vector + 20) = 0;
	}

	internal static unsafe ATL.CStringA* Copy(ATL.CStringA* _First, ATL.CStringA* _Last, ATL.CStringA* _Dest)
	{
		// The result is one past the last written slot: _Dest + element count * 4. Example: 3
		// elements return _Dest + 12.
		ATL.CStringA* result = (ATL.CStringA*)((((byte*)_Last - (byte*)_First) >> 2) * 4 + (byte*)_Dest);
		// Copies front to back, the opposite order to CopyBackward, so a destination that starts
		// below an overlapping source is filled correctly.
		for (ATL.CStringA* source = _First; source != _Last; source = (ATL.CStringA*)((byte*)source + 4))
		{
			CStringAssign(_Dest, source);
			_Dest = (ATL.CStringA*)((byte*)_Dest + 4);
		}
		return result;
	}

	// ------------------------------------------------------
	// CCDEvent
	internal static unsafe uint application_XParserResultsSize(CCDEvent* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// The managed ParserResults count is cast to the native unsigned size.
		return (uint)((Cutting.CuttingEvent)tool.Target).ParserResults.Count;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XParserResultsContains(CCDEvent* self, ATL.CStringA* szKey)
	{
		GCHandle _event = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// The native key is converted with GetCString before it is tested against ParserResults.
		return ((Cutting.CuttingEvent)_event.Target).ParserResults.ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szKey)));
	}

	internal static unsafe void application_XParserResultsObject(CCDEvent* self, ATL.CStringA* szKey, CLanguageParserResult* result)
	{
		GCHandle _event = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		Cutting.LanguageParser.Result parser_result = ((Cutting.CuttingEvent)_event.Target).ParserResults[new string(GetCString((ATL.CSimpleStringA*)szKey))];
		// The found parser result goes into the result wrapper's handle slot, which sits at offset
		// 4 as it does for the other wrappers.
		ResetParserResult((msclr.AutoRootParserResult*)((byte*)result + 4), parser_result);
	}

	internal static unsafe void application_XString(CCDEvent* self, ATL.CStringA* szNewString)
	{
		GCHandle _event = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		((Cutting.CuttingEvent)_event.Target).String = new string(GetCString((ATL.CSimpleStringA*)szNewString));
	}

	// ------------------------------------------------------
	// CCDGlobal
	internal static unsafe CCDGlobal.CD_MEASUREMENT_TYPE application_XGetMeasurementType(CCDGlobal* self)
	{
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// The global MeasurementType property already has the native CD_MEASUREMENT_TYPE type and
		// is returned as is.
		return ((Cutting.Global)widget.Target).MeasurementType;
	}

	// ------------------------------------------------------
	// CCDInterrogationEvent
	// Assignment operator
	internal static unsafe CCDInterrogationEvent* Assign(CCDInterrogationEvent* this_, CCDInterrogationEvent* _right)
	{
		// The object is read out before the source handle is cleared, because afterwards _right no
		// longer references it.
		Cutting.InterrogationEvent interrogationEvent = (Cutting.InterrogationEvent)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)_right + 4))).Target;
		GCHandle rightHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)_right + 4)));
		// Clearing the source makes this a move: the object is now reachable only through this_,
		// and _right's wrapper is left holding a null target.
		rightHandle.Target = null;
		// When this_ and _right are the same wrapper, the slot is already null at this point.
		// Assign therefore disposes nothing and puts the same object back.
		Assign((msclr.AutoRootInterrogationEvent*)((byte*)this_ + 4), interrogationEvent);
		return this_;
	}

	internal static unsafe uint application_XTimeout(CCDInterrogationEvent* self)
	{
		GCHandle _event = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// Like the other accessors, this one simply returns the managed property from the handle
		// at offset 4.
		return ((Cutting.InterrogationEvent)_event.Target).Timeout;
	}

	internal static unsafe uint application_XCharacterLength(CCDInterrogationEvent* self)
	{
		GCHandle _event = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.InterrogationEvent)_event.Target).CharacterLength;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XPromptUser(CCDInterrogationEvent* self)
	{
		GCHandle _event = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.InterrogationEvent)_event.Target).PromptUser;
	}

	// Assignment operator
	internal static unsafe msclr.AutoRootInterrogationEvent* Assign(msclr.AutoRootInterrogationEvent* this_, msclr.AutoRootInterrogationEvent* _right)
	{
		// This moves the object out of _right by clearing that handle's target. this_ keeps its
		// own handle, retargeted to the object by the Assign below, which disposes what it held.
		object target = GCHandle.FromIntPtr(new IntPtr(*(int*)_right)).Target;
		GCHandle rightHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)_right));
		// If both pointers refer to the same slot, the target is null by the time Assign runs, so
		// nothing is disposed and the object is restored.
		rightHandle.Target = null;
		Assign(this_, (Cutting.InterrogationEvent)target);
		return this_;
	}

	[DebuggerStepThrough]
	internal static unsafe void Release(HandleRootInterrogationEvent* self)
	{
		// The handle is freed and its slot set to 0, as in the control Release.
		GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Free();
		*(int*)self = 0;
	}

	// Assignment operator
	internal static unsafe void Assign(msclr.AutoRootInterrogationEvent* _this, Cutting.InterrogationEvent _new_ptr)
	{
		// Same rules as the control overload: assigning the same object does nothing, a different
		// old IDisposable target is disposed, and then the existing handle is retargeted.
		if (GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target != (object)_new_ptr)
		{
			if (GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target != null)
			{
				IDisposable disposable = GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
			handle.Target = _new_ptr;
		}
	}

	// ------------------------------------------------------
	// CCDPause
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XShowCancelBtn(CCDPause* self)
	{
		GCHandle pause = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Pause)pause.Target).ShowCancelBtn;
	}

	// ------------------------------------------------------
	// CCDPort
	// Assignment operator
	internal static unsafe CCDPort* Assign(CCDPort* this_, CCDPort* _right)
	{
		// The Port object is taken from _right before its handle is cleared, the same move
		// sequence as the interrogation event Assign.
		Cutting.Port tool = (Cutting.Port)GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)_right + 4))).Target;
		GCHandle rightHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)_right + 4)));
		// After this line _right's wrapper no longer references the port, so only this_ owns it
		// once the Assign below runs.
		rightHandle.Target = null;
		Assign((msclr.AutoRootPort*)((byte*)this_ + 4), tool);
		return this_;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XIsDefault(CCDPort* self)
	{
		// The port accessors each read one setting straight from the managed Port and do no
		// conversion.
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).IsDefault;
	}

	internal static unsafe int application_XInitialTimeout(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).InitialTimeout;
	}

	internal static unsafe int application_XRetries(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).Retries;
	}

	internal static unsafe int application_XStatusCheck(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).StatusCheck;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XDataBlockEditControl(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).DataBlockEditControl;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XComEditControl(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).ComEditControl;
	}

	/// <summary>
	/// BaudRate, Parity, StopBits and FlowControl are already typed as the native Q enums, so these
	/// values cross over unchanged.
	/// </summary>
	internal static unsafe QBAUDRATE application_XBaudRate(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).BaudRate;
	}

	internal static unsafe QPARITY application_XParity(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).Parity;
	}

	internal static unsafe byte application_XDataBits(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).DataBits;
	}

	internal static unsafe QBITS application_XStopBits(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).StopBits;
	}

	internal static unsafe QFLOWCONTROL application_XFlowControl(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).FlowControl;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XPromptForFilename(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).PromptForFilename;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XAutoIncrementFilename(CCDPort* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Port)tool.Target).AutoIncrementFilename;
	}

	[DebuggerStepThrough]
	internal static unsafe void Release(HandleRootPort* self)
	{
		GCHandle.FromIntPtr(new IntPtr(*(int*)self)).Free();
		*(int*)self = 0;
	}

	// Assignment operator
	internal static unsafe void Assign(msclr.AutoRootPort* _this, Cutting.Port _new_ptr)
	{
		// Same ownership rules as the other slot Assign overloads: a no-op for the same object,
		// disposal of a different IDisposable old target, then retargeting.
		if (GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target != (object)_new_ptr)
		{
			if (GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target != null)
			{
				IDisposable disposable = GCHandle.FromIntPtr(new IntPtr(*(int*)_this)).Target as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)_this));
			handle.Target = _new_ptr;
		}
	}

	// ------------------------------------------------------
	// CCDProcess
	internal static unsafe CCDProcess.TOOL_TYPE application_XGetType(CCDProcess* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// ToolType already has the native TOOL_TYPE type and is returned directly.
		return ((Cutting.Process)tool.Target).ToolType;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XIsDefault(CCDProcess* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Process)tool.Target).IsDefault;
	}

	internal static unsafe uint application_XControlsSize(CCDProcess* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// The managed Controls count is cast to the native unsigned size.
		return (uint)((Cutting.Process)tool.Target).Controls.Count;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XControlsContains(CCDProcess* self, ATL.CStringA* szKey)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Process)tool.Target).Controls.ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szKey)));
	}

	internal static unsafe void application_XControlsObject(CCDProcess* self, ATL.CStringA* szKey, CCDControl* control)
	{
		GCHandle widget = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// Unlike XChildrenObject, there is no type test here, because the Controls collection on a
		// Process is indexed directly.
		Cutting.Control value = ((Cutting.Process)widget.Target).Controls[new string(GetCString((ATL.CSimpleStringA*)szKey))];
		// The found control goes into the out-wrapper's handle slot at offset 4 through the same
		// Assign that the child lookup uses.
		Assign((msclr.AutoRootControl*)((byte*)control + 4), value);
	}

	internal static unsafe uint application_XEventsSize(CCDProcess* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return (uint)((Cutting.Process)tool.Target).Events.Count;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XEventsContains(CCDProcess* self, ATL.CStringA* szKey)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Process)tool.Target).Events.ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szKey)));
	}

	internal static unsafe void application_XEventsObject(CCDProcess* self, ATL.CStringA* szKey, CCDEvent* _event)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		Cutting.CuttingEvent value = ((Cutting.Process)tool.Target).Events[new string(GetCString((ATL.CSimpleStringA*)szKey))];
		// Events go through ResetRoot into the event wrapper's slot at offset 4, not through one
		// of the Assign overloads.
		ResetRoot((msclr.AutoRootCuttingEvent*)((byte*)_event + 4), value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool application_XDefaultColorExists(CCDProcess* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// This lets the caller tell a missing colour apart from a colour whose channels are 0,
		// since the channel accessors return 0 in both cases.
		return ((Cutting.Process)tool.Target).DefaultColor != null ? true : false;
	}

	internal static unsafe uint application_XDefaultColorRed(CCDProcess* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		// A null DefaultColor yields 0 instead of dereferencing null. Green below follows the same
		// pattern.
		return ((Cutting.Process)tool.Target).DefaultColor != null ? ((Cutting.Process)tool.Target).DefaultColor.Red : 0u;
	}

	internal static unsafe uint application_XDefaultColorGreen(CCDProcess* self)
	{
		GCHandle tool = GCHandle.FromIntPtr(new IntPtr(*(int*)((byte*)self + 4)));
		return ((Cutting.Process)tool.Target).DefaultColor != null ? ((Cutting.Process)tool.Target).DefaultColor.Green : 0u;
	}
}
