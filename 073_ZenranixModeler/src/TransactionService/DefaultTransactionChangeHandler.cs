/*
 * Applies the effects of a finished model transaction. SyncChanges writes saved and deleted
 * storage units straight to the project's database when the application runs headless. Otherwise
 * it sends them through a storage UI resolved from the container. The three Handle methods pass
 * structure, document-content and project-file change notifications on to the project or the
 * project manager. ModelTransaction.Commit calls SyncChanges and then
 * HandleProjectStructureChanged only when units were marked, and it calls HandleProjectFileChanged
 * in every case.
 */
using System.Collections.Generic;

using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.TransactionService;

[Service]
internal class DefaultTransactionChangeHandler : ITransactionChangeHandler
{
    private readonly IDatabaseManager databaseManager;

    private readonly Core.Gui.IApplicationRunModeProvider applicationRunModeProvider;

    private readonly IContainer container;

    private readonly IProjectManager projectManager;

    /// <summary>
    /// All four collaborators arrive by constructor injection, because the class is registered as a
    /// service and built by the container.
    /// </summary>
    public DefaultTransactionChangeHandler(IDatabaseManager databaseManager, Core.Gui.IApplicationRunModeProvider applicationRunModeProvider, IContainer container, IProjectManager projectManager)
    {
        this.databaseManager = databaseManager;
        this.applicationRunModeProvider = applicationRunModeProvider;
        this.container = container;
        this.projectManager = projectManager;
    }

    public void SyncChanges(IProject project, IEnumerable<IStorageUnit> unitsToSave, IEnumerable<IStorageUnit> unitsToDelete)
    {
        // In headless mode, saves and deletes go straight to the project's database inside one Do call.
        if (this.applicationRunModeProvider.IsHeadless())
        {
            // Every save and delete for the project happens inside this one callback, against the
            // database that Do opens for the project's file path.
            this.databaseManager.Do(project.FilePath, database =>
            {
                unitsToSave.ForEach(unit => database.Save(unit, null, null));
                unitsToDelete.ForEach(unit => database.Delete(unit));
            });
        }
        else
        {
            // The storage UI is resolved from the container on each call rather than held in a
            // field; every unit in the call shares one silent progress object.
            Operations.IStorageUI storageUI = this.container.Resolve<IStorageUI>();
            SilentProgressInfo progressInfo = new SilentProgressInfo();
            // Both branches issue all saves before any deletes.
            unitsToSave.ForEach(unit => storageUI.SaveUnit(project, unit, progressInfo, false));
            unitsToDelete.ForEach(unit => storageUI.DeleteUnit(project, unit, progressInfo));
        }
    }

    public void HandleProjectStructureChanged(IProject project)
    {
        // The notification carries null as its only argument, so no specific sender or detail is
        // passed on.
        project.RaiseStructureChanged(null);
    }

    public void HandleDocumentsContentsChanged(IProject project, IEnumerable<IDocument> documents)
    {
        // Passes the given documents through unchanged, with false and null as the remaining
        // arguments.
        project.RaiseDocumentContentsChanged(documents, false, null);
    }

    public void HandleProjectFileChanged()
    {
        // Passes an empty document array, so the notification names no specific documents.
        this.projectManager.RaiseProjectFileChanged(new IDocument[] { }, null);
    }
}
