/*
 * Exported through MEF as an IMicroflowActionType, so the modeler can offer "Call web service"
 * under integration activities and create a new CallWebServiceAction for an activity. The action
 * type is not allowed in rules.
 */
using Zenranix.Modeler.MicroFlows.Actions;

namespace Zenranix.Modeler.Integration.MicroflowActions.CallWebserviceAction
{
  using System.ComponentModel.Composition;
  using System.Drawing;
  using Zenranix.Modeler.MicroFlows;
  using Zenranix.Modeler.Properties;

  [Export(typeof (IMicroflowActionType))]
  internal class CallWebServiceActionType : IMicroflowActionType
  {
    /// <summary>
    /// Read from resources once and shared by every call to Icon.
    /// </summary>
    private static readonly Image callWebServiceIcon = Resources.webservice_invoke;

    public MicroflowAction Create(ActionActivity container)
    {
      return new CallWebServiceAction(container);
    }

    public string Name
    {
      get { return "Call web service"; }
    }

    public Image Icon
    {
      get { return callWebServiceIcon; }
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
