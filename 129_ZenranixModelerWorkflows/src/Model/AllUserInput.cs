/*
 * Target-user input that adds no state or behavior to TargetUserInput; only its type and UI name
 * set it apart.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Workflows.Model;

[UINameAttribute("All target users")]
[ModelClass("Workflows", "AllUserInput", SdkName = "Workflows$AllUserInput")]
public sealed class AllUserInput : TargetUserInput
{
	public AllUserInput(IDocumentObject container)
		: base(container)
	{
	}
}
