/*
 * Abstract base for events attached to a boundary-event container; each owns a Flow, a caption, an
 * optional Annotation and a GUID made at construction. Check validates interrupting events only,
 * requiring their attached flow to end, and picks the error by whether some enclosing container is
 * a non-linear path. Moving left or right defers to the container, which holds the ordered
 * BoundaryEvents list.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.ModelSDK.Structures;

namespace Zenranix.Modeler.Workflows.Model;

[SelectableElement]
[ModelClass("Workflows", "BoundaryEvent", SdkName = "Workflows$BoundaryEvent")]
public abstract class BoundaryEvent : DocumentObject<IBoundaryEventContainer>, IMoveLeftRight, IWorkflowElement, IDocumentObject, IUndoManagerProvider, IStorageObject, IHelpPageNameProvider, IHasContext, IElement, IAnnotatableWorkflowElement, IHasPersistentId
{
	public const string DEFAULT_CAPTION = "";

	/// <summary>
	/// Plain field, not UndoAware like the others; each new event gets a fresh GUID and the setter
	/// overwrites it as given.
	/// </summary>
	private System.Guid persistentId;

	private readonly UndoAware<Flow> _flow;

	private readonly UndoAware<string> _caption;

	private readonly UndoAware<Annotation> _annotation;

	public abstract string GetNamePrefix();

	public Workflow GetWorkflow()
	{
		return base.Container.GetWorkflow();
	}

	internal virtual void Check(IProblems problems)
	{
		if (WorkflowBoundaryEventHelpers.IsInterruptingBoundaryEvent(this))
		{
			CheckInterruptingBoundaryEvent(problems);
		}
	}

	internal void CheckInterruptingBoundaryEvent(IProblems problems)
	{
		CheckIsEnded(problems);
	}

	internal void CheckIsEnded(IProblems problems)
	{
		if (WorkflowUtils.IsEnded(Flow))
		{
			return;
		}
		// Takes the first container in the chain that is a non-linear path: inside one, the error
		// names that path; otherwise it asks for an ending activity.
		IDocumentObject firstOrDefault = base.Container.GetAllContainers().FirstOrDefault(WorkflowUtils.IsNonLinearPath);
		if (firstOrDefault != null)
		{
			// Falls back to a generic label when the path has no description.
			LocalizableString pathName = WorkflowUtils.GetPathDescription(firstOrDefault) ?? Localizations.I18n("Workflow element");
			problems.AddError(ProblemDescriptions.CE6666__INTERRUPTING_BOUNDARY_MISSING_JUMP_ACTIVITY(pathName)).At(this);
		}
		else
		{
			problems.AddError(ProblemDescriptions.CE6665__INTERRUPTING_BOUNDARY_MISSING_ENDING_ACTIVITY).At(this);
		}
	}

	[UINamePropertyAttribute]
	public virtual string UIName => Caption;

	public override string ToString()
	{
		return UIName;
	}

	public bool CanMoveLeft()
	{
		// IndexOf returns -1 when the event is absent, so that case also reports false; the first
		// event, at index 0, cannot move left.
		return base.Container.BoundaryEvents.IndexOf(this) > 0;
	}

	public bool CanMoveRight()
	{
		// With three events, index 2 is not below 3 - 1, so the last one cannot move right.
		return base.Container.BoundaryEvents.IndexOf(this) < base.Container.BoundaryEvents.Count - 1;
	}

	public void MoveLeft()
	{
		base.Container.MoveBoundaryEventLeft(this);
	}

	public void MoveRight()
	{
		base.Container.MoveBoundaryEventRight(this);
	}

	protected BoundaryEvent(IBoundaryEventContainer container)
		: base(container)
	{
		persistentId = System.Guid.NewGuid();
		_flow = new UndoAware<Flow>(this, new Flow(this));
		_caption = new UndoAware<string>(this, "");
		_annotation = new UndoAware<Annotation>(this);
	}

	[ModelProperty("PersistentId", RetentionType.Identifier, SdkName = "persistentId", IsIdentifier = true)]
	public System.Guid PersistentId
	{
		get
		{
			return persistentId;
		}
		set
		{
			persistentId = value;
		}
	}

	[ModelProperty("Flow", RetentionType.Identifier, SdkName = "flow", IsPublic = true)]
	public Flow Flow
	{
		get
		{
			return _flow.Value;
		}
		set
		{
			// A boundary event always has a flow; the new one is reparented to this event after
			// being stored.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			_flow.Value = value;
			value.Container = this;
		}
	}

	[ModelProperty("Caption", RetentionType.Identifier, SdkName = "caption", IsPublic = true)]
	public string Caption
	{
		get
		{
			return _caption.Value;
		}
		set
		{
			_caption.Value = value;
		}
	}

	[ModelProperty("Annotation", RetentionType.Exported, SdkName = "annotation", Optional = true)]
	public Annotation Annotation
	{
		get
		{
			return _annotation.Value;
		}
		set
		{
			_annotation.Value = value;
			// Null clears the optional annotation; only a non-null one is reparented.
			if (value != null)
			{
				value.Container = this;
			}
		}
	}

	public override string GetHelpPageName()
	{
		return "workflow-boundary-events";
	}
}
