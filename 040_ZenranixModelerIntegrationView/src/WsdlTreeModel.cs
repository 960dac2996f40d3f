/*
 * Builds tree nodes for browsing web service operations, in one of two modes. Without a WSDL
 * description, the roots are a Marketplace modules folder followed by each app store module. With
 * a description, the roots are its services. GetNodes returns the newer WsdlTreeElement nodes.
 * GetNodesLegacy builds plain Node trees by expanding each node according to the type of its
 * object. SearchText filters only the operations in the legacy tree, so set it before calling
 * GetNodesLegacy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;

namespace Zenranix.Modeler.Integration.View
{
  public class WsdlTreeModel
  {
    private readonly IWsdlDescription wsdlDescription;
    private readonly IProject project;
    private readonly IIconManager iconManager;
    /// <summary>
    /// An empty string means no filter.
    /// </summary>
    private string searchText = "";

    public WsdlTreeModel(IIconManager iconManager, IProject project, IWsdlDescription wsdlDescription = null)
    {
      this.wsdlDescription = wsdlDescription;
      this.project = project;
      this.iconManager = iconManager;
    }

    /// <summary>
    /// This is a lazy iterator, so the nodes are created as the caller enumerates them.
    /// </summary>
    public IEnumerable<Utility.Trees.Node<WsdlTreeElement>> GetNodes()
    {
      if (wsdlDescription == null)
      {
        yield return new AppStoreModulesFolderWsdlTreeElement(project, iconManager).CreateNode();
        foreach (var appstoreModule in project.GetModules(ModuleCategory.AppStore))
          yield return new ModuleWsdlTreeElement(appstoreModule, iconManager).CreateNode();
      }
      else
      {
        foreach (var serviceInfo in wsdlDescription.Services)
          yield return new ServiceWsdlTreeElement(serviceInfo).CreateNode();
      }
    }

    public string SearchText
    {
      set
      {
        searchText = value;
      }
    }

    /// <summary>
    /// On the first call nodes is null and the root nodes are built here. The recursive calls pass
    /// the child lists in, so each level is expanded in turn.
    /// </summary>
    public IList<Node> GetNodesLegacy(IList<Node> nodes = null)
    {
      if (nodes == null)
      {
        nodes = new List<Node>();

        if (wsdlDescription == null)
        {
          nodes.Add(new Node(new AppStoreModulesFolder(), "Marketplace modules", Icons.ModuleImported));
          nodes.AddRange(project.GetModules(ModuleCategory.AppStore).Select(m => new Node(m, m.Name, iconManager.GetLegacyIcon(m))));
        }
        else
          nodes.AddRange(wsdlDescription.Services.Select(s => new Node(s, s.Name, Theming.Icons.WebServices)));
      }

      foreach (var item in nodes)
      {
        IList<Node> subnodes = new List<Node>();

        switch (item.Object)
        {
          // The marketplace folder lists the marketplace modules.
          case AppStoreModulesFolder _:
            // This case comes before IFolder, so the private folder marker is matched by its own
            // type.
            subnodes.AddRange(project.GetModules(ModuleCategory.AppStore).Select(m => new Node(m, m.Name, iconManager.GetLegacyIcon(m))));
            break;

          case IFolder f:
            // A folder lists its imported web service documents, sorted by name.
            subnodes.AddRange(f.GetDocuments<IImportedWebService>().OrderBy(w => w.Name).Select(s => new Node(s, s.Name, iconManager.GetLegacyIcon(s))));
            break;

          case IImportedWebService w:
            if (w.WsdlDescription != null)
              subnodes.AddRange(w.WsdlDescription.Services.OrderBy(s => s.Name).Select(s => new Node(s, s.Name, Theming.Icons.WebServices)));
            break;

          case ServiceInfo serviceInfo:
            // Only operations that pass the search filter are listed. A service whose operations
            // are all filtered out gets no children.
            subnodes.AddRange(serviceInfo.Operations.Where(NameMatchesInOperationOrParents).OrderBy(o => o.Name).Select(o => new Node(o, o.Name, o.IsOneWay ? Theming.Icons.WebServiceOneWay : Theming.Icons.WebServiceTwoWay)));
            break;
        }

        // Operations match no case and get no subnodes, so the recursion stops at that level.
        if (subnodes.Any())
          item.AddRange(GetNodesLegacy(subnodes));
      }

      return nodes;
    }

    /// <summary>
    /// Walks up from the operation to its service, then two containers up to the imported web
    /// service, then to that service's folder and the folder's module. The operation is kept if any
    /// of these names contains the search text, ignoring case. For example, the search "order"
    /// keeps an operation named "GetItems" whose module is named "OrderModule".
    /// </summary>
    private bool NameMatchesInOperationOrParents(IOperationInfo operationInfo)
    {
      if (searchText == "")
        return true;

      if (operationInfo.Name.ContainsIgnoreCase(searchText))
        return true;

      var serviceInfo = operationInfo.Container;
      if (serviceInfo.Name.ContainsIgnoreCase(searchText))
        return true;

      var importedWebService = (IImportedWebService)serviceInfo.Container.Container;
      if (importedWebService.Name.ContainsIgnoreCase(searchText))
        return true;

      var folder = importedWebService.Container;
      if (folder.Name.ContainsIgnoreCase(searchText))
        return true;

      if (folder.GetModule().Name.ContainsIgnoreCase(searchText))
        return true;

      return false;
    }

    /// <summary>
    /// A marker object for the Marketplace modules root node, so the switch in GetNodesLegacy can
    /// recognise that node.
    /// </summary>
    private class AppStoreModulesFolder
    {
    }
  }
}
