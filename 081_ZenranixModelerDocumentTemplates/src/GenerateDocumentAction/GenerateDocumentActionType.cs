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
    /// <summary>
    /// Each call returns a new action bound to the given activity container.
    /// </summary>
    public MicroflowAction Create(ActionActivity container)
    {
      return new GenerateDocumentAction(container);
    }

    public string Name => "Generate document";
    public Image Icon => generateDocumentIcon;

    public string Category
    {
      get { return "Integration activities"; }
    }

    /// <summary>
    /// The action may be used in microflows but not in rules.
    /// </summary>
    public bool AllowedInRules
    {
      get { return false; }
    }

    public bool AllowedInMicroflows
    {
      get { return true; }
    }

    /// <summary>
    /// The icon is loaded once and shared by all instances.
    /// </summary>
    private static readonly Image generateDocumentIcon = Resources.DocumentTemplate;
  }
}
