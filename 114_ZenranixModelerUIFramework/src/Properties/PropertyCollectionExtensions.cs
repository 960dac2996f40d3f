/*
 * Helpers that build setter-less PropertyInfo entries from a getter and add them to a collection,
 * including choice and yes/no variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Properties
{
    public static class PropertyCollectionExtensions
    {
        /// <summary>
        /// The entry gets no setter, so SetValue on it changes nothing; groupName is not checked
        /// here, only by the PropertyInfo constructor's null check.
        /// </summary>
        public static IPropertyInfo AddProperty<TValue>(this IPropertyCollection collection, string groupName, string name, Func<TValue> getter)
        {
            Validate.StringArgument(name, nameof(name));
            Validate.ArgumentNotNull(getter, nameof(getter));

            PropertyInfo<TValue> pi = new(groupName, name, getter);
            return collection.AddProperty(pi);
        }

        public static IPropertyInfo AddChoiceProperty<TValue>(this IPropertyCollection collection, string groupName,
            string name, Func<TValue> getter, IEnumerable<TValue> allowedValues, Func<TValue, string> getCaption, bool allowTyping)
        {
            Validate.StringArgument(name, nameof(name));
            Validate.ArgumentNotNull(allowedValues, nameof(allowedValues));
            Validate.ArgumentNotNull(getter, nameof(getter));

            // Allowed values are boxed to object, so the caption delegate casts each one back to
            // TValue before calling getCaption.
            PropertyInfo<TValue> pi = new(groupName, name, getter)
            {
                Kind = PropertyKind.Choice,
                ViewState = new ChoicePropertyViewState(
                    allowedValues.Cast<object>(),
                    v => getCaption((TValue)v),
                    allowTyping
                ),
            };
            return collection.AddProperty(pi);
        }

        public static IPropertyInfo AddBooleanProperty(this IPropertyCollection collection, string groupName, string name,
            Func<bool> getter, string trueCaption, string falseCaption)
        {
            Validate.StringArgument(groupName, nameof(groupName));
            Validate.StringArgument(name, nameof(name));
            Validate.ArgumentNotNull(getter, nameof(getter));
            Validate.StringArgument(trueCaption, nameof(trueCaption));
            Validate.StringArgument(falseCaption, nameof(falseCaption));

            // Offers true then false with typing disabled; for example, true is shown as
            // trueCaption. Unlike the other helpers, this one also validates groupName.
            return collection.AddChoiceProperty(groupName, name, getter, new[ ] { true, false }, value => value ? trueCaption : falseCaption, false);
        }
    }
}
