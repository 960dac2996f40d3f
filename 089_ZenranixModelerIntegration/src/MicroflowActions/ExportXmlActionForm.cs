/*
 * Builds the edit dialog for an export XML action: an action group to pick the mapping and, when
 * the mapping needs one, a parameter variable, and an output group to choose where the XML is
 * stored. The constructor resolves the current parameter variable and the form part of the current
 * output method before the controls are collected. Choosing a different output kind replaces the
 * action's output method and its form part. OK commits only if that form part's BeforeCommit
 * agrees.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    public class ExportXmlActionForm : MicroflowActionForm<MicroFlows.ExportXmlAction>
    {
        /// <summary>
        /// Form part of the action's current output method. It is replaced whenever the "Store in"
        /// choice changes and is consulted when OK is pressed.
        /// </summary>
        private MicroFlows.Actions.Object.Retrieve.IFormPart outputMethodFormPart;
        /// <summary>
        /// Selected parameter variable, or null for "(none)". It is kept here so the combo box can
        /// show the variable object while the action stores only its name.
        /// </summary>
        private MicroFlows.Variable parameterVariable;

        public ExportXmlActionForm(MicroFlows.ExportXmlAction action)
            : base(action)
        {
            Result<DataType> parameterResult = GetParameterType();
            KeyValueList<MicroFlows.Variable> allowedParameterValues = GetAllowedParameterValues(parameterResult);
            // Nulls are filtered first because the "(none)" entry holds null, and reading Name on
            // it would throw. A stored name with no matching in-scope variable leaves this null.
            parameterVariable = allowedParameterValues.Values.Where(v => v != null).FirstOrDefault(v => v.Name == action.ParameterVariableName);
            outputMethodFormPart = action.OutputMethod.GetFormPart();
        }

        private KeyValueList<MicroFlows.Variable> GetAllowedParameterValues(Result<DataType> parameterResult)
        {
            KeyValueList<MicroFlows.Variable> list = new KeyValueList<MicroFlows.Variable>();
            list.Add("(none)", null);
            // Only scope variables whose type can be used as the mapping's parameter type are
            // offered. With no resolvable mapping, the type tested against is DataType.Unknown.
            foreach (MicroFlows.Variable v in Element.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(parameterResult.Value)))
                list.Add(v.DisplayMember, v);
            return list;
        }

        protected override void CollectActionControls(IGroup form)
        {
            GroupBoxSpec actionGroupBox = form.AddGroupBox("Action");
            actionGroupBox.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(this.Element, "Mapping", mapping => CommonSelectors.SelectDocument(this.Element, mapping, true, null))
                .Get(() => Element.ExportMappingId)
                .Set(v => Element.ExportMappingId = v);

            Result<DataType> parameterResult = GetParameterType();

            // The textbox reads the result computed when these controls were collected. It shows
            // "(none)" when no mapping is set or the mapping has no parameter.
            actionGroupBox.AddTextBox("Parameter type")
                .Get(() => parameterResult.Successful ? parameterResult.Value.ToString() : "(none)");

            KeyValueList<MicroFlows.Variable> allowedParameterValues = GetAllowedParameterValues(parameterResult);
            // Picking "(none)" stores an empty name, which the action's Check treats as no
            // parameter given.
            actionGroupBox.AddComboBox("Parameter", allowedParameterValues.Values, allowedParameterValues.FindKey)
                .Get(() => parameterVariable)
                .Set(v => { parameterVariable = v; Element.ParameterVariableName = v == null ? "" : v.Name; });
        }

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            base.CollectOutputControls(outputGroup);

            KeyValueList<Type> types = new KeyValueList<Type>();
            types.Add("FileDocument", typeof(FileDocumentExport));
            types.Add("String Variable", typeof(VariableExport));
            // The setter replaces the output method with a fresh instance, so settings made for
            // the previous kind are not carried over. It also refreshes the form part, so OK
            // checks the new one.
            outputGroup.AddRadioButtons("Store in", types.Values, types.FindKey)
                .Get(() => Element.OutputMethod.GetType())
                .Set(t => { Element.OutputMethod = CreateOutputMethod(t); outputMethodFormPart = Element.OutputMethod.GetFormPart(); });
            
            // Adds the controls of whichever form part is current when this group is collected.
            outputMethodFormPart.CollectControls(outputGroup);
        }

        private OutputMethod CreateOutputMethod(Type type)
        {
            // Requires the chosen type's first constructor to take the action as its single
            // argument.
            return (OutputMethod)type.GetConstructors()[0].Invoke(new object[] { Element });
        }

        public override bool OnOKPressed()
        {
            // BeforeCommit runs first, and if it returns false the base OK handling is skipped.
            return outputMethodFormPart.BeforeCommit() && base.OnOKPressed();
        }

        private Result<DataType> GetParameterType()
        {
            bool hasParameter = false;
            DataType parameterType = DataType.Unknown;
            if (Element.ExportMappingId != null)
            {
                ExportMapping mapping = Element.ExportMappingId.Resolve(Element);
                if (mapping != null)
                {
                    hasParameter = mapping.HasParameter;
                    parameterType = mapping.ParameterDataType;
                }
            }
            // Success follows whether the mapping has a parameter. The value is the mapping's
            // parameter type, or DataType.Unknown when no mapping resolves.
            return Result.Conditional(hasParameter, "").WithValue(parameterType);
        }
    }
}
