// Stand-in for the handle slots of msclr (gcroot, auto_gcroot) that the bridge reads: each is the
// 32-bit value of a GCHandle to the managed object it roots. The bridge's own functions work them;
// these declarations only give the slots their names and size.
using System.Runtime.InteropServices;

namespace msclr
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct df { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dh { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dv { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dw { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dx { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dz { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gq { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gr { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gy { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gz { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ha { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hk { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ho { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hx { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ic { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ie { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ih { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ik { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootCutterData { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootDatabase { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootGlobal { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootPause { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootRecord { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct AutoRootVariables { }
}

[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct gcroot { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dg { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct di { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hf { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hh { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ht { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct hy { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct id { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ig { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ii { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct il { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootA { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootB { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootC { }
[StructLayout(LayoutKind.Sequential, Size = 4)] internal struct HandleRootD { }
