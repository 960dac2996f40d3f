/*
 * Models list operations that combine the action's list with a second variable, which is held by
 * name in an undo-aware field that starts empty. Renaming and used-variable queries extend the
 * base list operation's handling with that second name. Check validates the name after the base
 * checks. The result type defaults to the list type, and subclasses with a yes/no result override
 * it to Boolean.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "BinaryOperation", SdkName = "Microflows$BinaryListOperation")]
    public abstract class BinaryOperation : ListOperation
    {
        /// <summary>
        /// The empty name marks that no second variable is chosen; GetUsedVariables skips it and
        /// Check reports it as CE0022.
        /// </summary>
        public const string DEFAULT_SECOND_LIST_OR_OBJECT_VARIABLE_NAME = "";

        private readonly UndoAware<string> _secondListOrObjectVariableName;

        public override void RenameVariable(string oldName, string newName)
        {
            base.RenameVariable(oldName, newName);
            // The base renames its own references first; the second name is renamed only on an
            // exact match.
            if (SecondListOrObjectVariableName == oldName)
            {
                SecondListOrObjectVariableName = newName;
            }
        }

        public override IEnumerable<string> GetUsedVariables()
        {
            foreach (var s in base.GetUsedVariables())
            {
                yield return s;
            }

            if (SecondListOrObjectVariableName != DEFAULT_SECOND_LIST_OR_OBJECT_VARIABLE_NAME)
            {
                yield return SecondListOrObjectVariableName;
            }
        }

        public override DataType ResultDataType => GetListType();

        public override void Check(IProblems problems)
        {
            base.Check(problems);

            var listDataType = GetListType();

            var secondVarDataType = Container.GetVariableType(SecondListOrObjectVariableName);

            // The checks run in order and stop at the first failure: an empty name, then a type
            // that is neither object nor list, then an entity mismatch.
            if (SecondListOrObjectVariableName == DEFAULT_SECOND_LIST_OR_OBJECT_VARIABLE_NAME)
            {
                problems.AddError(ProblemDescriptions.CE0022__NO_LIST_OR_OBJECT_VARIABLE_SELECTED).At(this);
            }
            else if (!secondVarDataType.IsObjectOrList)
            {
                problems.AddError(ProblemDescriptions.CE0023__SELECTED_VARIABLE_MUST_BE_OF_TYPE_OBJECT_OR_LIST(SecondListOrObjectVariableName)).At(this);
            }
            else if (listDataType.EntityId != null && !secondVarDataType.EntityId.Resolve(this).IsSpecializationOf(listDataType.EntityId.Resolve(this)))
            {
                problems.AddError(ProblemDescriptions.CE0024__TYPE_OF_SECOND_VARIABLE_NOT_A_SPECIALIZATION_OF_TYPE_OF_SECOND_VARIABLE(SecondListOrObjectVariableName, secondVarDataType.ToString(), SecondListOrObjectVariableName, listDataType.ToString())).At(this);
            }
        }

        protected BinaryOperation(ListOperationAction container) : base(container)
        {
            _secondListOrObjectVariableName = new UndoAware<string>(this, DEFAULT_SECOND_LIST_OR_OBJECT_VARIABLE_NAME);
        }

        [ModelProperty("SecondListOrObjectName", RetentionType.Relational, SdkName = "secondListOrObjectVariableName")]
        public string SecondListOrObjectVariableName
        {
            get { return _secondListOrObjectVariableName.Value; }
            set { _secondListOrObjectVariableName.Value = value; }
        }

        public override string GetHelpPageName() => "list-operation";
    }
}
