/*
 * Declares an interface with no members, serving only as a type.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

public interface IAggregateListFunction
{
}
