using System;

namespace Zenranix.StudioPro.ExtensionsAPI.Model;

/// <summary>
/// Apply this attribute to the model baseclasses in the namespace Zenranix.StudioPro.ExtensionsAPI.Model,
/// to indicate that they should be considered a baseclass and not a concrete unit part
/// in the <see cref="ModelUnitTypeAttribute"/> class
/// </summary>
[AttributeUsage(AttributeTargets.Interface)]
public sealed class ModelInterfaceAttribute(string ns, bool isAbstract = false, bool isUtility = false) : Attribute
{
    /// <summary>
    /// Defines which namespace the attribute is part of
    /// </summary>
    public string Namespace { get; } = ns;

    /// <summary>
    /// Defines whether the attribute can be instantiated or not
    /// </summary>
    public bool IsAbstract { get; } = isAbstract;

    /// <summary>
    /// Defines whether this is a baseclass that should be used to get some methods/props
    /// but whose instances themselves should not be considered or hit by AddTask/RemoveTask/Etc.
    /// Example of this is NamedElement, which you should always use when you want the name,
    /// however, the instance of NamedElement cannot be used for the above methods because
    /// RepeatingList BaseClass is NamedElement and some rules will not allow one to
    /// add NamedElement as task for something else (Domain Model, for instance) if a Repeatinglist
    /// is already a part of it.
    ///
    /// Note: It does not imply this cannot be instantiated like IsAbstract does. <code>[ModelInterface("...")]</code>
    /// and <code>[ModelInterface("...", isAbstract: false, isUtility: false)]</code>
    /// are identical!
    /// </summary>
    public bool IsUtility { get; } = isUtility;
}
