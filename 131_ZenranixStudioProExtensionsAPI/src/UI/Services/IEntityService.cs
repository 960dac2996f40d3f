using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// High-level operations on the IEntity object, which is present in the domain model.
/// </summary>
public interface IEntityService
{
    /// <summary>
    /// Returns whether the entity form was opened.
    /// </summary>
    bool OpenEntityForm(IEntity entity);
}
