/*
 * String converter that offers the AllowedValuesAttribute collection as a drop-down list, which is
 * exclusive unless the property's AllowTypingAttribute says typing is allowed.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Utility.Property
{
    public class ChoicePropertyInfoConverter : StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // When the property has no AllowTypingAttribute, the indexer returns
            // AllowTypingAttribute.Default, so the list is exclusive.
            return !((AllowTypingAttribute) context.PropertyDescriptor.Attributes[typeof (AllowTypingAttribute)]).AllowTyping;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(((AllowedValuesAttribute) context.PropertyDescriptor.Attributes[typeof (AllowedValuesAttribute)]).AllowedValues);
        }
    }
}
