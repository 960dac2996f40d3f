using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Mappings;

/// <summary>
/// A document that import mappings can take as their source.
/// </summary>
public interface IMappingSourceDocument : IDocument
{
}

/// <summary>
/// Points a mapping at its source.
/// </summary>
public interface IMappingSourceReference : IElement
{
}
