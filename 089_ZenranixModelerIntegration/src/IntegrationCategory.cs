/*
 * Exports a fixed microflow action category through MEF, named "Integration activities" (the same
 * text the import and export action types return as their Category), with weight 5 and Flexible
 * off.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.Integration
{
    [Export(typeof(IMicroflowActionCategory))]
    public class IntegrationCategory : IMicroflowActionCategory
    {
        private static readonly Image icon = Zenranix.Modeler.Theming.Icons.PublishedWebService;

        public const string NAME = "Integration activities";

        public float Weight { get { return 5; } }

        public string Name { get { return NAME; } }

        public Image Icon { get { return icon; } }

        public bool Flexible { get { return false; } }
    }
}
