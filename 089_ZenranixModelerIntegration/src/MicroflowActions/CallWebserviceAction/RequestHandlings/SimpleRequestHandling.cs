using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Integration.ExportMappings;
using Zenranix.Modeler.Integration.WebServices.Call;
using Zenranix.Modeler.Integration.XmlSchemas;
using Zenranix.Modeler.MicroFlows.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using ExternalElementPath = Zenranix.Modeler.Integration.ExternalElements.ElementPath;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction.RequestHandlings
{
    /// <summary>
    /// Describes the manner in which the web service call request body of a Call Web Service action is being built.
    /// This request body handling is a simple mapping: each variable is mapped to one web service operation parameter.
    /// If parameters are optional, a checkbox determines whether they will be used.
    /// </summary>
    [ModelClass("Microflows", "SimpleRequestHandling")]
    public class SimpleRequestHandling : RequestHandling
    {
        #region Fields
        /// <summary>
        /// Stored mappings, one per simple operation parameter; CheckParameters treats any mismatch
        /// in count or paths as needing a refresh.
        /// </summary>
        private readonly UndoAwareList<WebServiceOperationSimpleParameterMapping> parameterMappings;
        #endregion

        public SimpleRequestHandling(CallWebServiceAction container)
            : base(container)
        {
            // The list is tied to this object so adds and clears take part in undo.
            parameterMappings = new UndoAwareList<WebServiceOperationSimpleParameterMapping>(this);
        }

        #region Database sync
        /// <summary>
        /// Persisted under "ParameterMappings"; callers outside the storage layer use the read-only
        /// ParameterMappings view.
        /// </summary>
        [ModelProperty("ParameterMappings", RetentionType.AlwaysSave)]
        protected UndoAwareList<WebServiceOperationSimpleParameterMapping> DbParameterMappings
        {
            get { return parameterMappings; }
        }
        #endregion

        /// <inheritdoc />
        public ReadOnlyList<WebServiceOperationSimpleParameterMapping> ParameterMappings
        {
            get { return parameterMappings.ReadOnly(); }
        }

        /// <inheritdoc />
        public void ClearParameterMappings()
        {
            // Runs as one undoable step, so a single undo restores every removed mapping.
            UndoManager.Do(this, "clear parameter mappings",
                delegate()
                {
                    parameterMappings.Clear();
                });
        }

        /// <inheritdoc />
        public void AddParameterMapping(WebServiceOperationSimpleParameterMapping parameterMapping)
        {
            // Each add is its own undoable step.
            UndoManager.Do(this, "clear parameter mappings",
              delegate()
              {
                  parameterMappings.Add(parameterMapping);
              });
        }

        /// <inheritdoc />
        public override void PostProcess(bool isHeader)
        {
            // Each mapping resolves its expression against the action's scope variables and the
            // parameter type of the header or body it belongs to.
            foreach (WebServiceOperationSimpleParameterMapping parameterMapping in parameterMappings)
                parameterMapping.PostProcess(isHeader, Container.ScopeVariables);
        }

        /// <inheritdoc />
        public override void CollectUsages(Usages usages)
        {
            foreach (WebServiceOperationSimpleParameterMapping parameterMapping in parameterMappings)
                parameterMapping.CollectUsages(usages);
        }

        /// <inheritdoc />
        public override void Check(Problems problems, OperationInfo operation, bool isHeader)
        {
            string parameterKind = isHeader ? "header" : "body";

            // A complex header or body cannot be mapped one value per parameter, so the
            // per-parameter checks are skipped.
            if (!operation.CanUseSimpleRequestMapping(isHeader))
            {
                problems.AddError("Cannot use simple request {0}, as the operation's {0} is complex.", parameterKind).At(this);
                return;
            }

            // If the stored mappings no longer match the operation's parameters, one refresh error
            // is reported instead of per-mapping errors that would point at stale parameters.
            if (!CheckParameters(operation, isHeader))
            {
                problems.AddError("{0} parameter mapping needs to be refreshed.", parameterKind.UpperCaseFirst()).At(this);
                return;
            }

            foreach (WebServiceOperationSimpleParameterMapping parameterMapping in parameterMappings)
                parameterMapping.Check(problems, isHeader);
        }

        /// <inheritdoc />
        public override void RenameVariable(string oldName, string newName)
        {
            foreach (WebServiceOperationSimpleParameterMapping parameterMapping in parameterMappings)
                parameterMapping.RenameVariable(oldName, newName);
        }

        /// <inheritdoc />
        public override void CollectVariableUsages(List<string> usages)
        {
            foreach (WebServiceOperationSimpleParameterMapping parameterMapping in parameterMappings)
                usages.AddRange(parameterMapping.GetUsedVariables());
        }

        /// <summary>
        /// Intentionally empty.
        /// </summary>
        public override void RegisterGoToContextMenuItems(TaskRegistry registry, string headerOrBody)
        {
            // NOTE: there are no context menu items, because a simple mapping has no child document objects to visit.
        }

        /// <summary>
        /// Checks that each parameter has a mapping (and indeed, only parameters have mappings).
        /// </summary>
        public bool CheckParameters(OperationInfo operation, bool isHeader)
        {
            // Parameters of the header or the body only, depending on isHeader.
            List<SimpleParameterInfo> simples = operation.GetSimpleParameters(isHeader);

            // if the number of params doesn't match => needs refresh.
            if (simples.Count != parameterMappings.Count)
                return false;

            // if both lists do not only contain the same sets => needs refresh.
            return simples.All(p => parameterMappings.Any(m => m.ParameterPath == p.Path));
        }
    }
}
