/*
 * Abstract base for where a RetrieveAction gets its data, always parented to that action.
 * Subclasses supply the result data type, validation and variable handling. The data type is also
 * stored as a runtime-only string produced by ToStorage, and the label type defaults to the same
 * value.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Microflows.Actions
{
	[ModelClass("Microflows", "RetrieveSource", SdkName = "Microflows$RetrieveSource")]
	public abstract class RetrieveSource : DocumentObject<RetrieveAction>
	{
		public abstract DataType VariableDataType { get; }
		[ModelProperty("Type", RetentionType.RuntimeOnly, SdkName = "dataTypeRuntime")] private string DataTypeRuntime => GetDataTypeRuntime();
		/// <summary>
		/// Subclasses can override this to show a different type in labels while keeping
		/// VariableDataType for the actual result.
		/// </summary>
		public virtual DataType VariableDataTypeForLabel => VariableDataType;

		private string GetDataTypeRuntime()
		{
			return VariableDataType.ToStorage();
		}

		protected RetrieveSource(RetrieveAction container) : base(container)
		{
		}

		public abstract void Check(IProblems problems);

		public abstract void RenameVariable(string oldName, string newName);

		public abstract IList<string> GetUsedVariables();

        public override string GetHelpPageName()
        {
            return "retrieve";
        }
    }
}
