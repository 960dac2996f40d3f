using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.ModelSDK.Client;
using EventHandler = Zenranix.Modeler.DomainModels.EventHandler;
using Zenranix.Modeler.Controls.Tree;
using Node = Zenranix.Modeler.Controls.Tree.Node;

namespace Zenranix.Modeler.Microflows.Actions;

/// <summary>
/// Base for every action placed in an action activity; the activity is the container and supplies
/// scope variables, the flow and outgoing sequence flows.
/// </summary>
[ModelClass("Microflows", "MicroflowAction")]
public abstract class MicroflowAction : DocumentObject<ActionActivity>, IMicroflowAction
{
	/// <summary>
	/// Resolved on first use rather than in the constructor, so an action can be built before the
	/// icon manager is asked for.
	/// </summary>
	private readonly Lazy<IIconManager> iconManager =
		new Lazy<IIconManager>(() => Utility.DIContainer.ServiceLocator.Resolve<IIconManager>());

	private readonly UndoAware<ErrorHandlingType> _errorHandlingType;

	private Lazy<IEnumerable<EventHandler>>? applicableEventHandlers;

	#region Constructor
	protected MicroflowAction(ActionActivity container)
		: base(container)
	{
		// Starts as Rollback; OnPostInsert corrects it when the enclosing document does not allow
		// Rollback.
		_errorHandlingType =
			new UndoAware<ErrorHandlingType>(this, ErrorHandlingType.Rollback, false);

		// Must run before any access to ApplicableEventHandlers, whose getter dereferences the
		// lazy without a null check.
		ResetApplicableEventHandlers();
	}
	#endregion

	#region Public
	public virtual string GetCaption()
	{
		return Description.Type(GetType());
	}

	public virtual SupportedPlatform SupportedPlatform => SupportedPlatform.All;

	/// <summary>
	/// Returns the icon to use in the treeview, in the new actions flyout, ...
	/// </summary>
	public virtual Image Image => iconManager.Value.GetLegacyIcon(GetType(), IconSize.Normal);

	/// <summary>
	/// Returns the icon to use in the microflow editor
	/// </summary>
	public virtual Image ImageForEditor => iconManager.Value.GetLegacyIcon(GetType(), IconSize.Double);

	public IList<Variable> ScopeVariables => Container.ScopeVariables;

	public DataType GetVariableType(string name) => Container.ScopeVariables.Find(v => v.Name == name)?.DataType ?? DataType.Unknown;

	public virtual bool HasClientSideEffect => false;

	public MicroflowBase GetMicroflow()
	{
		IMicroflowObject microflowContainer = Container;
		if (microflowContainer == null)
		{
			return null;
		}

		return microflowContainer.GetMicroflow();
	}

	public virtual IMicroflowExpressionContext CreateExpressionContext(
		params DataType[] expectedTypes)
	{
		MicroflowBase microflow = GetMicroflow();
		if (microflow == null)
		{
			return null;
		}

		return microflow.CreateExpressionContext(ScopeVariables, expectedTypes);
	}
	#endregion

	#region Graphics
	internal virtual void Draw(Graphics graphics, Rectangle rect)
	{
	}
	#endregion

	/// <summary>
	/// Allows post processing of actions after insert/paste/change type etc.
	/// </summary>
	public virtual void Postprocess()
	{
		// Replaces the cached lazy so handlers are recomputed against the action's new context
		// after insert, paste or type change.
		ResetApplicableEventHandlers();
	}

	#region Events
	protected IEnumerable<EventHandler> ApplicableEventHandlers =>
		applicableEventHandlers!.Value;

	private void ResetApplicableEventHandlers()
	{
		applicableEventHandlers =
			new Lazy<IEnumerable<EventHandler>>(ComputeApplicableEventHandlers);
	}

	/// <summary>
	/// Derived actions override this; the result is cached until the next Postprocess.
	/// </summary>
	protected virtual IEnumerable<EventHandler> ComputeApplicableEventHandlers() =>
		Enumerable.Empty<EventHandler>();
	#endregion

	#region Validation
	public virtual void Check(IProblems problems)
	{
		// An error handling type left over from a copy or type change can fall outside the allowed
		// list; this reports it instead of changing it.
		if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
		{
			problems.AddError(ProblemDescriptions.CE6035__ERROR_HANDLING_TYPE_NOT_SUPPORTED)
				.At(this);
		}
	}
	#endregion

	public bool ThrowsCustomError =>
		ErrorHandlingType == ErrorHandlingType.Custom ||
		ErrorHandlingType == ErrorHandlingType.CustomWithoutRollBack;

	[ModelProperty("ErrorHandlingType", RetentionType.LongDefault)]
	private ErrorHandlingType ErrorHandlingTypeStorage
	{
		get => _errorHandlingType.Value;
		set => _errorHandlingType.Value = value;
	}

	public ErrorHandlingType ErrorHandlingType
	{
		get => ErrorHandlingTypeStorage;
		// Goes through PropDo so the value change and any error-handler flags cleared on outgoing
		// flows form one undoable step named "error handling type".
		set => UndoManager.PropDo(this, "error handling type", () => SetErrorHandlingType(value));
	}

