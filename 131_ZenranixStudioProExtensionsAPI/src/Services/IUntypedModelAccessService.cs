using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.UntypedModel;

namespace Zenranix.StudioPro.ExtensionsAPI.Services;

/// <summary>
/// Allows you to read untyped properties of objects in the mpr model. (Objects not exposed through the Extension API.)
/// </summary>
public interface IUntypedModelAccessService
{
    /// <summary>
    /// Gives access to model objects through an untyped root, for objects the typed model does not
    /// expose.
    /// </summary>
    IModelRoot GetUntypedModel(IModel model);
}
