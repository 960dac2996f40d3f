/*
 * Collects reachable forms like its base but skips MicroflowCall objects entirely, so neither
 * their target microflow nor their children are walked.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.WebUI.Export.Visitors
{
    internal class NativeFormsVisitor : ReachableFormsVisitor
    {
        protected override bool ShouldProcess(IDocumentObject obj)
        {
            return !(obj is MicroflowCall) && base.ShouldProcess(obj);
        }
    }
}
