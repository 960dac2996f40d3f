/*
 * Describes what a microflow action does with its result: whether it is stored in a variable, the
 * variable's name and type, and an optional ImportMappingCall that maps the response into objects.
 * A ResultHandlingConfig is chosen once in the constructor from the kind of action. It decides the
 * return type and adds action-specific checks. The variable type is kept as DataTypeStorage and
 * converted to and from DataType, while the older ResultType value remains for conversion. Check
 * combines the name, void, mapping allowed and mapping required rules, then delegates to the
 * mapping call. Tasks and goto menu items let the user select or open the response mapping.
 */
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
using Zenranix.Modeler.DataTypes;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
	[ModelClass("Microflows", "ResultHandling", OldQualifiedNames = new[] { "Microflows$ImportXmlResultHandling" })]
	public class ResultHandling : DocumentObject<MicroflowAction>, IHasTasks
	{
		// Null when the action has no response mapping; ResultHandlingFormPart.BeforeCommit sets
		// it to null when no mapping was chosen.
		private readonly UndoAware<ImportMappingCall> _importMappingCall;
		private readonly UndoAware<string> _resultVariableName;
		private readonly UndoAware<bool> _storeInVariable;
		// Never null: it starts as an UnknownType and the setter rejects null.
		private readonly UndoAware<DataTypeStorage> _variableType;
		private readonly UndoAware<DataType> _oldVariableDataType;
		// Fixed at construction, so the kind of action cannot change the config later.
		private readonly ResultHandlingConfig config;

		public ResultHandling(MicroflowAction container)
			: base(container)
		{
			this.config = CreateConfig(container);
			_importMappingCall = new UndoAware<ImportMappingCall>(this, null);
			_storeInVariable = new UndoAware<bool>(this, false);
			_resultVariableName = new UndoAware<string>(this, "");
			_variableType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
			_oldVariableDataType = new UndoAware<DataType>(this, DataType.Unknown);
		}

		// Each kind of action that handles a result has its own config.
		private static ResultHandlingConfig CreateConfig(MicroflowAction container)
		{
			switch (container)
			{
				case ImportAction importAction:
					return new ImportActionResultHandlingConfig(importAction);
				case RestCallAction restCallAction:
					return new RestCallResultHandlingConfig(restCallAction);
				case WebServiceCallAction webServiceCallAction:
					return new WebServiceCallResultHandlingConfig(webServiceCallAction);
				default:
					// Any other action must implement IResultHandlingContainer and supply its own
					// config; otherwise the cast throws InvalidCastException.
					return ((IResultHandlingContainer)container).ResultHandlingConfig;
			}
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
			// The setter is protected, so outside code changes the flag through
			// SetStoreInVariable, which keeps the name consistent with it.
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
		public DataType RuntimeDataType => VariableDataType;

		/// <summary>
		/// The type as stored before the new storage format; ConvertDataTypesToNewStorageFormat copies it
		/// into VariableDataType.
		/// </summary>
		[ModelProperty("ResultType", RetentionType.PersistentNeverShrink)]
		public DataType OldVariableDataType
		{
			get { return _oldVariableDataType.Value; }
			set { _oldVariableDataType.Value = value; }
		}

		[ModelProperty("VariableType", RetentionType.Default, SdkName = "variableType")]
		private DataTypeStorage VariableType
		{
			get { return _variableType.Value; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_variableType.Value = value;
				// The storage is reparented to this object after being stored.
				value.Container = this;
			}
		}

		/// <summary>
		/// Gets or sets the data type of the variable that stores the result of this action.
		/// </summary>
		/// <value>The data type of the variable.</value>
		public DataType VariableDataType
		{
			get { return VariableType.ToDataType(); }
			// Builds storage for the new type from the current storage, and the VariableType
			// setter then reparents it.
			set { VariableType = DataTypeStorageUtil.FromDataType(VariableType, value); }
		}

		public ResultHandlingConfig Config
		{
			get { return config; }
		}

		public void SetStoreInVariable(bool storeInVariable, string resultVariableName)
		{
			StoreInVariable = storeInVariable;
			// Example: SetStoreInVariable(false, "Response") stores false and an empty name, so no
			// stale name stays behind when the result is not stored.
			ResultVariableName = storeInVariable ? resultVariableName : "";
		}

		public DataType? GetPrimitiveReturnType()
		{
			// Only a web service call has an operation that can return a primitive type.
			return (config as WebServiceCallResultHandlingConfig)?.GetPrimitiveReturnType();
		}

		private DataType GetReturnType()
		{
			return GetReturnType(StoreInVariable, Config, ImportMappingCall);
		}

		// Static so the form part can compute the type from its unsaved edits; the config of the
		// action decides it.
		public static DataType GetReturnType(bool storeInVariable, ResultHandlingConfig config, ImportMappingCall importMappingCall)
		{
			return config.GetReturnType(storeInVariable, importMappingCall);
		}

		public void RegisterGotoContextMenuItems(TaskRegistry gotoMappingRegistry)
		{
			// Registered only when a mapping id is set; the action is enabled only if that id
			// resolves to a mapping.
			if (ImportMappingCall != null && ImportMappingCall.MappingId != null)
			{
				gotoMappingRegistry.RegisterAction("For response", () => ImportMappingCall.Mapping.Edit(), null, Result.Conditional(ImportMappingCall.Mapping != null, "No mapping selected"));
			}
		}

		public void RenameVariable(string oldName, string newName)
		{
			if (ImportMappingCall != null)
			{
				ImportMappingCall.RenameVariable(oldName, newName);
			}
		}

		public void CollectVariableUsages(List<string> result)
		{
			if (ImportMappingCall != null)
			{
				ImportMappingCall.CollectUsedVariables(result);
			}
		}

		public void Check(IProblems problems, bool isMappingAllowed, bool isMappingRequired)
		{
			// Storing in a variable requires a name, a non-void return type from the config, and a
			// mapping only where one is allowed.
			if (this.StoreInVariable && this.ResultVariableName == "")
			{
				problems.LegacyAddError("No variable name specified for the response.").At(this);
			}

			var returnType = this.GetReturnType();
			if (this.StoreInVariable && returnType == DataType.Void)
			{
				problems.LegacyAddError("Cannot store in variable when there is no return value.").At(this);
			}

			// A present mapping call counts even if its MappingId is null.
			if (!isMappingAllowed && this.ImportMappingCall != null)
			{
				problems.LegacyAddError("Response mapping specified even though the return value is not a complex XML structure.").At(this);
			}

			if (isMappingRequired)
			{
				// A required mapping needs both an attached call and a chosen mapping id.
				if (this.ImportMappingCall == null || this.ImportMappingCall.MappingId == null)
				{
					problems.LegacyAddError("Response mapping not specified.").At(this);
				}
			}

			if (ImportMappingCall != null)
			{
				ImportMappingCall.Check(problems);
			}
		}

		public IList<Variable> ScopeVariables
		{
			get { return Container.ScopeVariables; }
		}

		public void RegisterTasks(TaskRegistry registry, ITabbedEditor tabbedEditor, System.Drawing.Point location)
		{
			// Enabled only when a mapping call exists. A selection without a value leaves the
			// mapping unchanged, and a selected null clears MappingId.
			registry.RegisterAction("Select response mapping...", () =>
			{
				var selection = CommonSelectors.SelectDocument<ImportMapping>(this, ImportMappingCall.Mapping);
				if (selection.HasValue)
					ImportMappingCall.MappingId = selection.Value == null ? null : selection.Value.Identifier;
			}, null, Result.Conditional(this.ImportMappingCall != null, "No response mapping selected"), Utility.ImageRegistry.Get(typeof(ImportMapping)));
		}
	}
}
