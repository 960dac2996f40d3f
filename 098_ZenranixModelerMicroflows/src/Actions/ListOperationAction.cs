/*
 * Models a flow action that applies one list operation and stores its result in
 * OutputVariableName. Checking, renaming and used-variable queries pass straight to the held
 * operation. The variable type it offers as an IVariableSource is that operation's result type.
 * The constructor starts with a Union and the setter rejects null, so the members here use the
 * operation without a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ListOperationsAction", SdkName = "Microflows$ListOperationAction")]
    [UIName("List operation")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    public sealed class ListOperationAction : MicroflowAction, IVariableSource, IUseVariable
    {
        public const string DEFAULT_OUTPUT_VARIABLE_NAME = "";

        private readonly UndoAware<ListOperation> _operation;
        private readonly UndoAware<string> _outputVariableName;

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // The operation's checks run after the action's own checks and add to the same problem
            // list.
            Operation.Check(problems);
        }

        protected override bool? HasRuntimeSideEffect
        {
            get { return false; }
        }

        public override LocalizableString GetCaption()
        {
            // The caption is the description of the operation's type, so it changes when the
            // operation is swapped.
            return LocalizableDescription.Type(Operation);
        }

        string IVariableSource.VariableName
        {
            get { return OutputVariableName; }
            set { OutputVariableName = value; }
        }

        public DataType VariableDataType
        {
            get { return Operation.ResultDataType; }
        }

        /// <summary>
        /// A separate type used for naming the output variable, taken from the operation.
        /// </summary>
        public DataType VariableDataTypeForVariableName
        {
            get { return Operation.ResultDataTypeForVariableName; }
        }

        public void RenameVariable(string oldName, string newName)
        {
            Operation.RenameVariable(oldName, newName);
        }

        public IList<string> GetUsedVariables()
        {
            return Operation.GetUsedVariables().ToList();
        }

        public ListOperationAction(ActionActivity container) : base(container)
        {
            // The Union receives this action through its constructor, so it does not need the
            // setter's container assignment.
            _operation = new UndoAware<ListOperation>(this, new Union(this));
            _outputVariableName = new UndoAware<string>(this, DEFAULT_OUTPUT_VARIABLE_NAME);
        }

        [ModelProperty("NewOperation", RetentionType.Relational, SdkName = "operation")]
        public ListOperation Operation
        {
            get { return _operation.Value; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // The new operation is stored first and then given this action as its container.
                _operation.Value = value;
                value.Container = this;
            }
        }

        [ModelProperty("ResultVariableName", RetentionType.Relational, SdkName = "outputVariableName")]
        public string OutputVariableName
        {
            get { return _outputVariableName.Value; }
            set { _outputVariableName.Value = value; }
        }

        public override string GetHelpPageName() => "list-operation";
    }
}
