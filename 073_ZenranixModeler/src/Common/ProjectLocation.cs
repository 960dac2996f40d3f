/*
 * Points a problem at a whole storage unit, such as a project, folder or document, rather than at
 * an element inside one. It provides the module, document and element text for each problem
 * location and selects the unit in the project explorer on GoTo. Every constructor rejects null
 * and only sets Unit.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using System.Text;

namespace Zenranix.Modeler.Common;

public class ProjectLocation : ILocation
{
    /// <summary>
    /// Resolved on the first GoTo call and reused after that.
    /// </summary>
    private IProjectExplorerManager projectExplorerManager;

    public ProjectLocation(IProject project)
    {
        Validate.ArgumentNotNull(project, nameof(project));

        Unit = project;
    }

    public ProjectLocation(IFolder folderBase)
    {
        Validate.ArgumentNotNull(folderBase, nameof(folderBase));

        Unit = folderBase;
    }

    public ProjectLocation(IDocument document)
    {
        Validate.ArgumentNotNull(document, nameof(document));

        Unit = document;
    }
    
    public ProjectLocation(IStorageUnit unit)
    {
        Validate.ArgumentNotNull(unit, nameof(unit));

        Unit = unit;
    }

    public IStorageUnit Unit { get; }

    public override string ToString() => Unit.TypeAndName(includeIdentifier: true);

    public void GoTo()
    {
        projectExplorerManager ??= ServiceLocator.ObsoleteResolve<IProjectExplorerManager>();
        projectExplorerManager.SelectElement(Unit);
    }

    public string GetModuleText() => GetModule()?.Name ?? "-";

    /// <summary>
    /// Only folder bases and documents have a module here. Any other unit, such as a project, gives
    /// null, which GetModuleText shows as "-".
    /// </summary>
    public IModule GetModule() => Unit switch {
        FolderBase folderBase => folderBase.GetModule(),
        IDocument obj => obj.GetModule(),
        _ => null
    };

    /// <summary>
    /// A folder shows its type and name with identifier, and a document shows its type plus its
    /// quoted name when it is a NamedDocument. Any other unit, such as a project, leaves the
    /// builder empty and shows "-".
    /// </summary>
    public string GetDocumentText()
    {
        var builder = new StringBuilder();
        if (Unit is Folder)
        {
            builder.Append(Unit.TypeAndName(includeIdentifier: true));
        }
        else if (Unit is IDocument)
        {
            builder.Append(Unit.Type());

            if (Unit is NamedDocument namedDocument)
            {
                builder.Append(" '").Append(namedDocument.Name).Append("'");
            }
        }

        if (builder.Length == 0)
        {
            builder.Append("-");
        }

        return builder.ToString();
    }

    /// <summary>
    /// A unit location never has an element.
    /// </summary>
    public string GetElementText() => "-";

    /// <summary>
    /// A unit without a module counts as not from the app store.
    /// </summary>
    public bool FromAppStore => Unit.GetModule()?.FromAppStore ?? false;
}
