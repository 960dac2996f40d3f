/*
 * Exported through MEF as the microflow action category "Client activities", with weight 4, a
 * static icon and Flexible false. The action types in this module name their category with the
 * same literal text, so renaming NAME means changing their Category strings too.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.WebUI.MicroflowActions
{
    [Export(typeof(IMicroflowActionCategory))]
    internal class ClientCategory : IMicroflowActionCategory
    {
        private static readonly Image icon = Properties.Resources.ClientActivitiesCategory;
        public const string NAME = "Client activities";

        public float Weight
        {
            get { return 4f; }
        }

        public string Name
        {
            get { return NAME; }
        }

        public Image Icon
        {
            get { return icon; }
        }

        public bool Flexible
        {
            get { return false; }
        }
    }
}
