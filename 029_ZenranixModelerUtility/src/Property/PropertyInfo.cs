using Zenranix.Common;
namespace Zenranix.Modeler.Utility.Property
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing.Design;

    /// <summary>
    /// Supports adding custom properties to a <see cref = "PropertyBag" /> instance.
    /// </summary>
    /// <typeparam name = "T">The type of the property value.</typeparam>
    public class PropertyInfo<T> : IPropertyInfo
    {
        private readonly string name;
        private readonly Type type;
        private readonly string category;
        private object defaultValue;
        private Type converterType;
        private Type editorType;
        private readonly List<Attribute> attributes;
        /// <summary>
        /// Starts as an always-succeeding check, so a property with no validator reports success.
        /// </summary>
        private Func<Result> validate = () => Result.Success();
        private readonly Func<T> getter;
        private Action<T> setter;
        private string description;

        /// <summary>
        /// The setter starts null, so until Set is called the property is read-only and writes are
        /// ignored.
        /// </summary>
        internal PropertyInfo(string category, string name, Func<T> getter)
        {
            this.name = name;
            this.type = typeof (T);
            this.category = category;
            this.defaultValue = null;
            this.converterType = null;
            this.attributes = new List<Attribute>();
            this.getter = getter;
            this.setter = null;
        }

        /// <summary>
        /// The <paramref name = "validate" /> function should be thread-safe.
        /// </summary>
        [PublicAPI]
        public virtual PropertyInfo<T> Validate(Func<Result> validate)
        {
            // A null validate is stored as is; the property's Validate would then throw when
            // called.
            this.validate = validate;
            return this;
        }

        /// <summary>
        /// Describes the property. If the <paramref name = "description" /> is <c>null</c> no attribute
        /// is applied.
        /// </summary>
        [PublicAPI]
        public PropertyInfo<T> Description(string description)
        {
            this.description = description;
            return this;
        }

        /// <summary>
        /// Sets the default value of the property. If <paramref name = "defaultValue" /> is <c>null</c>, no
        /// attribute is applied.
        /// </summary>
        [PublicAPI]
        public virtual PropertyInfo<T> DefaultValue(T defaultValue)
        {
            this.defaultValue = defaultValue;
            return this;
        }

        /// <summary>
        /// Adds an <see cref = "EditorAttribute" /> for the specified <typeparamref name = "TEditor" />.
        /// </summary>
        [PublicAPI]
        public PropertyInfo<T> Editor<TEditor>() where TEditor : UITypeEditor
        {
            this.editorType = typeof(TEditor);
            return this;
        }

        /// <summary>
        /// Adds an <see cref = "EditorAttribute" /> for the specified <paramref name = "editorType" />.
        /// </summary>
        [PublicAPI]
        public PropertyInfo<T> Editor(Type editorType)
        {
            this.editorType = editorType;
            return this;
        }

        /// <summary>
        /// Adds a <see cref = "TypeConverter" /> for the specified <typeparamref name = "TConverter" />.
        /// </summary>
        [PublicAPI]
        public PropertyInfo<T> TypeConverter<TConverter>() where TConverter : TypeConverter
        {
            this.converterType = typeof(TConverter);
            return this;
        }

        /// <summary>
        /// Adds a <see cref = "TypeConverter" /> for the specified <paramref name = "converterType" />.
        /// </summary>
        [PublicAPI]
        public PropertyInfo<T> TypeConverter(Type converterType)
        {
            this.converterType = converterType;
            return this;
        }

        /// <summary>
        /// The <paramref name = "setter" /> should be thread-safe.
        /// </summary>
        [PublicAPI]
        public virtual PropertyInfo<T> Set(Action<T> setter)
        {
            this.setter = setter;
            return this;
        }

        string IPropertyInfo.PropertyName
        {
            get { return this.name; }
        }

        Type IPropertyInfo.PropertyType
        {
            get { return this.type; }
        }

        object IPropertyInfo.PropertyDefaultValue
        {
            get { return this.GetDefaultValue(); }
        }

        /// <summary>
        /// Virtual so derived types can compute the default; attribute building reads this rather
        /// than the field.
        /// </summary>
        protected virtual object GetDefaultValue()
        {
            return this.defaultValue;
        }

        Result IPropertyInfo.Validate()
        {
            return this.validate();
        }

        Attribute[] IPropertyInfo.BuildAttributes()
        {
            // Copies the list so each call returns a fresh array and the stored attributes never
            // collect duplicates.
            var attrs = new List<Attribute>(this.attributes);
            this.CollectPropertyAttributes(attrs);
            return attrs.ToArray();
        }

        /// <summary>
        /// Each attribute is added only when its value is set, so a null category, description,
        /// default, editor or converter adds nothing.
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

            var defValue = this.GetDefaultValue();
            if (defValue != null)
            {
                propertyAttrs.Add(new DefaultValueAttribute(defValue));
            }

            // A property with no setter is marked read-only so the grid does not offer editing.
            if (this.setter == null)
            {
                propertyAttrs.Add(new ReadOnlyAttribute(true));
            }

            if (this.editorType != null)
            {
                // Registered under the UITypeEditor base type, which is the editor kind the
                // property grid looks up.
                propertyAttrs.Add(new EditorAttribute(this.editorType, typeof (UITypeEditor)));
            }

            if (this.converterType != null)
            {
                propertyAttrs.Add(new TypeConverterAttribute(this.converterType));
            }
        }

        object IPropertyInfo.GetValue()
        {
            return this.GetValue();
        }

        protected object GetValue()
        {
            return this.getter();
        }

        void IPropertyInfo.SetValue(object value)
        {
            this.SetValue(value);
        }

        /// <summary>
        /// Writes with no setter, or with a value that does not cast to T, are dropped silently
        /// instead of throwing.
        /// </summary>
        protected void SetValue(object value)
        {
            if (this.setter == null)
            {
                return;
            }

            T tValue;
            try
            {
                // A null value passes this cast when T is a reference type but throws for a
                // non-nullable value type, so it is dropped there too.
                tValue = (T) value;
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
    }
}
