/*
 * Tree model for picking web service operations. Without a description, the roots are the
 * project's user modules, a folder lists only its imported web services, and those list their
 * services and then operations. With a description, the roots are its services. Children are
 * sorted by name, and only operations are leaves.
 */
using System;
using System.Collections;
using System.Linq;
using Aga.Controls.Tree;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Integration.WebServices.Call
{
	public class WsdlTreeModel: TreeModelBase
	{
		private readonly WsdlDescription description;
		private readonly IProject project;

		public WsdlTreeModel(IProject project, WsdlDescription description = null)
		{
			this.description = description;
			this.project = project;
		}

		public override IEnumerable GetChildren(TreePath treePath)
		{
			if (treePath.IsEmpty())
			{
				return description == null ? (IEnumerable)project.UserModules : (IEnumerable)description.Services;
			}
			Object lastItem = treePath.LastNode;

			IFolder folder = lastItem as IFolder;
			if (folder != null)
			{
				return folder.GetDocuments<ImportedWebService>().OrderBy((ImportedWebService w) => w.Name);
			}
			ImportedWebService importedWebService = lastItem as ImportedWebService;
			if (importedWebService != null)
			{
				// An imported web service without a description yields null children.
				return importedWebService.Description == null ? null : importedWebService.Description.Services.OrderBy((s) => s.Name);
			}
			ServiceInfo serviceInfo = lastItem as ServiceInfo;
			if (serviceInfo != null)
			{
				return serviceInfo.Operations.OrderBy((o) => o.Name);
			}
			return null;
		}

		public override bool IsLeaf(TreePath treePath)
		{
			return treePath.LastNode is OperationInfo;
		}

		internal void RaiseStructureChanged(Module module)
		{
			// Tells the view that the subtree under this module changed.
			OnStructureChanged(new TreePathEventArgs(new TreePath(module)));
		}
	}
}
