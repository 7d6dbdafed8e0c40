using System.Runtime.InteropServices;

// The native cut objects, polygon sets and colours that Module1.StartupAndCutObjects.cs reaches
// through pointers, with the native members it calls. A cut object (88 bytes) holds its polygon set at 8,
// its colour at 16, its page at 72 and its line width at 80; a polygon set, polygon or sub-polygon
// keeps its reference count at 4.
[StructLayout(LayoutKind.Sequential, Size = 88)] internal struct CCutObject { }
[StructLayout(LayoutKind.Sequential, Size = 20)] internal struct CCutObjects { }
[StructLayout(LayoutKind.Sequential, Size = 56)] internal struct CQColor { }

namespace cdl
{
    internal struct proxy_base { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PolygonsPointer { }
}

namespace CPT
{
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Polygon { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct PolygonEntry { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct PolygonEntryVector { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct SubPoly { }
    [StructLayout(LayoutKind.Sequential, Size = 48)] internal struct SubPolyEntry { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct SubPolyEntryVector { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct VertexVector { }
}

namespace PT
{
    [StructLayout(LayoutKind.Sequential, Size = 28)] internal struct VertexHolder { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct SubPolyReference { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Polygons { }
}

namespace WI.Simple
{
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct Vertex { }
}

internal partial class Module1
{
    /// <summary>Constructs an empty polygon set in a 24-byte block: count 0, no entries.</summary>
    internal static unsafe PT.Polygons* ConstructPolygons(PT.Polygons* memory)
    {
        for (int i = 0; i < 24; i += 4) *(int*)((byte*)memory + i) = 0;
        return memory;
    }

    /// <summary>Copy-constructs a cut object at _Ptr: an empty one, then assigned from _Val.</summary>
    internal static unsafe void CCutObject_CCutObject(CCutObject* _Ptr, CCutObject* _Val)
    {
        for (int i = 0; i < 88; i += 4) *(int*)((byte*)_Ptr + i) = 0;
        AssignCutObject(_Ptr, _Val);
    }

    internal static unsafe void CQColor_Assign(CQColor* target, CQColor* source)
    {
        for (int i = 0; i < 56; i += 4) *(int*)((byte*)target + i) = *(int*)((byte*)source + i);
    }

    /// <summary>
    /// Assigns a 48-byte sub-polygon entry: the sub-polygon at 0 is shared by count (raised before
    /// the old one is released), the rest is copied.
    /// </summary>
    internal static unsafe void CopySubPolyEntry(CPT.SubPolyEntry* target, CPT.SubPolyEntry* source)
    {
        if (target != source)
        {
            CPT.SubPoly* previous = *(CPT.SubPoly**)target;
            CPT.SubPoly* subPoly = *(CPT.SubPoly**)source;
            *(CPT.SubPoly**)target = subPoly;
            if (subPoly != null && *(int*)((byte*)subPoly + 4) >= 0)
            {
                *(int*)((byte*)subPoly + 4) += 1;
            }
            ReleaseSubPoly(previous);
        }
        for (int i = 4; i < 48; i += 4) *(int*)((byte*)target + i) = *(int*)((byte*)source + i);
    }
}

// The cutter-driver records on the native side (Module1.DriverRecords.cs). Their strings are
// ATL CStringA fields and their lists are std trees (12 bytes each). The driver's wrappers of
// the same names hold the GCHandle of their managed record at offset 4 instead.
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CCDGlobal { internal enum CD_MEASUREMENT_TYPE { } }
[StructLayout(LayoutKind.Sequential, Size = 104)] internal struct CCDPort { }
[StructLayout(LayoutKind.Sequential, Size = 12)] internal struct CCDRegMark { }
[StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CCDCommand { }
[StructLayout(LayoutKind.Sequential, Size = 112)] internal struct CCDControl
{
    internal enum CONTROL_TYPE { }
    internal enum VARIABLE_TYPE { }
    internal enum ROUNDING_TYPE { }
    internal enum MEASUREMENT_TYPE { MT_NONE, MT_LENGTH, MT_TIME, MT_VELOCITY, MT_ACCELERATION, MT_ANGLE, MT_PERCENTAGE, MT_WEIGHT }
}
[StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CCDEvent { internal enum EVENT_TYPE { } }
[StructLayout(LayoutKind.Sequential, Size = 40)] internal struct CCDProcess { internal enum TOOL_TYPE { } }
[StructLayout(LayoutKind.Sequential, Size = 132)] internal struct CCutterData { }
internal struct DXmlDOMNode { }
internal enum CD_MEASUREMENT_TYPE { }
/// <summary>What loading a cutter driver came to.</summary>
internal enum CD_ERROR { CD_ERROR_NONE, CD_ERROR_FILE_NOT_FOUND, CD_ERROR_INVALID_DRIVER }
internal enum CD_DEVICE_TYPES { }
internal enum CD_PTOOL_TYPES { }
internal enum QBAUDRATE { }
internal enum QPARITY { }
internal enum QBITS { }
internal enum QFLOWCONTROL { }
