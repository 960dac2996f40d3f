using System;

namespace Zenranix.Modeler.Internationalization
{
	/// <summary>
	/// Marks a parameter, property or field whose text is not to be translated (a name, an
	/// identifier); it only informs readers and tools and changes no behaviour.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.ReturnValue)]
	public sealed class DoNotLocalizeAttribute : Attribute
	{
	}
}
