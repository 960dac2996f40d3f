/*
 * Declares a model structure type that adds no members of its own.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.UntypedModel;

public interface IModelElement : IModelStructure
{
}
