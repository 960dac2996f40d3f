/*
 * Adds a second operand, a list or object variable named by SecondListOrObjectName, on top of the
 * single input list that ListOperation handles. It also extends renaming, variable usage and
 * validation to cover that name. BinaryOperationFormPart binds an input selector to the same
 * property. Subclasses only decide the result type.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "BinaryOperation")]
    public abstract class BinaryOperation : ListOperation
    {
        /// <summary>
        /// Stores the second operand's name through UndoAware so edits take part in undo; an empty
        /// string means nothing is selected.
        /// </summary>
        private readonly UndoAware<string> _secondListOrObjectName;

        protected BinaryOperation(ListOperationAction container)
            : base(container)
        {
            this._secondListOrObjectName = new UndoAware<string>(this, "");
        }

        [ModelProperty("SecondListOrObjectName", RetentionType.External)]
        public string SecondListOrObjectName
        {
            get { return this._secondListOrObjectName.Value; }
            set { this._secondListOrObjectName.Value = value; }
        }

        /// <summary>
        /// Renames the second operand only on an exact match, after the base class has renamed its
        /// own references.
        /// </summary>
        public override void RenameVariable(string oldName, string newName)
        {
            base.RenameVariable(oldName, newName);
            if (this.SecondListOrObjectName == oldName)
                this.SecondListOrObjectName = newName;
        }

        /// <summary>
        /// Yields the base variables first, then the second operand unless it is empty, so an unset
        /// operand never appears as a used variable.
        /// </summary>
        public override IEnumerable<string> GetUsedVariables()
        {
            foreach (string variable in base.GetUsedVariables())
                yield return variable;

            if (this.SecondListOrObjectName != "")
                yield return this.SecondListOrObjectName;
        }

        /// <summary>
        /// Runs the base checks, then reports at most one of its own errors, in this order: no
        /// selection, wrong kind of variable, incompatible entity.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);

            DataType inputType = GetListType();
            DataType secondType = Container.GetVariableType(this.SecondListOrObjectName);

            if (this.SecondListOrObjectName == "")
            {
                problems.AddError(ProblemDescriptions.CE0022__NO_LIST_OR_OBJECT_VARIABLE_SELECTED).At(this);
                return;
            }

            // The second variable may be either an object or a list. Anything else, such as a
            // boolean, stops the check here.
            if (!secondType.IsObjectOrList)
            {
                problems.AddError(ProblemDescriptions.CE0023__SELECTED_VARIABLE_MUST_BE_OF_TYPE_OBJECT_OR_LIST(this.SecondListOrObjectName)).At(this);
                return;
            }
            // Skipped when the input list has no entity. Otherwise the second variable's entity
            // must be the input entity or a specialization of it: if the input is a list of a
            // parent entity, a list of a child entity passes, but the reverse is reported.
            if (inputType.EntityId != null && !IdentifierUtil.Resolve<IEntity>(secondType.EntityId, this).IsSpecializationOf(IdentifierUtil.Resolve<IEntity>(inputType.EntityId, this)))
            {
                problems.AddError(ProblemDescriptions.CE0024__TYPE_OF_SECOND_VARIABLE_NOT_A_SPECIALIZATION_OF_TYPE_OF_SECOND_VARIABLE(this.SecondListOrObjectName, secondType.ToString(), this.SecondListOrObjectName, inputType.ToString())).At(this);
                return;
            }
        }

        public override IFormPart GetFormPart(List<Variable> scopeVariables)
        {
            return new BinaryOperationFormPart(this, scopeVariables);
        }
    }

    /// <summary>
    /// Form section that adds a selector for the second operand below the common list operation
    /// controls.
    /// </summary>
    internal class BinaryOperationFormPart : ListOperationFormPart
    {
        private readonly InputVariableFormPart inputVariableFormPart;

        public BinaryOperationFormPart(BinaryOperation binaryOperation, IList<Variable> scopeVariables) : base(binaryOperation, scopeVariables)
        {
            var lists = scopeVariables.Where(v => v.DataType.IsList);
            var objects = scopeVariables.Where(v => v.DataType.IsObject);

            // Lists come first in the offered choices, then objects; other scope variables are
            // left out.
            var types = lists.Concat(objects);

            // The pointer reads and writes the operation's property directly, so each choice is
            // stored on the model at once.
            inputVariableFormPart = new InputVariableFormPart(scopeVariables, types, PointerUtil.New(() => binaryOperation.SecondListOrObjectName, v => binaryOperation.SecondListOrObjectName = v));
        }


        public override void CollectControls(IGroup grp)
        {
            base.CollectControls(grp);

            this.inputVariableFormPart.CollectControls(grp, "Object or List");
        }

        /// <summary>
        /// Adds no validation of its own on OK; the missing-operand case is reported by Check
        /// instead.
        /// </summary>
        public override bool BeforeCommit()
        {
            return true;
        }
    }
}
