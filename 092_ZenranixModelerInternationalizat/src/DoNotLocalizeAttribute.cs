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
namespace Zenranix.Modeler.Internationalization;

/// <summary>
/// Marks a string parameter, field or property whose text is a name or identifier, not a text for
/// the user: it is not to be translated.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue)]
public sealed class DoNotLocalizeAttribute : Attribute
{
}
