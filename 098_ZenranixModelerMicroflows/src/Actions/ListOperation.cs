/*
 * Abstract base for list operations. Each one names a list variable and asks its containing action
 * for that variable's type, which each subclass turns into its result type. The name lives in an
 * undo-aware field and drives checking, renaming and the reporting of used variables.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "ListOperation", SdkName = "Microflows$ListOperation")]
    public abstract class ListOperation : DocumentObject<ListOperationAction>
    {
        /// <summary>
        /// Marks that no list variable has been chosen; Check reports a missing list while the name
        /// has this value.
        /// </summary>
        public const string DEFAULT_LIST_VARIABLE_NAME = "";

        private readonly UndoAware<string> _listVariableName;

        public abstract DataType ResultDataType { get; }

        public DataType ResultDataTypeForVariableName
        {
            get
            {
                // Once a list variable is chosen, the subclass's real result type is used.
                if (ListVariableName != DEFAULT_LIST_VARIABLE_NAME)
                    return ResultDataType;
                // Without one, only a broad category is given, by kind of operation:
                // list-producing operations give any list, Head and Find give any object, and any
                // other subclass gets Unknown.
                if (this is Sort || this is Union || this is Intersect || this is Subtract || this is Filter || this is Tail || this is Range)
                    return DataType.AnyList;
                if (this is Head || this is Find)
                    return DataType.AnyObject;
                return DataType.Unknown;
            }
        }

        public virtual void RenameVariable(string oldName, string newName)
        {
            if (ListVariableName == oldName)
                ListVariableName = newName;
        }

        public virtual IEnumerable<string> GetUsedVariables()
        {
            // Nothing is reported while no list variable is chosen.
            if (ListVariableName != DEFAULT_LIST_VARIABLE_NAME)
                yield return ListVariableName;
        }

        public virtual void Check(IProblems problems)
        {
            // The two errors exclude each other: a missing variable returns before its type is
            // examined.
            if (ListVariableName == DEFAULT_LIST_VARIABLE_NAME)
            {
                problems.AddError(ProblemDescriptions.CE0096__LIST_PROPERTY_REQUIRED__LIST_OPERATION).At(this);
                return;
            }
            
            if (!GetListType().IsList)
                problems.AddError(ProblemDescriptions.CE0097__SELECTED_VARIABLE_MUST_BE_OF_TYPE_LIST(ListVariableName)).At(this);
        }

        public DataType GetListType()
        {
            // Queried fresh on every call, so the result follows changes to the variable in the
            // containing action.
            return Container.GetVariableType(ListVariableName);
        }

        protected ListOperation(ListOperationAction container) : base(container)
        {
            _listVariableName = new UndoAware<string>(this, DEFAULT_LIST_VARIABLE_NAME);
        }

        [ModelProperty("ListName", RetentionType.Containment, SdkName = "listVariableName")]
        public string ListVariableName
        {
            get { return _listVariableName.Value; }
            set { _listVariableName.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "list-operation";
        }
    }
}
