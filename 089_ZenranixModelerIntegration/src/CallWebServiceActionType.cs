/*
 * Exported through MEF as an IMicroflowActionType, it gives the modeler the "Call web service"
 * activity's name, icon and "Integration activities" category. The activity is allowed in
 * microflows but not in rules, and Create builds a new CallWebServiceAction inside the given
 * activity.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Properties;

namespace Zenranix.Modeler.Integration
{
  [Export(typeof(IMicroflowActionType))]
  class CallWebServiceActionType : IMicroflowActionType
  {
    private static readonly System.Drawing.Image callWebServiceIcon = Resources.webservice_invoke;

    public MicroflowAction Create(ActionActivity container)
    {
      return new CallWebServiceAction(container);
    }
    
    public string Name { get { return "Call web service"; } }
    public System.Drawing.Image Icon { get { return callWebServiceIcon; } }
    public string Category {get {return "Integration activities"; } }
    public bool AllowedInRules { get { return false; } }
    public bool AllowedInMicroflows { get { return true; } }
  }
}
