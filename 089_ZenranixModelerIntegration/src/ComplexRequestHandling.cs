/*
 * Holds a web service call's complex request mapping: an ordered, undo-aware list of per-parameter
 * mappings plus a null-value option, both persisted through the model property attributes. Changes
 * to the list go through UndoManager.Do, which records each one with a description. Readers get a
 * read-only list. The inherited post-processing, validation and variable hooks each pass through
 * to every mapping. Check first confirms that the operation allows a complex request and that the
 * mapping names still match the operation's complex parameter names in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("Microflows", "ComplexRequestHandling", SdkName = "Microflows$AdvancedRequestHandling")]
    public sealed class ComplexRequestHandling : RequestHandling
    {
        /// <summary>
        /// <see cref="NullValueOption"/>
        /// </summary>
        public const NullValueOption DEFAULT_NULL_VALUE_OPTION = NullValueOption.LeaveOutElement;


        /// <summary>
        /// Order matters here: CheckParameters compares this list position by position with the
        /// operation's complex parameter names, so mappings have to follow the operation's
        /// parameter order.
        /// </summary>
        private readonly UndoAwareList<WebServiceOperationComplexParameterMapping> parameterMappings;
        /// <summary>
        /// Starts at DEFAULT_NULL_VALUE_OPTION and is read and written through the NullValueOption
        /// property.
        /// </summary>
        private readonly UndoAware<NullValueOption> _nullValueOption;


        public ReadOnlyList<WebServiceOperationComplexParameterMapping> ParameterMappings
        {
            get
            {
                return parameterMappings.ReadOnly();
            }
        }

        public void ClearParameterMappings()
        {
            UndoManager.Do(this, "clear parameter mappings", () =>
            {
                parameterMappings.Clear();
            });
        }

        public void AddParameterMapping(WebServiceOperationComplexParameterMapping parameterMapping)
        {
            UndoManager.Do(this, "clear parameter mappings", () =>
            {
                parameterMappings.Add(parameterMapping);
            });
        }

        /// <summary>
        /// Passes the ScopeVariables inherited from RequestHandling to every mapping, in list
        /// order.
        /// </summary>
        public override void PostProcess()
        {
            foreach (var parameterMapping in parameterMappings)
            {
                parameterMapping.PostProcess(ScopeVariables);
            }
        }

        public override void Check(IProblems problems)
        {
            // Each of the two early returns reports one error and skips the per-mapping checks. A
            // request that can't use complex mapping, or whose mappings are out of step with the
            // operation, therefore yields a single problem rather than one per mapping.
            if (!OperationInfo.CanUseComplexRequestMapping(IsSoapHeader))
            {
                problems.AddError(ProblemDescriptions.CE0177__CANNOT_USE_COMPLEX_REQUEST_AS_OPERATIONS_CHOICE_OR_INHERITANCE_ELEMENT(RequestDescription, RequestDescription)).At(this);
                return;
            }

            if (!CheckParameters(OperationInfo))
            {
                problems.AddError(ProblemDescriptions.CE0178__PARAMETER_MAPPING_NEEDS_TO_BE_REFRESHED(StringUtil.UpperCaseFirst(RequestDescription))).At(this);
                return;
            }

            foreach (var parameterMapping in parameterMappings)
            {
                parameterMapping.Check(problems);
            }
        }

        public override void RenameVariable(string oldName, string newName)
        {
            foreach (var m in parameterMappings)
            {
                m.RenameVariable(oldName, newName);
            }
        }

        public override void CollectVariableUsages(List<string> usages)
        {
            foreach (var m in parameterMappings)
            {
                // Usages are appended to the caller's list and not de-duplicated, so a variable
                // used by two mappings appears twice.
                usages.AddRange(m.GetUsedVariables());
            }
        }

        public bool CheckParameters(IOperationInfo operationInfo)
        {
            // Distinct keeps the first occurrence of each name in order. Operation parameters A,
            // B, A therefore reduce to [A, B], and the mappings must then be exactly [A, B].
            // Mapping names are not de-duplicated, so two mappings for A fail the count
            // comparison.
            var headerParameterNames = operationInfo.GetComplexParameters(IsSoapHeader).Select(p => p.ParameterName.ToString()).Distinct().ToList();
            var mappingParameterNames = parameterMappings.Select(m => m.ParameterName).ToList();

            if (headerParameterNames.Count != mappingParameterNames.Count)
            {
                return false;
            }

            // With equal counts the order still counts; for example, [A, B] against mappings [B,
            // A] returns false.
            return headerParameterNames.SequenceEqual(mappingParameterNames);
        }


        public ComplexRequestHandling(MicroflowAction container) : base(container)
        {
            parameterMappings = new UndoAwareList<WebServiceOperationComplexParameterMapping>(this);
            _nullValueOption = new UndoAware<NullValueOption>(this, DEFAULT_NULL_VALUE_OPTION, false);
        }


        /// <summary>
        /// Storage hook for model persistence: it exposes the mutable list itself, while public
        /// callers use ParameterMappings.
        /// </summary>
        [ModelProperty("ParameterMappings",
            RetentionType.Required,
            SdkName = "parameterMappings")]
        private IList<WebServiceOperationComplexParameterMapping> ParameterMappingsStorage
        {
            get { return parameterMappings; }
        }

        [ModelProperty("NullValueOption",
            RetentionType.Required,
            SdkName = "nullValueOption")]
        public NullValueOption NullValueOption {
            get { return _nullValueOption.Value; }
            set { _nullValueOption.Value = value; }
        }

        public override string GetHelpPageName()
        {
            return "call-web-service-action";
        }
    }
}
