/*
 * Abstract base for where a retrieve action gets its data. Subclasses provide the result type,
 * checks, variable handling and their form controls. The stored type attribute is computed from
 * VariableDataType on every read and has no setter.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "RetrieveSource", SdkName = "Microflows$RetrieveSource")]
	public abstract class RetrieveSource : DocumentObject<RetrieveAction>
	{
		protected RetrieveSource(RetrieveAction container) : base(container)
		{
		}

		[ModelProperty("Type", RetentionType.Attribute, SdkName = "dataTypeRuntime")]
		private string DataTypeRuntime
		{
			get { return GetDataTypeRuntime(); }
		}

		private string GetDataTypeRuntime()
		{
			return VariableDataType.ToStorage();
		}

		public abstract DataType VariableDataType { get; }

		/// <summary>
		/// Defaults to VariableDataType, and subclasses may override it to show a different type in
		/// labels.
		/// </summary>
		public virtual DataType VariableDataTypeForLabel
		{
			get { return VariableDataType; }
		}

		public abstract void Check(IProblems problems);
		public abstract void RenameVariable(string oldName, string newName);
		public abstract IList<string> GetUsedVariables();
		public abstract void CollectControls(IGroup form, GroupBoxSpec retrieveGrp);
		public override string GetHelpPageName()
		{
			return "retrieve";
		}
	}
}
