/*
 * Describes a form property whose value is picked from a sequence of allowed values, each shown
 * through a caption function, with an option to let the user type a value instead. The non-generic
 * IChoicePropertySpec members convert the values to and from object, so callers that only know the
 * interface can list and caption the choices. The constructor sets the converter type to
 * ChoicePropertyConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Forms.PropertyGrid;

namespace Zenranix.Modeler.Utility.Forms
{
    public class ChoicePropertySpec<T> : EditControllerPropertySpec<T>, IChoicePropertySpec
    {
        private readonly IEnumerable<T> allowedValues;
        private readonly Func<T, string> getCaption;
        private readonly bool allowTyping;

        internal ChoicePropertySpec(string name, ChoiceEditController<T> editController, IEnumerable<T> allowedValues, Func<T, string> getCaption, bool allowTyping)
            : base(name, editController)
        {
            this.allowedValues = allowedValues;
            this.getCaption = getCaption;
            this.allowTyping = allowTyping;
            ConverterType = typeof (ChoicePropertyConverter);
        }

        IEnumerable<object> IChoicePropertySpec.AllowedValues
        {
            get { return AllowedValues.Cast<object>(); }
        }

        public IEnumerable<T> AllowedValues
        {
            get { return allowedValues; }
        }

        public bool AllowTyping
        {
            get { return allowTyping; }
        }

        string IChoicePropertySpec.GetCaption(object o)
        {
            // The cast throws if o is not a T, for example null when T is a value type.
            return GetCaption((T) o);
        }

        public string GetCaption(T value)
        {
            return getCaption(value);
        }

        /// <summary>
        /// Besides the base comparison, two choice specs are equivalent only if their AllowTyping
        /// flags match.
        /// </summary>
        internal override bool IsEquivalentTo(FormElement element)
        {
            if (!base.IsEquivalentTo(element))
                return false;
            var that = (ChoicePropertySpec<T>) element;
            return that.AllowTyping == AllowTyping;
        }
    }
}
