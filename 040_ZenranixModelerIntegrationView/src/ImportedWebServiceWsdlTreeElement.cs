/*
 * Shows an imported web service as a node in the WSDL tree, with the service's name and the legacy
 * and current icons from the icon manager. Its children are one ServiceWsdlTreeElement per service
 * in the service's WSDL description, sorted by name.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Trees;

namespace Zenranix.Modeler.Integration.View
{
  public class ImportedWebServiceWsdlTreeElement : WsdlTreeElement
  {
    private readonly IImportedWebService importedWebService;
    private readonly IIconManager iconManager;

    public ImportedWebServiceWsdlTreeElement(IImportedWebService importedWebService, IIconManager iconManager) 
    {
      this.importedWebService = importedWebService;
      this.iconManager = iconManager;
    }

    protected override Utility.Trees.Node<WsdlTreeElement> CreateNodeWithoutChildren()
    {
      return new Utility.Trees.Node<WsdlTreeElement>(this, importedWebService.Name, iconManager.GetLegacyIcon(importedWebService), false, true, null, false, iconManager.GetIcon(importedWebService));
    }

    protected override IEnumerable<WsdlTreeElement> CreateChildren()
    {
      // If there is no WSDL description, the node gets no children instead of reading services
      // from a null description.
      if (importedWebService.WsdlDescription != null)
        return importedWebService.WsdlDescription.Services.OrderBy(s => s.Name).Select(s => new ServiceWsdlTreeElement(s));
      else
        return Enumerable.Empty<WsdlTreeElement>();
    }
  }
}
