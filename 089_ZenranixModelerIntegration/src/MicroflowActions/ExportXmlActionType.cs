/*
 * Registers "Export XML" as a microflow action type through a MEF export. It appears in the
 * "Integration activities" category, creates new ExportXmlAction instances in the given activity,
 * and is not allowed in rules.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.Integration.MicroflowActions
{
    [Export(typeof(IMicroflowActionType))]
    class ExportXMLActionType : IMicroflowActionType
    {
        /// <summary>
        /// Loaded once and shared by every instance of this type.
        /// </summary>
        private static readonly Image exportXmlIcon = Resources.XmlMapping;

        public MicroflowAction Create(ActionActivity container)
        {
            return new MicroFlows.ExportXmlAction(container);
        }

        public string Name
        {
            get { return "Export XML"; }
        }

        public Image Icon
        {
            get { return ExportXMLActionType.exportXmlIcon; }
        }

        public string Category
        {
            get { return "Integration activities"; }
        }

        public bool AllowedInRules
        {
            get { return false; }
        }
    }
}
