/*
 * Models a microflow and rule action that casts the object leaving an object-type decision to the
 * type chosen on its incoming branch, and names the result. VariableDataType, GetUsedVariables and
 * Check all read the action's incoming sequence flows through Container, so the action only makes
 * sense once it is wired after an InheritanceSplit. The name is stored undo-aware and edited
 * through CastActionForm, which Edit opens inside a transaction.
 */
using System;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Actions
{
    [ModelClass("Microflows", "CastAction")]
    [UINameAttribute("Cast")]
    [AllowedFlows(AllowedIn.Microflows | AllowedIn.Rules)]
    public class CastAction : MicroflowAction, ILegacyEditableMicroflowAction, IContextMenu, IVariableSource, IUseVariable
    {
        private readonly UndoAware<string> _variableName;

        public CastAction(ActionActivity container)
            : base(container)
        {
            // Starts empty, so Check reports the missing name until the user sets one.
            _variableName = new UndoAware<string>(this, "");
        }

        public void Edit()
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new CastActionForm(this), this, "edit cast action");
        }

        public List<MenuItemModel> GetExtraContextMenuItems(ITabbedEditor editor, int locationX, int locationY)
        {
            return new List<MenuItemModel>();
        }

        protected override bool? HasRuntimeSideEffect
        {
            get { return false; }
        }

        [ModelProperty("VariableName", RetentionType.NotTransient)]
        public string VariableName
        {
            get { return _variableName.Value; }
            set
            {
                // Routing the assignment through PropDo records it as an undoable property change
                // instead of writing the field directly.
                UndoManager.PropDo(this, "variable name", () => _variableName.Value = value);
            }
        }

        public DataType VariableDataType
        {
            get
            {
                // The type falls back to Unknown when there is no container, no inheritance case,
                // more than one case, or a case without a value.
                DataType type = DataType.Unknown;
                if (Container != null)
                {
                    // Only inheritance cases are kept. For example, one incoming flow labelled
                    // with an entity gives a single case and an Object type of that entity, while
                    // two such flows give a count of 2 and leave the type Unknown.
                    List<InheritanceCase> inheritanceCases = Container.GetIncomingSequenceFlows().Select(f => f.CaseValue).OfType<InheritanceCase>().ToList();
                    if (inheritanceCases.Count == 1 && inheritanceCases[0].Value != null)
                    {
                        type = DataType.Object(inheritanceCases[0].Value);
                    }
                }
                return type;
            }
        }

        public void RenameVariable(string oldName, string newName)
        {
        }

        public IList<string> GetUsedVariables()
        {
            List<string> result = new List<string>();
            List<SequenceFlow> incomingSequenceFlows = Container.GetIncomingSequenceFlows();
            // Only the first incoming flow is inspected; the cast reads the split's variable, so
            // that variable is reported as used.
            if (incomingSequenceFlows.Count > 0 && incomingSequenceFlows[0].Origin is InheritanceSplit)
            {
                InheritanceSplit split = incomingSequenceFlows[0].Origin as InheritanceSplit;
                if (split.SplitVariableName != string.Empty)
                {
                    result.Add(split.SplitVariableName);
                }
            }
            return result;
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            if (VariableName == "")
            {
                problems.AddError(ProblemDescriptions.CE0029__OBJECT_PROPERTY_REQUIRED).At(this);
            }
            List<SequenceFlow> incomingSequenceFlows = Container.GetIncomingSequenceFlows();
            // Like GetUsedVariables, this looks only at the first incoming flow, so the action
            // passes when that flow starts at an object-type decision.
            if (!incomingSequenceFlows.Any() || !(incomingSequenceFlows[0].Origin is InheritanceSplit))
            {
                problems.AddError(ProblemDescriptions.CE0030__CAST_ACTION_MUST_DIRECTLY_FOLLOW_OBJECT_TYPE_DECISION).At(this);
            }
        }

        public override string GetHelpPageName()
        {
            return "cast-object";
        }

        public override string GetCaption()
        {
            return "Cast";
        }
    }

    public class CastActionForm : MicroflowActionForm<CastAction>
    {
        private readonly OutputVariableFormPart outputVariableFormPart;

        public CastActionForm(CastAction action)
            : base(action)
        {
            // Binds the output name field to VariableName through a getter and setter pair, so
            // form edits go through the undoable setter.
            outputVariableFormPart = new OutputVariableFormPart(action.GetMicroflow(),
                    PointerUtil.New(() => action.VariableName, v => action.VariableName = v), () => "Object name", "ObjectName");
        }

        protected override void CollectActionControls(IGroup form)
        {
        }

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            outputVariableFormPart.CollectControls(outputGroup);
        }

        public override bool OnOKPressed()
        {
            // When the output name fails validation, an error dialog is shown and returning false
            // keeps the form open; the base handling runs only for a valid name.
            if (outputVariableFormPart.OnOKPressed().ShowErrorDialog()) return false;
            return base.OnOKPressed();
        }
    }
}
