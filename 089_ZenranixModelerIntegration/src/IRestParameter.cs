using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// A parameter of a consumed REST call: the base URL parameter of the service, an operation
    /// parameter or a query parameter. Names are compared without regard to case.
    /// </summary>
    public interface IRestParameter : IIdentifiable
    {
        string Name { get; }
    }
}
