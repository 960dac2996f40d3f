using System;
using System.Collections.Generic;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	/// <summary>
	/// How an action's response is handled: dropped, stored in a variable, and optionally passed
	/// through an import mapping.
	/// </summary>
	[ModelClass("Microflows", "ResultHandling", OldQualifiedNames = new[] { "Microflows$ImportXmlResultHandling" })]
	public class ResultHandling : DocumentObject<IResultHandlingContainer>, IHasTasks
	{
		private readonly UndoAware<ImportMappingCall> _importMappingCall;
		private readonly UndoAware<string> _resultVariableName;
		private readonly UndoAware<bool> _storeInVariable;
		private readonly ResultHandlingConfig config;

		public ResultHandling(IResultHandlingContainer container)
			: base(container)
		{
			// The config comes from the container once and is kept for the life of this object.
			this.config = container.ResultHandlingConfig;
			_importMappingCall = new UndoAware<ImportMappingCall>(this, null);
			_storeInVariable = new UndoAware<bool>(this, false);
			_resultVariableName = new UndoAware<string>(this, "");
		}

		[ModelProperty("ImportMappingCall", RetentionType.OwnedNeverShrink)]
		public ImportMappingCall ImportMappingCall
		{
			get { return _importMappingCall.Value; }
			set { _importMappingCall.Value = value; }
		}

		[ModelProperty("Bind", RetentionType.OwnedNeverShrink)]
		public bool StoreInVariable
		{
			get { return _storeInVariable.Value; }
			// Set through SetStoreInVariable so the variable name stays consistent with this flag.
			protected set { _storeInVariable.Value = value; }
		}

		[ModelProperty("ResultVariableName", RetentionType.OwnedNeverShrink)]
		public string ResultVariableName
		{
			get { return _resultVariableName.Value; }
			protected set { _resultVariableName.Value = value; }
		}

		/// <summary>
		/// Gets the runtime data type.
		/// </summary>
		/// <value>The runtime data type.</value>
		[ModelProperty("ResultType", RetentionType.PersistentNeverShrink)]
		public DataType RuntimeDataType => VariableDataType;

		/// <summary>
		/// Gets the data type of the variable that stores the result of this action.
		/// </summary>
		/// <value>The data type of the variable.</value>
		public DataType VariableDataType =>
			StoreInVariable
				? GetReturnType()
				: DataType.Void;

		public ResultHandlingConfig Config
		{
			get { return config; }
		}

		public void SetStoreInVariable(bool storeInVariable, string resultVariableName)
		{
			StoreInVariable = storeInVariable;
			// Turning storing off clears the name, so a stale name is not kept.
			ResultVariableName = storeInVariable ? resultVariableName : "";
		}

		public DataType? GetPrimitiveReturnType()
		{
			return config.GetPrimitiveReturnType();
		}

		private DataType GetReturnType()
		{
			return GetReturnType(StoreInVariable, Config, ImportMappingCall);
		}

		// Static so the form part can compute the type from its unsaved edits. A primitive return
		// type from the config wins over any mapping; without storing, the result is always Void.
		public static DataType GetReturnType(bool storeInVariable, ResultHandlingConfig config, ImportMappingCall importMappingCall)
		{
			if (!storeInVariable)
			{
				return DataType.Void;
			}
			var primitiveReturn = config.GetPrimitiveReturnType();
			if (primitiveReturn != null)
			{
				return primitiveReturn.Value;
			}
			if (importMappingCall == null || importMappingCall.MappingId == null)
			{
				return DataType.Void;
			}
			return importMappingCall.GetReturnType();
		}

		public void RegisterGotoContextMenuItems(TaskRegistry gotoMappingRegistry)
		{
			// Without a chosen mapping there is nothing to open, so no item is added.
			if (ImportMappingCall != null && ImportMappingCall.MappingId != null)
			{
				CallWebServiceAction.RegisterOpenMappingItem(gotoMappingRegistry, ImportMappingCall.Mapping, "response");
			}
		}

		public void RenameVariable(string oldName, string newName)
		{
			if (ImportMappingCall != null)
			{
				ImportMappingCall.RenameVariable(oldName, newName);
			}
		}

		public void GetUsedVariables(List<string> result)
		{
			if (ImportMappingCall != null)
			{
				ImportMappingCall.CollectUsedVariables(result);
			}
		}

		// The caller decides whether a mapping is allowed or required for this action; each rule
		// adds its own error, so several can show at once.
		public void Check(Problems problems, bool isMappingAllowed, bool isMappingRequired)
		{
			if (this.StoreInVariable && this.ResultVariableName == "")
			{
				problems.AddError("No variable name specified for the response.").At(this);
			}

			var returnType = this.GetReturnType();
			// Void covers both a missing mapping and no primitive return type.
			if (this.StoreInVariable && returnType == DataType.Void)
			{
				problems.AddError("Cannot store in variable when there is no return value.").At(this);
			}

			if (!isMappingAllowed && this.ImportMappingCall != null)
			{
				problems.AddError("Response mapping specified even though the return value is not a complex XML structure.").At(this);
			}

			if (isMappingRequired)
			{
				if (this.ImportMappingCall == null || this.ImportMappingCall.MappingId == null)
				{
					problems.AddError("Response mapping not specified.").At(this);
				}
			}

			if (ImportMappingCall != null)
			{
				ImportMappingCall.Check(problems);
			}
		}

		public IList<Variable> ScopeVariables
		{
			get { return ((MicroFlowObject)((IMicroflowAction)Container).Container).ScopeVariables; }
		}

		public void RegisterTasks(TaskRegistry registry, TabbedEditorControl tabbedEditor, System.Drawing.Point location)
		{
			registry.RegisterAction("Select response mapping...", () =>
			{
				// HasValue is false when the dialog is cancelled; a value of null clears the
				// mapping.
				var selection = CommonSelectors.SelectDocument<ImportMapping>(this, ImportMappingCall.Mapping);
				if (selection.HasValue)
					ImportMappingCall.MappingId = selection.Value == null ? null : selection.Value.Identifier;
			}, null, Result.Conditional(this.ImportMappingCall != null, "No response mapping selected"), Utility.ImageRegistry.Get(typeof(ImportMapping)));
		}
	}
}
