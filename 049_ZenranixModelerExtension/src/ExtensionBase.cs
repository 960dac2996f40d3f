/*
 * Base class with do-nothing virtual hooks for initialization and for an opened project's model.
 */
using Zenranix.Modeler.Extension.Model;

namespace Zenranix.Modeler.Extension;

public abstract class ExtensionBase
{
    public virtual void Initialize()
    {
    }

    public virtual void ProjectOpened(IModel model)
    {
    }
}
