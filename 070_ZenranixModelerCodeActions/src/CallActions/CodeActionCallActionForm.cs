/*
 * Builds the property dialog for a microflow action that calls a code action. The dialog holds an
 * action selector, parameter inputs grouped by category, and output controls for the return value.
 * The constructor checks the stored parameter mappings against the selected action. If that check
 * fails, it updates them through the mapping updater and records the fact so that OnShown can tell
 * the user once the dialog is visible. The parameter view store is rebuilt after every mapping
 * change, so the parameter controls follow the current mappings.
 */
using Zenranix.Modeler.Internationalization;
using System;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.InlineEditor;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Gui;


namespace Zenranix.Modeler.CodeActions.CallActions
{
    public abstract class CodeActionCallActionForm<TAction, TParameter, TMapping> : MicroflowActionForm<ICodeActionCallAction<TAction, TParameter, TMapping>>
        where TAction : class, ICodeAction
        where TParameter : class, ICodeActionParameter
        where TMapping : class, ICodeActionParameterMapping<TParameter>
    {
        /// <summary>
        /// Shared with subclasses; it is called at construction when the check fails and again each
        /// time the selector picks another action.
        /// </summary>
        protected readonly ICodeActionParameterMappingUpdater<TAction, TParameter, TMapping> actionParameterMappingUpdater;
        private readonly OutputVariableFormPart outputVariableFormPart;
        /// <summary>
        /// Set once in the constructor, and true only when CheckParameters returned false and the
        /// mappings were updated; OnShown reads it to show the notice.
        /// </summary>
        private readonly bool parameterMappingsHaveBeenUpdated;
        private readonly CodeActionCallActionParameterValueViewStore<TAction, TParameter, TMapping> parameterValueViewStore;

        protected CodeActionCallActionForm(ICodeActionCallAction<TAction, TParameter, TMapping> action,
            ICodeActionParameterMappingUpdater<TAction, TParameter, TMapping> actionParameterMappingUpdater,
            IParameterTypeManager parameterTypeManager) : base(action)
        {
            // Reads and writes the element's VariableName, so the output part edits the action
            // itself rather than a copy held by the form.
            var outputVariablePointer = PointerUtil.New(() => Element.VariableName, v => Element.VariableName = v);
            outputVariableFormPart = new OutputVariableFormPart(Element.GetMicroflow(), outputVariablePointer, () => Element.UseReturnVariable, OutputVariableLabel, "ReturnValueName");
            this.actionParameterMappingUpdater = actionParameterMappingUpdater;
            parameterValueViewStore = new CodeActionCallActionParameterValueViewStore<TAction, TParameter, TMapping>(action, parameterTypeManager);
            // The mappings must be updated before parameterValueViewStore.Update runs below;
            // otherwise the views would be built from stale mappings.
            parameterMappingsHaveBeenUpdated = !CodeActionCallActionUtil.CheckParameters(Element);
            if (parameterMappingsHaveBeenUpdated)
            {
                actionParameterMappingUpdater.Update(Element, Element.Action);
            }
            parameterValueViewStore.Update();
        }

        /// <summary>
        /// Chooses the wording from the return type: no action gives the combined wording, a
        /// ListType gives "List name", an EntityType gives "Object name", and any other type gives
        /// "Variable name".
        /// </summary>
        private string OutputVariableLabel()
        {
            if (Element.Action == null)
            {
                return "Object or List name";
            }

            switch (Element.Action.ReturnType)
            {
                case ListType _:
                    return "List name";
                case EntityType _:
                    return "Object name";
                default:
                    return "Variable name";
            }
        }

        /// <summary>
        /// An action exposed as a microflow action titles the dialog with its caption in title
        /// case; any other action keeps the base title.
        /// </summary>
        public override string Title => IsExposedAsMicroflowAction()
            ? Element.Action.MicroflowActionInfo.Caption.TitleCase()
            : base.Title;

        public override int MaxFormHeight => 480;

        public override void OnShown(IUIFrameworkForm form)
        {
            base.OnShown(form);
            if (parameterMappingsHaveBeenUpdated)
            {
                Dialogs.Info($"The parameter mappings have been updated because the {Description.Type(typeof(TAction))} was changed.");
            }
        }

        protected override void CollectActionControls(IGroup form)
        {
            CollectActionSelector(form);
            parameterValueViewStore.CollectControls(form);
        }

        private void CollectActionSelector(IGroup form)
        {
            // For exposed actions no selector is added, so the called action cannot be changed
            // from this dialog.
            if (IsExposedAsMicroflowAction())
            {
                return;
            }

            var group = form.AddGroupBox("Action");
            group.AddIdentifierSelector<Identifier, TAction>(Element, Description.Type(typeof(TAction)), SelectAction)
                .Get(() => Element.ActionId)
                .Set(v =>
                {
                    // Order matters here: set the id, then update the mappings for the new action,
                    // then rebuild the views from those mappings.
                    Element.ActionId = v;
                    actionParameterMappingUpdater.Update(Element, Element.Action);
                    parameterValueViewStore.Update();
                });
        }

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            base.CollectOutputControls(outputGroup);
            // Read-only; shows empty text while DefaultReturnType is Unknown.
            outputGroup.AddTextBox("Return type", readOnly: true).Get(() =>
            {
                if (Element.DefaultReturnType != DataType.Unknown)
                {
                    return Element.DefaultReturnType.ToString();
                }

                return string.Empty;
            });
            // When there is no action or the return type is void, neither the use-return-value
            // choice nor the name field is offered.
            if (Element.Action == null || Element.Action.ReturnType.ToDataType().IsVoid)
            {
                return;
            }

            outputGroup.AddRadioButtonsBool("Use return value", "Yes", "No")
                .Get(() => Element.UseReturnVariable).Set(v => Element.UseReturnVariable = v);

            // The name controls are added only if UseReturnVariable is already true at the time
            // the controls are collected.
            if (Element.UseReturnVariable)
            {
                outputVariableFormPart.CollectControls(outputGroup);
            }
        }

        private SelectorResult<TAction> SelectAction(TAction action)
        {
            // allowNone lets the user clear the selection, which leaves Action null; the title,
            // label and output checks all handle that case.
            return CommonSelectors.SelectDocument(Element, action, allowNone: true);
        }

        public override bool OnOKPressed()
        {
            // A true result means an error dialog was shown, so the dialog stays open and the base
            // OK handling is skipped.
            if (outputVariableFormPart.OnOKPressed().ShowErrorDialog())
            {
                return false;
            }

            return base.OnOKPressed();
        }

        private bool IsExposedAsMicroflowAction()
        {
            // A null action counts as not exposed.
            return Element.Action?.IsExposedAsMicroflowAction == true;
        }
    }
}
