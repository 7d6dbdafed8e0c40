/*
 * Defines the parts of a cutter driver that LoadDriver fills and that callers clone. Base.CopyFrom
 * and DeepCopy copy object graphs by reflection, so a copied part needs a public parameterless
 * constructor and public settable properties. The keyed collections are dictionaries of parts, and
 * the three list classes add a lookup of the entry flagged as default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Cutting
{
    /// <summary>A named part of a cutter driver.</summary>
    internal class Base
    {
        /// <summary>
        /// When read from a driver file, this is also the key the part is stored under in its
        /// parent's dictionary.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Copies into this object the public properties that `type` has, deeply: objects,
        /// dictionaries and lists are copied, not shared.
        /// </summary>
        protected void CopyFrom(Type type, object other)
        {
            // Walks the properties of type rather than of this object's own type, so a derived
            // class's extra properties are skipped; CompositeControl copies Children itself for
            // that reason. Read-only properties and indexers are skipped, and other must be an
            // instance of type.
            foreach (PropertyInfo property in type.GetProperties())
            {
                if (property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(this, DeepCopy(property.GetValue(other)));
                }
            }
        }

        internal static object DeepCopy(object value)
        {
            // Strings and boxed value types are returned as they are; SetValue unboxes them, so no
            // state is shared.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            // Every copied reference type needs a public parameterless constructor, or Activator
            // throws MissingMethodException.
            object copy = Activator.CreateInstance(value.GetType());
            if (value is IDictionary dictionary)
            {
                // Keys are kept as they are and values are cloned. An object reached twice in the
                // graph ends up as two separate copies.
                foreach (DictionaryEntry entry in dictionary) ((IDictionary)copy)[entry.Key] = DeepCopy(entry.Value);
            }
            else if (value is IList list)
            {
                foreach (object item in list) ((IList)copy).Add(DeepCopy(item));
            }
            foreach (PropertyInfo property in value.GetType().GetProperties())
            {
                // The namespace test skips properties inherited from framework bases such as
                // Dictionary. It copies only properties declared in a namespace whose name starts
                // with "Cutting".
                if (property.CanWrite && property.GetIndexParameters().Length == 0 && property.DeclaringType.Namespace.StartsWith("Cutting"))
                {
                    property.SetValue(copy, DeepCopy(property.GetValue(value)));
                }
            }
            return copy;
        }
    }

    internal class Control : Base
    {
        public Control() { }

        public Control(Control other)
        {
            CopyFrom(typeof(Control), other);
        }

        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string FunctionOf { get; set; }
        public string DefaultValue { get; set; }
        public bool SendTerminator { get; set; }
        public uint ProcessOrder { get; set; }
        public bool Visible { get; set; }
        public bool ShowSetByCuttingSystemCheckbox { get; set; }
        public bool SetByCuttingSystem { get; set; }
        public double MinimumRange { get; set; }
        public double MaximumRange { get; set; }
        public string MachineUnits { get; set; }
        public string AlternativeUnits { get; set; }
        public string ConversionFromStandardUnit { get; set; }
        public string ConversionToStandardUnit { get; set; }
        public string HelpString { get; set; }
        public string ParentControl { get; set; }
        /// <summary>The values a list control offers, separated by commas.</summary>
        public string ListValues { get; set; }
        public CCDControl.CONTROL_TYPE ControlType { get; set; }
        public CCDControl.VARIABLE_TYPE VariableType { get; set; }
        public PSQueueNet.Utilities.MeasurementTypes MeasurementType { get; set; }
        public CCDControl.ROUNDING_TYPE RoundingType { get; set; }
        public uint DecimalPlaces { get; set; }
        /// <summary>Machine units per standard unit.</summary>
        public double Multiplier { get; set; }
    }

    internal class CompositeControl : Control
    {
        public CompositeControl() { }

        /// <summary>A copy of the control, with copies of its children when it has any.</summary>
        public CompositeControl(Control other) : base(other)
        {
            // A plain Control as source leaves Children as the new empty dictionary, since
            // base(other) copied only Control's properties.
            if (other is CompositeControl composite)
            {
                Children = (Dictionary<string, Control>)DeepCopy(composite.Children);
            }
        }

        public Dictionary<string, Control> Children { get; set; } = new Dictionary<string, Control>();
    }

    internal class Command : Base
    {
        public string CommandString { get; set; }
        public string ModalCommandString { get; set; }
    }

    internal class Global : Base
    {
        public CCDGlobal.CD_MEASUREMENT_TYPE MeasurementType { get; set; }
    }

    internal class LanguageParser
    {
        /// <summary>How a value the cutter sends back is read.</summary>
        internal class Result
        {
            /// <summary>
            /// Result is not a Base, so it declares its own Name, which Read uses to key
            /// CuttingEvent.ParserResults. Driver files name its element "LanguageParser.Result".
            /// </summary>
            public string Name { get; set; }
            public uint DecimalPlaces { get; set; }
            public bool UseMachineUnits { get; set; }
        }
    }

    internal class CuttingEvent : Base
    {
        public string String { get; set; }
        public Dictionary<string, LanguageParser.Result> ParserResults { get; set; } = new Dictionary<string, LanguageParser.Result>();
    }

    internal class InterrogationEvent : Base
    {
        public uint Timeout { get; set; }
        public uint CharacterLength { get; set; }
        public bool PromptUser { get; set; }
    }

    internal class Pause : Base
    {
        public bool ShowCancelBtn { get; set; }
    }

    internal class Port : Base
    {
        public bool IsDefault { get; set; }
        public int InitialTimeout { get; set; }
        public int Retries { get; set; }
        public int StatusCheck { get; set; }
        public bool DataBlockEditControl { get; set; }
        public bool ComEditControl { get; set; }
        public QBAUDRATE BaudRate { get; set; }
        public QPARITY Parity { get; set; }
        /// <summary>
        /// Read from a driver through Convert.ChangeType, so a value above 255 overflows and the
        /// whole driver is rejected.
        /// </summary>
        public byte DataBits { get; set; }
        public QBITS StopBits { get; set; }
        public QFLOWCONTROL FlowControl { get; set; }
        public bool PromptForFilename { get; set; }
        public bool AutoIncrementFilename { get; set; }
    }

    /// <summary>
    /// Not a Base: it is read as the DefaultColor property element rather than as a keyed entry, so
    /// it needs no Name.
    /// </summary>
    internal class ProcessColor
    {
        public uint Red { get; set; }
        public uint Green { get; set; }
        public uint Blue { get; set; }
    }

    internal class Process : Base
    {
        public Process() { }

        public Process(Process other)
        {
            CopyFrom(typeof(Process), other);
        }

        public CCDProcess.TOOL_TYPE ToolType { get; set; }
        public bool IsDefault { get; set; }
        public Dictionary<string, Control> Controls { get; set; } = new Dictionary<string, Control>();
        public Dictionary<string, CuttingEvent> Events { get; set; } = new Dictionary<string, CuttingEvent>();
        /// <summary>Null when the process has no default colour.</summary>
        public ProcessColor DefaultColor { get; set; }
    }

    internal class RegistrationMark : Base
    {
        public bool Default { get; set; }
    }

    internal class ProcessList : Dictionary<string, Process>
    {
        /// <summary>The first process marked default, or null.</summary>
        public Process DefaultProcess => Values.FirstOrDefault(process => process.IsDefault);
    }

    internal class PortList : Dictionary<string, Port>
    {
        /// <summary>
        /// Same rule for ports: the first with IsDefault in enumeration order, or null when there
        /// is none.
        /// </summary>
        public Port DefaultPort => Values.FirstOrDefault(port => port.IsDefault);
    }

    internal class RegistrationMarkList : Dictionary<string, RegistrationMark>
    {
        public RegistrationMark DefaultRegistrationMark => Values.FirstOrDefault(mark => mark.Default);
    }
}
