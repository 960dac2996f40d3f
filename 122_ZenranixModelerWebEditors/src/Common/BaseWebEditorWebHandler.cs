using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.WebEditors.Common;

/// <summary>
/// Base of the web editors' REST handlers (written from its caller, ModelWebHandler): it splits the
/// path below Prefix into segments and hands them, with the open project, to HandleRequest.
/// Without an open project there is nothing to serve and the answer is 503.
/// </summary>
public abstract class BaseWebEditorWebHandler(
    IProjectManager projectManager,
    IMergingDocumentsManager mergingDocumentsManager,
    IFileSystem fileSystem) : BaseModelerWebServerHandler
{
    protected IProjectManager ProjectManager { get; } = projectManager;
    protected IMergingDocumentsManager MergingDocumentsManager { get; } = mergingDocumentsManager;
    protected IFileSystem FileSystem { get; } = fileSystem;

    protected abstract Task HandleRequest(IProject project, WebEditorRequest request);

    /// <summary>
    /// The unit with this id: the copy being merged when there is one, unless useMainUnit asks
    /// for the project's own unit. Null when neither exists.
    /// </summary>
    protected IStorageUnit? GetMergingOrStorageUnit(IProject project, Guid unitId, bool useMainUnit)
    {
        if (!useMainUnit && MergingDocumentsManager.TryGetDocument(unitId, out var mergingDocument))
        {
            return mergingDocument;
        }
        return project.GetAllStorageObjects<IStorageUnit>().FirstOrDefault(unit => unit.ID == unitId);
    }

    /// <summary>
    /// As GetMergingOrStorageUnit, for the units that are documents.
    /// </summary>
    protected IDocument? GetMergingOrProjectDocument(IProject project, Guid unitId, bool useMainUnit)
    {
        return GetMergingOrStorageUnit(project, unitId, useMainUnit) as IDocument;
    }

    /// <summary>
    /// The element elementId inside the unit unitId (see GetMergingOrStorageUnit), or null.
    /// </summary>
    protected IStorageObject? GetObject(IProject project, Guid unitId, Guid elementId, bool useMainUnit)
    {
        return GetMergingOrStorageUnit(project, unitId, useMainUnit)?
            .GetAllStorageObjects<IStorageObject>()
            .FirstOrDefault(storageObject => storageObject.ID == elementId);
    }

    public override Task HandleAsync(HttpListenerRequest request, HttpListenerResponse response, CancellationToken ct = default)
    {
        var project = ProjectManager.Project;
        if (project == null)
        {
            response.StatusCode = (int)HttpStatusCode.ServiceUnavailable;
            return Task.CompletedTask;
        }

        return HandleRequest(project, new WebEditorRequest(GetSegments(request), request, response, ct));
    }
}
