using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.Model;

/// <summary>
/// A dependency of a model on some part of the model, based on specific criteria.
/// </summary>
public abstract record ModelDependency(
    /// <summary>
    /// The unit of the model that we are dependent on.
    /// </summary>
    IStorageUnit Unit,
    /// <summary>
    /// Whether we are dependent on the entire model unit (<tt>false</tt>), or only on the public properties of
    /// the model unit (<tt>true</tt>).
    /// </summary>
    bool OnlyPublic
)
{
    /// <summary>
    /// Create a dependency on an entire model unit.
    /// </summary>
    public static ModelDependency Full(IStorageUnit unit) => new ModelUnitDependency(unit, false);
    
    /// <summary>
    /// Create a dependency on the interface of a model unit.
    /// </summary>
    public static ModelDependency Interface(IStorageUnit unit) => new ModelUnitDependency(unit, true);

    /// <summary>
    /// Create a dependency on specific objects in a model unit.
    /// </summary>
    /// <param name="unit">The model unit</param>
    /// <param name="onlyPublic">Whether to only include public properties</param>
    /// <param name="includedObjects">
    /// Which objects to initially include in the dependency.
    /// New objects that are added using <tt>WithObjects(...)</tt> and <tt>WithAllObjects()</tt> are also included in
    /// this dependency set.
    /// </param>
    public static ModelDependency Partial(
        IStorageUnit unit,
        bool onlyPublic,
        IEnumerable<IStorageObject>? includedObjects = null
    ) => new PartialModelUnitDependency(unit, onlyPublic, includedObjects?.ToSet() ?? new());

    /// <summary>
    /// Create a new dependency that is also dependent on a set of specific objects in the model.
    /// </summary>
    public abstract ModelDependency WithObjects(IEnumerable<IStorageObject> storageObjects);

    /// <summary>
    /// Create a new dependency that is also dependent on all objects in the model.
    /// </summary>
    public abstract ModelDependency WithAllObjects();
    
    /// <summary>
    /// Create a new dependency that is also dependent on all properties on all objects in the model.
    /// </summary>
    public abstract ModelDependency WithAllProperties();
    
    /// <summary>
    /// Returns whether the dependency applies to the given storage object.
    /// </summary>
    public abstract bool MatchObject(IStorageObject storageObject);
    
    /// <summary>
    /// Returns whether the dependency applies to the given storage property.
    /// </summary>
    public bool MatchProperty(ICachedProperty property)
        => !OnlyPublic || property.Attribute.IsPublic && property.ElementType != typeof(byte[]);

    /// <summary>
    /// Returns the default dependencies for all models in a certain project.
    /// </summary>
    /// <param name="project">The project</param>
    /// <param name="includedSettingsParts">
    /// The set of included settings parts. If null, the entire settings file will be included
    /// as a dependency.
    /// </param>
    public static IEnumerable<ModelDependency> GetDefaultDependencies(
        IProject project,
        IEnumerable<IProjectSettingsPart>? includedSettingsParts = null
    ) => [
        Full(project),
        // Other external modeler editors are unlikely to depend on everything in settings, so we by
        // default depend on a more limited subset of settings
        includedSettingsParts is null ? Full(project.Settings) : Partial(project.Settings, false, includedSettingsParts),
        // We don't know how automatically refactored text may be used - for example, the texts may be passed on to
        // menus, captions, empty messages, or just be used as plain strings. Let's just depend on all texts!
        Full(project.SystemTextCollection)
    ];
}
