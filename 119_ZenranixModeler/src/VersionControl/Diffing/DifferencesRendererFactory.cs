/*
 * Builds differences renderers that compare one storage unit across two project files. The
 * one-argument Create takes the open project's file as the new side and asks the base file cache
 * for the matching base copy as the old side. It then passes both paths to the three-argument
 * overload. That overload loads the unit by ID from each file and hands both versions, the shared
 * pipeline and the unit's container to a new renderer.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DiffLib;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing;

[Service]
class DifferencesRendererFactory : IDifferencesRendererFactory
{
    private readonly IProjectManager projectManager;
    private readonly IBaseFileCacheManager baseFileCacheManager;
    private readonly IDifferencesRendererPipeline pipeline;
    private readonly IModelerSettingsManager modelerSettingsManager;
    private readonly IMprRepository mprRepository;

    public DifferencesRendererFactory(IProjectManager projectManager, IBaseFileCacheManager baseFileCacheManager, IDifferencesRendererPipeline pipeline, IModelerSettingsManager modelerSettingsManager, IMprRepository mprRepository)
    {
        this.projectManager = projectManager;
        this.baseFileCacheManager = baseFileCacheManager;
        this.pipeline = pipeline;
        this.modelerSettingsManager = modelerSettingsManager;
        this.mprRepository = mprRepository;
    }
            
    public IDifferencesRenderer Create(IStorageUnit storageUnit)
    {
        // The renderer compares against the currently open project, so this overload depends on a
        // project being loaded.
        var currentFilePath = projectManager.Project.ThrowIfNull().FilePath;
        var baseFilePath = baseFileCacheManager.GetBaseFilePath(currentFilePath);

        return Create(storageUnit, baseFilePath, currentFilePath);
    }
    public IDifferencesRenderer Create(IStorageUnit storageUnit, string baseFilePath, string newFilePath)
    {
        // The same unit ID is looked up in both files: the base file gives the "from" side and the
        // new file gives the "to" side, so swapping the arguments reverses the diff.
        var fromUnit = mprRepository.LoadUnit(baseFilePath, storageUnit.ID);
        var toUnit = mprRepository.LoadUnit(newFilePath, storageUnit.ID);

        return new DifferencesRenderer(pipeline, fromUnit, toUnit, storageUnit.StorageContainer);
    }
}
