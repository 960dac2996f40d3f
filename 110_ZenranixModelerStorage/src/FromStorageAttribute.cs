/*
 * Marks the method that StorageTypeConverter.Create looks for to turn a stored string back into a
 * value. It is invoked as a static method with the string, plus the container when it takes two
 * parameters.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Storage;

[AttributeUsage(AttributeTargets.Method)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Used through the FromStorageAttribute")]
[MeansImplicitUse]
public sealed class FromStorageAttribute : Attribute
{
}
