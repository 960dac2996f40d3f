using System;

namespace Zenranix.Modeler.Internationalization;

/// <summary>
/// Marks a string parameter, field or property whose text is a name or identifier, not a text for
/// the user: it is not to be translated.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.ReturnValue)]
public sealed class DoNotLocalizeAttribute : Attribute
{
}
