/*
 * A variable declared on a callable form, made of a name, a data type and an optional
 * default-value expression, each held in an UndoAware wrapper owned by this object. The type is
 * exposed as a DataType but held as DataTypeStorage, and that storage is re-parented to this
 * variable whenever it is replaced. Checking, postprocessing, renaming and usage collection all
 * work through the default expression and do nothing when it is null.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Pages {
	[UIName("Variable")]
	[ModelClass("Forms", "LocalVariable", SdkName = "Pages$LocalVariable")]
	public sealed class LocalVariable : DocumentObject<IDocumentObject>, INamedElement, INamedDocumentObject, IPostprocess, ICheckable, IRenameListener, IHasUsages {
		public const string DEFAULT_NAME = "";

		private readonly UndoAware<string> _name;
		private readonly UndoAware<DataTypeStorage> _variableType;
		private readonly UndoAware<MicroflowExpression> _defaultValue;

		/// <summary>
		/// The getter yields null when the container is not an IFormsElementContainer, while the
		/// setter stores any value unchecked.
		/// </summary>
		IFormsElementContainer IFormsElement.Container {
			get { return Container as IFormsElementContainer; }
			set { Container = value; }
		}

		string INamedElement.GetNamePrefix() => PreferredName;

		public LocalVariable(IDocumentObject container) : base(container) {
			_name = new UndoAware<string>(this, DEFAULT_NAME);
			// The type starts as an UnknownType rather than null, so the Type getter can always
			// call ToDataType.
			_variableType = new UndoAware<DataTypeStorage>(this, new UnknownType(this));
			_defaultValue = new UndoAware<MicroflowExpression>(this, null);
		}

		[ModelProperty("Name", RetentionType.Logical, SdkName = "name")]
		public string Name {
			get {
				return _name.Value;
			}
			set {
				_name.Value = value;
			}
		}

		[ModelProperty("VariableType", RetentionType.Storage, SdkName = "variableType")]
		private DataTypeStorage VariableTypeStorage {
			get {
				return _variableType.Value;
			}
			set {
				// Null is rejected to keep that guarantee, and the new storage is given this
				// variable as its container.
				if (value == null) throw new ArgumentNullException(nameof(value));
				_variableType.Value = value;
				value.Container = this;
			}
		}

		public DataType Type {
			get {
				return VariableTypeStorage.ToDataType();
			}
			set {
				// FromDataType receives the current storage, and its result goes back through the
				// setter above so it is re-parented.
				VariableTypeStorage = DataTypeStorageUtil.FromDataType(VariableTypeStorage, value);
			}
		}

		[ModelProperty("DefaultValue", RetentionType.Logical, SdkName = "defaultValue", Optional = true)]
		public MicroflowExpression DefaultValue {
			get {
				return _defaultValue.Value;
			}
			set {
				_defaultValue.Value = value;
			}
		}

		public ICallableForm Form => Container as ICallableForm;

		public static string PreferredName => "Variable";

		public void Check(IProblems problems) {
			DefaultValue?.CheckLocation(Container, problems, () => Description.TypeAndName(this));
		}

		public void Postprocess() {
			// The expression is processed against the variable's current Type, so changing the
			// type should be followed by postprocessing.
			DefaultValue?.PostProcess(PageExpressionContext.ForLocalVariableExpression(this, Type));
		}

		public void OnRename(string oldName, string newName) {
			// The setter receives the expression returned by RenameVariable, and a null default
			// stays null.
			DefaultValue = DefaultValue?.RenameVariable(oldName, newName);
		}

		public override string GetHelpPageName() => Form is Forms.Documents.Snippets.Snippet ? "snippet#variables" : "page-properties#variables";

		public void CollectUsages(AddUsageCallback addUsage) {
			if (DefaultValue != null) {
				DefaultValue.CollectUsages(addUsage, this, "Default value");
			}
		}
	}
}
