/*
 * Marks the instance method that StorageTypeConverter.Create calls with no arguments to turn a
 * value into its stored string.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Storage;

[AttributeUsage(AttributeTargets.Method)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Used through the ToStorageAttribute")]
[MeansImplicitUse]
public sealed class ToStorageAttribute : Attribute
{
}
