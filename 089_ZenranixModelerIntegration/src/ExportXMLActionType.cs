/*
 * Exported through MEF as an IMicroflowActionType, it describes the "Export XML" activity with the
 * XmlMapping icon in "Integration activities". It is allowed in microflows but not in rules, and
 * Create returns a new ExportXmlAction for the given container.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.Integration
{
  [Export(typeof(IMicroflowActionType))]
  internal class ExportXMLActionType : IMicroflowActionType
  {
    private static readonly System.Drawing.Image exportXmlIcon = Resources.XmlMapping;

    public MicroflowAction Create(ActionActivity container)
    {
      return new ExportXmlAction(container);
    }
    
    public string Name { get { return "Export XML"; } }
    public System.Drawing.Image Icon { get { return exportXmlIcon; } }
    public string Category {get {return "Integration activities"; } }
    public bool AllowedInRules { get { return false; } }
    public bool AllowedInMicroflows { get { return true; } }
  }
}
