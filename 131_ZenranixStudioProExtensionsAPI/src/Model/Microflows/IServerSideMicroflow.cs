/*
 * Declares a kind of IMicroflowBase that adds no members of its own.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

public interface IServerSideMicroflow : IMicroflowBase
{
}
