/*
 * A marker for properties that carries no data; at most one per property, also seen on overrides.
 */
namespace Zenranix.Modeler.Utility
{
	[Zenranix.Common.MeansImplicitUse]
	[System.AttributeUsage(System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class UIContainerAttribute : System.Attribute
	{
	}
}
