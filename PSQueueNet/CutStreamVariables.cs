using System.Collections.Generic;
using System.Globalization;
using Cutting.ProcessDatabase;

namespace Cutting
{
    /// <summary>
    /// The variables of a cut stream. A variable holds a standard value and the multiplier that
    /// turns it into machine units; setting it keeps the value before as its previous value.
    /// </summary>
    internal class CutStreamVariables
    {
        class Variable
        {
            public double Value, Multiplier = 1, PreviousValue, PreviousMultiplier = 1;
        }

        readonly Dictionary<string, Variable> variables = new Dictionary<string, Variable>();

        public CutterData CutterData { get; set; }
        public Process Process { get; set; }
        public ProcessCondition Condition { get; set; }
        public ProcessCondition GlobalCondition { get; set; }

        public bool HasVariable(string key) => variables.ContainsKey(key);

        public double GetStandardValue(string key) => variables[key].Value;

        public double GetMachineValue(string key) => variables[key].Value * variables[key].Multiplier;

        public double GetPreviousStandardValue(string key) => variables[key].PreviousValue;

        public double GetPreviousMachineValue(string key) => variables[key].PreviousValue * variables[key].PreviousMultiplier;

        public void SetValue(string key, double value, double multiplier)
        {
            if (!variables.TryGetValue(key, out Variable variable))
            {
                variables[key] = variable = new Variable();
            }
            variable.PreviousValue = variable.Value;
            variable.PreviousMultiplier = variable.Multiplier;
            variable.Value = value;
            variable.Multiplier = multiplier;
        }

        /// <summary>Sets the value from machine units, through the variable's multiplier (1 for a new one).</summary>
        public void SetMachineValue(string key, double value)
        {
            double multiplier = variables.TryGetValue(key, out Variable variable) ? variable.Multiplier : 1;
            SetValue(key, value / multiplier, multiplier);
        }

        /// <summary>The cutter data's pause of that name, or null.</summary>
        public Pause GetPause(string lookup) => CutterData != null && CutterData.Pauses.TryGetValue(lookup, out Pause pause) ? pause : null;

        /// <summary>
        /// Sets the variables that do not come from the cut source: the numeric values of the global
        /// condition, then of the condition, each with its control's multiplier (1 when none).
        /// </summary>
        public void UpdateNonSourceCodeVars()
        {
            foreach (ProcessCondition condition in new[] { GlobalCondition, Condition })
            {
                foreach (ProcessValue value in condition?.ProcessValues ?? new ProcessValueList())
                {
                    if (value is DoubleProcessValue || value is LongProcessValue)
                    {
                        SetValue(value.Name, double.Parse(value.Value, CultureInfo.InvariantCulture), value.Multiplier != 0 ? value.Multiplier : 1);
                    }
                }
            }
        }
    }
}
