/*
 * Describes a form that asks the user to pick one of the environments where an entity is
 * available, as radio buttons labelled with each environment's name and location. Choice starts as
 * the first environment, or null for an empty list. The radio control reads and writes Choice, so
 * Choice holds the selection once the form has been shown.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.DataHubConnector.Catalog;
using Environment = Zenranix.Modeler.DataHubConnector.CatalogNew.Environment;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    internal class ChooseEnvironmentForm : DefaultFormSpec
    {
        private readonly List<Environment> choices;

        public ChooseEnvironmentForm(List<Environment> choices)
        {
            this.choices = choices;
            Choice = choices.FirstOrDefault();
        }

        public Environment Choice { get; private set; }

        public override string Title => "Choose an environment to connect to";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("This entity is available from different places. Which one would you like to use during development?");

            var controller = new RadioButtonsEditController<Environment>(true, false, null);
            grp.AddChoiceControl("environment", choices, ShowEnvironment, controller)
                .Get(() => Choice)
                .Set(v => Choice = v)
                .ShowLabel(false);
        }

        private static string ShowEnvironment(Environment environment)
        {
            // For example, name "Test" and location "Cloud" give "Test (on Cloud)".
            return environment.Name + " (on " + environment.Location + ")";
        }
    }
}
