/*
 * GUI-side base class whose overridable hooks for initialization, project opening with its model,
 * and project closing do nothing by default.
 */
using Zenranix.Modeler.Extension.Model;

namespace Zenranix.Modeler.Extension.Interactive;

public abstract class ExtensionGuiBase
{
    public virtual void Initialize()
    {
    }

    public virtual void ProjectOpened(IModel model)
    {
    }

    public virtual void ProjectClosed()
    {
    }
}
