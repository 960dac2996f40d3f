using System.Threading.Tasks;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Analytics.ApplicationEvents
{
    /// <summary>
    /// Implementations are expected to log failures rather than throw to the caller.
    /// </summary>
    public interface IApplicationEventRegistry
    {
        Task Register(IApplicationEvent applicationEvent);
        Task RegisterMicroflowObjectDeleted(string id);
        Task RegisterMicroflowObjectCreated(IMicroflowObject microflowObject);
    }
}
