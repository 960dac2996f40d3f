/*
 * Attribute that carries a property's permitted values; ChoicePropertyInfoConverter reads it to
 * fill the grid's standard values list.
 */
using System;
using System.Collections;

namespace Zenranix.Modeler.Utility.Property
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    internal class AllowedValuesAttribute : Attribute
    {
        private readonly ICollection allowedValues;

        internal AllowedValuesAttribute(ICollection allowedValues)
        {
            this.allowedValues = allowedValues;
        }

        internal ICollection AllowedValues
        {
            get { return allowedValues; }
        }
    }
}
