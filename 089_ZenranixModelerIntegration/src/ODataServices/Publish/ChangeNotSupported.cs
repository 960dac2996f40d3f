/*
 * Change mode for an entity set that takes no changes; it keeps the inherited empty check.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "ChangeNotSupported", IndependentProperties = true, SdkName = "ODataPublish$ChangeNotSupported")]
public sealed class ChangeNotSupported : ChangeMode
{
    public ChangeNotSupported(EntitySet container)
      : base(container)
    {
    }
}
