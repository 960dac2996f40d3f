using System.Linq;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.Capabilities;

/// <summary>
/// IEntityCapabilities wrapper for System module entities
/// </summary>
internal class SystemModuleEntityCapabilities : WrappedEntityCapabilities
{
    /// <summary>
    /// The entity's name is checked against the specialization whitelist. Every other capability
    /// passes through to the wrapped set unchanged.
    /// </summary>
    private readonly IEntity container;

    /// <summary>
    /// Creates a new instance of system module entity capabilities
    /// </summary>
    internal SystemModuleEntityCapabilities(IEntityCapabilities wrappedCapabilities, IEntity container) : base(wrappedCapabilities)
    {
        this.container = container;
    }

    /// <summary>
    /// Can other entities specialize given entity?
    /// For System module this is only allowed for particular system entities.
    /// </summary>
    public override bool CanHaveSpecialization => SystemModule.SpecializationWhiteList.Contains(container.Name);
}
