/*
 * Connects native wrapper objects to managed Cutting objects: the cutter data, processes,
 * registration marks, the process database, its records and their conditions. Each wrapper carries
 * an embedded root at byte offset 4. The first 32-bit value of that root is a GCHandle. Most entry
 * points rebuild the GCHandle with FromIntPtr and cast its Target before reading or changing the
 * managed object. Getters that return an object write it into a caller-supplied wrapper through a
 * reset or assign helper, so that wrapper's handle must already be allocated; keyed getters index
 * the collection directly, so the matching Has call should run first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Cutting;
using Cutting.ProcessDatabase;

internal partial class Module1
{
    /// <summary>
    /// Returns the Blue component of the process's DefaultColor, or 0 when there is no
    /// DefaultColor. Inside the branch the same handle is resolved again and reaches the same
    /// Process object.
    /// </summary>
    internal static unsafe uint ProcessGetDefaultColorBlue(CCDProcess* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      Cutting.Process process=(Cutting.Process)handle.Target;
      // The cast to object makes this a plain reference test, so no operator overload on the color
      // type takes part.
      if ((object)process.DefaultColor!=null)
      {
        nint handlePtr2=*(int*)((byte*)self+4);
        GCHandle handle2=GCHandle.FromIntPtr(handlePtr2);
        Cutting.Process process2=(Cutting.Process)handle2.Target;
        return process2.DefaultColor.Blue;
      }
      return 0u;
    }
    /// <summary>
    /// Move assignment: takes the RegistrationMark held by other, sets other's handle Target to
    /// null, then places the mark into self through RegistrationMarkReset and returns self. The
    /// handle in other stays allocated but refers to nothing.
    /// </summary>
    internal static unsafe CCDRegistrationMark* RegistrationMarkMove(CCDRegistrationMark* self, CCDRegistrationMark* other)
    {
      nint sourcePtr=*(int*)((byte*)other+4);
      GCHandle sourceHandle=GCHandle.FromIntPtr(sourcePtr);
      RegistrationMark registrationMark=(RegistrationMark)sourceHandle.Target;
      nint clearPtr=*(int*)((byte*)other+4);
      GCHandle clearHandle=GCHandle.FromIntPtr(clearPtr);
      // Clearing happens before the reset, so moving a wrapper onto itself still works. The mark
      // is read, the target becomes null, and then the reset sees null differ from the mark and
      // sets it back. Nothing is disposed.
      clearHandle.Target=null;
      RegistrationMarkReset((msclr.AutoRootRegistrationMark*)((byte*)self+4),registrationMark);
      return self;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RegistrationMarkIsDefault(CCDRegistrationMark* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      RegistrationMark registrationMark=(RegistrationMark)handle.Target;
      return registrationMark.Default;
    }
    [SpecialName]
    internal static unsafe msclr.AutoRootRegistrationMark* RegistrationMarkRootAssign(msclr.AutoRootRegistrationMark* self, msclr.AutoRootRegistrationMark* _right)
    {
      nint sourcePtr=*(int*)_right;
      GCHandle sourceHandle=GCHandle.FromIntPtr(sourcePtr);
      object target=sourceHandle.Target;
      nint clearPtr=*(int*)_right;
      GCHandle clearHandle=GCHandle.FromIntPtr(clearPtr);
      clearHandle.Target=null;
      // GCHandle.Alloc with the default Normal type keeps the object reachable until the handle is
      // freed. The handle value is then stored in 32 bits to fit the slot.
      IntPtr intPtr=(IntPtr)GCHandle.Alloc(target);
      *(int*)self=(int)intPtr.ToPointer();
      return self;
    }
    [DebuggerStepThrough]
    internal static unsafe void ReleaseHandle(HandleRootRegistrationMark* self)
    {
      nint handlePtr=*(int*)self;
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      handle.Free();
      *(int*)self=0;
    }
    /// <summary>
    /// Changes which RegistrationMark a root refers to while keeping the same GCHandle. When
    /// _new_ptr is already the target, nothing happens. Otherwise the old target is disposed if it
    /// implements IDisposable, and then Target is set. Example: a root holding mark A that is reset
    /// to B calls A.Dispose() if A is disposable and then points at B. Resetting to null disposes
    /// the current mark and leaves the target null.
    /// </summary>
    internal static unsafe void RegistrationMarkReset(msclr.AutoRootRegistrationMark* self, RegistrationMark _new_ptr)
    {
      IDisposable disposable=null;
      nint currentPtr=*(int*)self;
      GCHandle currentHandle=GCHandle.FromIntPtr(currentPtr);
      // The object cast makes this a reference comparison, so an equal but distinct instance still
      // counts as different.
      if (currentHandle.Target!=(object)_new_ptr)
      {
        nint checkPtr=*(int*)self;
        GCHandle checkHandle=GCHandle.FromIntPtr(checkPtr);
        if (checkHandle.Target!=null)
        {
          nint disposePtr=*(int*)self;
          GCHandle disposeHandle=GCHandle.FromIntPtr(disposePtr);
          // The as cast skips targets that are not IDisposable without raising an error.
          disposable=(disposeHandle.Target as IDisposable);
          if (disposable!=null)
          {
            disposable.Dispose();
          }
        }
        nint assignPtr=*(int*)self;
        GCHandle assignHandle=GCHandle.FromIntPtr(assignPtr);
        assignHandle.Target=_new_ptr;
      }
    }
    /// <summary>
    /// Copy assignment: builds a new CutterData with the constructor that takes the source object,
    /// stores it in self through ResetCutterData and returns self. Afterwards self and Data refer
    /// to different CutterData instances, even when self and Data are the same wrapper.
    /// </summary>
    internal static unsafe CCutterData* CutterDataCopy(CCutterData* self, CCutterData* Data)
    {
      nint handlePtr=*(int*)((byte*)Data+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData target=new CutterData((CutterData)handle.Target);
      ResetCutterData((msclr.AutoRootCutterData*)((byte*)self+4),target);
      return self;
    }
    /// <summary>
    /// Converts the driver path to a managed string and returns the CD_ERROR from LoadDriver
    /// unchanged.
    /// </summary>
    internal static unsafe CD_ERROR CutterDataLoadDriver(CCutterData* self, ATL.CStringA* szDriverFile)
    {
      // new string copies the characters from the GetCString buffer, up to the terminating null,
      // into a managed string.
      string driverPath=new string(GetCString((ATL.CSimpleStringA*)szDriverFile));
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      return ((CutterData)handle.Target).LoadDriver(driverPath);
    }
    /// <summary>
    /// Writes the device type straight into the managed CutterData. CutterDataGetCoreDeviceType
    /// reads the same property back.
    /// </summary>
    internal static unsafe void CutterDataSetCoreDeviceType(CCutterData* self, uint uDeviceType)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      cutterData.CoreDeviceType=uDeviceType;
    }
    internal static unsafe uint CutterDataGetCoreDeviceType(CCutterData* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return cutterData.CoreDeviceType;
    }
    /// <summary>
    /// The version getters cast the managed values to uint before returning them across the
    /// boundary.
    /// </summary>
    internal static unsafe uint CutterDataGetMajorVersion(CCutterData* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return (uint)cutterData.MajorVersion;
    }
    internal static unsafe uint CutterDataGetMinorVersion(CCutterData* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return (uint)cutterData.MinorVersion;
    }
    internal static unsafe uint CutterDataGetRevision(CCutterData* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return (uint)cutterData.Revision;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasGlobal(CCutterData* self, ATL.CStringA* szGlobalKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,Cutting.Global>)cutterData.Globals).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szGlobalKey)));
    }
    /// <summary>
    /// Copies the named Global into globalWrapper's root, at offset 4, through ResetRoot.
    /// </summary>
    internal static unsafe void CutterDataGetGlobal(CCutterData* self, ATL.CStringA* szGlobalKey, CCDGlobal* globalWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      // Casting to Dictionary selects Dictionary's own indexer, which throws KeyNotFoundException
      // for a missing key. Call CutterDataHasGlobal first.
      Global global=((Dictionary<string,Cutting.Global>)cutterData.Globals)[new string(GetCString((ATL.CSimpleStringA*)szGlobalKey))];

      ResetRoot((msclr.AutoRootGlobal*)((byte*)globalWrapper+4), global);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasCommand(CCutterData* self, ATL.CStringA* szCommandKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,Cutting.Command>)cutterData.Commands).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szCommandKey)));
    }
    /// <summary>
    /// Copies the named Command into commandWrapper. A missing key throws KeyNotFoundException, so
    /// call CutterDataHasCommand first.
    /// </summary>
    internal static unsafe void CutterDataGetCommand(CCutterData* self, ATL.CStringA* szCommandKey, CCDCommand* commandWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      Command command=((Dictionary<string,Cutting.Command>)cutterData.Commands)[new string(GetCString((ATL.CSimpleStringA*)szCommandKey))];

      ResetRoot((msclr.AutoRootCommand*)((byte*)commandWrapper+4), command);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasEvent(CCutterData* self, ATL.CStringA* szEventKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,CuttingEvent>)cutterData.Events).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szEventKey)));
    }
    /// <summary>
    /// Copies the named CuttingEvent into eventWrapper through ResetRoot. A missing key throws from
    /// the Dictionary indexer.
    /// </summary>
    internal static unsafe void CutterDataGetEvent(CCutterData* self, ATL.CStringA* szEventKey, CCDEvent* eventWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      CuttingEvent evt=((Dictionary<string,CuttingEvent>)cutterData.Events)[new string(GetCString((ATL.CSimpleStringA*)szEventKey))];

      ResetRoot((msclr.AutoRootCuttingEvent*)((byte*)eventWrapper+4), evt);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasUserGlobal(CCutterData* self, ATL.CStringA* szUserGlobalKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,Cutting.Control>)cutterData.UserGlobals).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szUserGlobalKey)));
    }
    /// <summary>
    /// Looks up a Cutting.Control among the user globals and stores it through Assign rather than
    /// ResetRoot. A missing key throws from the Dictionary indexer.
    /// </summary>
    internal static unsafe void CutterDataGetUserGlobal(CCutterData* self, ATL.CStringA* szUserGlobalKey, CCDControl* controlWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      Cutting.Control control=((Dictionary<string,Cutting.Control>)cutterData.UserGlobals)[new string(GetCString((ATL.CSimpleStringA*)szUserGlobalKey))];

      Assign((msclr.AutoRootControl*)((byte*)controlWrapper+4), control);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasProcess(CCutterData* self, ATL.CStringA* szProcessKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,Cutting.Process>)cutterData.Processes).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szProcessKey)));
    }
    /// <summary>
    /// Copies the named Process into processWrapper through ResetRoot. A missing key throws, so
    /// check with CutterDataHasProcess first.
    /// </summary>
    internal static unsafe void CutterDataGetProcess(CCutterData* self, ATL.CStringA* szProcessKey, CCDProcess* processWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      Cutting.Process process=((Dictionary<string,Cutting.Process>)cutterData.Processes)[new string(GetCString((ATL.CSimpleStringA*)szProcessKey))];

      ResetRoot((msclr.AutoRootProcess*)((byte*)processWrapper+4), process);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasDefaultProcess(CCutterData* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return (object)cutterData.Processes.DefaultProcess!=null;
    }
    /// <summary>
    /// Passes DefaultProcess to ResetRoot even when it is null, so callers should check
    /// CutterDataHasDefaultProcess first.
    /// </summary>
    internal static unsafe void CutterDataGetDefaultProcess(CCutterData* self, CCDProcess* defaultProcess)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      Cutting.Process dp=cutterData.Processes.DefaultProcess;

      ResetRoot((msclr.AutoRootProcess*)((byte*)defaultProcess+4), dp);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasPort(CCutterData* self, ATL.CStringA* szPortKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,Port>)cutterData.Ports).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szPortKey)));
    }
    /// <summary>
    /// Ports are stored through Assign, as user globals are. A missing key throws from the
    /// Dictionary indexer.
    /// </summary>
    internal static unsafe void CutterDataGetPort(CCutterData* self, ATL.CStringA* szPortKey, CCDPort* portWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      Port port=((Dictionary<string,Port>)cutterData.Ports)[new string(GetCString((ATL.CSimpleStringA*)szPortKey))];

      Assign((msclr.AutoRootPort*)((byte*)portWrapper+4), port);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasDefaultPort(CCutterData* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return (object)cutterData.Ports.DefaultPort!=null;
    }
    /// <summary>
    /// Passes DefaultPort to Assign even when it is null. CutterDataHasDefaultPort tells the caller
    /// whether there is one.
    /// </summary>
    internal static unsafe void CutterDataGetDefaultPort(CCutterData* self, CCDPort* defaultPort)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      Port dp=cutterData.Ports.DefaultPort;

      Assign((msclr.AutoRootPort*)((byte*)defaultPort+4), dp);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasRegistrationMark(CCutterData* self, ATL.CStringA* szRegistrationMarkKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,RegistrationMark>)cutterData.RegistrationMarks).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szRegistrationMarkKey)));
    }
    /// <summary>
    /// Stores the named mark through RegistrationMarkReset. Reusing one wrapper for several lookups
    /// disposes the mark it held before whenever that mark is a different IDisposable object.
    /// </summary>
    internal static unsafe void CutterDataGetRegistrationMark(CCutterData* self, ATL.CStringA* szRegistrationMarkKey, CCDRegistrationMark* registrationMarkWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      RegistrationMark registrationMark=((Dictionary<string,RegistrationMark>)cutterData.RegistrationMarks)[new string(GetCString((ATL.CSimpleStringA*)szRegistrationMarkKey))];

      RegistrationMarkReset((msclr.AutoRootRegistrationMark*)((byte*)registrationMarkWrapper+4), registrationMark);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasDefaultRegistrationMark(CCutterData* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return (object)cutterData.RegistrationMarks.DefaultRegistrationMark!=null;
    }
    /// <summary>
    /// When there is no default, regMark is null. The reset then disposes the wrapper's previous
    /// mark, if it is disposable, and leaves the target null.
    /// </summary>
    internal static unsafe void CutterDataGetDefaultRegistrationMark(CCutterData* self, CCDRegistrationMark* defaultRegistrationMark)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      RegistrationMark regMark=cutterData.RegistrationMarks.DefaultRegistrationMark;

      RegistrationMarkReset((msclr.AutoRootRegistrationMark*)((byte*)defaultRegistrationMark+4), regMark);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasInterrogationEvent(CCutterData* self, ATL.CStringA* szInterrogationEventKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,InterrogationEvent>)cutterData.InterrogationEvents).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szInterrogationEventKey)));
    }
    /// <summary>
    /// Stores the named InterrogationEvent through Assign. A missing key throws, so call
    /// CutterDataHasInterrogationEvent first.
    /// </summary>
    internal static unsafe void CutterDataGetInterrogationEvent(CCutterData* self, ATL.CStringA* szInterrogationEventKey, CCDInterrogationEvent* interrogationEventWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      InterrogationEvent ie=((Dictionary<string,InterrogationEvent>)cutterData.InterrogationEvents)[new string(GetCString((ATL.CSimpleStringA*)szInterrogationEventKey))];

      Assign((msclr.AutoRootInterrogationEvent*)((byte*)interrogationEventWrapper+4), ie);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CutterDataHasPause(CCutterData* self, ATL.CStringA* szPauseKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;
      return ((Dictionary<string,Pause>)cutterData.Pauses).ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szPauseKey)));
    }
    /// <summary>
    /// Copies the named Pause into pauseWrapper through ResetRoot. A missing key throws from the
    /// Dictionary indexer.
    /// </summary>
    internal static unsafe void CutterDataGetPause(CCutterData* self, ATL.CStringA* szPauseKey, CCDPause* pauseWrapper)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutterData cutterData=(CutterData)handle.Target;

      Pause pause=((Dictionary<string,Pause>)cutterData.Pauses)[new string(GetCString((ATL.CSimpleStringA*)szPauseKey))];

      ResetRoot((msclr.AutoRootPause*)((byte*)pauseWrapper+4), pause);
    }
    [DebuggerStepThrough]
    internal static unsafe void ReleaseHandle(HandleRootPause* self)
    {
      nint handlePtr=*(int*)self;
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      handle.Free();
      *(int*)self=0;
    }
    /// <summary>
    /// Replaces the Name on the managed record object itself.
    /// </summary>
    internal static unsafe void RecordSetName(CCutProcessDatabaseRecord* self, ATL.CStringA* szValue)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabaseRecord cutProcessDatabaseRecord=(CutProcessDatabaseRecord)handle.Target;
      cutProcessDatabaseRecord.Name=new string(GetCString((ATL.CSimpleStringA*)szValue));
    }
    /// <summary>
    /// Empties the record's conditions through Collection.Clear. RecordGetConditionCount then
    /// returns 0.
    /// </summary>
    internal static unsafe void RecordClearConditions(CCutProcessDatabaseRecord* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabaseRecord cutProcessDatabaseRecord=(CutProcessDatabaseRecord)handle.Target;
      ((Collection<ProcessCondition>)cutProcessDatabaseRecord.Conditions).Clear();
    }
    internal static unsafe uint RecordGetConditionCount(CCutProcessDatabaseRecord* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabaseRecord cutProcessDatabaseRecord=(CutProcessDatabaseRecord)handle.Target;
      return (uint)((Collection<ProcessCondition>)cutProcessDatabaseRecord.Conditions).Count;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool RecordHasCondition(CCutProcessDatabaseRecord* self, ATL.CStringA* szConditionName)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabaseRecord cutProcessDatabaseRecord=(CutProcessDatabaseRecord)handle.Target;
      return (object)cutProcessDatabaseRecord.HasCondition(new string(GetCString((ATL.CSimpleStringA*)szConditionName)))!=null;
    }
    /// <summary>
    /// Returns the condition at a position. nIndex is cast to int, so an index at or past Count
    /// throws ArgumentOutOfRangeException. So does a value above int.MaxValue, which becomes
    /// negative: 4294967295 turns into -1. The stored condition object itself goes to the wrapper,
    /// so edits made through it reach the record.
    /// </summary>
    internal static unsafe void RecordGetCondition(CCutProcessDatabaseRecord* self, uint nIndex, CProcessCondition* condition)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabaseRecord cutProcessDatabaseRecord=(CutProcessDatabaseRecord)handle.Target;

      ProcessCondition pc=((Collection<ProcessCondition>)cutProcessDatabaseRecord.Conditions)[(int)nIndex];

      ConditionReset((msclr.AutoRootProcessCondition*)((byte*)condition+4), pc);
    }
    /// <summary>
    /// Unlike the index overload, this wraps the found condition in a new ProcessCondition. The
    /// wrapper then holds a separate object built from the record's condition.
    /// </summary>
    internal static unsafe void RecordGetCondition(CCutProcessDatabaseRecord* self, ATL.CStringA* szConditionName, CProcessCondition* condition)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabaseRecord cutProcessDatabaseRecord=(CutProcessDatabaseRecord)handle.Target;

      ProcessCondition target=new ProcessCondition(cutProcessDatabaseRecord.HasCondition(new string(GetCString((ATL.CSimpleStringA*)szConditionName))));

      ConditionReset((msclr.AutoRootProcessCondition*)((byte*)condition+4),target);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DatabaseAddRecord(CCutProcessDatabase* self, ATL.CStringA* szCutterName)
    {
      CutProcessDatabaseRecord cutProcessDatabaseRecord=new CutProcessDatabaseRecord();
      cutProcessDatabaseRecord.Name=new string(GetCString((ATL.CSimpleStringA*)szCutterName));
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabase cutProcessDatabase=(CutProcessDatabase)handle.Target;
      cutProcessDatabase.Add(cutProcessDatabaseRecord.Name,cutProcessDatabaseRecord);
      return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DatabaseRemoveRecord(CCutProcessDatabase* self, ATL.CStringA* szCutterName)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabase cutProcessDatabase=(CutProcessDatabase)handle.Target;
      return cutProcessDatabase.Remove(new string(GetCString((ATL.CSimpleStringA*)szCutterName)));
    }
    /// <summary>
    /// Counts the database's entries by viewing it as its Dictionary base.
    /// </summary>
    internal static unsafe uint DatabaseGetRecordCount(CCutProcessDatabase* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabase cutProcessDatabase=(CutProcessDatabase)handle.Target;
      return (uint)((Dictionary<string,CutProcessDatabaseRecord>)cutProcessDatabase).Count;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DatabaseHasRecord(CCutProcessDatabase* self, ATL.CStringA* szKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabase cutProcessDatabase=(CutProcessDatabase)handle.Target;
      return (object)cutProcessDatabase.HasRecord(new string(GetCString((ATL.CSimpleStringA*)szKey)))!=null;
    }
    /// <summary>
    /// Passes the result of HasRecord, which is null for an unknown key, into the record wrapper
    /// through ResetRoot.
    /// </summary>
    internal static unsafe void DatabaseGetRecord(CCutProcessDatabase* self, ATL.CStringA* szKey, CCutProcessDatabaseRecord* record)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      CutProcessDatabase cutProcessDatabase=(CutProcessDatabase)handle.Target;

      CutProcessDatabaseRecord r=cutProcessDatabase.HasRecord(new string(GetCString((ATL.CSimpleStringA*)szKey)));

      ResetRoot((msclr.AutoRootRecord*)((byte*)record+4), r);
    }
    /// <summary>
    /// Takes the root itself rather than an outer wrapper, so the handle sits at offset 0 instead
    /// of offset 4.
    /// </summary>
    internal static unsafe CutProcessDatabase GetDatabase(msclr.AutoRootDatabase* self)
    {
      nint handlePtr=*(int*)self;
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      return (CutProcessDatabase)handle.Target;
    }
    /// <summary>
    /// Works the same way as RegistrationMarkReset, but for condition roots: same reference means
    /// no change; otherwise the old target is disposed if it is IDisposable and then replaced. Both
    /// RecordGetCondition overloads go through it.
    /// </summary>
    internal static unsafe void ConditionReset(msclr.AutoRootProcessCondition* self, ProcessCondition _new_ptr)
    {
      IDisposable disposable=null;
      nint currentPtr=*(int*)self;
      GCHandle currentHandle=GCHandle.FromIntPtr(currentPtr);
      if (currentHandle.Target!=(object)_new_ptr)
      {
        nint checkPtr=*(int*)self;
        GCHandle checkHandle=GCHandle.FromIntPtr(checkPtr);
        if (checkHandle.Target!=null)
        {
          nint disposePtr=*(int*)self;
          GCHandle disposeHandle=GCHandle.FromIntPtr(disposePtr);
          disposable=(disposeHandle.Target as IDisposable);
          if (disposable!=null)
          {
            disposable.Dispose();
          }
        }
        nint assignPtr=*(int*)self;
        GCHandle assignHandle=GCHandle.FromIntPtr(assignPtr);
        assignHandle.Target=_new_ptr;
      }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConditionIsDefault(CProcessCondition* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      ProcessCondition processCondition=(ProcessCondition)handle.Target;
      return processCondition.IsDefault;
    }
    /// <summary>
    /// Sets the condition's Name from the native string.
    /// </summary>
    internal static unsafe void ConditionSetName(CProcessCondition* self, ATL.CStringA* szValue)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      ProcessCondition processCondition=(ProcessCondition)handle.Target;
      processCondition.Name=new string(GetCString((ATL.CSimpleStringA*)szValue));
    }
    /// <summary>
    /// Sets the condition's Condition text from the native string.
    /// </summary>
    internal static unsafe void ConditionSetCondition(CProcessCondition* self, ATL.CStringA* szValue)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      ProcessCondition processCondition=(ProcessCondition)handle.Target;
      processCondition.Condition=new string(GetCString((ATL.CSimpleStringA*)szValue));
    }
    /// <summary>
    /// Counts ProcessValues by viewing it as a List of ProcessValue.
    /// </summary>
    internal static unsafe uint ConditionGetValueCount(CProcessCondition* self)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      ProcessCondition processCondition=(ProcessCondition)handle.Target;
      return (uint)((List<ProcessValue>)processCondition.ProcessValues).Count;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConditionHasValue(CProcessCondition* self, ATL.CStringA* szKey)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      ProcessCondition processCondition=(ProcessCondition)handle.Target;
      return processCondition.ProcessValues.ContainsKey(new string(GetCString((ATL.CSimpleStringA*)szKey)));
    }
    /// <summary>
    /// Indexes the List directly. An out-of-range nIndex, including one above int.MaxValue that
    /// turns negative, throws ArgumentOutOfRangeException. The stored ProcessValue goes into child
    /// through ResetProcessValueHandle.
    /// </summary>
    internal static unsafe void ConditionGetValue(CProcessCondition* self, uint nIndex, CProcessValue* child)
    {
      nint handlePtr=*(int*)((byte*)self+4);
      GCHandle handle=GCHandle.FromIntPtr(handlePtr);
      ProcessCondition processCondition=(ProcessCondition)handle.Target;

      ProcessValue pv=((List<ProcessValue>)processCondition.ProcessValues)[(int)nIndex];

      ResetProcessValueHandle((msclr.AutoRootProcessValue*)((byte*)child+4), pv);
    }
    internal static unsafe void ConditionSerialize(CProcessCondition* self, CArchive* ar)
    {
    }
}
