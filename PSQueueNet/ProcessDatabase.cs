using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace Cutting.ProcessDatabase
{
    /// <summary>The cut process records of the cutters, by cutter name.</summary>
    internal class CutProcessDatabase : Dictionary<string, CutProcessDatabaseRecord>
    {
        /// <summary>The record of that name, or null.</summary>
        public CutProcessDatabaseRecord HasRecord(string name) => TryGetValue(name, out CutProcessDatabaseRecord record) ? record : null;
    }

    /// <summary>A cutter's process conditions.</summary>
    internal class CutProcessDatabaseRecord
    {
        public string Name { get; set; }
        public Collection<ProcessCondition> Conditions { get; set; } = new Collection<ProcessCondition>();

        /// <summary>The condition of that name, or null.</summary>
        public ProcessCondition HasCondition(string name) => Conditions.FirstOrDefault(condition => condition.Name == name);
    }

    /// <summary>Values of controls, in order, also found by name.</summary>
    internal class ProcessValueList : List<ProcessValue>
    {
        public bool ContainsKey(string name) => IndexOf(name) >= 0;

        public int IndexOf(string name) => FindIndex(value => value.Name == name);
    }

    /// <summary>The settings a cut process takes under a condition, one value for each control.</summary>
    internal class ProcessCondition
    {
        public ProcessCondition() { }

        public ProcessCondition(ProcessCondition other)
        {
            IsDefault = other.IsDefault;
            Name = other.Name;
            Condition = other.Condition;
            ProcessValues = (ProcessValueList)Base.DeepCopy(other.ProcessValues);
        }

        public bool IsDefault { get; set; }
        public string Name { get; set; }
        public string Condition { get; set; }
        public ProcessValueList ProcessValues { get; set; } = new ProcessValueList();

        /// <summary>Removes the condition's values.</summary>
        public void Clear() => ProcessValues.Clear();

        /// <summary>
        /// Checks the value named like the control against the control's rules: a number within
        /// its range, a list value among its list values (separated by commas). A value that
        /// breaks them is set back to the control's default value, where the control has one.
        /// False when the value broke them or is missing.
        /// </summary>
        public bool Validate(Control control)
        {
            int index = ProcessValues.IndexOf(control.Name);
            if (index < 0)
            {
                return false;
            }
            ProcessValue value = ProcessValues[index];
            bool valid = true;
            if (value is DoubleProcessValue || value is LongProcessValue)
            {
                double number = double.Parse(value.Value, CultureInfo.InvariantCulture);
                valid = number >= control.MinimumRange && number <= control.MaximumRange;
            }
            else if (value is StringListProcessValue)
            {
                valid = (control.ListValues ?? "").Split(',').Select(item => item.Trim()).Contains(value.Value);
            }
            if (!valid && control.DefaultValue != null)
            {
                value.Value = control.DefaultValue;
            }
            return valid;
        }

        public override bool Equals(object obj) => obj is ProcessCondition other && other.IsDefault == IsDefault
            && other.Name == Name && other.Condition == Condition && other.ProcessValues.SequenceEqual(ProcessValues);

        public override int GetHashCode() => (Name ?? "").GetHashCode();
    }

    /// <summary>A control's value, as text that each kind parses for itself.</summary>
    internal class ProcessValue : Control
    {
        public ProcessValue() { }

        public ProcessValue(ProcessValue other) : base(other)
        {
            Value = other.Value;
        }

        public virtual string Value { get; set; }

        public override bool Equals(object obj) => obj is ProcessValue other && other.GetType() == GetType() && other.Name == Name && other.Value == Value;

        public override int GetHashCode() => (Name ?? "").GetHashCode();
    }

    internal class BooleanProcessValue : ProcessValue
    {
        bool value;

        public BooleanProcessValue() { }

        public BooleanProcessValue(BooleanProcessValue other) : base(other) { }

        public override string Value { get => value ? "true" : "false"; set => this.value = bool.Parse(value); }
    }

    internal class DoubleProcessValue : ProcessValue
    {
        double value;

        public DoubleProcessValue() { }

        public DoubleProcessValue(DoubleProcessValue other) : base(other) { }

        public override string Value { get => value.ToString("R", CultureInfo.InvariantCulture); set => this.value = double.Parse(value, CultureInfo.InvariantCulture); }
    }

    internal class LongProcessValue : ProcessValue
    {
        long value;

        public LongProcessValue() { }

        public LongProcessValue(LongProcessValue other) : base(other) { }

        public override string Value { get => value.ToString(CultureInfo.InvariantCulture); set => this.value = long.Parse(value, CultureInfo.InvariantCulture); }
    }

    internal class StringProcessValue : ProcessValue
    {
        public StringProcessValue() { }

        public StringProcessValue(StringProcessValue other) : base(other) { }
    }

    /// <summary>A value chosen from the control's list values.</summary>
    internal class StringListProcessValue : ProcessValue
    {
        public StringListProcessValue() { }

        public StringListProcessValue(StringListProcessValue other) : base(other) { }
    }

    /// <summary>A value made of child values.</summary>
    internal class CompositeProcessValue : ProcessValue
    {
        public CompositeProcessValue() { }

        public CompositeProcessValue(CompositeProcessValue other) : base(other)
        {
            Children = (ProcessValueList)DeepCopy(other.Children);
        }

        public ProcessValueList Children { get; set; } = new ProcessValueList();

        public override bool Equals(object obj) => base.Equals(obj) && ((CompositeProcessValue)obj).Children.SequenceEqual(Children);

        public override int GetHashCode() => base.GetHashCode();
    }
}
