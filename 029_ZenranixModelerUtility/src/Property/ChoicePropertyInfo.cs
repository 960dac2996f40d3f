/*
 * Presents a choice property to a property grid as a string whose standard values are the keys of
 * a KeyValueList<T>. Reading maps the current T value to its key, and writing maps a known key
 * back to its value. The default value is shown as its key too. With allowTyping, values pass
 * through unchanged in both directions. The attributes added here feed
 * ChoicePropertyInfoConverter, which the constructor registers as the type converter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.Utility.Property
{
    public class ChoicePropertyInfo<T> : PropertyInfo<T>, IPropertyInfo
    {
        private readonly KeyValueList<T> allowedValues;
        private readonly bool allowTyping;

        internal ChoicePropertyInfo(string category, string name, KeyValueList<T> allowedValues, bool allowTyping, Func<T> getter)
            : base(category, name, getter)
        {
            this.allowedValues = allowedValues;
            this.allowTyping = allowTyping;
            TypeConverter<ChoicePropertyInfoConverter>();
        }

        #region PropertyInfo<T> Members

        protected override void CollectPropertyAttributes(List<Attribute> propertyAttrs)
        {
            base.CollectPropertyAttributes(propertyAttrs);
            // The keys become the grid's drop-down entries. AllowTypingAttribute is added only
            // when typing is allowed, because its Default already means false.
            propertyAttrs.Add(new AllowedValuesAttribute(allowedValues.Keys));
            if (allowTyping)
                propertyAttrs.Add(new AllowTypingAttribute(true));
        }

        #endregion

        #region IPropertyInfo Members

        Type IPropertyInfo.PropertyType
        {
            get { return typeof (string); }
        }

        object IPropertyInfo.GetValue()
        {
            var value = (T) GetValue();
            if (allowTyping)
                return value;
            return allowedValues.FindKey(value);
        }

        void IPropertyInfo.SetValue(object value)
        {
            // A string that is not among the keys is passed on unchanged.
            if (!allowTyping && value is string)
            {
                var valueText = (string) value;
                if (allowedValues.Keys.Contains(valueText))
                    value = allowedValues.FindValue(valueText);
            }
            SetValue(value);
        }

        #endregion

        protected override object GetDefaultValue()
        {
            var defaultValue = base.GetDefaultValue();
            // A default that is not a T, or has no matching key, is returned as it is.
            if (defaultValue is T)
            {
                string defaultCaption = allowedValues.FindKey((T) defaultValue);
                if (defaultCaption != null)
                    defaultValue = defaultCaption;
            }
            return defaultValue;
        }
    }
}
