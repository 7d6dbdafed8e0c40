/*
 * Loads a cutter driver from XML by reflection. LoadDriver checks the file and its root element,
 * then Read fills a fresh CutterData by matching attribute and element names to public properties.
 * Only a fully read driver is deep-copied over this object, so a failed load leaves it unchanged.
 * CutterList finds a cutter by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;

namespace Cutting
{
    /// <summary>
    /// A cutter's driver: its device, version and the parts it names. A driver file is XML (see
    /// the README): the root element CutterData and every element below it set the properties
    /// named by their attributes; an element named after a collection property holds that
    /// collection's entries, each an element named after its class and keyed by its Name.
    /// </summary>
    internal class CutterData : Base
    {
        public CutterData() { }

        /// <summary>
        /// Copies every public settable property of CutterData, Name included, through
        /// Base.CopyFrom, so no dictionary or entry is shared with other.
        /// </summary>
        public CutterData(CutterData other)
        {
            CopyFrom(typeof(CutterData), other);
        }

        public uint CoreDeviceType { get; set; }
        public int MajorVersion { get; set; }
        public int MinorVersion { get; set; }
        public int Revision { get; set; }
        public Dictionary<string, Global> Globals { get; set; } = new Dictionary<string, Global>();
        public Dictionary<string, Command> Commands { get; set; } = new Dictionary<string, Command>();
        public Dictionary<string, CuttingEvent> Events { get; set; } = new Dictionary<string, CuttingEvent>();
        public Dictionary<string, Control> UserGlobals { get; set; } = new Dictionary<string, Control>();
        public ProcessList Processes { get; set; } = new ProcessList();
        public PortList Ports { get; set; } = new PortList();
        public RegistrationMarkList RegistrationMarks { get; set; } = new RegistrationMarkList();
        public Dictionary<string, InterrogationEvent> InterrogationEvents { get; set; } = new Dictionary<string, InterrogationEvent>();
        public Dictionary<string, Pause> Pauses { get; set; } = new Dictionary<string, Pause>();

        /// <summary>Replaces this cutter data with the driver file's.</summary>
        public CD_ERROR LoadDriver(string path)
        {
            // A file removed after this check raises an IOException below and is reported as an
            // invalid driver.
            if (!File.Exists(path))
            {
                return CD_ERROR.CD_ERROR_FILE_NOT_FOUND;
            }
            try
            {
                XElement root = XDocument.Load(path).Root;
                if (root.Name.LocalName != nameof(CutterData))
                {
                    return CD_ERROR.CD_ERROR_INVALID_DRIVER;
                }
                // Reading into a new object and copying only after success keeps this object
                // unchanged when the file fails partway through.
                var loaded = new CutterData();
                Read(root, loaded);
                CopyFrom(typeof(CutterData), loaded);
                return CD_ERROR.CD_ERROR_NONE;
            }
            catch (Exception error) when (error is XmlException || error is FormatException || error is OverflowException
                || error is ArgumentException || error is InvalidOperationException || error is IOException
                || error is TypeLoadException || error is MissingMethodException)
            {
                // Reached for malformed values (FormatException, OverflowException), unknown
                // properties or entries without a Name (FormatException), duplicate names or wrong
                // entry types (ArgumentException), unknown entry classes (TypeLoadException) and
                // classes without a parameterless constructor (MissingMethodException). Other
                // exceptions propagate.
                return CD_ERROR.CD_ERROR_INVALID_DRIVER;
            }
        }

        /// <summary>
        /// Property lookup by GetProperty is case-sensitive, so element and attribute names must
        /// match the property names exactly.
        /// </summary>
        static void Read(XElement element, object target)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                PropertyInfo property = Property(target, attribute.Name.LocalName);
                Type type = property.PropertyType;
                // Enum values parse case-insensitively and may be numbers. Other values convert
                // with the invariant culture, so a bool takes "true" or "False" but not "1", and
                // "-1" for a uint overflows.
                property.SetValue(target, type.IsEnum ? Enum.Parse(type, attribute.Value, true) : Convert.ChangeType(attribute.Value, type, System.Globalization.CultureInfo.InvariantCulture));
            }
            foreach (XElement child in element.Elements())
            {
                PropertyInfo property = Property(target, child.Name.LocalName);
                // An existing value, such as one of the initialized dictionaries, is kept and
                // filled. A null one, such as Process.DefaultColor, gets a new instance, which is
                // stored back.
                object value = property.GetValue(target) ?? Activator.CreateInstance(property.PropertyType);
                property.SetValue(target, value);
                // Attributes on a collection element are ignored; only its child entries are read.
                if (value is IDictionary entries)
                {
                    foreach (XElement entry in child.Elements())
                    {
                        // Dots in an entry's element name mark nested classes, so
                        // "LanguageParser.Result" finds "Cutting.LanguageParser+Result". The class
                        // is not checked against the dictionary's value type, and a mismatch fails
                        // in Add.
                        Type type = typeof(CutterData).Assembly.GetType("Cutting." + entry.Name.LocalName.Replace('.', '+'), true);
                        object item = Activator.CreateInstance(type);
                        Read(entry, item);
                        // The Name attribute both keys the entry and, through Read above, sets the
                        // item's own Name. A repeated Name makes Add throw.
                        entries.Add((string)entry.Attribute("Name") ?? throw new FormatException(entry.Name + " has no Name"), item);
                    }
                }
                else
                {
                    Read(child, value);
                }
            }
        }

        static PropertyInfo Property(object target, string name) =>
            target.GetType().GetProperty(name) ?? throw new FormatException(target.GetType().Name + " has no " + name);
    }

    internal class CutterList : List<CutterData>
    {
        /// <summary>Finds the cutter of that name; data is left as it was when there is none.</summary>
        public bool GetCutter(string name, ref CutterData data)
        {
            // Compares names with ordinal, case-sensitive equality; the first match in list order
            // wins.
            CutterData found = Find(cutter => cutter.Name == name);
            if (found == null)
            {
                return false;
            }
            data = found;
            return true;
        }
    }
}
