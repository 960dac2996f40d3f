/*
 * Marker attribute for interfaces, with an internal constructor and no members.
 */
using System;

namespace Zenranix.Modeler.Extension.Model;

[AttributeUsage(AttributeTargets.Interface)]
public class CanBeExtendedAttribute : Attribute
{
    internal CanBeExtendedAttribute()
    {
    }
}
