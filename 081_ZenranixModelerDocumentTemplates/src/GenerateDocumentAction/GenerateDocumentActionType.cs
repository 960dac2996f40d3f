/*
 * Exported through MEF as an IMicroflowActionType for the "Generate document" activity. Create
 * places a new GenerateDocumentAction in the given activity with a null second argument. The other
 * members give the toolbox name, icon and category, and say where the action may be used.
 * AllowedIn is read from the action type's AllowedFlows attribute on every access.
 */
using System.ComponentModel.Composition;
using System.Drawing;
using Zenranix.Modeler.DocumentTemplates.Properties;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.DocumentTemplates.GenerateDocumentAction
{
  [Export(typeof(IMicroflowActionType))]
  internal class GenerateDocumentActionType : IMicroflowActionType
  {
    public MicroflowAction Create(ActionActivity container)
    {
      return new GenerateDocumentAction(container, null);
    }

    public string Name => "Generate document";
    public Image Icon => generateDocumentIcon;

    public AllowedIn AllowedIn => AllowedFlowsAttribute.GetAllowedFlows(typeof(GenerateDocumentAction));

    public System.Type ActionType => typeof(GenerateDocumentAction);

    public Image CustomIcon => generateDocumentIcon;

    /// <summary>
    /// Never set here, so it stays null and the toolbox shows CustomIcon.
    /// </summary>
    public Eto.Drawing.Image CustomEtoIcon { get; }

    public string Category
    {
      get { return "Integration activities"; }
    }

    public bool AllowedInRules
    {
      get { return false; }
    }

    public bool AllowedInMicroflows
    {
      get { return true; }
    }

    /// <summary>
    /// Icon and CustomIcon both return this one resource image, which is loaded once when the class
    /// is initialised.
    /// </summary>
    private static readonly Image generateDocumentIcon = Resources.DocumentTemplate;
  }
}
