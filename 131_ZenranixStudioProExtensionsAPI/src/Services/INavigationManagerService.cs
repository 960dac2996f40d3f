/*
 * Declares filling a model's web navigation with pages, each paired with its menu caption.
 */
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Pages;

namespace Zenranix.StudioPro.ExtensionsAPI.Services;

public interface INavigationManagerService
{
    void PopulateWebNavigationWith(IModel model, params (string MenuCaption, IPage Page)[] pages);
}
