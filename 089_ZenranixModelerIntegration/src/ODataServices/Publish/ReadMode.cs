/*
 * Abstract base for an entity set's read mode. Check reports nothing unless a subclass overrides
 * it.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "ReadMode", SdkName = "ODataPublish$ReadMode", IndependentProperties = true)]
public abstract class ReadMode : DocumentObject<EntitySet>
{
    public virtual void Check(IProblems problems)
    {
    }

    protected ReadMode(EntitySet container) : base(container)
    {
    }
}
