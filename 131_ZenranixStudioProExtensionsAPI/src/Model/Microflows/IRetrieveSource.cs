/*
 * Declares an element type that adds no members to IElement.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

public interface IRetrieveSource : IElement
{
}
