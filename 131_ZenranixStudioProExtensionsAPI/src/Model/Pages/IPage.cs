/*
 * Declares a page as a document with its own qualified name.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Pages;

public interface IPage : IDocument
{
    IQualifiedName<IPage> QualifiedName { get; }
}
