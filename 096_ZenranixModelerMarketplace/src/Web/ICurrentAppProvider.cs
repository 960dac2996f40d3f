/*
 * Returns the IModel that callers treat as the current app.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.Modeler.Marketplace.Web;

internal interface ICurrentAppProvider
{
    IModel GetCurrentApp();
}
