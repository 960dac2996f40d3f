/*
 * Contract for running an app import together with its dialogs; returns true on success.
 */
using Zenranix.Modeler.AppStoreConnector;

namespace Zenranix.Modeler.Core.View.AppStore
{
    public interface IAppStoreAppImporterUI
    {
        bool ImportAppStoreApp(HandlerInfo info);
    }
}
