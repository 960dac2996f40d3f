/*
 * Fluent builder that describes one typed property for a property grid. The constructor fixes the
 * category, name and getter. Chained methods such as Set, Description, DefaultValue, Editor,
 * TypeConverter, Validate and Editable each store one setting and return the same instance.
 * Through IPropertyInfo, BuildAttributes turns the current settings into ComponentModel
 * attributes, which PropertyInfoDescriptor reads in its constructor. GetValue, SetValue and
 * GetUserValue delegate to the stored lambdas. Settings made after BuildAttributes has run are not
 * reflected in attributes that were already built.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing.Design;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class PropertyInfo<T> : IPropertyInfo
    {
        private readonly string name;

        private readonly Type type;

        private readonly string category;

        /// <summary>
        /// Stored as object so it can be passed to DefaultValueAttribute; null means no
        /// DefaultValueAttribute is added.
        /// </summary>
        private object defaultValue;

        private Type converterType;

        private Type editorType;

        private readonly Func<T> getter;

        /// <summary>
        /// Optional formatter; when null, GetUserValue falls back to ToString.
        /// </summary>
        private Func<T, string> toUserValue;

        /// <summary>
        /// Null until Set is called; while it is null the property is reported read-only and
        /// SetValue ignores writes.
        /// </summary>
        private Action<T> setter;

        private string description;

        private bool editable = true;

        /// <summary>
        /// Defaults to Result.Success, so a property with no configured validation always
        /// validates.
        /// </summary>
        private Func<Result> validate = Result.Success;

        /// <summary>
        /// The property type is taken from T at construction, not from the runtime value returned
        /// by the getter.
        /// </summary>
        internal PropertyInfo(string category, string name, Func<T> getter)
        {
            this.name = name;
            this.type = typeof(T);
            this.category = category;
            this.defaultValue = null;
            this.converterType = null;
            this.getter = getter;
            setter = null;
        }

        [PublicAPI]
        public PropertyInfo<T> Validate(Func<Result> _validate)
        {
            this.validate = _validate;
            return this;
        }

        [PublicAPI]
        public PropertyInfo<T> Description(string _description)
        {
            this.description = _description;
            return this;
        }

        /// <summary>
        /// A null default, for example with a reference-type T, adds no DefaultValueAttribute, the
        /// same as never calling this.
        /// </summary>
        [PublicAPI]
        public PropertyInfo<T> DefaultValue(T _defaultValue)
        {
            this.defaultValue = _defaultValue;
            return this;
        }

        [PublicAPI]
        public PropertyInfo<T> Editor(Type _editorType)
        {
            this.editorType = _editorType;
            return this;
        }

        [PublicAPI]
        public PropertyInfo<T> TypeConverter(Type _converterType)
        {
            this.converterType = _converterType;
            return this;
        }

        [PublicAPI]
        public PropertyInfo<T> ToUserValue(Func<T,string> _toUserValue)
        {
            this.toUserValue = _toUserValue;
            return this;
        }

        [PublicAPI]
        public PropertyInfo<T> Set(Action<T> _setter)
        {
            this.setter = _setter;
            return this;
        }

        [PublicAPI]
        public PropertyInfo<T> Editable(bool _editable = true)
        {
            editable = _editable;
            return this;
        }

        #region IPropertyInfo implementation

        string IPropertyInfo.PropertyName
        {
            get { return name; }
        }

        Type IPropertyInfo.PropertyType
        {
            get { return type; }
        }

        object IPropertyInfo.PropertyDefaultValue
        {
            get { return GetDefaultValue(); }
        }

        /// <summary>
        /// Virtual so subclasses can compute the default; CollectPropertyAttributes reads it
        /// through the interface property, so an override also changes the DefaultValueAttribute.
        /// </summary>
        protected virtual object GetDefaultValue()
        {
            return defaultValue;
        }

        Result IPropertyInfo.Validate()
        {
            return validate();
        }

        Attribute[] IPropertyInfo.BuildAttributes()
        {
            var propertyAttrs = new List<Attribute>();
            CollectPropertyAttributes(propertyAttrs);
            return propertyAttrs.ToArray();
        }

        /// <summary>
        /// Example: category "Layout", no description, a setter, editable, and no editor or
        /// converter yields only a CategoryAttribute, plus a DefaultValueAttribute if a non-null
        /// default is stored.
        /// </summary>
        protected virtual void CollectPropertyAttributes(List<Attribute> propertyAttrs)
        {
            if (this.category != null)
            {
                propertyAttrs.Add(new CategoryAttribute(this.category));
            }
            if (this.description != null)
            {
                propertyAttrs.Add(new DescriptionAttribute(this.description));
            }
            var defaultVal = ((IPropertyInfo)this).PropertyDefaultValue;
            if (defaultVal != null)
            {
                propertyAttrs.Add(new DefaultValueAttribute(defaultVal));
            }
            // The property is read-only when there is no setter or Editable(false) was called;
            // either condition alone is enough.
            if (this.setter == null || !this.editable)
            {
                propertyAttrs.Add(new ReadOnlyAttribute(true));
            }
            if (this.editorType != null)
            {
                // The editor is registered with UITypeEditor as its base editor type.
                propertyAttrs.Add(new EditorAttribute(this.editorType, typeof(UITypeEditor)));
            }
            if (this.converterType != null)
            {
                propertyAttrs.Add(new TypeConverterAttribute(this.converterType));
            }
        }

        object IPropertyInfo.GetValue()
        {
            return GetValue();
        }

        protected object GetValue()
        {
            return this.getter();
        }

        void IPropertyInfo.SetValue(object value)
        {
            SetValue(value);
        }

        /// <summary>
        /// Writes are dropped without error when there is no setter or the value cannot be cast to
        /// T. For T=int, passing a string throws InvalidCastException, and passing null throws
        /// NullReferenceException on unboxing, so the property stays unchanged in both cases. For a
        /// reference T, null casts successfully and is passed to the setter.
        /// </summary>
        protected void SetValue(object value)
        {
            if (setter == null)
            {
                return;
            }
            T tValue;
            try
            {
                tValue = (T)value;
            }
            catch (InvalidCastException)
            {
                return;
            }
            catch (NullReferenceException)
            {
                return;
            }
            this.setter(tValue);
        }

        /// <summary>
        /// Uses the custom formatter when set, which may receive null; otherwise it uses ToString,
        /// giving an empty string for a null value.
        /// </summary>
        public string GetUserValue()
        {
            var value = this.getter();
            if (this.toUserValue != null)
            {
                return this.toUserValue(value);
            }
            return value?.ToString() ?? "";
        }

        #endregion
    }
}
