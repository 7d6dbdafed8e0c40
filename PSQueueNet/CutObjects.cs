using System.Collections.Generic;

namespace NativeCuttingNest
{
    /// <summary>A cut object read from the native side: its paths (one for each sub-polygon), page, colour and line width.</summary>
    internal class CutObject
    {
        public int Page { get; set; }
        /// <summary>The colour as a COLORREF, 0x00BBGGRR.</summary>
        public uint Color { get; set; }
        public double LineWidth { get; set; }
        public List<List<(double X, double Y)>> Paths { get; } = new List<List<(double X, double Y)>>();
    }

    internal class CutObjects : List<CutObject> { }
}
