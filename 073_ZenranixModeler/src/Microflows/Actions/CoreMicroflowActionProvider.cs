/*
 * Registers the built-in microflow actions, each with a display caption, a category and a factory,
 * and declares the five categories they are grouped under. Actions join a category by its name
 * string, so every name used in CreateTypes has a matching entry in CreateCategories. The list
 * holds fifteen action types. NanoflowCallAction, which has icons in the icon provider, is not
 * created here.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions {
    /// <summary>
    /// Registered as a service so the set of available actions includes these.
    /// </summary>
    [Service]
    public class CoreMicroflowActionProvider : MicroflowActionProvider {
        private const string OBJECT_CATEGORY_NAME = "Object activities";
        private const string LIST_CATEGORY_NAME = "List activities";
        /// <summary>
        /// Public, unlike the other category names, so code outside this class can refer to this
        /// category.
        /// </summary>
        public const string ACTION_CALL_CATEGORY_NAME = "Action call activities";
        private const string VARIABLE_CATEGORY_NAME = "Variable activities";
        private const string LOGGING_CATEGORY_NAME = "Logging activities";
        /// <summary>
        /// Each factory receives an argument a and passes it straight to the action's constructor.
        /// For MicroflowCallAction that argument is the owning ActionActivity container.
        /// </summary>
        protected override IList<IMicroflowActionType> CreateTypes() {
            // Order in this array is the order in which the entries are returned.
            return new IMicroflowActionType[] {
                new MicroflowActionType<CastAction>("Cast object", OBJECT_CATEGORY_NAME, a => new CastAction(a)),
                new MicroflowActionType<ChangeAction>("Change object", OBJECT_CATEGORY_NAME, a => new ChangeAction(a)),
                new MicroflowActionType<CommitAction>("Commit object(s)", OBJECT_CATEGORY_NAME, a => new CommitAction(a)),
                new MicroflowActionType<CreateChangeAction>("Create object", OBJECT_CATEGORY_NAME, a => new CreateChangeAction(a)),
                new MicroflowActionType<DeleteAction>("Delete object(s)", OBJECT_CATEGORY_NAME, a => new DeleteAction(a)),
                new MicroflowActionType<RollbackAction>("Rollback object", OBJECT_CATEGORY_NAME, a => new RollbackAction(a)),
                new MicroflowActionType<RetrieveAction>("Retrieve", OBJECT_CATEGORY_NAME, a => new RetrieveAction(a)),
                new MicroflowActionType<AggregateAction>("Aggregate list", LIST_CATEGORY_NAME, a => new AggregateAction(a)),
                new MicroflowActionType<ChangeListAction>("Change list", LIST_CATEGORY_NAME, a => new ChangeListAction(a)),
                new MicroflowActionType<CreateListAction>("Create list", LIST_CATEGORY_NAME, a => new CreateListAction(a)),
                new MicroflowActionType<ListOperationAction>("List operation", LIST_CATEGORY_NAME, a => new ListOperationAction(a)),
                new MicroflowActionType<MicroflowCallAction>("Microflow call", ACTION_CALL_CATEGORY_NAME, a => new MicroflowCallAction(a)),
                new MicroflowActionType<ChangeVariableAction>("Change variable", VARIABLE_CATEGORY_NAME, a => new ChangeVariableAction(a)),
                new MicroflowActionType<CreateVariableAction>("Create variable", VARIABLE_CATEGORY_NAME, a => new CreateVariableAction(a)),
                new MicroflowActionType<LogMessageAction>("Log message", LOGGING_CATEGORY_NAME, a => new LogMessageAction(a))
            };
        }

        /// <summary>
        /// Category names are the same constants used above. A name that was misspelled in only one
        /// place would leave its actions without a matching category.
        /// </summary>
        protected override IList<IMicroflowActionCategory> CreateCategories() {
            // The second constructor argument takes the values 0, 1, 2, 3 and 6 here.
            return new IMicroflowActionCategory[] {
                new MicroflowActionCategory(OBJECT_CATEGORY_NAME, 0),
                new MicroflowActionCategory(LIST_CATEGORY_NAME, 1),
                new MicroflowActionCategory(ACTION_CALL_CATEGORY_NAME, 2),
                new MicroflowActionCategory(VARIABLE_CATEGORY_NAME, 3),
                new MicroflowActionCategory(LOGGING_CATEGORY_NAME, 6)
            };
        }
    }
}
