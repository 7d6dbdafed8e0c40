using System.Runtime.CompilerServices;
using Microsoft.VisualC;

/// <summary>
/// Reads native cut objects into managed ones. A CCutObjects holds its vector of 88-byte cut
/// objects at 4; a cut object its polygon set at 8 (entries: polygons, each holding 48-byte
/// sub-polygon entries at 8, each sub-polygon its 24-byte vertices at 8), its colour at 16 (the
/// COLORREF at the colour's start), its page at 72 and its line width at 80.
/// </summary>
internal class CutObjectConverter
{
    internal unsafe NativeCuttingNest.CutObjects ConvertCutObjects(CCutObjects* cutObjects)
    {
        var converted = new NativeCuttingNest.CutObjects();
        std.CutObjectVector* items = (std.CutObjectVector*)((byte*)cutObjects + 4);
        for (uint i = 0; i < Module1.GetSize(items); i++)
        {
            CCutObject* item = Module1.GetAt(items, i);
            var cutObject = new NativeCuttingNest.CutObject { Page = Module1.GetPage(item), Color = *(uint*)((byte*)item + 16), LineWidth = Module1.GetLineWidth(item) };
            byte* polygons = *(byte**)((byte*)item + 8);
            for (byte** polygon = polygons == null ? null : *(byte***)(polygons + 12); polygon != null && polygon != *(byte***)(polygons + 16); polygon++)
            {
                for (byte* entry = *(byte**)(*polygon + 12); entry != *(byte**)(*polygon + 16); entry += 48)
                {
                    byte* subPoly = *(byte**)entry;
                    var path = new System.Collections.Generic.List<(double X, double Y)>();
                    for (double* vertex = *(double**)(subPoly + 12); vertex != *(double**)(subPoly + 16); vertex += 3)
                    {
                        path.Add((vertex[0], vertex[1]));
                    }
                    cutObject.Paths.Add(path);
                }
            }
            converted.Add(cutObject);
        }
        return converted;
    }
}
