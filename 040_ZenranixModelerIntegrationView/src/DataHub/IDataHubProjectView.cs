/*
 * A Data Hub project control exposing a single UpdateServices operation.
 */
using Zenranix.Modeler.Controls;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    public interface IDataHubProjectView : IControl
    {
        void UpdateServices();
    }
}
