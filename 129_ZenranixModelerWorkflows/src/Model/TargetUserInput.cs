/*
 * Abstract base for target-user input settings, whose container is typed only as IDocumentObject.
 */
namespace Zenranix.Modeler.Workflows.Model;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

[ModelClass("Workflows", "TargetUserInput", SdkName = "Workflows$TargetUserInput")]
public abstract class TargetUserInput : DocumentObject<IDocumentObject>
{
	protected TargetUserInput(IDocumentObject container) : base(container) { }
}
