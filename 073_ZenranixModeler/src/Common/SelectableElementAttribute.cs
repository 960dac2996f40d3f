/*
 * Marks a class, and by inheritance its subclasses, without carrying any data.
 */
using System;

namespace Zenranix.Modeler.Common
{
    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class SelectableElementAttribute : Attribute
    {
    }
}
