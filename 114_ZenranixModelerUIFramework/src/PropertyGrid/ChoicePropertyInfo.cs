/*
 * Presents a value of type T in the property grid as a string picked from a key-to-value list. The
 * grid sees string keys, while the underlying getter and setter work with T.
 * CollectPropertyAttributes attaches the key collection and, optionally, the typing flag.
 * ChoicePropertyInfoConverter reads both back from the property descriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class ChoicePropertyInfo<T> : PropertyInfo<T>, IPropertyInfo
    {
        private readonly KeyValueList<T> allowedValues;
        private readonly bool allowTyping;

        internal ChoicePropertyInfo(string category, string name, KeyValueList<T> allowedValues, bool allowTyping, System.Func<T> getter)
            : base(category, name, getter)
        {
            this.allowedValues = allowedValues;
            this.allowTyping = allowTyping;
            // Sends the grid's standard-values lookup through the converter that reads the
            // attributes added below.
            TypeConverter(typeof(ChoicePropertyInfoConverter));
        }

        protected override void CollectPropertyAttributes(List<Attribute> propertyAttrs)
        {
            base.CollectPropertyAttributes(propertyAttrs);
            propertyAttrs.Add(new AllowedValuesAttribute(allowedValues.Keys));
            if (allowTyping)
            {
                propertyAttrs.Add(new AllowTypingAttribute(true));
            }
        }

        #region IPropertyInfo implementation

        System.Type IPropertyInfo.PropertyType => typeof(string);

        object IPropertyInfo.GetValue()
        {
            T value = (T)GetValue();
            // With typing allowed, the raw value goes out unchanged. Otherwise it is mapped to its
            // key, e.g. true becomes the trueValue label.
            return allowTyping
                ? value
                : allowedValues.FindKey(value);
        }

        void IPropertyInfo.SetValue(object value)
        {
            string valueS;
            // Only a string that exactly matches a known key is translated to its T value.
            // Anything else is passed to SetValue as received.
            if (!allowTyping && value is string && allowedValues.Keys.Contains(valueS = (string)value))
            {
                value = allowedValues.FindValue(valueS);
            }
            SetValue(value);
        }

        protected override object GetDefaultValue()
        {
            object @default = base.GetDefaultValue();
            // Reports the default as its key so it matches the displayed string. A default with no
            // key, or one that is not a T, is returned unchanged.
            if (@default is T)
            {
                string key = allowedValues.FindKey((T)@default);
                if (key != null)
                {
                    @default = key;
                }
            }
            return @default;
        }
        #endregion
    }
}
