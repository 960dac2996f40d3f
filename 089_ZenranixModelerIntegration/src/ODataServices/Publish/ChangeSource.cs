/*
 * Change mode that writes changes back to the entity's source. Its check asks the owning set
 * whether this is supported and reports the returned error message only when the result failed.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.ODataServices.Publish;

[ModelClass("ODataPublish", "ChangeSource", IndependentProperties = true, SdkName = "ODataPublish$ChangeSource")]
public sealed class ChangeSource : ChangeMode
{
    internal override void Check(IProblems problems, ChangeMode.Capability capability)
    {
        Result supportsChangeSource = this.Container.SupportsChangeSource;
        if (!supportsChangeSource.Failed)
        {
            return;
        }

        problems.AddError(ProblemDescriptions.CE6589__CANNOT_WRITE_TO_SOURCE(supportsChangeSource.ErrorMessage)).At(this);
    }

    public ChangeSource(EntitySet container)
      : base(container)
    {
    }
}
