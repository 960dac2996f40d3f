/*
 * Dialog for choosing which entities an ICanRemoveFromContext object removes from its context:
 * either all of them, or the entities checked in a tree of modules and their entities. The
 * constructor loads the object's current choice into the radio buttons and the tree. The OK
 * handler writes the choice back inside one undoable change. Module nodes only group entities and
 * cannot be checked, and their icons share an image list with the entity icons through a per-image
 * index cache.
 */
namespace Zenranix.Modeler.WebUI.Forms.Constraints
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.DomainModels;
	using Zenranix.Modeler.Projects;
	using Zenranix.Modeler.Theming;
	using Zenranix.Modeler.Utility;
	using Zenranix.Modeler.Utility.DIContainer;

	public partial class RemoveFromContextForm : ModelerForm
	{
		#region Private fields

		private readonly Dictionary<Image, int> imageIndices = new Dictionary<Image, int>();

		private readonly ICanRemoveFromContext obj;

		#endregion Private fields

		#region Public constructors

		public RemoveFromContextForm(ICanRemoveFromContext obj)
		{
			Zenranix.Modeler.Utility.Validate.ArgumentNotNull(obj, "obj");
			this.obj = obj;

			this.InitializeComponent();
			// Setting Checked here, after InitializeComponent, raises radAll_CheckedChanged when
			// All becomes checked, so in that case the tree starts disabled.
			this.radAll.Checked = obj.RemoveAllFromContext;
			this.radSelected.Checked = !obj.RemoveAllFromContext;

			// When removing all is not allowed, Selected is forced even if RemoveAllFromContext
			// was true.
			if (!obj.CanRemoveAllFromContext)
			{
				this.radAll.Enabled = false;
				this.radSelected.Checked = true;
			}

			this.FillTree(new HashSet<IEntity>(obj.GetRemoveFromContexts()));
		}

		#endregion Public constructors

		#region Private methods

		private static void AddCheckedEntities(IList<IEntity> entityIds, IEnumerable<TreeNode> nodes)
		{
			// The sequence is materialized once because it is read twice: once for the checked
			// nodes at this level and once for the recursion into their children.
			nodes = nodes.ToList();
			entityIds.AddRange(nodes.Where(n => n.Checked).Select(n => n.Tag).OfType<IEntity>());
			foreach (TreeNode node in nodes)
			{
				AddCheckedEntities(entityIds, node.Nodes.OfType<TreeNode>());
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			Zenranix.Modeler.Undo.UndoManager.PropDo(this.obj, "remove from context", () => {
				this.obj.RemoveAllFromContext = this.radAll.Checked;

				var entityIds = new List<IEntity>();
				if (this.radSelected.Checked)
				{
					AddCheckedEntities(entityIds, this.trvEntities.Nodes.OfType<TreeNode>());
				}
				// When All is chosen the list stays empty, so any earlier entity selection is
				// cleared.
				this.obj.SetRemoveFromContexts(entityIds);
				return;
			});
		}

		private void FillTree(HashSet<IEntity> currentEntityIds)
		{
			this.trvEntities.Nodes.Clear();
			var nodes = new List<TreeNode>();
			nodes.AddRange(GetModuleNodes(currentEntityIds, obj.GetProject()));
			this.trvEntities.Nodes.AddRange(nodes.ToArray());
		}

		private IEnumerable<TreeNode> GetModuleNodes(HashSet<IEntity> currentEntityIds, Core.IProject project)
		{
			var modules = project.GetModules(ModuleCategory.All);
			return modules.Select(module => {
				var iconManager = ServiceLocator.Resolve<IIconManager>();
				var moduleIndex = GetImageIndex(iconManager.GetIcon(module).ToSystemImage());

				var moduleNode = new TreeNode(module.Name, moduleIndex, moduleIndex);
				var sortedMembers = new List<IEntity>(module.DomainModel.Entities);
				sortedMembers.Sort((IEntity m1, IEntity m2) => string.Compare(m1.Name, m2.Name, StringComparison.InvariantCultureIgnoreCase));
				foreach (IEntity entity in sortedMembers)
				{
					var imageIndex = GetImageIndex(ImageRegistry.Get(entity));
					var node = new TreeNode(entity.Name, imageIndex, imageIndex) { Tag = entity };
					// An entity already in the current selection starts checked and expands its
					// module node so that it can be seen.
					if (currentEntityIds.Contains(entity))
					{
						node.Checked = true;
						moduleNode.Expand();
					}
					moduleNode.Nodes.Add(node);
				}

				return moduleNode;
			});
		}

		private int GetImageIndex(Image image)
		{
			return this.imageIndices.GetOrCreate(image, () => {
				this.imageList.Images.Add(image);
				// The new image is appended, so its index is the last one: the first distinct
				// image gets 0 and the next gets 1, while a repeated image reuses its cached
				// index.
				return this.imageList.Images.Count - 1;
			});
		}

		private void radAll_CheckedChanged(object sender, EventArgs e)
		{
			this.trvEntities.Enabled = !this.radAll.Checked;
		}

		private void trvEntities_BeforeCheck(object sender, TreeViewCancelEventArgs e)
		{
			if (!(e.Node.Tag is IEntity))
			{
				e.Cancel = true;
			}
		}

		#endregion Private methods
	}
}
