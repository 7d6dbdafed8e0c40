using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace PSQueueNet.Cutting
{
    /// <summary>
    /// A cutter's colour actions, one for each colour. A cutter names the colours of a job on its
    /// standard error, one a line: "RGB r g b" (bytes) or "CMYK c m y k" (numbers); other lines
    /// are not colours. SortedView gives the list by display colour, lowest first.
    /// </summary>
    internal class ColorActionList : List<ColorAction>
    {
        public ColorActionList() { }

        public ColorActionList(ColorActionList other) : base(other.Select(color => new ColorAction(color))) { }

        public uint EnabledCount => (uint)this.Count(color => color.Enabled);

        /// <summary>The enabled colours that have an action, so that paths are cut.</summary>
        public int CutPathCount => this.Count(color => color.Enabled && color.Action != null);

        public SortedView SortedView => new SortedView(this.OrderBy(color => color.Color.DisplayColor));

        /// <summary>The number styles that double.Parse takes by default, for the CMYK values.</summary>
        const NumberStyles Number = NumberStyles.Float | NumberStyles.AllowThousands;

        /// <summary>Adds each colour the cutter names that the list does not hold yet.</summary>
        public void ParseColorFromStdErr(string output, string cutter)
        {
            foreach (string line in output.Split('\n'))
            {
                string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                var color = new ColorAction { Cutter = cutter };
                if (words.Length == 4 && words[0] == "RGB" && byte.TryParse(words[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out byte r)
                    && byte.TryParse(words[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out byte g)
                    && byte.TryParse(words[3], NumberStyles.Integer, CultureInfo.InvariantCulture, out byte b))
                {
                    color.IsRGB = true;
                    color.Color.R = r;
                    color.Color.G = g;
                    color.Color.B = b;
                }
                else if (words.Length == 5 && words[0] == "CMYK" && double.TryParse(words[1], Number, CultureInfo.InvariantCulture, out double c)
                    && double.TryParse(words[2], Number, CultureInfo.InvariantCulture, out double m)
                    && double.TryParse(words[3], Number, CultureInfo.InvariantCulture, out double y)
                    && double.TryParse(words[4], Number, CultureInfo.InvariantCulture, out double k))
                {
                    color.Color.C = c;
                    color.Color.M = m;
                    color.Color.Y = y;
                    color.Color.K = k;
                }
                else
                {
                    continue;
                }
                Add(color);
            }
        }

        /// <summary>Adds the colour unless the list holds it already; tells whether it added.</summary>
        public new bool Add(ColorAction color)
        {
            if (Contains(color))
            {
                return false;
            }
            base.Add(color);
            return true;
        }

        public bool IsProcessInUse(string process) => this.Any(color => color.Action != null && color.Action.Process == process);

        public ColorAction FindColor(ColorAction color) => Find(item => item.Equals(color));

        /// <summary>Gives the list's entry for the colour the other's action, state and cutter.</summary>
        public void Update(ColorAction color)
        {
            ColorAction found = FindColor(color);
            if (found != null)
            {
                found.Action = color.Action == null ? null : new Action(color.Action);
                found.Enabled = color.Enabled;
                found.Cutter = color.Cutter;
            }
        }

        /// <summary>Updates every colour that both lists hold from the other list.</summary>
        public void UpdateColorActions(ColorActionList from) => from.ForEach(Update);

        /// <summary>Updates the colour, or adds a copy of it when the list does not hold it.</summary>
        public void UpdateColorList(ColorAction color)
        {
            if (!Add(new ColorAction(color)))
            {
                Update(color);
            }
        }

        /// <summary>Adds copies of the colours of the other list that this one lacks.</summary>
        public bool AddMissingColors(ColorActionList from)
        {
            bool added = false;
            foreach (ColorAction color in from)
            {
                added |= Add(new ColorAction(color));
            }
            return added;
        }

        /// <summary>
        /// True when both lists hold the same colours with the same process and state. Otherwise,
        /// with autoCorrect, this list is made a copy of the other.
        /// </summary>
        public bool CompareForSameColorActions(ColorActionList other, bool autoCorrect)
        {
            bool same = Count == other.Count && this.All(color =>
                other.FindColor(color) is ColorAction match && match.Enabled == color.Enabled
                && match.Action?.Process == color.Action?.Process);
            if (!same && autoCorrect)
            {
                Clear();
                AddRange(new ColorActionList(other));
            }
            return same;
        }
    }

    /// <summary>A read-only view of colour actions in an order.</summary>
    internal class SortedView
    {
        readonly List<ColorAction> items;

        public SortedView(IEnumerable<ColorAction> items)
        {
            this.items = items.ToList();
        }

        public int Count => items.Count;

        public object GetItemAt(int index) => items[index];
    }
}
