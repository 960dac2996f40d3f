/*
 * Registers Import XML as a microflow action type through an MEF export. Create builds a new
 * ImportXmlAction for an activity, and the other properties give its name, icon and Integration
 * category. The action is not allowed in rules.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.MicroFlows;
using Zenranix.Modeler.MicroFlows.Actions;
using Zenranix.Modeler.Properties;
using System.ComponentModel.Composition;
using System.Drawing;

namespace Zenranix.Modeler.Integration.MicroflowActions.ImportXML {
    [Export(typeof(IMicroflowActionType))]
    internal class ImportXMLActionType : IMicroflowActionType {
        static readonly Image importXmlIcon = Resources.XmlMapping;

        public MicroflowAction Create(ActionActivity container) {
            return new ImportXmlAction(container);
        }

        public string Name { get { return "Import XML"; } }

        public Image Icon { get { return importXmlIcon; } }

        public string Category { get { return "Integration activities"; } }

        public bool AllowedInRules { get { return false; } }
    }
}
