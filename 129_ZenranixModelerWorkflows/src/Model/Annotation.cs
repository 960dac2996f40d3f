/*
 * Free-text note attached to an annotatable workflow element, which is its container. The
 * description sits in an UndoAware string that starts empty and is kept with Exported retention.
 * GetWorkflow forwards to the container, so an annotation reports the workflow of the element it
 * annotates.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Workflows.Model;

[UINameAttribute("Annotation")]
[ModelClass("Workflows", "Annotation", SdkName = "Workflows$Annotation")]
public sealed class Annotation : DocumentObject<IAnnotatableWorkflowElement>, IWorkflowElement, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement
{
	public const string DEFAULT_DESCRIPTION = "";

	private readonly UndoAware<string> _description;

	public Workflow GetWorkflow()
	{
		return base.Container.GetWorkflow();
	}

	public Annotation(IAnnotatableWorkflowElement container)
		: base(container)
	{
		_description = new UndoAware<string>(this, "");
	}

	[ModelProperty("Description", RetentionType.Exported, SdkName = "description")]
	public string Description
	{
		get
		{
			return _description.Value;
		}
		set
		{
			_description.Value = value;
		}
	}
}
