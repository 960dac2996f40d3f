using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.CodeActions;

/// <summary>
/// An action written in code that microflows can call (e.g. a Java action).
/// </summary>
public interface ICodeAction : IDocument
{
}

/// <summary>
/// A parameter of a code action.
/// </summary>
public interface ICodeActionParameter : IElement, IReferableStructure
{
    string Name { get; set; }
}
