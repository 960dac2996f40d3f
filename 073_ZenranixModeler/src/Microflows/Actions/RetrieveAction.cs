/*
 * Models a retrieve action that owns a replaceable retrieve source and the name of its output
 * variable. It starts with an association source, and the data type, checks, variable renames and
 * used variables are all passed to whichever source is set. The output type decides the icon,
 * caption and go-to-entity menu item. A static object serves as the key of the variables root node
 * in the association selection tree.
 */
using System.Collections.Generic;
using System.Drawing;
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
	[UIName("Retrieve objects")]
	[AllowedFlows(AllowedIn.Nanoflows | AllowedIn.Rules | AllowedIn.Microflows)]
	[ModelClass("Microflows", "RetrieveAction", SdkName = "Microflows$RetrieveAction")]
	public sealed class RetrieveAction : MicroflowAction, IContextMenu, ILegacyEditableMicroflowAction, IVariableSource
	{
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

		/// <summary>
		/// One shared instance, so tree nodes can be matched by reference.
		/// </summary>
		private static readonly object objectForVariablesNode = new object();

		private readonly UndoAware<RetrieveSource> _retrieveSource;
		private readonly UndoAware<string> _outputVariableName;

		public RetrieveAction(ActionActivity container) : base(container)
		{
			// New actions start with an association source that has no variable or association
			// chosen.
			_retrieveSource = new UndoAware<RetrieveSource>(this, new AssociationRetrieveSource(this));
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("RetrieveSource", RetentionType.Value, SdkName = "retrieveSource")]
		public RetrieveSource RetrieveSource
		{
			get { return _retrieveSource.Value; }
			// Null is rejected and the new source is re-parented to this action, so it resolves
			// scope variables through this action.
			set
			{
			    if (value == null)
			        throw new System.ArgumentNullException("value");
				_retrieveSource.Value = value;
				value.Container = this;
			}
		}

		public DataType VariableDataType
		{
			get { return RetrieveSource.VariableDataType; }
		}

		public DataType VariableDataTypeForLabel
		{
			get { return RetrieveSource.VariableDataTypeForLabel; }
		}

		[ModelProperty("ResultVariableName", RetentionType.Value, SdkName = "outputVariableName")]
		public string VariableName
		{
			get { return _outputVariableName.Value; }
			set { _outputVariableName.Value = value; }
		}

        /// <summary>
        /// The entity comes from the source's output type and feeds only the go-to-entity menu
        /// item.
        /// </summary>
        private IEntity Entity
        {
			get { return IdentifierUtil.Resolve<IEntity>(RetrieveSource.VariableDataType.EntityId, this); }
        }

		public override Image Image
		{
			get { return GetImageWithSize(IconSize.Normal); }
		}

		public override Image ImageForEditor
		{
			get { return GetImageWithSize(IconSize.OneAndAHalf); }
		}

	    /// <summary>
	    /// The list icon is used whenever the source yields a list type.
	    /// </summary>
	    private Image GetImageWithSize(IconSize iconSize)
	    {
	        if (!RetrieveSource.VariableDataType.IsList)
	            return Icons.MFEntitiesRetrieveWithSize(iconSize);
	        return Icons.MFListRetrieveWithSize(iconSize);
	    }

	    public void Edit()
	    {
			FormSpecUtil.ShowDialogInTransaction(new RetrieveActionForm(this), this, "edit retrieve action");
	    }

		public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
		{
			return new List<MenuItemModel> { GetGoToEntityItem(Entity) };
		}

		public static object ObjectForVariablesNode
		{
			get { return objectForVariablesNode; }
		}

		protected override bool? HasRuntimeSideEffect
		{
			get { return false; }
		}

		/// <summary>
		/// With a known list type the caption reads "Retrieve list of" plus the entity name, then
		/// "by" plus the variable and association for an association source, or "from database" for
		/// any other source.
		/// </summary>
		public override string GetCaption()
		{
			string caption = "Retrieve";
			DataType dataType = RetrieveSource.VariableDataType;
			if (dataType.IsKnown)
			{
				if (dataType.IsList)
				{
					caption += " list of";
				}
				caption += " " + dataType.EntityId.Name;
				var association = RetrieveSource as AssociationRetrieveSource;
				if (association != null)
				{
					caption += " by " + new VariableAndAssociation(this, association.StartVariableName,
						association.AssociationId);
				}
				else
				{
					caption += " from database";
				}
			}
			return caption;
		}

		public override void Check(IProblems problems)
		{
			// CE0136 is added whenever the output type is unknown, whatever the source kind, and
			// the source's own checks run afterwards.
			base.Check(problems);
		    if (RetrieveSource.VariableDataType.IsUnknown)
		        problems.AddError(ProblemDescriptions.CE0136__ENTITY_PROPERTY_REQUIRED_FOR_FROM_DATABASE_DATA_SOURCE)
		            .At(this);
		    RetrieveSource.Check(problems);
		}

		public void RenameVariable(string oldName, string newName)
		{
			RetrieveSource.RenameVariable(oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			return RetrieveSource.GetUsedVariables();
		}
		public override string GetHelpPageName()
		{
			return "retrieve";
		}
	}
}
