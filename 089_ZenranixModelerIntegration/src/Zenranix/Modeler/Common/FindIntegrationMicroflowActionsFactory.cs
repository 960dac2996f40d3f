/*
 * Provides a find query that lists microflow action activities of chosen integration kinds across
 * the project's app modules. The factory builds one query per project. The query's form binds five
 * yes/no radio buttons to its flags. ValidateSearch rejects a search with no flag set.
 * PerformQuery appends the matches for each set flag to a single result set.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;
using Zenranix.Common;

namespace Zenranix.Modeler.Common 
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
        /// Every flag starts false, so the user must switch at least one on before ValidateSearch
        /// lets the search run.
        /// </summary>
        private bool importActions;
        private bool exportActions;
        private bool callWebServiceActions;
        private bool callAppServiceActions;
        private bool callRestAction;


        public override string SearchText => "integration microflow actions";

        public FindIntegrationMicroflowActions([NotNull] IProject project)
        {
            if (project == null)
            {
                throw new ArgumentNullException(nameof(project));
            }

            this.project = project;
        }

        public override void CollectControls(IGroup form)
        {
            // The Get and Set lambdas bind each radio pair straight to its field, so the form
            // reads and writes the flags directly.
            GroupUtil.AddRadioButtonsBool(form, "Import actions", "Yes", "No")
                .Get(() => importActions).Set(v => importActions = v);

            GroupUtil.AddRadioButtonsBool(form, "Export actions", "Yes", "No")
                .Get(() => exportActions).Set(v => exportActions = v);

            GroupUtil.AddRadioButtonsBool(form, "Call web service actions", "Yes", "No")
                .Get(() => callWebServiceActions).Set(v => callWebServiceActions = v);

            GroupUtil.AddRadioButtonsBool(form, "Call app service actions", "Yes", "No")
                .Get(() => callAppServiceActions).Set(v => callAppServiceActions = v);

            GroupUtil.AddRadioButtonsBool(form, "Call REST actions", "Yes", "No")
                .Get(() => callRestAction).Set(v => callRestAction = v);
        }

        public override Result ValidateSearch()
        {
            if (!importActions && !exportActions && !callWebServiceActions && !callAppServiceActions && !callRestAction)
                return Result.Failure("Please select at least one microflow action type.");

            return Result.Success();
        }

        public override FindResultSet PerformQuery()
        {
            // Each enabled kind appends to this same list, in the order import, export, web
            // service, app service, REST.
            var results = new FindResultSet("Element");
            var findResult = results.Results;

            if (importActions)
            {
                FindActions(project, findResult, ma => ma is ImportAction);
            }

            if (exportActions)
            {
                FindActions(project, findResult, ma => ma is ExportAction);
            }

            if (callWebServiceActions)
            {
                FindActions(project, findResult, ma => ma is WebServiceCallAction);
            }

            if (callAppServiceActions)
            {
                FindActions(project, findResult, ma => ma is AppServiceCallAction);
            }

            if (callRestAction)
            {
                FindActions(project, findResult, ma => ma is RestCallAction);
            }

            return results;
        }

        /// <summary>
        /// Walks every app-category module, every MicroflowBase document in its folders and every
        /// action activity in each, and keeps those whose action passes the predicate. Each result
        /// names the microflow, the activity and a type-and-name description. The whole module scan
        /// is repeated once per enabled kind.
        /// </summary>
        private static void FindActions(IProject project, List<FindResult> findResults, Predicate<MicroflowAction> predicate)
        {
            findResults
                .AddRange(project.GetModules(ModuleCategory.App)
                    .SelectMany(module => FolderUtil.GetDocuments<MicroflowBase>(module), (module, microflow) => new {module, microflow})
                    .SelectMany(a => a.microflow.GetAll<ActionActivity>(), (a, actionActivity) => new{ a, actionActivity })
                    .Where(a => predicate(a.actionActivity.Action))
                    .Select(a => new FindResult(a.a.microflow, a.actionActivity, Description.TypeAndName(a.actionActivity))));
        }
    }
}
