/*
 * Provides chainable configuration for property specs. Each method sets one PropertySpec member
 * and returns the instance cast to This, so a chain keeps the concrete subclass type. A subclass
 * declares itself as This, as GridSpec does with GridSpec<T>.
 */
using Zenranix.Common;
namespace Zenranix.Modeler.Utility.UIFramework.Specs.GridSpecs
{
    using System;
    using System.Windows.Forms;
    using Zenranix.Modeler.Utility.Forms;

    /// <summary>
    /// The constraint on This makes the (This)this cast valid as long as a subclass names itself as
    /// This.
    /// </summary>
    public abstract class FluentPropertySpec<T, This> : PropertySpec<T>
        where This : FluentPropertySpec<T, This>
    {
        protected FluentPropertySpec(string name) : base(name) { }

        /// <summary>
        /// A null getter is rejected.
        /// </summary>
        public This Get(Func<T> getter)
        {
            Zenranix.Modeler.Utility.Validate.ArgumentNotNull(getter, "getter");
            base.Getter = getter;
            return (This)this;
        }

        /// <summary>
        /// A null setter is rejected. Setting one also makes IsEditable possible.
        /// </summary>
        public This Set(Action<T> setter)
        {
            Zenranix.Modeler.Utility.Validate.ArgumentNotNull(setter, "setter");
            base.Setter = setter;
            return (This)this;
        }

        /// <summary>
        /// Only the flag is set. The spec stays read-only while no Setter exists.
        /// </summary>
        public This Editable(bool _editable = true)
        {
            base.IsEditable = _editable;
            return (This)this;
        }

        public This SetEditorType(Type type)
        {
            base.EditorType = type;
            return (This)this;
        }

        [PublicAPI]
        public This Resizable(bool resizable = true)
        {
            this.SetResizable(resizable);
            return (This)this;
        }

        [PublicAPI]
        public This Validate(Func<Validation> validationCode)
        {
            base.Validation = validationCode;
            return (This)this;
        }

        [PublicAPI]
        public This Target(Target target)
        {
            base.Target  = target;
            return (This)this;
        }

        /// <summary>
        /// 0 restores the stretch-to-fill behaviour. Any other value is a fixed pixel width.
        /// </summary>
        public This Width(int width)
        {
            base.Width = width;
            return (This)this;
        }

        public This DefaultValue(T defaultValue)
        {
            base.DefaultValue = defaultValue;
            return (This)this;
        }

        public This MakeDefaultProperty()
        {
            DefaultProperty = true;
            return (This)this;
        }

        /// <summary>
        /// Only records the flag on the spec.
        /// </summary>
        public This Focused(bool focused = true)
        {
            base.Focused = focused;
            return (This)this;
        }

        /// <summary>
        /// Replaces the absolute indent with one that reads ControlMargin at layout time.
        /// </summary>
        public This IndentControlMargin()
        {
            Indent = new ControlMarginWidth();
            return (This)this;
        }

        [PublicAPI]
        public This Description(string description)
        {
            base.Description = description;
            return (This)this;
        }

        [PublicAPI]
        public This ShowLabel(bool show = true)
        {
            base.ShowLabel = show;
            return (This)this;
        }
    }
}