	private void SetErrorHandlingType(ErrorHandlingType value)
	{
		_errorHandlingType.Value = value;
		// Only the custom types keep error-handler flows, so switching to Rollback, Abort or
		// Continue clears the flag on every outgoing flow.
		if (!ThrowsCustomError)
		{
			foreach (var flow in Container.GetOutgoingSequenceFlows())
			{
				flow.UnsetAsErrorHandler();
			}
		}
	}

	/// <summary>
	/// A client side effect forces true; otherwise the runtime answer is used, which may be null
	/// when unknown.
	/// </summary>
	public bool? HasSideEffect => HasClientSideEffect ? true : HasRuntimeSideEffect;

	/// <summary>Whether the action has a side-effect on runtime, or null when it is unknown
	/// (as technology references are involved).</summary>
	protected virtual bool? HasRuntimeSideEffect => true;

	/// <summary>Whether the action supports the Continue option in the flow edit at error
	/// handling step.</summary>
	protected virtual bool AllowContinueErrorHandling => false;

	public ErrorHandlingType DefaultErrorHandlingType => MicroflowUtil.GetDefaultErrorHandlingType(Container);

	/// <summary>Returns the allowed error handling types of only this action.</summary>
	/// <seealso cref="IMicroflowContainer.GetAllowedErrorHandlingTypes"/>
	public IReadOnlyList<ErrorHandlingType> GetAllowedErrorHandlingTypes()
	{
		// Nanoflows allow only Abort and CustomWithoutRollBack, and never Continue, whatever
		// AllowContinueErrorHandling says.
		if (GetDocument() is Nanoflow)
		{
			return new List<ErrorHandlingType>
			{
				ErrorHandlingType.Abort,
				ErrorHandlingType.CustomWithoutRollBack
			};
		}

		var result = new List<ErrorHandlingType>
		{
			ErrorHandlingType.Rollback,
			ErrorHandlingType.Custom,
			ErrorHandlingType.CustomWithoutRollBack,
		};

		if (AllowContinueErrorHandling)
		{
			result.Add(ErrorHandlingType.Continue);
		}

		return result;
	}


	#region Drag&Drop
#nullable enable
	// ReSharper disable VirtualMemberNeverOverridden.Global
	// ReSharper disable UnusedParameter.Global

	/// <summary>
	/// Determines whether the object can be dropped on top of this action
	/// and if so whether it should be treated as a copy or move.
	///
	/// The returned string is used in the tooltip.
	/// </summary>
	public virtual Result Accepts(object? obj) => Result.Failure("");

	// ReSharper restore VirtualMemberNeverOverridden.Global
	// ReSharper restore UnusedParameter.Global

	/// <summary>
	/// Called when an object is dropped.  Move operations work by first calling
	/// Accepts on the source object and then Drop on the target if the object is
	/// accepted.  The action model then calls Delete on the source if it allows to be deleted
	/// and is not qualified for an attribute or action (because qualification constitutes a reference
	/// and we don't want to wipe those out on a move).
	/// </summary>
	public virtual void Drop(object? obj, Point location)
	{
	}
#nullable restore
	#endregion

	#region Nodes
	public virtual List<Node>? GetConnectorNodes()
	{
		return null;
	}
	#endregion

	protected ActionMenuItemModel GetGoToEntityItem(IEntity? entity)
	{
		// The item stays disabled when entity is null; GoToEntity checks for null again because
		// the action can still be invoked.
		var item = new ActionMenuItemModel("Go to entity", () => GoToEntity(entity),
			iconManager.Value.GetIcon(typeof(Entity)),
			iconManager.Value.GetLegacyIcon(typeof(Entity), IconSize.Normal),
			System.Windows.Forms.Keys.None, entity != null);

		if (entity != null)
		{
			item.Text += " (" + entity.Name + ")";
		}

		return item;
	}

	private void GoToEntity(IEntity? entity)
	{
		if (entity != null)
		{
			DocumentUtil.Edit(entity.GetDocument(), new FocusInfo(entity, true));
		}
	}

	public sealed override string ToString() => GetCaption();

	public virtual void OnPostInsert()
	{
		// Falls back to the first allowed type for the document kind, for example Rollback becomes
		// Abort once the action sits in a nanoflow.
		if (!GetAllowedErrorHandlingTypes().Contains(ErrorHandlingType))
		{
			ErrorHandlingType = GetDocument() is Nanoflow ? ErrorHandlingType.Abort : ErrorHandlingType.Rollback;
		}
	}

	public virtual void CopySettings(ICopier copier, MicroflowAction newAction)
	{
		// Writes the storage property directly, so the copy sets no undo step and leaves the
		// target's outgoing flows as they are.
		newAction.ErrorHandlingTypeStorage = ErrorHandlingTypeStorage;
	}

	public virtual void OnPaste(bool isNanoflow)
	{

	}
}
