/*
 * Gives typed access to unmanaged records and tree containers by reading and writing fixed byte
 * offsets from raw pointers. The record helpers read single fields of port, control, event,
 * process, global and cutter data, and copy one record into another. Copies send string fields
 * through CStringAssign and move numeric fields as raw bytes, ints and doubles. Each container
 * member is copied by first calling a helper on the destination, then a copy routine from source
 * to destination. Tree helpers expose node links, flags and stored strings, turn the pointer at
 * offset 4 of a tree into its end iterator and root slot, and tear down whole trees by releasing
 * each node's string before deleting the node. Iterator equality compares only the first
 * pointer-sized field, and increment or decrement moves that field in place through a helper.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Reads the node pointer stored at offset 4 of the tree, then returns the address of offset 4
	/// inside that node. If b+4 holds node H, the result is H+4, the same slot JeNodeParent reads,
	/// so the root is kept in that node's parent link.
	/// </summary>
	internal static unsafe std.je._Node** ImTreeRoot(std.im* b) => (std.je._Node**)(*(byte**)((byte*)b + 4) + 4);

	/// <summary>
	/// Two iterators are equal when their first pointer-sized fields hold the same node address;
	/// nothing else in either iterator is looked at.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IlIteratorEquals(std.il.const_iterator* b, std.il.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	/// <summary>
	/// Returns the node pointer held in the iterator's first field as it stands, without checking
	/// it for null or for a nil node.
	/// </summary>
	internal static unsafe std.jd._Node* IlIteratorNode(std.il.const_iterator* b) => *(std.jd._Node**)b;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ImIteratorEquals(std.im.const_iterator* b, std.im.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	internal static unsafe std.je._Node* ImIteratorNode(std.im.const_iterator* b) => *(std.je._Node**)b;

	/// <summary>
	/// Moves the iterator in place by handing the same memory to cao as a const iterator, then
	/// returns the original pointer so calls can be chained; no copy of the iterator is made.
	/// </summary>
	internal static unsafe std.iv.iterator* IvIteratorIncrement(std.iv.iterator* b)
	{
		cao((std.iv.const_iterator*)b);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IvIteratorEquals(std.iv.const_iterator* b, std.iv.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	/// <summary>
	/// Same in-place pattern as the Iv increment, delegating to cap and returning the caller's own
	/// iterator.
	/// </summary>
	internal static unsafe std.eq.iterator* EqIteratorIncrement(std.eq.iterator* b)
	{
		cap((std.eq.const_iterator*)b);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EqIteratorEquals(std.eq.const_iterator* b, std.eq.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	internal static unsafe std.iw.iterator* IwIteratorIncrement(std.iw.iterator* b)
	{
		caq((std.iw.const_iterator*)b);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IwIteratorEquals(std.iw.const_iterator* b, std.iw.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	/// <summary>
	/// The left link is the node's first field, so this is just a cast of the node address;
	/// IwTreeErase reads offset 0 of Jc nodes as the next node to visit.
	/// </summary>
	internal static unsafe std.jb._Node** JbNodeLeft(std.jb._Node* _Pnode) => (std.jb._Node**)_Pnode;

	internal static unsafe std.jc._Node** JcNodeLeft(std.jc._Node* _Pnode) => (std.jc._Node**)_Pnode;

	/// <summary>
	/// Jd nodes keep their flag bytes at 32 and 33, while Jb, Jc, Je, Jt, Ju and Jv nodes use 20
	/// and 21; Jd values also start at 16 (see JgDestroy) rather than the 12 used by the others.
	/// </summary>
	internal static unsafe sbyte* JdNodeIsNil(std.jd._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 33);

	internal static unsafe std.jd._Node** JdNodeLeft(std.jd._Node* _Pnode) => (std.jd._Node**)_Pnode;

	internal static unsafe std.jd._Node** JdNodeParent(std.jd._Node* _Pnode) => (std.jd._Node**)((byte*)_Pnode + 4);

	internal static unsafe std.jd._Node** JdNodeRight(std.jd._Node* _Pnode) => (std.jd._Node**)((byte*)_Pnode + 8);

	/// <summary>
	/// The value begins with its string, so recasting the value address yields that string with no
	/// offset added.
	/// </summary>
	internal static unsafe ATL.CStringA* IxValueRef(std.ix* _Val) => (ATL.CStringA*)_Val;

	/// <summary>
	/// The count argument is ignored and exactly one node is freed with delete. Freeing does not
	/// release the stored string, so JgDestroy has to run first, the same order the erase routines
	/// use inline.
	/// </summary>
	internal static unsafe void JgDeallocate(std.jg* b, std.jd._Node* _Ptr, uint __unnamed001) => delete((void*)_Ptr);

	/// <summary>
	/// Releases the string at offset 16 of a Jd node but leaves the node allocated, with its links
	/// and flags untouched.
	/// </summary>
	internal static unsafe void JgDestroy(std.jg* b, std.jd._Node* _Ptr)
	{
		std.ix* value = (std.ix*)((byte*)_Ptr + 16);
		CStringRelease((ATL.CStringA*)value);
	}

	/// <summary>
	/// Je nodes keep their links at 0, 4 and 8, the color byte at 20 and this nil flag at 21.
	/// </summary>
	internal static unsafe sbyte* JeNodeIsNil(std.je._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 21);

	internal static unsafe std.je._Node** JeNodeLeft(std.je._Node* _Pnode) => (std.je._Node**)_Pnode;

	internal static unsafe std.je._Node** JeNodeParent(std.je._Node* _Pnode) => (std.je._Node**)((byte*)_Pnode + 4);

	internal static unsafe std.je._Node** JeNodeRight(std.je._Node* _Pnode) => (std.je._Node**)((byte*)_Pnode + 8);

	internal static unsafe ATL.CStringA* IyValueRef(std.iy* _Val) => (ATL.CStringA*)_Val;

	internal static unsafe void JiDeallocate(std.ji* b, std.je._Node* _Ptr, uint __unnamed001) => delete((void*)_Ptr);

	/// <summary>
	/// Increment and decrement both move the same iterator in place and return it, using different
	/// helpers: bzy forward and cbc backward.
	/// </summary>
	internal static unsafe std.il.iterator* IlIteratorIncrement(std.il.iterator* b)
	{
		bzy((std.il.const_iterator*)b);
		return b;
	}

	internal static unsafe std.il.iterator* IlIteratorDecrement(std.il.iterator* b)
	{
		cbc((std.il.const_iterator*)b);
		return b;
	}

	/// <summary>
	/// Same pair for Im iterators, with bzz forward and cbd backward.
	/// </summary>
	internal static unsafe std.im.iterator* ImIteratorIncrement(std.im.iterator* b)
	{
		bzz((std.im.const_iterator*)b);
		return b;
	}

	internal static unsafe std.im.iterator* ImIteratorDecrement(std.im.iterator* b)
	{
		cbd((std.im.const_iterator*)b);
		return b;
	}

	internal static unsafe sbyte* JdNodeColor(std.jd._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 32);

	internal static unsafe sbyte* JeNodeColor(std.je._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 20);

	/// <summary>
	/// The byte at 21 is what IvTreeErase tests to stop; a node with a nonzero byte there is never
	/// released or deleted by that routine.
	/// </summary>
	internal static unsafe sbyte* JbNodeIsNil(std.jb._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 21);

	internal static unsafe std.jb._Node** JbNodeParent(std.jb._Node* _Pnode) => (std.jb._Node**)((byte*)_Pnode + 4);

	internal static unsafe std.jb._Node** JbNodeRight(std.jb._Node* _Pnode) => (std.jb._Node**)((byte*)_Pnode + 8);

	internal static unsafe sbyte* JcNodeIsNil(std.jc._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 21);

	internal static unsafe std.jc._Node** JcNodeParent(std.jc._Node* _Pnode) => (std.jc._Node**)((byte*)_Pnode + 4);

	internal static unsafe std.jc._Node** JcNodeRight(std.jc._Node* _Pnode) => (std.jc._Node**)((byte*)_Pnode + 8);

	/// <summary>
	/// Returns the address of the member at offset 32 inside the node rather than a copy, so
	/// changes through the result alter the node itself.
	/// </summary>
	internal static unsafe std.cg* XmlDomNodeContainer(DXmlDOMNode* b) => (std.cg*)((byte*)b + 32);

	/// <summary>
	/// Self-assignment is skipped. The first four bytes are never written. The fields at 4 to 16 go
	/// through CStringAssign, and the measure type at 20 is copied as a plain int.
	/// </summary>
	internal static unsafe CCDGlobal* CCDGlobalAssign(CCDGlobal* b, CCDGlobal* Global)
	{
		if (b != Global)
		{
			byte* dst = (byte*)b;
			byte* src = (byte*)Global;
			CStringAssign((ATL.CStringA*)(dst + 4), (ATL.CStringA*)(src + 4));
			CStringAssign((ATL.CStringA*)(dst + 8), (ATL.CStringA*)(src + 8));
			CStringAssign((ATL.CStringA*)(dst + 12), (ATL.CStringA*)(src + 12));
			CStringAssign((ATL.CStringA*)(dst + 16), (ATL.CStringA*)(src + 16));
			*(int*)(dst + 20) = *(int*)(src + 20);
		}
		return b;
	}

	/// <summary>
	/// Casts the int at 20 straight to the enum with no range check, so any stored number comes
	/// back even if the enum names no such value.
	/// </summary>
	internal static unsafe CD_MEASUREMENT_TYPE CCDGlobalMeasureType(CCDGlobal* b) => (CD_MEASUREMENT_TYPE)(*(int*)((byte*)b + 20));

	/// <summary>
	/// Boolean fields on this record are single bytes read as true for any nonzero value, so 1 and
	/// 255 both give true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDPortIsOpen(CCDPort* b) => *((byte*)b + 8) != 0;

	/// <summary>
	/// Handle, id and save command id are consecutive ints at 12, 16 and 20, returned as stored.
	/// </summary>
	internal static unsafe int CCDPortHandle(CCDPort* b) => *(int*)((byte*)b + 12);

	internal static unsafe int CCDPortId(CCDPort* b) => *(int*)((byte*)b + 16);

	internal static unsafe int CCDPortSaveCommandId(CCDPort* b) => *(int*)((byte*)b + 20);

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDPortCtsStatus(CCDPort* b) => *((byte*)b + 24) != 0;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDPortConnectError(CCDPort* b) => *((byte*)b + 60) != 0;

	internal static unsafe QBAUDRATE CCDPortBaudrate(CCDPort* b) => (QBAUDRATE)(*(int*)((byte*)b + 64));

	internal static unsafe QPARITY CCDPortParity(CCDPort* b) => (QPARITY)(*(int*)((byte*)b + 68));

	/// <summary>
	/// Only the byte at 72 is read; bytes 73 to 75 between it and the data bits enum at 76 are
	/// never looked at.
	/// </summary>
	internal static unsafe byte CCDPortStopbits(CCDPort* b) => *((byte*)b + 72);

	internal static unsafe QBITS CCDPortDatabits(CCDPort* b) => (QBITS)(*(int*)((byte*)b + 76));

	internal static unsafe QFLOWCONTROL CCDPortFlowcontrol(CCDPort* b) => (QFLOWCONTROL)(*(int*)((byte*)b + 80));

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDPortXonXoffIn(CCDPort* b) => *((byte*)b + 84) != 0;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDPortClosePortReceived(CCDPort* b) => *((byte*)b + 100) != 0;

	/// <summary>
	/// Copies the string at 4 and the single byte at 8 that CCDRegMarkIsInverted reads. Bytes 0 to
	/// 3 are never written, and assigning a record to itself returns it unchanged.
	/// </summary>
	internal static unsafe CCDRegMark* CCDRegMarkAssign(CCDRegMark* b, CCDRegMark* RegMark)
	{
		if (b != RegMark)
		{
			byte* dst = (byte*)b;
			byte* src = (byte*)RegMark;
			CStringAssign((ATL.CStringA*)(dst + 4), (ATL.CStringA*)(src + 4));
			*(dst + 8) = *(src + 8);
		}
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDRegMarkIsInverted(CCDRegMark* b) => *((byte*)b + 8) != 0;

	/// <summary>
	/// Copies only the three strings at 4, 8 and 12; returning the destination lets assignments
	/// chain.
	/// </summary>
	internal static unsafe CCDCommand* CCDCommandAssign(CCDCommand* b, CCDCommand* Command)
	{
		if (b != Command)
		{
			byte* dst = (byte*)b;
			byte* src = (byte*)Command;
			CStringAssign((ATL.CStringA*)(dst + 4), (ATL.CStringA*)(src + 4));
			CStringAssign((ATL.CStringA*)(dst + 8), (ATL.CStringA*)(src + 8));
			CStringAssign((ATL.CStringA*)(dst + 12), (ATL.CStringA*)(src + 12));
		}
		return b;
	}

	/// <summary>
	/// Bytes 0 to 7 are never written, so the destination keeps its own values there. Strings go
	/// through CStringAssign, while flags, counts, ranges and enums are copied as raw bytes, ints and
	/// doubles.
	/// </summary>
	internal static unsafe CCDControl* CCDControlAssign(CCDControl* b, CCDControl* Control)
	{
		if (b != Control)
		{
			byte* dst = (byte*)b;
			byte* src = (byte*)Control;
			CStringAssign((ATL.CStringA*)(dst + 8), (ATL.CStringA*)(src + 8));
			CStringAssign((ATL.CStringA*)(dst + 12), (ATL.CStringA*)(src + 12));
			CStringAssign((ATL.CStringA*)(dst + 16), (ATL.CStringA*)(src + 16));
			CStringAssign((ATL.CStringA*)(dst + 20), (ATL.CStringA*)(src + 20));
			CStringAssign((ATL.CStringA*)(dst + 24), (ATL.CStringA*)(src + 24));
			*(dst + 28) = *(src + 28);
			*(int*)(dst + 32) = *(int*)(src + 32);
			*(dst + 36) = *(src + 36);
			*(dst + 37) = *(src + 37);
			*(dst + 38) = *(src + 38);
			*(double*)(dst + 40) = *(double*)(src + 40);
			*(double*)(dst + 48) = *(double*)(src + 48);
			*(int*)(dst + 56) = *(int*)(src + 56);
			*(int*)(dst + 60) = *(int*)(src + 60);
			// The second string block runs from 64 to 92 in steps of 4, with the int at 108 copied
			// between the strings at 88 and 92. The int at 104 that CCDControlHasHandle reads is
			// not copied, so the destination keeps its own.
			CStringAssign((ATL.CStringA*)(dst + 64), (ATL.CStringA*)(src + 64));
			CStringAssign((ATL.CStringA*)(dst + 68), (ATL.CStringA*)(src + 68));
			CStringAssign((ATL.CStringA*)(dst + 72), (ATL.CStringA*)(src + 72));
			CStringAssign((ATL.CStringA*)(dst + 76), (ATL.CStringA*)(src + 76));
			CStringAssign((ATL.CStringA*)(dst + 80), (ATL.CStringA*)(src + 80));
			CStringAssign((ATL.CStringA*)(dst + 84), (ATL.CStringA*)(src + 84));
			CStringAssign((ATL.CStringA*)(dst + 88), (ATL.CStringA*)(src + 88));
			*(int*)(dst + 108) = *(int*)(src + 108);
			CStringAssign((ATL.CStringA*)(dst + 92), (ATL.CStringA*)(src + 92));
			// cdu runs on the destination before cpc copies the container at 96 from source, the
			// first argument, into destination, the second. The same cpc call copies the std.ir
			// members of CCDProcess at 16 and CCutterData at 60.
			cdu(b);
			cpc((std.ir*)(src + 96), (std.ir*)(dst + 96));
		}
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDControlIsAcceptable(CCDControl* b) => *((byte*)b + 28) != 0;

	/// <summary>
	/// The int at 32 is reinterpreted as unsigned, so a stored -1 comes back as 4294967295.
	/// </summary>
	internal static unsafe uint CCDControlMaxProcs(CCDControl* b) => (uint)(*(int*)((byte*)b + 32));

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDControlCapitalExchange(CCDControl* b) => *((byte*)b + 36) != 0;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDControlReverseRange(CCDControl* b) => *((byte*)b + 37) != 0;

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDControlIsInitialized(CCDControl* b) => *((byte*)b + 38) != 0;

	/// <summary>
	/// Low range and minimum speed are doubles at 40 and 48, both copied as whole doubles by
	/// CCDControlAssign.
	/// </summary>
	internal static unsafe double CCDControlLowRange(CCDControl* b) => *(double*)((byte*)b + 40);

	internal static unsafe double CCDControlMinProcSpeed(CCDControl* b) => *(double*)((byte*)b + 48);

	internal static unsafe CCDControl.CONTROL_TYPE CCDControlType(CCDControl* b) => (CCDControl.CONTROL_TYPE)(*(int*)((byte*)b + 56));

	internal static unsafe CCDControl.VARIABLE_TYPE CCDControlVariableType(CCDControl* b) => (CCDControl.VARIABLE_TYPE)(*(int*)((byte*)b + 60));

	internal static unsafe CD_MEASUREMENT_TYPE CCDControlMeasureType(CCDControl* b) => (CD_MEASUREMENT_TYPE)(*(int*)((byte*)b + 108));

	/// <summary>
	/// Returns the address of the container at 96, the same member CCDControlAssign fills with cpc,
	/// so callers work on the record's own member.
	/// </summary>
	internal static unsafe std.ir* CCDControlSplRegMark(CCDControl* b) => (std.ir*)((byte*)b + 96);

	/// <summary>
	/// True exactly when CStringIsEmpty returns false for the field at offset 88.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDControlHasType(CCDControl* b) => !CStringIsEmpty((ATL.CSimpleStringA*)((byte*)b + 88));

	/// <summary>
	/// Any nonzero int at 104 counts as having a handle; zero means none.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CCDControlHasHandle(CCDControl* b) => *(int*)((byte*)b + 104) != 0;

	/// <summary>
	/// Strings at 4, 8, 12 and 20 go through CStringAssign, while the int at 16 between them, read
	/// by CCDEventType, is copied directly.
	/// </summary>
	internal static unsafe CCDEvent* CCDEventAssign(CCDEvent* b, CCDEvent* Event)
	{
		if (b != Event)
		{
			byte* dst = (byte*)b;
			byte* src = (byte*)Event;
			CStringAssign((ATL.CStringA*)(dst + 4), (ATL.CStringA*)(src + 4));
			CStringAssign((ATL.CStringA*)(dst + 8), (ATL.CStringA*)(src + 8));
			CStringAssign((ATL.CStringA*)(dst + 12), (ATL.CStringA*)(src + 12));
			*(int*)(dst + 16) = *(int*)(src + 16);
			CStringAssign((ATL.CStringA*)(dst + 20), (ATL.CStringA*)(src + 20));
		}
		return b;
	}

	internal static unsafe CCDEvent.EVENT_TYPE CCDEventType(CCDEvent* b) => (CCDEvent.EVENT_TYPE)(*(int*)((byte*)b + 16));

	internal static unsafe CCDProcess* CCDProcessAssign(CCDProcess* b, CCDProcess* Process)
	{
		if (b != Process)
		{
			byte* dst = (byte*)b;
			byte* src = (byte*)Process;
			CStringAssign((ATL.CStringA*)(dst + 4), (ATL.CStringA*)(src + 4));
			CStringAssign((ATL.CStringA*)(dst + 8), (ATL.CStringA*)(src + 8));
			*(int*)(dst + 12) = *(int*)(src + 12);
			// Each container member is prepared on the destination and then copied from source:
			// cfy before cpc for the member at 16, cfz before cpd for the one at 28. In every call
			// here, the destination is the second argument.
			cfy(b);
			cpc((std.ir*)(src + 16), (std.ir*)(dst + 16));
			cfz(b);
			cpd((std.jm*)(src + 28), (std.jm*)(dst + 28));
		}
		return b;
	}

	internal static unsafe CD_PTOOL_TYPES CCDProcessToolType(CCDProcess* b) => (CD_PTOOL_TYPES)(*(int*)((byte*)b + 12));

	internal static unsafe std.ir* CCDProcessDoneRegMark(CCDProcess* b) => (std.ir*)((byte*)b + 16);

	internal static unsafe std.jm* CCDProcessProbeCommand(CCDProcess* b) => (std.jm*)((byte*)b + 28);

	internal static unsafe CD_PTOOL_TYPES CCDProcessParseToolType(CCDProcess* b, sbyte* cszType) => default(CD_PTOOL_TYPES);

	/// <summary>
	/// Runs seven helpers on the record in a fixed order, chr through chx. CCutterDataAssign calls
	/// the same seven in the same order, each just before copying one container member.
	/// </summary>
	internal static unsafe void CCutterDataClear(CCutterData* b)
	{
		chr(b);
		chs(b);
		cht(b);
		chu(b);
		chv(b);
		chw(b);
		chx(b);
	}

	/// <summary>
	/// Self-assignment is skipped. The strings at 4 to 32 are copied through CStringAssign, and the
	/// device type and the three counters at 120 to 128 are copied as ints.
	/// </summary>
	internal static unsafe CCutterData* CCutterDataAssign(CCutterData* b, CCutterData* Data)
	{
		if (b != Data)
		{
			byte* dst = (byte*)b;
			byte* src = (byte*)Data;
			CStringAssign((ATL.CStringA*)(dst + 4), (ATL.CStringA*)(src + 4));
			CStringAssign((ATL.CStringA*)(dst + 8), (ATL.CStringA*)(src + 8));
			CStringAssign((ATL.CStringA*)(dst + 12), (ATL.CStringA*)(src + 12));
			CStringAssign((ATL.CStringA*)(dst + 16), (ATL.CStringA*)(src + 16));
			*(int*)(dst + 20) = *(int*)(src + 20);
			CStringAssign((ATL.CStringA*)(dst + 24), (ATL.CStringA*)(src + 24));
			CStringAssign((ATL.CStringA*)(dst + 28), (ATL.CStringA*)(src + 28));
			CStringAssign((ATL.CStringA*)(dst + 32), (ATL.CStringA*)(src + 32));
			*(int*)(dst + 120) = *(int*)(src + 120);
			*(int*)(dst + 124) = *(int*)(src + 124);
			*(int*)(dst + 128) = *(int*)(src + 128);
			// Each container is handled in two steps: the ch helper runs on the destination, then
			// a cp routine copies the matching member from source into destination. The members
			// sit 12 bytes apart, from 36 to 108, and the counters follow at 120.
			chr(b);
			cpe((std.iq*)(src + 36), (std.iq*)(dst + 36));
			chs(b);
			cpf((std.jn*)(src + 48), (std.jn*)(dst + 48));
			cht(b);
			cpc((std.ir*)(src + 60), (std.ir*)(dst + 60));
			chu(b);
			cpd((std.jm*)(src + 72), (std.jm*)(dst + 72));
			chv(b);
			cpg((std.jo*)(src + 84), (std.jo*)(dst + 84));
			chw(b);
			cph((std.jp*)(src + 96), (std.jp*)(dst + 96));
			chx(b);
			cpi((std.iu*)(src + 108), (std.iu*)(dst + 108));
		}
		return b;
	}

	internal static unsafe CD_DEVICE_TYPES CCutterDataDeviceType(CCutterData* b) => (CD_DEVICE_TYPES)(*(int*)((byte*)b + 20));

	internal static unsafe std.iq* CCutterDataConnection(CCutterData* b) => (std.iq*)((byte*)b + 36);

	internal static unsafe std.jn* CCutterDataLogFile(CCutterData* b) => (std.jn*)((byte*)b + 48);

	internal static unsafe std.ir* CCutterDataErrRegMark(CCutterData* b) => (std.ir*)((byte*)b + 60);

	internal static unsafe std.jm* CCutterDataIdentifyProgram(CCutterData* b) => (std.jm*)((byte*)b + 72);

	internal static unsafe std.jo* CCutterDataEvents(CCutterData* b) => (std.jo*)((byte*)b + 84);

	internal static unsafe std.jp* CCutterDataGlobal(CCutterData* b) => (std.jp*)((byte*)b + 96);

	internal static unsafe std.iu* CCutterDataProcess(CCutterData* b) => (std.iu*)((byte*)b + 108);

	/// <summary>
	/// Like the two timeouts below, the stored int is reinterpreted as uint, so a negative value
	/// comes back large; for example, -2 reads as 4294967294.
	/// </summary>
	internal static unsafe uint CCutterDataOriginalPupil(CCutterData* b) => (uint)(*(int*)((byte*)b + 120));

	internal static unsafe uint CCutterDataStartTimeOut(CCutterData* b) => (uint)(*(int*)((byte*)b + 124));

	internal static unsafe uint CCutterDataConnectTimeOut(CCutterData* b) => (uint)(*(int*)((byte*)b + 128));

	/// <summary>
	/// Writes the node pointer kept at offset 4 of the tree into the caller's iterator and returns
	/// that same iterator. The result compares equal under ErIteratorEquals to any iterator holding
	/// that node. The Jj, Jk and Jl versions below do the same for their trees.
	/// </summary>
	internal static unsafe std.er.iterator* ErTreeEnd(std.er* b, std.er.iterator* c)
	{
		*(void**)c = *(void**)((byte*)b + 4);
		return c;
	}

	internal static unsafe std.jj.iterator* JjTreeEnd(std.jj* b, std.jj.iterator* c)
	{
		*(void**)c = *(void**)((byte*)b + 4);
		return c;
	}

	internal static unsafe std.jk.iterator* JkTreeEnd(std.jk* b, std.jk.iterator* c)
	{
		*(void**)c = *(void**)((byte*)b + 4);
		return c;
	}

	internal static unsafe std.jl.iterator* JlTreeEnd(std.jl* b, std.jl.iterator* c)
	{
		*(void**)c = *(void**)((byte*)b + 4);
		return c;
	}

	/// <summary>
	/// Each of these five treats the value as a string and releases it in place; the storage
	/// holding the value is not freed.
	/// </summary>
	internal static unsafe void IzDestroy(std.iz* b) => CStringRelease((ATL.CStringA*)b);

	internal static unsafe void JsDestroy(std.js* b) => CStringRelease((ATL.CStringA*)b);

	internal static unsafe void JqDestroy(std.jq* b) => CStringRelease((ATL.CStringA*)b);

	internal static unsafe void JrDestroy(std.jr* b) => CStringRelease((ATL.CStringA*)b);

	internal static unsafe void JaDestroy(std.ja* b) => CStringRelease((ATL.CStringA*)b);

	/// <summary>
	/// Ew, Ez, Jb, Jt, Ju, Jv and Jc nodes all keep their string value at offset 12.
	/// </summary>
	internal static unsafe ATL.CStringA* EwNodeValue(std.ew._Node* _Pnode) => (ATL.CStringA*)((byte*)_Pnode + 12);

	internal static unsafe ATL.CStringA* EzNodeValue(std.ez._Node* _Pnode) => (ATL.CStringA*)((byte*)_Pnode + 12);

	internal static unsafe ATL.CStringA* JbNodeValue(std.jb._Node* _Pnode) => (ATL.CStringA*)((byte*)_Pnode + 12);

	internal static unsafe void IvTreeErase(std.iv* b, std.jb._Node* _Rootnode)
	{
		std.jb._Node* _Pnode = _Rootnode;
		// A starting node whose byte at 21 is nonzero is the empty case: nothing is released or
		// deleted.
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				// The subtree at offset 8 is erased by recursion, while the chain through offset 0
				// is walked by this loop, so recursion depth grows only with the links at offset
				// 8.
				IvTreeErase(b, *(std.jb._Node**)((byte*)_Pnode + 8));
				// The next node is read before the current one is deleted, because reading offset
				// 0 after delete would touch freed memory.
				_Pnode = *(std.jb._Node**)_Pnode;
				std.iz* value = (std.iz*)((byte*)_Rootnode + 12);
				CStringRelease((ATL.CStringA*)value);
				// For node A whose offset 0 holds B and whose offset 8 holds a nil node, the first
				// pass recurses on the nil node (no effect), moves to B, then frees A. The second
				// pass frees B and stops once B's offset 0 yields a nil node.
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			}
			while (*((sbyte*)_Pnode + 21) == 0);
		}
	}

	/// <summary>
	/// Same two-step read as ImTreeRoot, landing on offset 4 of the node stored at offset 4 of the
	/// tree.
	/// </summary>
	internal static unsafe std.jb._Node** IvTreeRoot(std.iv* b) => (std.jb._Node**)(*(byte**)((byte*)b + 4) + 4);

	internal static unsafe ATL.CStringA* JtNodeValue(std.jt._Node* _Pnode) => (ATL.CStringA*)((byte*)_Pnode + 12);

	/// <summary>
	/// Same loop as IvTreeErase for Jt nodes: recurse at offset 8, step through offset 0, and
	/// release the string at 12 before deleting each node.
	/// </summary>
	internal static unsafe void JjTreeErase(std.jj* b, std.jt._Node* _Rootnode)
	{
		std.jt._Node* _Pnode = _Rootnode;
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				JjTreeErase(b, *(std.jt._Node**)((byte*)_Pnode + 8));
				_Pnode = *(std.jt._Node**)_Pnode;
				std.js* value = (std.js*)((byte*)_Rootnode + 12);
				CStringRelease((ATL.CStringA*)value);
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			}
			while (*((sbyte*)_Pnode + 21) == 0);
		}
	}

	internal static unsafe std.jt._Node** JjTreeRoot(std.jj* b) => (std.jt._Node**)(*(byte**)((byte*)b + 4) + 4);

	internal static unsafe ATL.CStringA* JuNodeValue(std.ju._Node* _Pnode) => (ATL.CStringA*)((byte*)_Pnode + 12);

	/// <summary>
	/// Same loop for Ju nodes, releasing the string at 12 and stopping at a node whose byte 21 is
	/// nonzero.
	/// </summary>
	internal static unsafe void JkTreeErase(std.jk* b, std.ju._Node* _Rootnode)
	{
		std.ju._Node* _Pnode = _Rootnode;
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				JkTreeErase(b, *(std.ju._Node**)((byte*)_Pnode + 8));
				_Pnode = *(std.ju._Node**)_Pnode;
				std.jq* value = (std.jq*)((byte*)_Rootnode + 12);
				CStringRelease((ATL.CStringA*)value);
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			}
			while (*((sbyte*)_Pnode + 21) == 0);
		}
	}

	internal static unsafe std.ju._Node** JkTreeRoot(std.jk* b) => (std.ju._Node**)(*(byte**)((byte*)b + 4) + 4);

	internal static unsafe ATL.CStringA* JvNodeValue(std.jv._Node* _Pnode) => (ATL.CStringA*)((byte*)_Pnode + 12);

	/// <summary>
	/// Same loop for Jv nodes; the byte at 21 it tests is the one JvNodeIsNil exposes.
	/// </summary>
	internal static unsafe void JlTreeErase(std.jl* b, std.jv._Node* _Rootnode)
	{
		std.jv._Node* _Pnode = _Rootnode;
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				JlTreeErase(b, *(std.jv._Node**)((byte*)_Pnode + 8));
				_Pnode = *(std.jv._Node**)_Pnode;
				std.jr* value = (std.jr*)((byte*)_Rootnode + 12);
				CStringRelease((ATL.CStringA*)value);
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			}
			while (*((sbyte*)_Pnode + 21) == 0);
		}
	}

	internal static unsafe std.jv._Node** JlTreeRoot(std.jl* b) => (std.jv._Node**)(*(byte**)((byte*)b + 4) + 4);

	internal static unsafe ATL.CStringA* JcNodeValue(std.jc._Node* _Pnode) => (ATL.CStringA*)((byte*)_Pnode + 12);

	/// <summary>
	/// Same loop for Jc nodes, with left at offset 0 and right at 8, matching JcNodeLeft and
	/// JcNodeRight.
	/// </summary>
	internal static unsafe void IwTreeErase(std.iw* b, std.jc._Node* _Rootnode)
	{
		std.jc._Node* _Pnode = _Rootnode;
		if (*((sbyte*)_Rootnode + 21) == 0)
		{
			do
			{
				IwTreeErase(b, *(std.jc._Node**)((byte*)_Pnode + 8));
				_Pnode = *(std.jc._Node**)_Pnode;
				std.ja* value = (std.ja*)((byte*)_Rootnode + 12);
				CStringRelease((ATL.CStringA*)value);
				delete((void*)_Rootnode);
				_Rootnode = _Pnode;
			}
			while (*((sbyte*)_Pnode + 21) == 0);
		}
	}

	internal static unsafe std.jc._Node** IwTreeRoot(std.iw* b) => (std.jc._Node**)(*(byte**)((byte*)b + 4) + 4);

	/// <summary>
	/// Reads the iterator's first field as an Ew node, whose string EwNodeValue finds at offset 12.
	/// </summary>
	internal static unsafe std.ew._Node* EqIteratorNode(std.eq.const_iterator* b) => *(std.ew._Node**)b;

	internal static unsafe std.er.iterator* ErIteratorIncrement(std.er.iterator* b)
	{
		cnx((std.er.const_iterator*)b);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ErIteratorEquals(std.er.const_iterator* b, std.er.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	internal static unsafe std.ez._Node* ErIteratorNode(std.er.const_iterator* b) => *(std.ez._Node**)b;

	/// <summary>
	/// Jk, Jl and Jj increments follow the same in-place pattern, with cny, cnz and coa doing the
	/// move.
	/// </summary>
	internal static unsafe std.jk.iterator* JkIteratorIncrement(std.jk.iterator* b)
	{
		cny((std.jk.const_iterator*)b);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool JkIteratorEquals(std.jk.const_iterator* b, std.jk.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	internal static unsafe std.ju._Node* JkIteratorNode(std.jk.const_iterator* b) => *(std.ju._Node**)b;

	internal static unsafe std.jl.iterator* JlIteratorIncrement(std.jl.iterator* b)
	{
		cnz((std.jl.const_iterator*)b);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool JlIteratorEquals(std.jl.const_iterator* b, std.jl.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	internal static unsafe std.jv._Node* JlIteratorNode(std.jl.const_iterator* b) => *(std.jv._Node**)b;

	internal static unsafe std.jb._Node* IvIteratorNode(std.iv.const_iterator* b) => *(std.jb._Node**)b;

	internal static unsafe std.jj.iterator* JjIteratorIncrement(std.jj.iterator* b)
	{
		coa((std.jj.const_iterator*)b);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool JjIteratorEquals(std.jj.const_iterator* b, std.jj.const_iterator* _Right) => *(void**)b == *(void**)_Right;

	internal static unsafe std.jt._Node* JjIteratorNode(std.jj.const_iterator* b) => *(std.jt._Node**)b;

	internal static unsafe std.jc._Node* IwIteratorNode(std.iw.const_iterator* b) => *(std.jc._Node**)b;

	/// <summary>
	/// As with the other value references, the string sits at the start of the value, so no offset
	/// is added.
	/// </summary>
	internal static unsafe ATL.CStringA* FdValueRef(std.fd* _Val) => (ATL.CStringA*)_Val;

	internal static unsafe ATL.CStringA* FeValueRef(std.fe* _Val) => (ATL.CStringA*)_Val;

	internal static unsafe ATL.CStringA* IzValueRef(std.iz* _Val) => (ATL.CStringA*)_Val;

	/// <summary>
	/// Frees one Jb node regardless of the count argument; KaDestroy must release its string first.
	/// </summary>
	internal static unsafe void KaDeallocate(std.ka* b, std.jb._Node* _Ptr, uint __unnamed001) => delete((void*)_Ptr);

	/// <summary>
	/// Releases the string at offset 12, unlike JgDestroy, which uses 16 for Jd nodes; the node
	/// itself stays allocated.
	/// </summary>
	internal static unsafe void KaDestroy(std.ka* b, std.jb._Node* _Ptr)
	{
		std.iz* value = (std.iz*)((byte*)_Ptr + 12);
		CStringRelease((ATL.CStringA*)value);
	}

	internal static unsafe sbyte* JtNodeIsNil(std.jt._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 21);

	internal static unsafe std.jt._Node** JtNodeLeft(std.jt._Node* _Pnode) => (std.jt._Node**)_Pnode;

	internal static unsafe std.jt._Node** JtNodeParent(std.jt._Node* _Pnode) => (std.jt._Node**)((byte*)_Pnode + 4);

	internal static unsafe std.jt._Node** JtNodeRight(std.jt._Node* _Pnode) => (std.jt._Node**)((byte*)_Pnode + 8);

	internal static unsafe ATL.CStringA* JsValueRef(std.js* _Val) => (ATL.CStringA*)_Val;

	internal static unsafe void KcDeallocate(std.kc* b, std.jt._Node* _Ptr, uint __unnamed001) => delete((void*)_Ptr);

	/// <summary>
	/// Releases the string at offset 12 of a Jt node, the same field JjTreeErase releases before
	/// each delete.
	/// </summary>
	internal static unsafe void KcDestroy(std.kc* b, std.jt._Node* _Ptr)
	{
		std.js* value = (std.js*)((byte*)_Ptr + 12);
		CStringRelease((ATL.CStringA*)value);
	}

	internal static unsafe sbyte* JuNodeIsNil(std.ju._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 21);

	internal static unsafe std.ju._Node** JuNodeLeft(std.ju._Node* _Pnode) => (std.ju._Node**)_Pnode;

	internal static unsafe std.ju._Node** JuNodeParent(std.ju._Node* _Pnode) => (std.ju._Node**)((byte*)_Pnode + 4);

	internal static unsafe std.ju._Node** JuNodeRight(std.ju._Node* _Pnode) => (std.ju._Node**)((byte*)_Pnode + 8);

	internal static unsafe ATL.CStringA* JqValueRef(std.jq* _Val) => (ATL.CStringA*)_Val;

	internal static unsafe void KeDeallocate(std.ke* b, std.ju._Node* _Ptr, uint __unnamed001) => delete((void*)_Ptr);

	/// <summary>
	/// Releases the string at offset 12 of a Ju node and leaves freeing to KeDeallocate.
	/// </summary>
	internal static unsafe void KeDestroy(std.ke* b, std.ju._Node* _Ptr)
	{
		std.jq* value = (std.jq*)((byte*)_Ptr + 12);
		CStringRelease((ATL.CStringA*)value);
	}

	/// <summary>
	/// Offset 21 matches the byte JlTreeErase tests before deleting Jv nodes.
	/// </summary>
	internal static unsafe sbyte* JvNodeIsNil(std.jv._Node* _Pnode) => (sbyte*)((byte*)_Pnode + 21);
}
