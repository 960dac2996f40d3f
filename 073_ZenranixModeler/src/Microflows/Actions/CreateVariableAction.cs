/*
 * Model element for a flow action that creates a variable of a chosen primitive type with an
 * initial value expression. Each stored property lives in an UndoAware wrapper, so edits are
 * tracked for undo; the data type is persisted as DataTypeStorage and exposed as a DataType by
 * conversion in both directions. Check reports a missing name, a type outside the allowed list and
 * a missing initial value, while Postprocess, renaming, used-variable listing and usage collection
 * all work on InitialValue and do nothing when it is null. Edit opens CreateVariableActionForm
 * inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DataTypes;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "CreateVariableAction", SdkName = "Microflows$CreateVariableAction")]
    [UIName("Create variable")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules | AllowedIn.Nanoflows)]
    public sealed class CreateVariableAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IVariableSource, IUseVariable, IUseVariableBase, IHasUsages
    {
        /// <summary>
        /// The six kinds a created variable may have; Check rejects any other kind and the form's
        /// type picker offers only these.
        /// </summary>
        private static readonly DataTypeKind[] ALLOWED_VARIABLE_TYPES = {
            DataTypeKind.Boolean, DataTypeKind.DateTime, DataTypeKind.Decimal, DataTypeKind.Enumeration, DataTypeKind.Integer, DataTypeKind.String
        };

        /// <summary>
        /// New actions start with this name, and Check treats a name equal to it as not set.
        /// </summary>
        public const string DEFAULT_VARIABLE_NAME = "";

        private readonly UndoAware<string> _variableName;
        private readonly UndoAware<DataTypeStorage> _variableType;
        private readonly UndoAware<MicroflowExpression> _initialValue;
        private readonly UndoAware<Expression> _initialValueModel;

        [ModelProperty("VariableName", RetentionType.Full, SdkName = "variableName")]
        public string VariableName
        {
            get { return _variableName.Value; }
            set { _variableName.Value = value; }
        }

        /// <summary>
        /// The setter rejects null and makes this action the storage object's container, so the
        /// stored type stays owned by this action.
        /// </summary>
        [ModelProperty("VariableType", RetentionType.Persist, SdkName = "variableType")]
        private DataTypeStorage VariableTypeStorage
        {
            get
            {
                return _variableType.Value;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _variableType.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// Read-only and recomputed on every read by converting the stored type to a DataType and
        /// back to its storage text.
        /// </summary>
        [ModelProperty("Type", RetentionType.CustomSerialization, SdkName = "variableTypeRuntime")]
        private string VariableTypeRuntime => GetVariableTypeRuntime();

        [ModelProperty("InitialValue", RetentionType.Full, SdkName = "initialValue", Optional = true)]
        public MicroflowExpression InitialValue
        {
            get { return _initialValue.Value; }
            set { _initialValue.Value = value; }
        }

        /// <summary>
        /// Same rule as the type storage: null is rejected and the new expression's container is
        /// set to this action.
        /// </summary>
        [ModelProperty("InitialValueModel", RetentionType.Persist, SdkName = "initialValueModel")]
        public Expression InitialValueModel
        {
            get
            {
                return _initialValueModel.Value;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }
                _initialValueModel.Value = value;
                value.Container = this;
            }
        }

        /// <summary>
        /// The setter builds new storage from the given DataType, passing the current storage in,
        /// and assigns it through VariableTypeStorage so that the null check and container
        /// assignment apply.
        /// </summary>
        public DataType VariableDataType
        {
            get { return VariableTypeStorage.ToDataType(); }
            set
            {
                VariableTypeStorage = DataTypeStorageUtil.FromDataType(VariableTypeStorage, value);
            }
        }

        private string GetVariableTypeRuntime()
        {
            return VariableTypeStorage.ToDataType().ToStorage();
        }

        public static IList<DataTypeKind> GetAllowedVariableTypes()
        {
            // ToList copies the static array, so callers cannot change the allowed set through the
            // returned list.
            return ALLOWED_VARIABLE_TYPES.ToList();
        }

        public void Edit()
        {
            FormSpecUtil.ShowDialogInTransaction(new CreateVariableActionForm(this), this, "edit create variable action");
        }

        public List<Controls.Menus.MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            return new List<Controls.Menus.MenuItemModel>();
        }


        /// <summary>
        /// Defaults: name unset, Boolean type, no initial value (Check reports this), and a
        /// NoExpression placeholder for the model expression.
        /// </summary>
        public CreateVariableAction(ActionActivity container)
            : base(container)
        {
            _variableName = new UndoAware<string>(this, DEFAULT_VARIABLE_NAME);
            _variableType = new UndoAware<DataTypeStorage>(this, new BooleanType(this));
            _initialValue = new UndoAware<MicroflowExpression>(this, null);
            _initialValueModel = new UndoAware<Expression>(this, new NoExpression(this));
        }

        protected override bool? HasRuntimeSideEffect => false;

        /// <summary>
        /// With a known type its text is inserted in the middle; otherwise the caption is just
        /// "Create variable".
        /// </summary>
        public override string GetCaption()
        {
            string s = "Create";

            if (VariableDataType.IsKnown)
            {
                s += " " + VariableDataType;
            }

            s += " variable";

            return s;
        }

        /// <summary>
        /// Runs the base step first, then post-processes the initial value against a context built
        /// for the variable's current type.
        /// </summary>
        public override void Postprocess()
        {
            base.Postprocess();
            if (InitialValue != null)
            {
                InitialValue.PostProcess(CreateExpressionContext(VariableDataType));
            }
        }

        /// <summary>
        /// The checks are independent, so one action can report several errors at once.
        /// </summary>
        public override void Check(IProblems problems)
        {
            base.Check(problems);
            if (VariableName == DEFAULT_VARIABLE_NAME)
            {
                problems.AddError(ProblemDescriptions.CE0052__VARIABLE_PROPERTY_REQUIRED__CREATEVARIABLEACTION).At(this);
            }

            if (!GetAllowedVariableTypes().Contains(VariableDataType.Kind))
            {
                problems.AddError(ProblemDescriptions.CE0053__SELECTED_TYPE_NOT_ALLOWED).At(this);
            }

            if (InitialValue != null)
            {
                InitialValue.Check(Container, problems, "");
            }
            else
            {
                problems.AddError(ProblemDescriptions.CE0038__VALUE_PROPERTY_REQUIRED__CHANGEVARIABLEACTION).At(this);
            }
        }

        /// <summary>
        /// A null value stays null; otherwise the renamed result is assigned back through the
        /// setter so the change is undo-tracked.
        /// </summary>
        public void RenameVariable(string oldName, string newName)
        {
            InitialValue = InitialValue?.RenameVariable(oldName, newName);
        }

        /// <summary>
        /// Returns an empty list when there is no initial value.
        /// </summary>
        public IList<string> GetUsedVariables()
        {
            var l = new List<string>();
            if (InitialValue != null)
            {
                l = InitialValue.GetReferredVariables();
            }
            return l;
        }

        /// <summary>
        /// The interface version wraps the callback in a UsagesInfo and delegates to the public
        /// overload.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            if (InitialValue != null)
            {
                InitialValue.CollectUsages(this, usages, "Initial value");
            }
        }

        public override string GetHelpPageName()
        {
            return "create-variable";
        }
    }
}
