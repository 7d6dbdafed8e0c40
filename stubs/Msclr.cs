// Stand-in for the handle slots of msclr (gcroot, auto_gcroot) that the bridge reads: each is the
// 32-bit value of a GCHandle to the managed object it roots, an auto_gcroot (msclr.AutoRoot*) or
// a gcroot (gcroot, HandleRoot*). The bridge's own functions work them; these declarations only
// give the slots their names and size.
using System.Runtime.InteropServices;

namespace msclr
{
    /// <summary>
    /// msclr's auto_gcroot also deletes the object it roots when it is destroyed; these empty
    /// structs do nothing of that.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootColorAction { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootColorActionList { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootProcess { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootCommand { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootCuttingEvent { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootProcessCondition { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootParserResult { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootCutterBase { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootCutterList { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootControl { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootInterrogationEvent { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootPort { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootRegistrationMark { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootProcessValue { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootCutterData { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootDatabase { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootGlobal { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootPause { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootRecord { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootVariables { }
}

/// <summary>
/// In msclr, gcroot is a template with constructors, assignment and a destructor that frees its
/// GCHandle; this empty struct only reserves the four bytes of that handle.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gcroot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootColorAction { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootColorActionList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootPause { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootParserResult { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootCutterBase { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootCutterList { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootControl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootInterrogationEvent { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootPort { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootRegistrationMark { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootProcessValue { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootA { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootB { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootC { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootD { }
