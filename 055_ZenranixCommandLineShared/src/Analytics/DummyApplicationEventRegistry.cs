using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using System.Threading.Tasks;

namespace Zenranix.CommandLine.Shared.Analytics
{
  // Since this assembly is also built as a Zenranix Service, a listener for analytics events gets inadvertently defined
  // This Dummy listener is defined as a workaround, so analytics events can never get registered in pure CLI mode
  [Service]
  public class DummyApplicationEventRegistry : IApplicationEventRegistry
  {
    /// <summary>
    /// Every event is dropped without a check, so a null or repeated event is ignored just like any
    /// other.
    /// </summary>
    public void Register(IApplicationEvent applicationEvent)
    {
    }

    public Task FlushAsync()
    {
      // Flushing completes at once, since nothing is ever queued.
      return Task.CompletedTask;
    }
  }
}
