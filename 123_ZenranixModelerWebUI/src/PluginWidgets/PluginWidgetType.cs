/*
 * Describes a plugin widget type by its name, version and display name, plus property definitions
 * that pair each key with a property type. Two types are equal when their names and versions
 * concatenate to the same string. Display name, tab index and definitions play no part in equality
 * or hashing.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    public class PropertyDefinition
    {
        public string Key { get; }
        public PropertyType Type { get; }

        public PropertyDefinition(string key, PropertyType type)
        {
            Key = key;
            Type = type;
        }
    }

    public class PluginWidgetType : IElementType
    {
        public PluginWidgetType(string name, string version)
        {
            Name = name;
            Version = version;
            HasTabIndex = false;
            // Starts as an empty dictionary, and the setter lets the whole set of definitions be
            // replaced.
            PropertyDefinitions = new Dictionary<string, PropertyDefinition>();
        }

        public string Name { get; }

        public string DisplayName { get; set; }

        public string Version { get; }

        public bool HasTabIndex { get; set; }

        public IDictionary<string, PropertyDefinition> PropertyDefinitions { get; set; }

        public static readonly PluginWidgetType Dummy = new PluginWidgetType("", "");

        /// <summary>
        /// Looks up the definition by key and casts its type with as, so a type of another class
        /// gives null. With a Dictionary, a missing key throws KeyNotFoundException.
        /// </summary>
        public T GetPropertyType<T>(string propertyName) where T: PropertyType
        {
            return PropertyDefinitions[propertyName].Type as T;
        }

        public override bool Equals(object obj)
        {
            if(ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type comparison means an instance of a subclass is never equal to a
            // PluginWidgetType.
            if (obj.GetType() != typeof(PluginWidgetType)) return false;
            var other = (PluginWidgetType) obj;
            return Equals(other.Name + other.Version, this.Name + this.Version);
        }

        public override int GetHashCode()
        {
            return (Name + Version).GetHashCode();
        }
    }
}
