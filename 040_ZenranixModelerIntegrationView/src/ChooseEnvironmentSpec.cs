/*
 * Describes a dialog form that asks the user to pick one of several environments offering the same
 * entity. The constructor preselects the first choice. The choice control reads and writes Choice
 * through the getter and setter lambdas, and callers read Choice after the dialog is confirmed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.Catalog;
using Zenranix.Modeler.UIFramework;

using Environment = Zenranix.Modeler.Integration.Catalog.Environment;

namespace Zenranix.Modeler.Integration.View
{
    public class ChooseEnvironmentSpec : DefaultFormSpec
    {
        private readonly List<Environment> choices;

        public ChooseEnvironmentSpec(List<Environment> choices)
        {
            this.choices = choices;
            // An empty list leaves Choice null, so confirming the dialog then yields no
            // environment.
            Choice = choices.FirstOrDefault();
        }

        public Environment Choice { get; private set; }

        public override string Title => "Choose an environment to connect to";

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("This entity is available from different places. Which one would you like to use during development?");
            grp.AddChoiceControl(
                "environment", choices, ShowEnvironment, new RadioButtonsEditController<Environment>(true, false, null))
               .Get(() => Choice)
               .Set(v => Choice = v)
               .ShowLabel(false);
        }

        private string ShowEnvironment(Environment environment)
        {
            // For example, an environment named Test with location Cloud is shown as "Test (on
            // Cloud)".
            return $"{environment.Name} (on {environment.Location})";
        }
    }
}
