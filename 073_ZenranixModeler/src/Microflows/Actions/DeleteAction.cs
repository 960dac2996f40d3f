/*
 * Models a delete action that removes the object or list held in a named variable, optionally
 * refreshing the client. The variable name drives the icon, caption, context menu, inferred entity
 * usage and the applicable delete event handlers, each looked up again when needed. Check rejects
 * an empty name, a predefined variable, a variable that is not an object or list, and an entity
 * whose capabilities forbid deletion. The form offers only scope variables without such problems
 * and writes the chosen name back only when OK succeeds.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClassAttribute("Microflows", "DeleteAction", SdkName = "Microflows$DeleteAction")]
	[UIName("Delete object(s)")]
	[AllowedFlows(AllowedIn.Microflows)]
	public sealed class DeleteAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IUseVariable,
		IHasInferredUsages
	{
		public const string DEFAULT_DELETE_VARIABLE_NAME = "";

		public const bool
			DEFAULT_REFRESH_IN_CLIENT = false;

		private readonly UndoAware<string>
			_deleteVariableName;

		private readonly UndoAware<bool>
			_refreshInClient;

		/// <summary>
		/// A client side effect exists exactly when the client is asked to refresh.
		/// </summary>
		public override bool HasClientSideEffect => RefreshInClient;

		public override Image Image => GetImageWithSize(IconSize.Size16);

		public override Image ImageForEditor => GetImageWithSize(IconSize.OneAndAHalf);

		/// <summary>
		/// The list icon appears only when the named variable is found and holds a list; every
		/// other case shows the object icon.
		/// </summary>
		private Image GetImageWithSize(IconSize iconSize)
		{
			if (DeleteVariableName == "")
				return Icons.MFEntitiesDeleteWithSize(iconSize);

			Variable variable = GetMicroflow().FindVariable(DeleteVariableName);
			if (variable == null)
				return Icons.MFEntitiesDeleteWithSize(iconSize);

			if (!variable.DataType.IsList)
				return Icons.MFEntitiesDeleteWithSize(iconSize);

			return Icons.MFListDeleteWithSize(iconSize);
		}
		public void Edit()
		{
			new DeleteActionForm(this).ShowDialog();
		}

		/// <summary>
		/// The go-to-entity item gets an entity only when the variable holds an object or a list;
		/// otherwise it receives null.
		/// </summary>
		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			List<MenuItemModel> menu = new List<MenuItemModel>();
			Variable explictVariable = GetMicroflow().FindVariable(DeleteVariableName);
			IEntity entity = explictVariable?.DataType.IsObjectOrList == true
				? explictVariable.DataType.EntityId.Resolve<IEntity>(this)
				: null;
			menu.Add(GetGoToEntityItem(entity));
			MicroflowActionUtil.AddGoToEventMenu(menu, ApplicableEventHandlers);
			return menu;
		}

		public static bool IsDataTypeValid(DataType dataType)
		{
			return dataType.IsObject || dataType.IsList;
		}

		/// <summary>
		/// The type check comes first, so a variable of a wrong type never reaches the capability
		/// check.
		/// </summary>
		public Option<ProblemDescription> GetVariableProblem(Variable deleteVariable)
		{
			if (!IsDataTypeValid(deleteVariable.DataType))
			{
				return ProblemDescriptions.CE0041__VARIABLE_OF_TYPE_BUT_SHOULD_BE_OF_TYPE_OBJECT_OR_LIST(
					deleteVariable.Name,
					deleteVariable.DataType.ToString());
			}

			// An unresolved entity is not reported here; only a resolved entity whose CanUseDeleteAction
			// fails yields CE5118.
			var result = deleteVariable.DataType.EntityId?.Resolve<IEntity>(this)?.Capabilities.CanUseDeleteAction ??
						 Result.Success();
			if (result.Failed)
			{
				return ProblemDescriptions.CE5118__VARIABLE_TYPE_CANNOT_BE_DELETED(
					deleteVariable.Name,
					deleteVariable.DataType.ToString(),
					result.ErrorMessage);
			}

			return Option.None;
		}

		/// <summary>
		/// The steps run in order and the first two failures return early, so a reserved or missing
		/// name never reaches the variable type checks.
		/// </summary>
		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (DeleteVariableName == "")
			{
				problems.AddError(ProblemDescriptions.CE0040__OBJECT_OR_LIST_PROPERTY_REQUIRED).At(this);
				return;
			}

			if (GetMicroflow().PredefinedVariables.Any(v => v.Name == DeleteVariableName))
			{
				problems.AddError(ProblemDescriptions.CE0058__CANNOT_DELETE_RESERVED_OBJECT(DeleteVariableName)).At(this);
				return;
			}

			Variable explicitVariable = Container.FindScopeVariable(DeleteVariableName);
			problems.AddErrorIfHasValue(GetVariableProblem(explicitVariable)).At(this);
		}

		public void RenameVariable(string oldName, string newName)
		{
			if (DeleteVariableName == oldName)
				DeleteVariableName = newName;
		}

		public IList<string> GetUsedVariables()
		{
			var result = new List<string>();
			if (DeleteVariableName != "")
				result.Add(DeleteVariableName);
			return result;
		}

		/// <summary>
		/// The usage points at the entity of the variable's type, so the entity counts as used even
		/// though no identifier is stored here.
		/// </summary>
		public IEnumerable<Usage> CollectInferredUsages()
		{
			yield return new Usage(this, GetVariableType(DeleteVariableName).EntityId, () => "");
		}

		/// <summary>
		/// A variable named Order gives the caption "Delete Order".
		/// </summary>
		public override string GetCaption()
		{
			string result = "Delete";
			if (DeleteVariableName != "")
			{
				result = result + " " + DeleteVariableName;
			}

			return result;
		}

		/// <summary>
		/// Nanoflows always refresh in the client; the form hides that option there.
		/// </summary>
		public override void OnPostInsert()
		{
			base.OnPostInsert();
			if (GetDocument() is Nanoflow)
				RefreshInClient = true;
		}

		/// <summary>
		/// Only Delete event handlers on the variable's entity apply.
		/// </summary>
		protected override IEnumerable<DomainModels.EventHandler> ComputeApplicableEventHandlers()
		{
			return MicroflowActionUtil.ComputeApplicableEventHandlers(new[] {EventType.Delete},
				MicroflowActionUtil.FindEntityOfVariableType(this, DeleteVariableName));
		}

		internal override void Draw(Graphics graphics, Rectangle rect)
		{
			MicroflowActionUtil.DrawImages(graphics, rect, false, false, ApplicableEventHandlers, RefreshInClient);
		}


		public DeleteAction(ActionActivity container) : base(container)
		{
			_deleteVariableName = new UndoAware<string>(this, "", false);
			// The action starts with no variable and without client refresh.
			_refreshInClient = new UndoAware<bool>(this, false, false);
		}

		[ModelPropertyAttribute("DeleteVariableName", SdkName = "deleteVariableName")]
		public string DeleteVariableName
		{
			get { return _deleteVariableName.Value; }
			set { _deleteVariableName.Value = value; }
		}

		[ModelPropertyAttribute("RefreshInClient", SdkName = "refreshInClient")]
		public bool RefreshInClient
		{
			get { return _refreshInClient.Value; }
			set { _refreshInClient.Value = value; }
		}

		public override string GetHelpPageName()
		{
			return "deleting-objects";
		}
	}

	class DeleteActionForm : MicroflowActionForm<DeleteAction>
	{
		private Variable selectedVariable;

		private readonly IList<Variable> inputItems;

		private readonly bool insideNanoflow;


		/// <summary>
		/// The combo lists scope variables without predefined ones and without problems; if the
		/// current name is not among them, nothing is preselected and OK asks for a choice.
		/// </summary>
		public DeleteActionForm(DeleteAction element) : base(element)
		{
			selectedVariable = null;
			inputItems = new List<Variable>();
			foreach (Variable variable in Element.Container.ScopeVariables.Except(Element.GetMicroflow().PredefinedVariables)
				.Where(var => Element.GetVariableProblem(var).IsNone()))
			{
				inputItems.Add(variable);
				if (variable.Name == Element.DeleteVariableName)
					selectedVariable = variable;
			}

			insideNanoflow = Element.GetDocument() is Nanoflow;
		}

		public override int Width => 363;

		public void ShowDialog()
		{
			this.ShowEtoDialogInTransaction(Element, "edit delete action");
		}

		protected override void CollectActionControls(IGroup form)
		{
			form.AddComboBox("Object or List", inputItems, v => v.Name)
				.Get(() => selectedVariable)
				.Set(v => selectedVariable = v);

			form.AddLabel("Selecting a list here means that all objects in the list will be deleted.");

			// Nanoflows skip the refresh option because insertion already forces it on.
			if (insideNanoflow)
				return;

			form.AddRadioButtonsBool("Refresh in client", "Yes", "No")
				.Get(() => Element.RefreshInClient)
				.Set(v => Element.RefreshInClient = v);
		}

		/// <summary>
		/// Without a selection the dialog stays open; the variable name is written only on a
		/// successful OK.
		/// </summary>
		public override bool OnOKPressed()
		{
			if (selectedVariable == null)
			{
				Dialogs.Error("Please select an object or list first.");
				return false;
			}

			Element.DeleteVariableName = selectedVariable.Name;
			return base.OnOKPressed();
		}
	}
}
