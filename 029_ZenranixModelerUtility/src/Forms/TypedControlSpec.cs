/*
 * Fluent builder over a PropertySpec<T>. Each method sets one setting on the wrapped property and
 * returns the same builder, so calls chain, as in Get(g).Set(s).Width(100). Getter and setter must
 * not be null and the width must not be negative; all other settings are stored as given.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.Forms
{
    public class TypedControlSpec<T>
    {
        private readonly PropertySpec<T> property;

        internal TypedControlSpec(PropertySpec<T> control)
        {
            property = control;
        }

        public PropertySpec<T> Property
        {
            get { return property; }
        }

        /// <summary>
        /// Rejects a null getter through Validate.ArgumentNotNull; a later call replaces an earlier
        /// getter.
        /// </summary>
        public TypedControlSpec<T> Get(Func<T> getter)
        {
            Zenranix.Modeler.Utility.Validate.ArgumentNotNull(getter, "getter");
            property.Getter = getter;
            return this;
        }

        public TypedControlSpec<T> Set(Action<T> setter)
        {
            Zenranix.Modeler.Utility.Validate.ArgumentNotNull(setter, "setter");
            property.Setter = setter;
            return this;
        }

        [PublicAPI]
        public TypedControlSpec<T> MakeDefaultProperty()
        {
            property.DefaultProperty = true;
            return this;
        }

        public TypedControlSpec<T> ShowLabel(bool showLabel = true)
        {
            property.ShowLabel = showLabel;
            return this;
        }

        public TypedControlSpec<T> Editable(bool editable = true)
        {
            property.IsEditable = editable;
            return this;
        }

        /// <summary>
        /// Zero means auto-size; a negative width is rejected.
        /// </summary>
        public TypedControlSpec<T> Width(int width)
        {
            Zenranix.Modeler.Utility.Validate.Argument(width >= 0, "width should be zero (auto-size) or greater");
            property.Width = width;
            return this;
        }

        [PublicAPI]
        public TypedControlSpec<T> Indent(int indent)
        {
            // Writes the same Indent property as IndentControlMargin, so the last of the two calls
            // wins.
            property.Indent = new AbsoluteWidth(indent);
            return this;
        }

        [PublicAPI]
        public TypedControlSpec<T> IndentControlMargin()
        {
            property.Indent = new ControlMarginWidth();
            return this;
        }

        public TypedControlSpec<T> Resizable(bool resizable = true)
        {
            property.SetResizable(resizable);
            return this;
        }

        /// <summary>
        /// The delegate is stored, not run. FormsControl runs it when controls are initialised,
        /// updated or validated, and a null result counts as valid.
        /// </summary>
        public TypedControlSpec<T> Validate(Func<Validation> validationCode)
        {
            property.Validation = validationCode;
            return this;
        }

        /// <summary>
        /// FormsControl.Shown focuses the controls of specs marked Focused after opening their tab
        /// pages.
        /// </summary>
        public TypedControlSpec<T> Focused(bool focused = true)
        {
            property.Focused = focused;
            return this;
        }

        public TypedControlSpec<T> Tag(object obj)
        {
            property.Tag = obj;
            return this;
        }

        public TypedControlSpec<T> Editor<TEditor>()
            where TEditor : UITypeEditor
        {
            property.EditorType = typeof (TEditor);
            return this;
        }

        public TypedControlSpec<T> DefaultValue(T defaultValue)
        {
            property.DefaultValue = defaultValue;
            return this;
        }

        /// <summary>
        /// TConverter has no constraint, so any type is accepted here.
        /// </summary>
        public TypedControlSpec<T> TypeConverter<TConverter>()
        {
            property.ConverterType = typeof (TConverter);
            return this;
        }

        public TypedControlSpec<T> Target(Target target)
        {
            property.Target = target;
            return this;
        }

        [PublicAPI]
        public TypedControlSpec<T> Description(string description)
        {
            property.Description = description;
            return this;
        }
        
        /// <summary>
        /// Hands the callback to the property instead of keeping it on the builder.
        /// </summary>
        public TypedControlSpec<T> InitControl(Action<Control> initControl)
        {
            property.InitControl(initControl);
            return this;
        }
    }
}
