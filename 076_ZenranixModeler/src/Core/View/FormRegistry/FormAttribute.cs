/*
 * Marks a form class as the form for one element type; FormRegistry reads it only on the class
 * itself.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Core.View.FormRegistry
{
    [MeansImplicitUse]
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class FormAttribute : Attribute
    {
        public FormAttribute(Type elementType)
        {
            ElementType = elementType;
        }

        public Type ElementType { get; }
    }
}
