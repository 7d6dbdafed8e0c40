/*
 * Plain setting objects that a cutter carries. WeedBorders, Registration and ResolutionBase
 * compare by value through Equals and ==, while the other classes keep reference equality.
 */
namespace PSQueueNet.Cutting
{
    /// <summary>A cutter's settings that the bridge reads and sets.</summary>
    internal class CutterBase
    {
        /// <summary>
        /// Each object setting starts as a new instance, so none is null unless a caller sets it
        /// so.
        /// </summary>
        public WeedBorders WeedBorders { get; set; } = new WeedBorders();
        public WeedBorders PageWeedBorders { get; set; } = new WeedBorders();
        public PowerWeed PowerWeed { get; set; } = new PowerWeed();
        public Template Template { get; set; } = new Template();
        public Registration Registration { get; set; } = new Registration();
        public ResolutionBase Resolution { get; set; } = new ResolutionBase();
        public Sorting Sorting { get; set; } = new Sorting();
        public ColorActionList ColorActions { get; set; } = new ColorActionList();
        public bool IsAxisSwapped { get; set; }
    }

    /// <summary>A border cut around the job for weeding, in a colour, at an offset.</summary>
    internal class WeedBorders
    {
        public bool Enabled { get; set; }
        public double Offset { get; set; }
        /// <summary>
        /// Starts in RGB mode. Copy replaces it with a new ColorAction built from the source's, so
        /// two borders do not share one colour object after a copy.
        /// </summary>
        public ColorAction Color { get; set; } = new ColorAction { IsRGB = true };

        /// <summary>Sets the border colour from a COLORREF.</summary>
        public void SetColor(uint displayColor)
        {
            // Forces RGB mode before storing the value, whatever mode the colour had before.
            Color.IsRGB = true;
            Color.Color.DisplayColor = displayColor;
        }

        public void Copy(WeedBorders from)
        {
            Enabled = from.Enabled;
            Offset = from.Offset;
            Color = new ColorAction(from.Color);
        }

        /// <summary>
        /// Uses is null rather than ==, which would call this operator again; two nulls are equal.
        /// </summary>
        public static bool operator ==(WeedBorders a, WeedBorders b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(WeedBorders a, WeedBorders b) => !(a == b);

        /// <summary>
        /// Offsets compare with ==, so a NaN offset is unequal even to itself. Colours go through
        /// object.Equals, so two null colours are equal.
        /// </summary>
        public override bool Equals(object obj) => obj is WeedBorders other && other.Enabled == Enabled && other.Offset == Offset && Equals(other.Color, Color);

        /// <summary>
        /// Hashes only Offset, which Equals also compares, so borders that differ only in Enabled
        /// or colour share a hash.
        /// </summary>
        public override int GetHashCode() => Offset.GetHashCode();
    }

    internal class PowerWeed
    {
        public double Offset { get; set; }
    }

    internal class Template
    {
        public bool Enabled { get; set; }
    }

    internal class Registration
    {
        public bool Enabled { get; set; }
        public bool CutFromEndofRoll { get; set; }
        public double ReserveLeftSpace { get; set; }
        public double ReserveRightSpace { get; set; }
        public double ReserveTopSpace { get; set; }
        public double ReserveBottomSpace { get; set; }
        public double StartLineOffset { get; set; }
        public double EndLineOffset { get; set; }
        public double WhiteBorderWidth { get; set; }
        public int Mode { get; set; }

        (bool, bool, double, double, double, double, double, double, double, int) Values =>
            (Enabled, CutFromEndofRoll, ReserveLeftSpace, ReserveRightSpace, ReserveTopSpace, ReserveBottomSpace, StartLineOffset, EndLineOffset, WhiteBorderWidth, Mode);

        public static bool operator ==(Registration a, Registration b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(Registration a, Registration b) => !(a == b);

        /// <summary>
        /// Compares all ten fields as one value tuple using double.Equals, so, unlike WeedBorders,
        /// two NaN values count as equal.
        /// </summary>
        public override bool Equals(object obj) => obj is Registration other && other.Values.Equals(Values);

        public override int GetHashCode() => Values.GetHashCode();
    }

    internal class ResolutionBase
    {
        internal enum ResMode { }

        public ResolutionBase() { }

        public ResolutionBase(ResolutionBase other)
        {
            XResolution = other.XResolution;
            YResolution = other.YResolution;
            ZResolution = other.ZResolution;
            ResolutionMode = other.ResolutionMode;
        }

        public int XResolution { get; set; }
        public int YResolution { get; set; }
        public int ZResolution { get; set; }
        public ResMode ResolutionMode { get; set; }

        public static bool operator ==(ResolutionBase a, ResolutionBase b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ResolutionBase a, ResolutionBase b) => !(a == b);

        public override bool Equals(object obj) => obj is ResolutionBase other && other.XResolution == XResolution
            && other.YResolution == YResolution && other.ZResolution == ZResolution && other.ResolutionMode == ResolutionMode;

        /// <summary>
        /// Shifts bind tighter than ^, so this is X ^ (Y &lt;&lt; 8) ^ (Z &lt;&lt; 16); for 300,
        /// 300 and 0 it gives 300 ^ 76800 = 77100. ResolutionMode is compared by Equals but left
        /// out of the hash.
        /// </summary>
        public override int GetHashCode() => XResolution ^ YResolution << 8 ^ ZResolution << 16;
    }

    internal class Sorting
    {
        public bool ColorSort { get; set; }
        public uint SortType { get; set; }
        public bool NestingSort { get; set; }
    }
}
