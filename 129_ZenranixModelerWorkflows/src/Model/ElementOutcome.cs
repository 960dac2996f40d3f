using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Workflows.MicroflowActions;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.WebUI.Forms;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.Workflows.Model
{
	/// <summary>
	/// A base object for single and multi outcomes.
	/// </summary>
	[SelectableElement]
	[ModelClass("Workflows", "Outcome", SdkName = "Workflows$Outcome")]
	public abstract class Outcome : DocumentObject<WorkflowActivity>, IMoveLeftRight, IWorkflowElement, IHasPersistentId
	{
		private Guid persistentId;

		private readonly UndoAware<Flow> _flow;

		/// <summary>
		/// Indicates whether the current outcome's position in the list of outcomes can be changed.
		/// </summary>
		/// <returns>True if the outcome position can be changed, false otherwise.</returns>
		public abstract bool CanMoveLeft();

		/// <summary>
		/// Indicates whether the current outcome's position in the list of outcomes can be changed.
		/// </summary>
		/// <returns>True if the outcome position can be changed, false otherwise.</returns>
		public abstract bool CanMoveRight();

		/// <summary>
		/// Moves the outcome one position in the list of outcomes.
		/// </summary>
		public abstract void MoveLeft();

		/// <summary>
		/// Moves the outcome one position in the list of outcomes.
		/// </summary>
		public abstract void MoveRight();

		/// <summary>
		/// The persistent identifier of this object. It never changes.
		/// </summary>
		[ModelProperty("PersistentId", SdkName = "persistentId", IsIdentifier = true)]
		public Guid PersistentId
		{
			// Generated once in the constructor; the setter exists so loading can restore the
			// stored id, which stays stable for the outcome's lifetime.
			get { return persistentId; }
			set { persistentId = value; }
		}

		/// <summary>
		/// Gets the container workflow document object for this object.
		/// </summary>
		/// <returns>The container workflows object.</returns>
		public Workflow GetWorkflow()
		{
			return Container.GetWorkflow();
		}

		/// <summary>
		/// Gets the Flow object that belongs to this outcome.
		/// </summary>
		[ModelProperty("Flow", SdkName = "flow", IsPublic = true)]
		public Flow Flow
		{
			get { return _flow.Value; }
			set
			{
				if (value == null)
				{
					// Every outcome must always own a Flow; the constructor supplies an empty one.
					throw new ArgumentNullException("value");
				}
				_flow.Value = value;
				// Re-parents the flow so it points back at this outcome, keeping ownership in both
				// directions.
				value.Container = this;
			}
		}

		internal virtual void Check(IProblems problems)
		{
			// Checking the outcome means checking the path it leads into.
			Flow.Check(problems);
		}

		protected Outcome(WorkflowActivity container) : base(container)
		{
			// A fresh id per new outcome; copies made through this constructor never share an id.
			persistentId = Guid.NewGuid();
			// The false flag is passed to UndoAware with the initial empty Flow; its meaning is
			// set by UndoAware.
			_flow = new UndoAware<Flow>(this, new Flow(this), false);
		}

        public override string GetHelpPageName()
        {
            return "workflows";
        }

	}

	[ModelClass("Workflows", "PageParameterMapping", SdkName = "Workflows$PageParameterMapping")]
	public sealed class PageParameterMapping : DocumentObject<IDocumentObject>, IHasUsages
	{
		private readonly UndoAware<PageParameterIdentifier> _parameterId;

		private readonly UndoAware<MicroflowExpression> _expression;

		/// <summary>
		/// Gets the parameter to which the parameter expresion is bound. This value can be null if the
		/// bound parameter is no longer present on the page reference anymore.
		/// </summary>
		public Option<PageParameter> Parameter
		{
			// Wraps a failed resolve as no value, for example when the page no longer has the
			// bound parameter.
			get { return Option.From(ParameterId.Resolve(this)); }
		}

		public PageParameterMapping(IDocumentObject container) : base(container)
		{
			// Starts null even though the setter rejects null, so ParameterId is unset until a
			// caller assigns it.
			_parameterId = new UndoAware<PageParameterIdentifier>(this, null);
			_expression = new UndoAware<MicroflowExpression>(this, null);
		}

		/// <summary>
		/// Gets or sets the parameter id
		/// </summary>
		[ModelProperty("Parameter", SdkName = "parameter")]
		public PageParameterIdentifier ParameterId
		{
			get { return _parameterId.Value; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_parameterId.Value = value;
			}
		}

		/// <summary>
		/// Gets or sets the expression used on the page parameter this object refers to.
		/// </summary>
		[ModelProperty("Expression", SdkName = "expression", Optional = true)]
		public MicroflowExpression Expression
		{
			get { return _expression.Value; }
			set { _expression.Value = value; }
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// The parameter usage is required, so a missing target parameter is tracked as a
			// usage.
			addUsage.Invoke(this, ParameterId, "Parameter");
			if (Expression != null)
			{
				Expression.CollectUsages(this, new UsagesInfo(addUsage), "Expression");
			}
		}
	}

	[ModelClass("Workflows", "PageReference", SdkName = "Workflows$PageReference")]
	public sealed class PageReference : DocumentObject<IWorkflowElement>
	{
		private readonly UndoAware<PageIdentifier> _pageId;
		
		/// <summary>
		/// The usage is reported against origin and propertyName, not this object, so it shows on
		/// the element that holds the reference.
		/// </summary>
		public void CollectUsages(AddUsageCallback addUsage, IDocumentObject origin, string propertyName)
		{
			addUsage.Invoke(origin, PageId, propertyName);
		}

		[ModelProperty("Page", SdkName = "page", IsPublic = true, Optional = true)]
		public PageIdentifier PageId
		{
			get { return _pageId.Value; }
			set { _pageId.Value = value; }
		}

		[ModelProperty("Parameters", RetentionType.Derived, SdkName = "parameters")]
		private IList<PageParameterMapping> Parameters
		{
			get { return GetParameters(); }
		}

		/// <summary>
		/// Parameters are derived, not stored: rebuilt from the page each time they are read.
		/// </summary>
		private IList<PageParameterMapping> GetParameters()
		{
			// Wrapped in JustDo because new mapping objects are created while merely reading the
			// property.
			return UndoManager.JustDo(this, () =>
			{
				Page page = PageId?.Resolve(this);
				if (page == null)
				{
					// No page set, or the page cannot be resolved: no mappings, not an error.
					return new List<PageParameterMapping>();
				}
				IList<PageParameter> parameters = page.Parameters;
				IEntity parameterEntity = Container.GetWorkflow().ParameterEntity.Value;
				var userTaskEntity = WorkflowDataTypes.UserTask.EntityId;
				var workflowEntity = WorkflowDataTypes.Workflow.EntityId;
				// FirstOrDefault takes the first page parameter that accepts the type, so a page
				// with two such parameters maps only the first one.
				PageParameter userTaskParameter = parameters.FirstOrDefault(x => DataType.Object(userTaskEntity).CanBeUsedAs(this, x.Type));
				PageParameter parameterEntityParameter = parameters.FirstOrDefault(x => DataType.Object(parameterEntity).CanBeUsedAs(this, x.Type));
				PageParameter workflowParameter = parameters.FirstOrDefault(x => DataType.Object(workflowEntity).CanBeUsedAs(this, x.Type));
				var result = new List<PageParameterMapping>();
				// The task mapping only applies when the container is a user task; other elements
				// skip it even when the page has a matching parameter.
				if (userTaskParameter != null && Container is UserTaskActivity)
				{
					result.Add(new PageParameterMapping(this)
					{
						ParameterId = (PageParameterIdentifier)userTaskParameter.Identifier,
						Expression = MicroflowExpression.FromString("$CurrentTask")
					});
				}
				if (parameterEntityParameter != null)
				{
					result.Add(new PageParameterMapping(this)
					{
						ParameterId = (PageParameterIdentifier)parameterEntityParameter.Identifier,
						Expression = MicroflowExpression.FromString("$WorkflowContext")
					});
				}
				if (workflowParameter != null)
				{
					result.Add(new PageParameterMapping(this)
					{
						ParameterId = (PageParameterIdentifier)workflowParameter.Identifier,
						Expression = MicroflowExpression.FromString("$WorkflowInstance")
					});
				}
				return result;
			});
		}

		[ModelProperty("Location", RetentionType.Derived, SdkName = "location")]
		private FormLocation Location
		{
			get { return GetLocation(); }
		}

		private FormLocation GetLocation()
		{
			// Any missing link in the chain (no page, no layout) gives the content location.
			LayoutType? layoutType = PageId?.Resolve(this)?.LayoutCall?.Layout?.LayoutType;
			switch (layoutType)
			{
				case LayoutType.Popup:
					return FormLocation.Popup;
				case LayoutType.ModalPopup:
					return FormLocation.ModalPopup;
			}
			return FormLocation.Content;
		}

		public PageReference(IWorkflowElement container) : base(container)
		{
			_pageId = new UndoAware<PageIdentifier>(this, null);
		}
	}
}
