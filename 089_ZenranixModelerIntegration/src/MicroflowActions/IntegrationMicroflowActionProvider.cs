/*
 * Offers four fixed integration microflow actions: REST call, web service call, import with
 * mapping and export with mapping. All four share one category with weight 5. The base
 * StaticMicroflowActionProvider asks for them through the CreateTypes and CreateCategories
 * overrides. The lambda in each type builds the matching action object from the argument it is
 * given.
 */
using System.Linq;
using System.Collections.Generic;

using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    [Service]
    internal class IntegrationMicroflowActionProvider : StaticMicroflowActionProvider
    {
        private readonly IOptionProvider optionProvider;
        /// <summary>
        /// Used both as the category of every action type and as the name of the single category,
        /// which keeps the two in step.
        /// </summary>
        private const string CATEGORY_NAME = "Integration activities";

        public IntegrationMicroflowActionProvider(IOptionProvider optionProvider)
        {
            this.optionProvider = optionProvider;
            RegisterTypeIcons();
        }

        protected override IList<IMicroflowActionType> CreateTypes()
        {
            // Turns the lazy iterator into a list, so each call to CreateTypes builds a fresh set
            // of type objects once instead of on every enumeration.
            return GetTypes().ToList();
        }

        /// <summary>
        /// Yields the types in this order: REST, web service, import, export. Each is allowed in
        /// every context (AllowedIn.All).
        /// </summary>
        private IEnumerable<IMicroflowActionType> GetTypes()
        {
            yield return new MicroflowActionType(
                "Call REST service",
                Resources.rest_call_action,
                CATEGORY_NAME,
                AllowedIn.All,
                a => new RestCallAction(a)
            );

            yield return new MicroflowActionType(
                "Call web service",
                Resources.consumed_webservice,
                CATEGORY_NAME,
                AllowedIn.All,
                a => new WebServiceCallAction(a)
            );

            yield return new MicroflowActionType(
                "Import with mapping",
                Resources.import_mapping,
                CATEGORY_NAME,
                AllowedIn.All,
                a => new ImportAction(a)
            );

            yield return new MicroflowActionType(
                "Export with mapping",
                Resources.export_mapping,
                CATEGORY_NAME,
                AllowedIn.All,
                a => new ExportAction(a)
            );

        }

        protected override IList<IMicroflowActionCategory> CreateCategories()
        {
            // Exactly one category, weighted 5, named by the same constant the four types use.
            return new IMicroflowActionCategory[]
            {
                new MicroflowActionCategory(CATEGORY_NAME, 5)
            };
        }
    }
}
