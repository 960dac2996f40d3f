/*
 * Base for editors that pick a T from a fixed list, reading the allowed values, captions and
 * typing flag from its ChoicePropertySpec.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
    public abstract class ChoiceEditController<T> : EditController<T>
    {
        internal ChoiceEditController(bool showLabel) : base(showLabel)
        {
        }

        /// <summary>
        /// Casts the base property, so the controller must be attached to a
        /// ChoicePropertySpec&lt;T&gt; or this cast throws.
        /// </summary>
        protected ChoicePropertySpec<T> Property => (ChoicePropertySpec<T>) base.Property;

        public override IPropertyViewState GetPropertyViewState()
        {
            // Values are passed as objects, and the caption callback casts each one back to T.
            return new ChoicePropertyViewState(AllowedValues.Cast<object>(), (v) => GetCaption((T)v), AllowTyping);
        }

        protected IEnumerable<T> AllowedValues => Property.AllowedValues;

        protected string GetCaption(T value)
        {
            return Property.GetCaption(value);
        }

        protected bool AllowTyping => Property.AllowTyping;
    }
}
