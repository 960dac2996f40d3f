using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

/// <summary>
/// Sorts by one attribute, ascending unless SortByDescending is set.
/// </summary>
public sealed record AttributeSorting(IAttribute Attribute, bool SortByDescending = false);
