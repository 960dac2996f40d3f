/*
 * Models the microflow Retrieve action. It holds a replaceable retrieve source, either from an
 * association or from the database, and an output variable name, both kept in undo-aware fields.
 * The result type, the caption, validation, variable renaming and the list of used variables are
 * all taken from the current source. The action declares that it has no runtime side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Microflows.Actions
{
	[UIName("Retrieve")]
	[AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
	[ModelClass("Microflows", "RetrieveAction", SdkName = "Microflows$RetrieveAction")]
	public sealed class RetrieveAction : MicroflowAction, IVariableSource, IUseVariable
	{
		public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";
		private readonly UndoAware<RetrieveSource> _retrieveSource;
		private readonly UndoAware<string> _outputVariableName;

		public DataType VariableDataType => RetrieveSource.VariableDataType;
		public DataType VariableDataTypeForLabel => RetrieveSource.VariableDataTypeForLabel;

		/// <summary>
		/// This is a single shared object instance that is exposed statically and created once for
		/// the type.
		/// </summary>
		public static object ObjectForVariablesNode { get; } = new object();

		protected override bool? HasRuntimeSideEffect => false;

		/// <summary>
		/// The caption depends on the source kind and on whether the entity and association
		/// resolve. With an association source, a list type and a start variable "a" over
		/// association "b", the result is "Retrieve list of {entity} by $a/b". Any other source
		/// kind falls back to the base caption.
		/// </summary>
		public override LocalizableString GetCaption()
		{
			var dataType = RetrieveSource.VariableDataType;

			if (RetrieveSource is AssociationRetrieveSource associationRetrieveSource)
			{
				// If either the association or the entity is missing, a generic caption is used,
				// so the code never reads EntityId.Name from a null entity.
				if (associationRetrieveSource.AssociationId == null || dataType.EntityId == null)
					return I18nWithContext("Retrieve from association", LocalizationContext);

				var variableAndAssociation = new VariableAndAssociation(this, associationRetrieveSource.StartVariableName,
					associationRetrieveSource.AssociationId);
				if (dataType.IsList)
					return I18nWithContext("Retrieve list of {0} by {1}", LocalizationContext, dataType.EntityId.Name,
						variableAndAssociation);

				return I18nWithContext("Retrieve {0} by {1}", LocalizationContext, dataType.EntityId.Name,
					variableAndAssociation);
			}

			if (RetrieveSource is DatabaseRetrieveSource)
			{
				if (dataType.EntityId == null)
					return I18nWithContext("Retrieve from database", LocalizationContext);

				if (dataType.IsList)
					return I18nWithContext("Retrieve list of {0} from database", LocalizationContext,
						dataType.EntityId.Name);

				return I18nWithContext("Retrieve {0} from database", LocalizationContext, dataType.EntityId.Name);
			}

			return base.GetCaption();
		}

		public override void Check(IProblems problems)
		{
			// An unknown result type is reported on the action itself; the source's own checks
			// still run afterwards.
			if (RetrieveSource.VariableDataType.IsUnknown)
				problems.AddError(ProblemDescriptions.CE0136__ENTITY_PROPERTY_REQUIRED_FOR_FROM_DATABASE_DATA_SOURCE).At(this);

			RetrieveSource.Check(problems);
		}

		string IVariableSource.VariableName
		{
			get => OutputVariableName;
			set => OutputVariableName = value;
		}

		public void RenameVariable(string oldName, string newName)
		{
			RetrieveSource.RenameVariable(oldName, newName);
		}

		public IList<string> GetUsedVariables()
		{
			return RetrieveSource.GetUsedVariables();
		}

		public RetrieveAction(ActionActivity container) : base(container)
		{
			// A new action starts with an association source bound to this action.
			_retrieveSource = new UndoAware<RetrieveSource>(this, new AssociationRetrieveSource(this), false);
			_outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
		}

		[ModelProperty("RetrieveSource", RetentionType.Composite, SdkName = "retrieveSource")]
		public RetrieveSource RetrieveSource
		{
			get => _retrieveSource.Value;
			// Null is rejected. After the new source is stored, it is re-parented to this action
			// so that its Container points back here.
			set
			{
				if (value is null) throw new ArgumentNullException(nameof(value));
				_retrieveSource.Value = value;
				value.Container = this;
			}
		}

		[ModelProperty("ResultVariableName", RetentionType.Composite, SdkName = "outputVariableName")]
		public string OutputVariableName
		{
			get => _outputVariableName.Value;
			set => _outputVariableName.Value = value;
		}

        public override string GetHelpPageName()
        {
            return "retrieve";
        }
    }
}
