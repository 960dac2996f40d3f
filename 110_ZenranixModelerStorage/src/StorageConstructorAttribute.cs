/*
 * Marker attribute for methods. The implicit-use annotation keeps tools from reporting marked
 * methods as unused.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.Storage;
#nullable enable

[AttributeUsage(AttributeTargets.Method)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Used through the StorageConstructorAttribute")]
[MeansImplicitUse]
public sealed class StorageConstructorAttribute : Attribute
{
	public StorageConstructorAttribute()
	{
	}
}
