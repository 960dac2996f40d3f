/*
 * A marker for properties that carries no data; at most one each, inherited by overrides.
 */
using System;

namespace Zenranix.Modeler.Utility
{
	[Zenranix.Common.MeansImplicitUse]
	[AttributeUsage(
		System.AttributeTargets.Property,
		AllowMultiple = false, Inherited = true)]
	public class UINamePropertyAttribute : Attribute
	{
	}
}
