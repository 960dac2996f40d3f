/*
 * Adds a find query that lists action activities in user modules whose action is an import,
 * export, web service call or REST call. A registered factory creates the query for a project. The
 * form binds one yes/no choice per action kind to a private flag, and validation rejects a search
 * with no flag set. The query then makes one pass over all microflows for each set flag, appending
 * every match to a single result set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class FindIntegrationMicroflowActionsFactory : DefaultFindQueryFactory<FindIntegrationMicroflowActions>
    {
        public override string Name => "integration microflow actions";
        public override string Info => "Searches for integration microflow actions.";

        public override FindIntegrationMicroflowActions CreateQuery(IProject project)
        {
            return new FindIntegrationMicroflowActions(project);
        }
    }

    public class FindIntegrationMicroflowActions : FindQueryBase
    {
        private readonly IProject project;

        /// <summary>
        /// Each flag starts false and changes only through the radio buttons bound in
        /// CollectControls; PerformQuery reads them afterwards.
        /// </summary>
        private bool importActions;
        private bool exportActions;
        private bool callWebServiceActions;
        private bool callRestAction;

        public override string SearchText => "integration microflow actions";

        public FindIntegrationMicroflowActions([NotNull] IProject project)
        {
            if (project == null)
                throw new ArgumentNullException(nameof(project));

            this.project = project;
        }

        public override void CollectControls(IGroup form)
        {
            form.AddRadioButtonsBool("Import actions", "Yes", "No", false)
                .Get(() => importActions)
                .Set(v => importActions = v);

            form.AddRadioButtonsBool("Export actions", "Yes", "No", false)
                .Get(() => exportActions)
                .Set(v => exportActions = v);

            form.AddRadioButtonsBool("Call web service actions", "Yes", "No", false)
                .Get(() => callWebServiceActions)
                .Set(v => callWebServiceActions = v);

            form.AddRadioButtonsBool("Call REST actions", "Yes", "No", false)
                .Get(() => callRestAction)
                .Set(v => callRestAction = v);
        }

        public override Result ValidateSearch()
        {
            // With every flag false the query would return an empty result set, so the user is
            // asked to pick at least one kind instead.
            if (!importActions && !exportActions && !callWebServiceActions && !callRestAction)
            {
                return Result.Failure("Please select at least one microflow action type.");
            }

            return Result.Success();
        }

        public override FindResultSet PerformQuery()
        {
            var resultSet = new FindResultSet("Element");
            var findResults = resultSet.Results;

            // Each set flag adds a separate pass over the project, so results come grouped by
            // action kind in the order import, export, web service, REST.
            if (importActions)
            {
                FindActions(project, findResults, ma => ma is ImportAction);
            }

            if (exportActions)
            {
                FindActions(project, findResults, ma => ma is ExportAction);
            }

            if (callWebServiceActions)
            {
                FindActions(project, findResults, ma => ma is WebServiceCallAction);
            }

            if (callRestAction)
            {
                FindActions(project, findResults, ma => ma is RestCallAction);
            }

            return resultSet;
        }

        /// <summary>
        /// Walks only modules of the user category, every microflow-like document in them and every
        /// action activity inside, keeping those whose action passes the predicate. Each hit
        /// records the microflow as container, the activity as element and a type-and-name
        /// description. For example, a microflow with two import activities adds two results when
        /// importActions is set.
        /// </summary>
        private static void FindActions(IProject project, List<FindResult> findResults, Predicate<MicroflowAction> predicate)
        {
            findResults.AddRange(
                project
                    .GetModules(ModuleCategory.User)
                    .SelectMany(module => module.GetDocuments<MicroflowBase>(), (module, microflow) => new {module, microflow})
                    .SelectMany(
                        a => a.microflow.GetAll<ActionActivity>(),
                        (a, actionActivity) => new {a, actionActivity})
                    .Where(a => predicate(a.actionActivity.Action))
                    .Select(a => new FindResult(a.a.microflow, a.actionActivity, Description.TypeAndName(a.actionActivity)))
            );
        }
    }
}
