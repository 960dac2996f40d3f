/*
 * Shows one WSDL operation as a leaf node in the tree, labelled with the operation's name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Integration.View
{
  public class OperationWsdlTreeElement : WsdlTreeElement
  {
    public OperationWsdlTreeElement(IOperationInfo operationInfo)
    {
      OperationInfo = operationInfo;
    }

    public IOperationInfo OperationInfo { get; private set; }

    protected override Utility.Trees.Node<WsdlTreeElement> CreateNodeWithoutChildren()
    {
      // One-way operations get the one-way icon in both the legacy and the Eto icon sets, and
      // every other operation gets the two-way icon.
      return new Utility.Trees.Node<WsdlTreeElement>(this, OperationInfo.Name, OperationInfo.IsOneWay ? Icons.WebServiceOneWay : Icons.WebServiceTwoWay, false, true, null, false, OperationInfo.IsOneWay ? EtoIcons.WebServiceOneWay : EtoIcons.WebServiceTwoWay);
    }

    /// <summary>
    /// Operations are the bottom level of the tree, so this always returns an empty sequence.
    /// </summary>
    protected override IEnumerable<WsdlTreeElement> CreateChildren()
    {
      return Enumerable.Empty<WsdlTreeElement>();
    }
  }
}
