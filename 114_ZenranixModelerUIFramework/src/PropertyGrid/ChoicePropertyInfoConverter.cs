/*
 * Gives a string property a drop-down of choices. It reads the keys and the typing flag from
 * attributes that ChoicePropertyInfo places on the property descriptor.
 */
using System.Collections;
using System.ComponentModel;

using ContextType = System.ComponentModel.ITypeDescriptorContext;
using StandardValuesCollection = System.ComponentModel.TypeConverter.StandardValuesCollection;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    public class ChoicePropertyInfoConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ContextType context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ContextType context)
        {
            // The list is exclusive unless typing is allowed. A descriptor without the attribute
            // gets AllowTypingAttribute.Default, so the list is exclusive.
            return !((AllowTypingAttribute)context.PropertyDescriptor.Attributes[typeof(AllowTypingAttribute)]).AllowTyping;
        }

        public override StandardValuesCollection GetStandardValues(ContextType context)
        {
            // ChoicePropertyInfo adds this attribute every time it collects attributes, and the
            // keys come back in the list's own order.
            ICollection allowedValues = ((AllowedValuesAttribute)context.PropertyDescriptor.Attributes[typeof(AllowedValuesAttribute)]).AllowedValues;
            return new StandardValuesCollection(allowedValues);
        }
    }
}
