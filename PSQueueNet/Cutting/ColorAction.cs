namespace PSQueueNet.Cutting
{
    /// <summary>A colour as RGB bytes or CMYK values.</summary>
    internal class Color
    {
        public Color() { }

        public Color(Color other)
        {
            R = other.R; G = other.G; B = other.B;
            C = other.C; M = other.M; Y = other.Y; K = other.K;
        }

        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public double C { get; set; }
        public double M { get; set; }
        public double Y { get; set; }
        public double K { get; set; }

        /// <summary>The RGB bytes as a COLORREF, 0x00BBGGRR.</summary>
        public uint DisplayColor
        {
            get => R | (uint)G << 8 | (uint)B << 16;
            set { R = (byte)value; G = (byte)(value >> 8); B = (byte)(value >> 16); }
        }
    }

    /// <summary>What a cutter does with the paths of one colour.</summary>
    internal class Action
    {
        public Action() { }

        public Action(Action other)
        {
            Process = other.Process;
            AdjustStartPoint = other.AdjustStartPoint;
            AdjustStartPointType = other.AdjustStartPointType;
            BasicWeld = other.BasicWeld;
            ApplyPeelTab = other.ApplyPeelTab;
            Outline = other.Outline;
            OutlineOffset = other.OutlineOffset;
            OutlineType = other.OutlineType;
            OutlineKeepExistingObject = other.OutlineKeepExistingObject;
            OutlineUsesDifferentColor = other.OutlineUsesDifferentColor;
            SmoothAmount = other.SmoothAmount;
        }

        /// <summary>The name of the cut process that runs on the colour.</summary>
        public string Process { get; set; }
        public bool AdjustStartPoint { get; set; }
        public CColorAction.AdjustStartPointTypes AdjustStartPointType { get; set; }
        public bool BasicWeld { get; set; }
        public bool ApplyPeelTab { get; set; }
        public bool Outline { get; set; }
        public double OutlineOffset { get; set; }
        public CColorAction.OutlineTypes OutlineType { get; set; }
        public bool OutlineKeepExistingObject { get; set; }
        public bool OutlineUsesDifferentColor { get; set; }
        public double SmoothAmount { get; set; }
    }

    /// <summary>
    /// A colour and the action a cutter takes on it. Two colour actions are equal when they name
    /// the same colour: the same RGB bytes, or the same CMYK values.
    /// </summary>
    internal class ColorAction
    {
        public ColorAction()
        {
            Color = new Color();
        }

        public ColorAction(ColorAction other)
        {
            IsRGB = other.IsRGB;
            Color = new Color(other.Color);
            Action = other.Action == null ? null : new Action(other.Action);
            Cutter = other.Cutter;
            Enabled = other.Enabled;
        }

        public bool IsRGB { get; set; }
        public Color Color { get; set; }
        /// <summary>Null when the colour has no action.</summary>
        public Action Action { get; set; }
        public string Cutter { get; set; }
        public bool Enabled { get; set; }

        /// <summary>Gives the colour a new action running the named process, enabled as asked.</summary>
        public void CreateAction(string process, bool enabled)
        {
            Action = new Action { Process = process };
            Enabled = enabled;
        }

        /// <summary>Gives the colour a copy of the given action.</summary>
        public void CreateAction(Action action)
        {
            Action = new Action(action);
        }

        public void ClearAction()
        {
            Action = null;
        }

        public override bool Equals(object obj)
        {
            return obj is ColorAction other && other.IsRGB == IsRGB && (IsRGB
                ? other.Color.DisplayColor == Color.DisplayColor
                : other.Color.C == Color.C && other.Color.M == Color.M && other.Color.Y == Color.Y && other.Color.K == Color.K);
        }

        public override int GetHashCode() => IsRGB ? (int)Color.DisplayColor : Color.C.GetHashCode() ^ Color.K.GetHashCode();
    }
}
