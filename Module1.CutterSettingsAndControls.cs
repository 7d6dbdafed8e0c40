/*
 * Lets native wrapper objects read and change managed cutting objects, and manages the GCHandles
 * that tie the two together. Each wrapper keeps a GCHandle's value as a 32-bit integer, at offset
 * 4 of wrappers such as CCutterBase, CCutterList or CCDControl and at offset 0 of the root slot
 * types. Each accessor rebuilds the GCHandle, casts Target to the managed type and forwards one
 * property get or set. Reset functions retarget an existing handle and dispose the old object,
 * Assign...Root functions move an object into a newly allocated handle, and Release...Root
 * functions free a handle and zero its slot.
 */
using System;

internal partial class Module1
{
	internal static unsafe void SetWeedBordersOffset(CCutterBase* a, double value)
	{
		// Widening the 32-bit slot value to IntPtr and converting it to GCHandle recovers the
		// handle, whose Target is the managed cutter. The write goes to that object itself, so any
		// other wrapper whose handle targets the same cutter sees the new offset.
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((PSQueueNet.Cutting.CutterBase)gCHandle.Target).WeedBorders.Offset = value;
	}
	/// <summary>
	/// The flag is read from the managed cutter's PageWeedBorders object on each call and is not
	/// cached on the native side. The result therefore reflects changes made through the setter
	/// below or directly in managed code.
	/// </summary>
	internal static unsafe System.Boolean GetPageWeedBordersEnabled(CCutterBase* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((PSQueueNet.Cutting.CutterBase)gCHandle.Target).PageWeedBorders.Enabled;
	}
	internal static unsafe void SetPageWeedBordersEnabled(CCutterBase* a, System.Boolean value)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((PSQueueNet.Cutting.CutterBase)gCHandle.Target).PageWeedBorders.Enabled = value;
	}
	/// <summary>
	/// The offset is stored as given, with no range check here, and GetPowerWeedOffset reads the
	/// same property back.
	/// </summary>
	internal static unsafe void SetPowerWeedOffset(CCutterBase* a, double value)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((PSQueueNet.Cutting.CutterBase)gCHandle.Target).PowerWeed.Offset = value;
	}
	internal static unsafe double GetPowerWeedOffset(CCutterBase* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((PSQueueNet.Cutting.CutterBase)gCHandle.Target).PowerWeed.Offset;
	}
	internal static unsafe System.Boolean GetTemplateEnabled(CCutterBase* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((PSQueueNet.Cutting.CutterBase)gCHandle.Target).Template.Enabled;
	}
	internal static unsafe void SetTemplateEnabled(CCutterBase* a, System.Boolean bValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((PSQueueNet.Cutting.CutterBase)gCHandle.Target).Template.Enabled = bValue;
	}
	/// <summary>
	/// The method is called on a's list, with the list reached through cb passed as the argument.
	/// bAutoCorrect is passed through unchanged, and its effect depends on
	/// ColorActionList.CompareForSameColorActions. The boolean that call returns is returned as is.
	/// </summary>
	internal static unsafe System.Boolean CompareForSameColorActions(CCutterBase* a, CCutterBase* cb, System.Boolean bAutoCorrect)
	{
		IntPtr intPtr;
		IntPtr intPtr2;
		System.Runtime.InteropServices.GCHandle gCHandle;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		// The two lists are reached differently. cb's handle is at offset 4 of what
		// GetColorActionInterface returns, while a's handle is at offset 32 of a itself.
		msclr.AutoRootColorActionList* colorActions = (msclr.AutoRootColorActionList*)((byte*)GetColorActionInterface(cb) + 4);
		intPtr2 = new IntPtr(*((Int32*)colorActions));
		gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
		PSQueueNet.Cutting.ColorActionList target = (PSQueueNet.Cutting.ColorActionList)gCHandle2.Target;
		intPtr = new IntPtr(*((Int32*)((byte*)a + 32)));
		gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((PSQueueNet.Cutting.ColorActionList)gCHandle.Target).CompareForSameColorActions(target, bAutoCorrect);
	}
	/// <summary>
	/// GCHandle.Alloc(object) creates a Normal handle, which keeps the condition reachable until
	/// the handle is freed. Its value is written into the slot, and the slot pointer is returned so
	/// the call can be chained.
	/// </summary>
	internal static unsafe msclr.AutoRootProcessCondition* InitProcessConditionRoot(msclr.AutoRootProcessCondition* a, Cutting.ProcessDatabase.ProcessCondition _ptr)
	{
		IntPtr intPtr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
		*((Int32*)a) = intPtr.ToInt32();
		return a;
	}
	/// <summary>
	/// Moves the object from _right into a. The target is read first, then _right's handle is
	/// pointed at null, and a new Normal handle for the object is written into a. _right's handle
	/// stays allocated but empty. Example: if _right held cutter X, afterwards a's new handle holds
	/// X and _right's handle holds null.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe msclr.AutoRootCutterBase* AssignCutterBaseRoot(msclr.AutoRootCutterBase* a, msclr.AutoRootCutterBase* _right)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)_right));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		object target = gCHandle.Target;
		IntPtr intPtr2 = new IntPtr(*((Int32*)_right));
		System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
		gCHandle2.Target = null;
		IntPtr intPtr3 = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(target);
		*((Int32*)a) = intPtr3.ToInt32();
		return a;
	}
	/// <summary>
	/// Unlike AssignCutterBaseRoot, this allocates no handle. The handle already in a is retargeted
	/// through ResetCutterBase, so a must hold an allocated handle before the call.
	/// </summary>
	internal static unsafe msclr.AutoRootCutterBase* AssignCutterBase(msclr.AutoRootCutterBase* a, PSQueueNet.Cutting.CutterBase _right)
	{
		ResetCutterBase(a, _right);
		return a;
	}
	internal static unsafe PSQueueNet.Cutting.CutterBase GetCutterBase(msclr.AutoRootCutterBase* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)a));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (PSQueueNet.Cutting.CutterBase)gCHandle.Target;
	}
	/// <summary>
	/// Performs the same read as GetCutterBase. Neither changes the slot or the handle.
	/// </summary>
	internal static unsafe PSQueueNet.Cutting.CutterBase CutterBaseTarget(msclr.AutoRootCutterBase* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)a));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (PSQueueNet.Cutting.CutterBase)gCHandle.Target;
	}
	/// <summary>
	/// Free ends the handle's root on the cutter, and the slot is zeroed only after that, because
	/// Free needs the value. Once the slot is zero, converting it back to GCHandle throws
	/// InvalidOperationException. A later accessor or a second release on this slot therefore fails
	/// instead of using a stale handle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe void ReleaseCutterBaseRoot(HandleRootCutterBase* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)a));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*((Int32*)a) = 0;
	}
	/// <summary>
	/// Replaces the object behind the slot's handle without allocating a new handle. If _new_ptr is
	/// the same reference as the current target, nothing happens, so resetting to the object
	/// already held never disposes it. Otherwise the current target is disposed first, when it is
	/// non-null and IDisposable. Then the same handle is pointed at _new_ptr. Passing null leaves
	/// the handle allocated but empty.
	/// </summary>
	internal static unsafe void ResetCutterBase(msclr.AutoRootCutterBase* _this, PSQueueNet.Cutting.CutterBase _new_ptr)
	{
		IDisposable disposable;
		IntPtr intPtr2;
		IntPtr intPtr3;
		IntPtr intPtr4;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		System.Runtime.InteropServices.GCHandle gCHandle3;
		System.Runtime.InteropServices.GCHandle gCHandle4;
		IntPtr intPtr5;
		System.Runtime.InteropServices.GCHandle gCHandle5;
		intPtr5 = new IntPtr(*((Int32*)_this));
		gCHandle5 = (System.Runtime.InteropServices.GCHandle)intPtr5;
		// Both operands are typed object, so this compares references. Two distinct objects with
		// equal contents still count as different, and the old one is disposed.
		if (gCHandle5.Target != (object)_new_ptr)
		{
			intPtr4 = new IntPtr(*((Int32*)_this));
			gCHandle4 = (System.Runtime.InteropServices.GCHandle)intPtr4;
			if ((gCHandle4.Target != null))
			{
				intPtr3 = new IntPtr(*((Int32*)_this));
				gCHandle3 = (System.Runtime.InteropServices.GCHandle)intPtr3;
				// The as cast yields null for targets that do not implement IDisposable, so those
				// are replaced without any disposal.
				disposable = gCHandle3.Target as IDisposable;
				if ((disposable != null))
				{
					disposable.Dispose();
				}
			}
			intPtr2 = new IntPtr(*((Int32*)_this));
			gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
			gCHandle2.Target = (object)_new_ptr;
		}
	}
	/// <summary>
	/// Moves b's list into a. The list is taken from b's handle, b's handle is pointed at null, and
	/// a's handle is retargeted with ResetCutterList. Self-move trace with a == b holding list L:
	/// clearing b empties the shared handle, ResetCutterList finds null != L, has nothing to
	/// dispose, and sets L back.
	/// </summary>
	internal static unsafe CCutterList* MoveAssignCutterList(CCutterList* a, CCutterList* b)
	{
		IntPtr intPtr;
		IntPtr intPtr2;
		System.Runtime.InteropServices.GCHandle gCHandle;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		intPtr2 = new IntPtr(*((Int32*)((byte*)b + 4)));
		gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
		Cutting.CutterList target = (Cutting.CutterList)gCHandle2.Target;
		intPtr = new IntPtr(*((Int32*)((byte*)b + 4)));
		gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		// b's handle is cleared before the reset, so afterwards b's handle no longer reaches the
		// list and only a's does.
		gCHandle.Target = null;
		ResetCutterList((msclr.AutoRootCutterList*)((byte*)a + 4), target);
		return a;
	}
	/// <summary>
	/// MoveAssignCutterList reads this same slot as Cutting.CutterList, while here it is cast to
	/// List&lt;CutterData&gt;. The cast succeeds only when the list object is such a List. Count is
	/// never negative, so the conversion to UInt32 keeps its value.
	/// </summary>
	internal static unsafe System.UInt32 GetCutterCount(CCutterList* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (System.UInt32)(((System.Collections.Generic.List<Cutting.CutterData>)gCHandle.Target).Count);
	}
	/// <summary>
	/// On success, the wrapper's handle is retargeted to the element through ResetCutterData, which
	/// disposes the wrapper's previous object if it is IDisposable and different. An out-of-range
	/// index returns false and leaves the wrapper untouched.
	/// </summary>
	internal static unsafe System.Boolean GetCutter(CCutterList* a, System.UInt32 nIndex, CCutterData* cutterDataWrapper)
	{
		IntPtr intPtr;
		System.Runtime.InteropServices.GCHandle gCHandle;
		IntPtr intPtr2;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		intPtr2 = new IntPtr(*((Int32*)((byte*)a + 4)));
		gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
		// The bound check is done in UInt32, so any nIndex at or past Count is rejected before the
		// Int32 cast below. Example with 3 cutters: nIndex 3 returns false, nIndex 2 fetches the
		// last one, and nIndex 0xFFFFFFFF returns false instead of becoming -1.
		if (((System.UInt32)((System.Collections.Generic.List<Cutting.CutterData>)gCHandle2.Target).Count <= nIndex))
		{
			return false;
		}
		intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		Cutting.CutterData cutterData = ((System.Collections.Generic.List<Cutting.CutterData>)gCHandle.Target)[(Int32)nIndex];
		ResetCutterData((msclr.AutoRootCutterData*)((byte*)cutterDataWrapper + 4), cutterData);
		return true;
	}
	/// <summary>
	/// Looks the cutter up by name. The wrapper's current object and the converted name go to
	/// CutterList.GetCutter, with the object passed by reference; when that call finds the
	/// cutter, the wrapper's handle is retargeted to it. That call's result is returned.
	/// </summary>
	internal static unsafe System.Boolean GetCutter(CCutterList* a, ATL.CStringA* szCutter, CCutterData* cutterDataWrapper)
	{
		IntPtr intPtr;
		System.Runtime.InteropServices.GCHandle gCHandle;
		IntPtr intPtr2;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		// The wrapper's current object is read first because it is the starting value of the ref
		// argument. CutterList.GetCutter can then overwrite it with the cutter it finds.
		intPtr2 = new IntPtr(*((Int32*)((byte*)cutterDataWrapper + 4)));
		gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
		Cutting.CutterData target = (Cutting.CutterData)gCHandle2.Target;
		intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		// GetCString yields the CStringA's 8-bit buffer, and new String copies it into a managed
		// string up to the terminating zero byte. The setters further down convert their string
		// arguments the same way.
		if (!((Cutting.CutterList)gCHandle.Target).GetCutter(new String(GetCString((ATL.CSimpleStringA*)szCutter)), ref target))
		{
			return false;
		}
		// If the found cutter is the object the wrapper already held, ResetCutterData leaves it as
		// is. Otherwise the previous object is disposed if it is IDisposable.
		ResetCutterData((msclr.AutoRootCutterData*)((byte*)cutterDataWrapper + 4), target);
		return true;
	}
	/// <summary>
	/// Appends the wrapper's current object to the end of the managed list, reached by the same
	/// List&lt;CutterData&gt; cast as GetCutterCount. List.Add does not check for duplicates, so
	/// adding the same wrapper twice leaves two entries.
	/// </summary>
	internal static unsafe void AddCutter(CCutterList* a, CCutterData* cutterData)
	{
		IntPtr intPtr;
		IntPtr intPtr2;
		System.Runtime.InteropServices.GCHandle gCHandle;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		intPtr2 = new IntPtr(*((Int32*)((byte*)cutterData + 4)));
		gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
		Cutting.CutterData value = (Cutting.CutterData)gCHandle2.Target;
		intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((System.Collections.Generic.List<Cutting.CutterData>)gCHandle.Target).Add(value);
	}
	/// <summary>
	/// Same move as AssignCutterBaseRoot, for cutter lists. _right's handle stays allocated but
	/// points at null, and a receives a new handle to the list.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe msclr.AutoRootCutterList* AssignCutterListRoot(msclr.AutoRootCutterList* a, msclr.AutoRootCutterList* _right)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)_right));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		object target = gCHandle.Target;
		IntPtr intPtr2 = new IntPtr(*((Int32*)_right));
		System.Runtime.InteropServices.GCHandle gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
		gCHandle2.Target = null;
		IntPtr intPtr3 = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(target);
		*((Int32*)a) = intPtr3.ToInt32();
		return a;
	}
	internal static unsafe Cutting.CutterList GetCutterList(msclr.AutoRootCutterList* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)a));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (Cutting.CutterList)gCHandle.Target;
	}
	/// <summary>
	/// Reads the first 32-bit field of a as a pointer and passes it to delete. The field is not
	/// cleared, so it must not be used or freed again afterwards.
	/// </summary>
	internal static unsafe void FreeBuffer(std.hq* a)
	{
		delete((void*)*((Int32*)a));
	}
	/// <summary>
	/// Same free-then-zero order as ReleaseCutterBaseRoot. Zeroing first would lose the value Free
	/// needs.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe void ReleaseCutterListRoot(HandleRootCutterList* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)a));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*((Int32*)a) = 0;
	}
	/// <summary>
	/// Same retarget-and-dispose rule as ResetCutterBase, applied to lists. MoveAssignCutterList
	/// depends on the null check here: after it clears the source handle, a self-move finds no
	/// current object to dispose.
	/// </summary>
	internal static unsafe void ResetCutterList(msclr.AutoRootCutterList* _this, Cutting.CutterList _new_ptr)
	{
		IDisposable disposable;
		IntPtr intPtr2;
		IntPtr intPtr3;
		IntPtr intPtr4;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		System.Runtime.InteropServices.GCHandle gCHandle3;
		System.Runtime.InteropServices.GCHandle gCHandle4;
		IntPtr intPtr5;
		System.Runtime.InteropServices.GCHandle gCHandle5;
		intPtr5 = new IntPtr(*((Int32*)_this));
		gCHandle5 = (System.Runtime.InteropServices.GCHandle)intPtr5;
		if (gCHandle5.Target != (object)_new_ptr)
		{
			intPtr4 = new IntPtr(*((Int32*)_this));
			gCHandle4 = (System.Runtime.InteropServices.GCHandle)intPtr4;
			if ((gCHandle4.Target != null))
			{
				intPtr3 = new IntPtr(*((Int32*)_this));
				gCHandle3 = (System.Runtime.InteropServices.GCHandle)intPtr3;
				disposable = gCHandle3.Target as IDisposable;
				if ((disposable != null))
				{
					disposable.Dispose();
				}
			}
			intPtr2 = new IntPtr(*((Int32*)_this));
			gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
			gCHandle2.Target = (object)_new_ptr;
		}
	}
	/// <summary>
	/// Both GetCutter overloads call this to point the caller's CCutterData wrapper at the element
	/// found. When the wrapper already holds that element, the identity check leaves it alone.
	/// </summary>
	internal static unsafe void ResetCutterData(msclr.AutoRootCutterData* _this, Cutting.CutterData _new_ptr)
	{
		IDisposable disposable;
		IntPtr intPtr2;
		IntPtr intPtr3;
		IntPtr intPtr4;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		System.Runtime.InteropServices.GCHandle gCHandle3;
		System.Runtime.InteropServices.GCHandle gCHandle4;
		IntPtr intPtr5;
		System.Runtime.InteropServices.GCHandle gCHandle5;
		intPtr5 = new IntPtr(*((Int32*)_this));
		gCHandle5 = (System.Runtime.InteropServices.GCHandle)intPtr5;
		if (gCHandle5.Target != (object)_new_ptr)
		{
			intPtr4 = new IntPtr(*((Int32*)_this));
			gCHandle4 = (System.Runtime.InteropServices.GCHandle)intPtr4;
			if ((gCHandle4.Target != null))
			{
				intPtr3 = new IntPtr(*((Int32*)_this));
				gCHandle3 = (System.Runtime.InteropServices.GCHandle)intPtr3;
				disposable = gCHandle3.Target as IDisposable;
				if ((disposable != null))
				{
					disposable.Dispose();
				}
			}
			intPtr2 = new IntPtr(*((Int32*)_this));
			gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
			gCHandle2.Target = (object)_new_ptr;
		}
	}
	/// <summary>
	/// Node layout used by these helpers and by EraseSubtree: left link at offset 0, parent link at
	/// 4, right link at 8, value at 12, a colour byte at 20 and a nil flag byte at 21. Each helper
	/// returns the field's address, so callers can read or overwrite it in place.
	/// </summary>
	internal static unsafe std.hs._Node** LeftNode(std.hs._Node* _Pnode)
	{
		return (std.hs._Node**)_Pnode;
	}
	internal static unsafe std.hs._Node** ParentNode(std.hs._Node* _Pnode)
	{
		return (std.hs._Node**)((byte*)_Pnode + 4);
	}
	internal static unsafe std.hs._Node** RightNode(std.hs._Node* _Pnode)
	{
		return (std.hs._Node**)((byte*)_Pnode + 8);
	}
	/// <summary>
	/// Frees only the node's memory, and the third argument is ignored. The string value at offset
	/// 12 is not released here, so DestroyNodeValue must run first.
	/// </summary>
	internal static unsafe void DeallocateNode(std.hu* a, std.hs._Node* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal static unsafe System.SByte* NodeColor(std.hs._Node* _Pnode)
	{
		return (System.SByte*)((byte*)_Pnode + 20);
	}
	internal static unsafe System.SByte* NodeIsNil(std.hs._Node* _Pnode)
	{
		return (System.SByte*)((byte*)_Pnode + 21);
	}
	/// <summary>
	/// Frees every non-nil node under _Rootnode, releasing each node's CStringA value at offset 12
	/// before deleting the node. A node whose byte at 21 is nonzero is treated as nil and is not
	/// freed. Right subtrees are erased by recursion and the left spine by the loop, so recursion
	/// depth follows right links only.
	/// </summary>
	internal static unsafe void EraseSubtree(std.hm* a, std.hs._Node* _Rootnode)
	{
		std.hs._Node* ptr = _Rootnode;
		// Example: node R with left child L and a nil right child. The recursive call on the nil
		// right returns at once, ptr becomes L, and R is released and deleted. L then goes the
		// same way, and the loop stops at L's nil left link.
		if ((*((System.SByte*)((byte*)_Rootnode + 21)) == 0))
		{
			do
			{
				EraseSubtree(a, (std.hs._Node*)*((Int32*)((byte*)ptr + 8)));
				// The left link is saved before the node is deleted, because reading it afterwards
				// would read freed memory.
				ptr = (std.hs._Node*)*((Int32*)ptr);
				std.hp* _Right = (std.hp*)((byte*)_Rootnode + 12);
				CStringRelease((ATL.CStringA*)_Right);
				delete(_Rootnode);
				_Rootnode = ptr;
			}
			while ((*((System.SByte*)((byte*)ptr + 21)) == 0));
		}
	}
	/// <summary>
	/// Reads the pointer stored at offset 24 of a and adds 4. By the layout above, the returned
	/// address is the parent-link field of the node that pointer refers to.
	/// </summary>
	internal static unsafe std.hs._Node** RootNode(std.hm* a)
	{
		return (std.hs._Node**)(*((Int32*)((byte*)a + 24)) + 4);
	}
	/// <summary>
	/// Releases the node's CStringA value at offset 12 and leaves the node's memory to
	/// DeallocateNode.
	/// </summary>
	internal static unsafe void DestroyNodeValue(std.hu* a, std.hs._Node* _Ptr)
	{
		std.hp* val = (std.hp*)((byte*)_Ptr + 12);
		CStringRelease((ATL.CStringA*)val);
	}
	/// <summary>
	/// Both getters read the managed LanguageParser.Result behind the handle at offset 4 on each
	/// call. Nothing is stored on the native side.
	/// </summary>
	internal static unsafe System.UInt32 GetDecimalPlaces(CLanguageParserResult* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.LanguageParser.Result)gCHandle.Target).DecimalPlaces;
	}
	internal static unsafe System.Boolean GetUseMachineUnits(CLanguageParserResult* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.LanguageParser.Result)gCHandle.Target).UseMachineUnits;
	}
	/// <summary>
	/// Same free-then-zero release as the cutter roots. A zeroed slot makes later conversions throw
	/// instead of reaching a freed handle.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe void ReleaseParserResultRoot(HandleRootParserResult* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)a));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		gCHandle.Free();
		*((Int32*)a) = 0;
	}
	/// <summary>
	/// Same identity check, disposal and in-place retarget as ResetCutterBase, applied to parser
	/// results.
	/// </summary>
	internal static unsafe void ResetParserResult(msclr.AutoRootParserResult* _this, Cutting.LanguageParser.Result _new_ptr)
	{
		IDisposable disposable;
		IntPtr intPtr2;
		IntPtr intPtr3;
		IntPtr intPtr4;
		System.Runtime.InteropServices.GCHandle gCHandle2;
		System.Runtime.InteropServices.GCHandle gCHandle3;
		System.Runtime.InteropServices.GCHandle gCHandle4;
		IntPtr intPtr5;
		System.Runtime.InteropServices.GCHandle gCHandle5;
		intPtr5 = new IntPtr(*((Int32*)_this));
		gCHandle5 = (System.Runtime.InteropServices.GCHandle)intPtr5;
		if (gCHandle5.Target != (object)_new_ptr)
		{
			intPtr4 = new IntPtr(*((Int32*)_this));
			gCHandle4 = (System.Runtime.InteropServices.GCHandle)intPtr4;
			if ((gCHandle4.Target != null))
			{
				intPtr3 = new IntPtr(*((Int32*)_this));
				gCHandle3 = (System.Runtime.InteropServices.GCHandle)intPtr3;
				disposable = gCHandle3.Target as IDisposable;
				if ((disposable != null))
				{
					disposable.Dispose();
				}
			}
			intPtr2 = new IntPtr(*((Int32*)_this));
			gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr2;
			gCHandle2.Target = (object)_new_ptr;
		}
	}
	/// <summary>
	/// Name is set through Cutting.Base, while the two setters below cast the same target to
	/// Cutting.Command. The object must therefore be a Command for all three calls to succeed.
	/// </summary>
	internal static unsafe void SetCommandName(CCDCommand* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Base)gCHandle.Target).Name = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetCommandString(CCDCommand* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Command)gCHandle.Target).CommandString = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetModalCommandString(CCDCommand* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Command)gCHandle.Target).ModalCommandString = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	/// <summary>
	/// Replaces a's managed control with a new object built by the copying constructor of the
	/// matching class. Assigning a wrapper to itself skips all of this and returns a unchanged, so
	/// its control is neither copied nor disposed.
	/// </summary>
	internal static unsafe CCDControl* AssignControl(CCDControl* a, CCDControl* That)
	{
		if (a != That)
		{
			Cutting.Control val;
			IntPtr intPtr;
			Cutting.Control control;
			IntPtr intPtr2;
			IntPtr intPtr3;
			System.Runtime.InteropServices.GCHandle gCHandle;
			System.Runtime.InteropServices.GCHandle gCHandle2;
			intPtr3 = new IntPtr(*((Int32*)((byte*)That + 4)));
			gCHandle2 = (System.Runtime.InteropServices.GCHandle)intPtr3;
			// GetType equality tests the exact runtime class. Only a CompositeControl itself is
			// copied as one. Any other class, including one derived from CompositeControl, takes
			// the Control path and is copied as a plain Control.
			if ((gCHandle2.Target.GetType() == typeof(Cutting.CompositeControl)))
			{
				intPtr2 = new IntPtr(*((Int32*)((byte*)That + 4)));
				gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr2;
				control = new Cutting.CompositeControl((Cutting.Control)gCHandle.Target);
				// The new copy is passed to Assign together with a's handle slot at offset 4.
				Assign((msclr.AutoRootControl*)((byte*)a + 4), control);
			}
			else
			{
				intPtr = new IntPtr(*((Int32*)((byte*)That + 4)));
				gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
				val = new Cutting.Control((Cutting.Control)gCHandle.Target);
				Assign((msclr.AutoRootControl*)((byte*)a + 4), val);
			}
		}
		return a;
	}
	/// <summary>
	/// Like SetCommandName, this goes through Cutting.Base, so Name is the one string setter here
	/// that does not need the Control cast.
	/// </summary>
	internal static unsafe void SetControlName(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Base)gCHandle.Target).Name = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetDisplayName(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).DisplayName = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetDescription(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).Description = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetFunctionOf(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).FunctionOf = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	/// <summary>
	/// The default is stored as text, with no conversion to the control's variable type here.
	/// </summary>
	internal static unsafe void SetDefaultValue(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).DefaultValue = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetSendTerminator(CCDControl* a, System.Boolean bValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).SendTerminator = bValue;
	}
	internal static unsafe void SetProcessOrder(CCDControl* a, System.UInt32 nValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).ProcessOrder = nValue;
	}
	internal static unsafe void SetVisible(CCDControl* a, System.Boolean bValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).Visible = bValue;
	}
	internal static unsafe void SetShowSetByCuttingSystemCheckbox(CCDControl* a, System.Boolean bValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).ShowSetByCuttingSystemCheckbox = bValue;
	}
	internal static unsafe void SetSetByCuttingSystem(CCDControl* a, System.Boolean bValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).SetByCuttingSystem = bValue;
	}
	/// <summary>
	/// Each bound is stored as given. Neither setter compares it with the other bound, so keeping
	/// the minimum below the maximum is up to the caller.
	/// </summary>
	internal static unsafe void SetMinimumRange(CCDControl* a, double dValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).MinimumRange = dValue;
	}
	internal static unsafe void SetMaximumRange(CCDControl* a, double dValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).MaximumRange = dValue;
	}
	/// <summary>
	/// The managed control holds the native enum types, so the value is stored as given.
	/// </summary>
	internal static unsafe void SetControlType(CCDControl* a, CCDControl.CONTROL_TYPE eControlType)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).ControlType = eControlType;
	}
	/// <summary>
	/// The native VARIABLE_TYPE value is assigned directly to the managed property, the same way
	/// SetControlType assigns CONTROL_TYPE.
	/// </summary>
	internal static unsafe void SetVariableType(CCDControl* a, CCDControl.VARIABLE_TYPE eVariableType)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).VariableType = eVariableType;
	}
	internal static unsafe void SetMachineUnits(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).MachineUnits = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetAlternativeUnits(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).AlternativeUnits = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	/// <summary>
	/// Both conversion settings are kept as raw strings. Nothing in these setters parses or checks
	/// them.
	/// </summary>
	internal static unsafe void SetConversionFromStandardUnit(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).ConversionFromStandardUnit = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetConversionToStandardUnit(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).ConversionToStandardUnit = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetHelpString(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).HelpString = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	internal static unsafe void SetParentControl(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).ParentControl = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	/// <summary>
	/// The list values arrive as one string and are stored whole, with no splitting here.
	/// </summary>
	internal static unsafe void SetListValues(CCDControl* a, ATL.CStringA* szValue)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		((Cutting.Control)gCHandle.Target).ListValues = new String(GetCString((ATL.CSimpleStringA*)szValue));
	}
	/// <summary>
	/// Each getter from here on reads the managed control on every call, so it returns exactly what
	/// the matching setter above stored.
	/// </summary>
	internal static unsafe System.Boolean GetSendTerminator(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.Control)gCHandle.Target).SendTerminator;
	}
	internal static unsafe System.UInt32 GetProcessOrder(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.Control)gCHandle.Target).ProcessOrder;
	}
	internal static unsafe System.Boolean GetVisible(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.Control)gCHandle.Target).Visible;
	}
	internal static unsafe System.Boolean GetShowSetByCuttingSystemCheckbox(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.Control)gCHandle.Target).ShowSetByCuttingSystemCheckbox;
	}
	internal static unsafe System.Boolean GetSetByCuttingSystem(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.Control)gCHandle.Target).SetByCuttingSystem;
	}
	internal static unsafe double GetMinimumRange(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.Control)gCHandle.Target).MinimumRange;
	}
	internal static unsafe double GetMaximumRange(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return ((Cutting.Control)gCHandle.Target).MaximumRange;
	}
	/// <summary>
	/// The value goes back to native code as the managed control holds it.
	/// </summary>
	internal static unsafe CCDControl.CONTROL_TYPE GetControlType(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (CCDControl.CONTROL_TYPE)((Cutting.Control)gCHandle.Target).ControlType;
	}
	/// <summary>
	/// The cast back to VARIABLE_TYPE mirrors the direct assignment in SetVariableType.
	/// </summary>
	internal static unsafe CCDControl.VARIABLE_TYPE GetVariableType(CCDControl* a)
	{
		IntPtr intPtr = new IntPtr(*((Int32*)((byte*)a + 4)));
		System.Runtime.InteropServices.GCHandle gCHandle = (System.Runtime.InteropServices.GCHandle)intPtr;
		return (CCDControl.VARIABLE_TYPE)((Cutting.Control)gCHandle.Target).VariableType;
	}
}
