/*
 * Holds an ordered list of property infos plus the name of the default one. It also supplies
 * extension methods that build plain, choice and boolean properties from getters, or copy a type's
 * browsable properties. PropertiesDescriptor enumerates the list in insertion order and matches
 * DefaultProperty by name. Choice and boolean entries are ChoicePropertyInfo instances, which map
 * keys to values for the grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class PropertyCollection : IEnumerable<IPropertyInfo>
    {
        private string defaultProperty;
        private readonly List<IPropertyInfo> _properties = new List<IPropertyInfo>();

        public PropertyCollection()
        {
            // Starts as an empty string, not null, so until it is set GetDefaultProperty can match
            // only a property whose name is empty.
            defaultProperty = "";
        }

        public string DefaultProperty
        {
            get { return defaultProperty; }
            set
            {
                Validate.StringArgument(value, "value");
                defaultProperty = value;
            }
        }

        public List<IPropertyInfo> Properties => _properties;

        #region helper methods

        internal PropertyInfo<T> AddChoicePropertyInternal<T>(string category, string name, KeyValueList<T> allowedValues, bool allowTyping, System.Func<T> getter)
        {
            var property = new ChoicePropertyInfo<T>(category, name, allowedValues, allowTyping, getter);
            AddProperty(property);
            return property;
        }

        internal IPropertyInfo GetDefaultProperty()
        {
            // Returns the first property with a matching name, or null when none matches. Since
            // duplicate names are allowed, later entries with the same name are never returned
            // here.
            return _properties.Find(delegate(IPropertyInfo p)
            {
                return p.PropertyName == defaultProperty;
            });
        }
        #endregion

        #region IEnumerable implementation
        public IEnumerator<IPropertyInfo> GetEnumerator() => _properties.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => _properties.GetEnumerator();
        #endregion

        #region interface methods
        public void AddProperty(IPropertyInfo property)
        {
            // No duplicate check; insertion order is the enumeration order.
            _properties.Add(property);
        }
        #endregion
    }

    public static class PropertyCollectionUtil
    {
        /// <summary>
        /// Adds all static properties on the specified object to the specified property collection.
        /// </summary>
        /// <param name="collection">PropertyCollection to add to</param>
        /// <param name="type">Type to get the properties from</param>
        /// <param name="instance">Object the property getter delegates should be invoked with</param>
        /// <remarks>Uses TypeDescriptor</remarks>
        public static void AddStaticProperties(this PropertyCollection collection, Type type, object instance)
        {
            // Must run on an empty collection, so the type's own properties come first, ahead of
            // anything added by the other methods.
            Validate.Precondition(collection.Properties.Count == 0, "AddStaticProperties must be the first to add properties.");

            DefaultPropertyAttribute[] attrs = (DefaultPropertyAttribute[])type.GetCustomAttributes(typeof(DefaultPropertyAttribute), true);
            // Each attribute found overwrites the previous one, so the last returned sets
            // DefaultProperty.
            foreach (DefaultPropertyAttribute attr in attrs)
            {
                collection.DefaultProperty = attr.Name;
            }

            foreach (System.ComponentModel.PropertyDescriptor descriptor in TypeDescriptor.GetProperties(type))
            {
                var attr = descriptor.Attributes.OfType<System.ComponentModel.BrowsableAttribute>().FirstOrDefault();
                // Properties without a BrowsableAttribute are included; only those marked
                // Browsable(false) are left out.
                if (attr == null || attr.Browsable)
                {
                    collection.AddProperty(new StaticPropertyInfo(descriptor, instance));
                }
            }
        }

        public static PropertyInfo<T> AddProperty<T>(this PropertyCollection collection, string category, string name, System.Func<T> getter)
        {
            // Category is not checked here.
            Validate.StringArgument(name, "name");
            Validate.ArgumentNotNull(getter, "getter");

            PropertyInfo<T> prop = new PropertyInfo<T>(category, name, getter);
            collection.AddProperty(prop);
            return prop;
        }

        public static PropertyInfo<bool> AddBooleanProperty(this PropertyCollection collection, string category, string name, string trueValue, string falseValue, System.Func<bool> getter)
        {
            Validate.StringArgument(name, "name");
            Validate.StringArgument(trueValue, "trueValue");
            Validate.StringArgument(falseValue, "falseValue");
            Validate.ArgumentNotNull(getter, "getter");

            // Two keys, e.g. Yes mapped to true and No mapped to false, so the grid shows those
            // labels instead of the raw booleans.
            var allowedValues = new KeyValueList<bool>();
            allowedValues.Add(trueValue, true);
            allowedValues.Add(falseValue, false);
            // Typing is off, so only the two labels can be picked.
            return collection.AddChoicePropertyInternal(category, name, allowedValues, false, getter);

        }

        public static PropertyInfo<T> AddChoiceProperty<T>(this PropertyCollection collection, string category, string name, KeyValueList<T> allowedValues, System.Func<T> getter)
        {
            Validate.StringArgument(name, "name");
            Validate.ArgumentNotNull(allowedValues, "allowedValues");
            Validate.ArgumentNotNull(getter, "getter");
            // Also passes allowTyping false; only AddChoicePropertyInternal can create a choice
            // property that accepts typed text.
            return collection.AddChoicePropertyInternal(category, name, allowedValues, false, getter);
        }
    }
}
