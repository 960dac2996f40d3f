/*
 * Carries the choice keys that ChoicePropertyInfoConverter hands to the property grid as standard
 * values. It keeps the reference it is given.
 */
using System;
using System.Collections;

namespace Zenranix.Modeler.UIFramework.PropertyGrid
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    internal class AllowedValuesAttribute : Attribute
    {
        private readonly ICollection allowedValues;

        internal AllowedValuesAttribute(ICollection allowedValues)
        {
            this.allowedValues = allowedValues;
        }

        internal ICollection AllowedValues => allowedValues;
    }
}
