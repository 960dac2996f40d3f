/*
 * Edit state behind the result-handling part of a form. The mapping controls work directly on the
 * ResultHandling's existing import mapping call, or on a new call that is not yet attached when
 * none exists. The store-in-variable choice is kept in a local field. BeforeCommit then attaches
 * or drops the call and writes the flag back. Until then, GetReturnType reports the type implied
 * by these pending edits.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.ImportMappings;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.MicroFlows.Actions.Object;
using Zenranix.Modeler.MicroFlows.Actions.Object.Retrieve.Limits;
using Zenranix.Modeler.MicroFlows.Parameterization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;

namespace Zenranix.Modeler.Integration.MicroflowActions.ResultHandlings
{
    public class ResultHandlingFormPart
    {
        private readonly ImportMappingCall importMappingCall;
        private readonly ResultHandling resultHandling;
        private bool storeInVariable;

        public ResultHandlingFormPart(ResultHandling resultHandling)
        {
            this.resultHandling = resultHandling;
            // A new call is created so the controls always have something to bind to. It is
            // attached only in BeforeCommit, and only if a mapping was chosen.
            importMappingCall = resultHandling.ImportMappingCall ?? new ImportMappingCall(resultHandling);
            storeInVariable = resultHandling.StoreInVariable;
        }

        public bool StoreInVariable
        {
            get { return storeInVariable; }
        }

        public void CollectMappingControls(IGroup group, bool editable, bool isMappingRequired)
        {
            // Resolved once when the controls are built; the validator, parameter check and
            // allowed names below all capture this value.
            ImportMapping mapping = importMappingCall.MappingId.ApplyResolve(importMappingCall);

            TypedControlSpec<ImportMappingIdentifier> idSelector = group.
                AddIdentifierSelector<ImportMappingIdentifier, ImportMapping>(resultHandling,
                                      "Mapping",
                                      SelectResultMapping).Get(() => importMappingCall.MappingId).Set(
                                          x => importMappingCall.MappingId = x).Editable(editable);

            if (editable)
            {
                if (isMappingRequired)
                {
                    idSelector.Validate(() =>
                                            {
                                                // A required mapping that is unset or cannot be
                                                // resolved gives this error.
                                                if (mapping == null)
                                                {
                                                    return
                                                        new Validation(ValidationType.Error,
                                                                       "Please select a valid XML mapping for the response.");
                                                }
                                                return null;
                                            });
                }
            }

            // Only variables in scope whose type can be used as the mapping's parameter entity are
            // offered.
            IEnumerable<string> allowedVariableNames = GetAllowedResultMappingVariableNames(mapping);
            TypedControlSpec<string> paramSelector = group.AddComboBoxString("Parameter", allowedVariableNames, false).
                Get(() => importMappingCall.ParameterVariableName).Set(v => importMappingCall.ParameterVariableName = v).Editable(editable);

            if (editable)
            {
                paramSelector.Validate(() => ValidateParameter(mapping));
            }
                
            // The range controls are told whether the unranged result is a list, so they can offer
            // the choices that fit.
            bool isList = importMappingCall.GetUnrangedReturnType().IsList;
            importMappingCall.Range.CollectRangeControls(group, PointerUtil.New(() => importMappingCall.Range, v => importMappingCall.Range = v ), isList);
        }

        private Validation ValidateParameter(ImportMapping mapping)
        {
            // An empty parameter is an error only when the resolved mapping declares a parameter;
            // with no mapping, or one without a parameter, it passes.
            if (mapping != null && mapping.ParameterId != null && importMappingCall.ParameterVariableName == "")
            {
                return new Validation(ValidationType.Error,
                                      "The XML mapping for the response expects a parameter, but none was selected.");
            }
            return null;
        }

        private IEnumerable<string> GetAllowedResultMappingVariableNames(ImportMapping mapping)
        {
            List<string> result = new List<string>();

            // The default of null covers a null mapping, which leaves the list empty.
            Entity expectedEntityType = mapping.Apply<ImportMapping, Entity>(m => m.Parameter, null);
            if (expectedEntityType != null)
            {
                foreach (Variable v in resultHandling.Container.Container.ScopeVariables)
                {
                    if(v.DataType.CanBeUsedAs(DataType.Object(expectedEntityType))) result.Add(v.Name);
                }
            }

            return result;
        }

        private Option<ImportMapping> SelectResultMapping(ImportMapping currentSelection)
        {
            return CommonSelectors.SelectDocument(resultHandling, currentSelection, true, null, resultHandling.Config.GetInitMapping(), ModuleCategory.DefaultModules);
        }
       

        /// <summary>
        /// The order matters here. When the config gives a primitive type, the mapping id is
        /// cleared first, so the next line then detaches the call altogether. The current variable
        /// name is passed back unchanged, and SetStoreInVariable blanks it if storing was switched
        /// off.
        /// </summary>
        public void BeforeCommit()
        {
            if(resultHandling.GetPrimitiveReturnType().HasValue)
            {
                importMappingCall.MappingId = null;
            }

            resultHandling.ImportMappingCall = importMappingCall.MappingId == null ? null : importMappingCall;
            resultHandling.SetStoreInVariable(storeInVariable, resultHandling.ResultVariableName);
        }

        public void CollectStoreInVariableControls(IGroup grp)
        {
            // The radio buttons change only the local field; the ResultHandling sees the change in
            // BeforeCommit.
            grp.AddRadioButtonsBool("Store in variable", "Yes", "No").Get(delegate { return storeInVariable; }).Set(v => storeInVariable = v);
        }

        public DataType GetReturnType()
        {
            // Uses the pending flag and the pending call, so the type matches the form before it
            // is saved.
            return ResultHandling.GetReturnType(StoreInVariable, resultHandling.Config, importMappingCall);
        }
    }
}
