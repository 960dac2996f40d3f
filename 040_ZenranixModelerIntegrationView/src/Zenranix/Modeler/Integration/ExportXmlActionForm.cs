/*
 * Builds the property dialog for an export-to-XML microflow action: the export mapping, the
 * parameter variable the mapping takes, and where the output is stored. GetParameterType derives
 * the parameter type from the selected mapping. The offered parameter variables are the scope
 * variables filtered by that type, worked out both in the constructor and when the controls are
 * collected. The output method has its own form part, which is recreated whenever the storage
 * choice changes and must approve the commit before the base form does.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public class ExportXmlActionForm : MicroflowActionForm<ExportXmlAction>
    {
        /// <summary>
        /// Holds the form part of the current output method. The radio button setter replaces it,
        /// so OnOKPressed asks the part that matches the output method last chosen in this form.
        /// </summary>
        private IFormPart outputMethodFormPart;
        /// <summary>
        /// Keeps the selected variable object, because the action itself stores only the variable's
        /// name.
        /// </summary>
        private Variable parameterVariable;

        public ExportXmlActionForm(ExportXmlAction action) : base(action)
        {            
            var parameterResult = GetParameterType();

            // Ignore missing mapping since it is reported the same for both
            var allowedParameterValues = GetAllowedParameterValues(parameterResult);
            // Restores the selection by matching the stored name against the allowed values. If no
            // variable of that name fits the parameter type, the selection starts empty; the null
            // value of the "(none)" entry is skipped.
            parameterVariable = allowedParameterValues.Values
                    .Where(v => (v != null))
                    .FirstOrDefault(v => v.Name == action.ParameterVariableName);
            
            outputMethodFormPart = action.OutputMethod.GetFormPart();
        }


        /// <summary>
        /// The "(none)" entry comes first with a null value so the user can clear the parameter.
        /// Every scope variable whose data type can be used as the parameter type follows, keyed by
        /// its display text.
        /// </summary>
        private KeyValueList<Variable> GetAllowedParameterValues(Result<DataType> parameterResult)
        {
            var values = new KeyValueList<Variable> { { "(none)", null } };
            var allowedParameterValues = Element.ScopeVariables.Where(v => v.DataType.CanBeUsedAs(parameterResult.Value));
            foreach (var v in allowedParameterValues)
                values.Add(v.DisplayMember, v);
            return values;
        }

        protected override void CollectActionControls(IGroup form)
        {
            var group = form.AddGroupBox("Action");
            group.AddIdentifierSelector<ExportMappingIdentifier, ExportMapping>(this.Element, "Mapping", mapping => 
                    CommonSelectors.SelectDocument(Element, mapping))
                .Get(()=> Element.ExportMappingId)
                .Set(v => Element.ExportMappingId = v);

            var parameterResult = GetParameterType();
            
            group.AddTextBox("Parameter type")
                .Get(() => (!parameterResult.Successful)? "(none)" : parameterResult.Value.ToString());
            
            var allowedParameterValues = GetAllowedParameterValues(parameterResult);

            group.AddComboBox(
                    "Parameter", 
                    allowedParameterValues.Values,
                    allowedParameterValues.FindKey
                )
                .Get(() => parameterVariable)
                .Set(v => { 
                    parameterVariable = v;
                    // Clearing the selection stores an empty name rather than null.
                    Element.ParameterVariableName = (v == null)? "" : v.Name; 
                });
        }

        protected override void CollectOutputControls(IGroup outputGroup)
        {
            base.CollectOutputControls(outputGroup);

            // Each radio option maps a label to an output method type, and CreateOutputMethod
            // instantiates the chosen type.
            var outputMethodsByTypes = new KeyValueList<Type>();
            outputMethodsByTypes.Add("FileDocument", typeof (FileDocumentExport));
            outputMethodsByTypes.Add("String Variable", typeof(VariableExport));

            outputGroup
                .AddRadioButtons("Store in", outputMethodsByTypes.Values, outputMethodsByTypes.FindKey)
                .Get(() => Element.OutputMethod.GetType())
                .Set(t => { 
                    Element.OutputMethod = CreateOutputMethod(t);
                    outputMethodFormPart = Element.OutputMethod.GetFormPart(); 
                });
            // Adds the controls of the output part that is current when this line runs.
            outputMethodFormPart.CollectControls(outputGroup);
        }

        private OutputMethod CreateOutputMethod(Type type)
        {
            // Passes the action as the only argument to the first constructor that reflection
            // returns for the chosen type.
            return (OutputMethod)type.GetConstructors()[0].Invoke(new object[]{Element});
        }

        public override bool OnOKPressed()
        {
            // The output part's BeforeCommit runs first, and if it returns false, short-circuiting
            // skips the base OK handling.
            return outputMethodFormPart.BeforeCommit() && base.OnOKPressed();
        }

        /// <returns>
        /// Result failure == missing (value: error message). 
        /// Result sucess == parameter type (value: data type).
        /// </returns>
        private Result<DataType> GetParameterType()
        {
            // With no mapping set, or with a mapping that does not resolve, the type stays
            // DataType.Unknown and the flag given to Result.Conditional stays false.
            bool missing = false;
            DataType type = DataType.Unknown;

            if (Element.ExportMappingId != null)
            {
                var mapping = Element.ExportMappingId.Resolve(Element);
                if (mapping != null)
                {
                    missing = mapping.HasParameter;
                    type = mapping.ParameterDataType;
                }
            }

            return Result.Conditional(missing, "").WithValue(type);
        }
    }
}
