/*
 * A dialog where the user types words to find a project element and jump to it. The constructor
 * collects a fixed candidate list once: the project and its documents, plus, for each user module,
 * its documents, folders, security (when the project has a security level), domain model,
 * entities, attributes and associations. Each keystroke refilters that list against the display
 * text, rebuilds the tree and selects the first hit. Enter, the Go to button or activating a node
 * closes the dialog and opens the chosen element on the GUI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Node = Zenranix.Modeler.Utility.Trees.Node;
using Image = System.Drawing.Image;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Common
{
	public class GotoDocumentForm : ModelerForm
	{
		private readonly IGuiThreadExecutor guiThreadExecutor;
		/// <summary>
		/// Snapshot built in the constructor; elements added to the project afterwards do not
		/// appear in this dialog.
		/// </summary>
		private readonly List<IStorageObject> objects;
		private readonly IProjectExplorerManager projectExplorerManager;

		private IContainer components;
		private Label label1;
		private Button btnGoto;
		private Button btnCancel;
		private TextBox txtName;
		private Tree tree;

		public GotoDocumentForm([NotNull] IProject project, [NotNull] IGuiThreadExecutor guiThreadExecutor)
		{
			if (project == null)
				throw new ArgumentNullException("project");
			if (guiThreadExecutor == null) 
				throw new ArgumentNullException("guiThreadExecutor");

			this.guiThreadExecutor = guiThreadExecutor;

			InitializeComponent();
			
			objects = InitializeObjects(project);
			
			projectExplorerManager = DIContainer.ServiceLocator.Resolve<IProjectExplorerManager>();
		}

		private static List<IStorageObject> InitializeObjects(IProject project)
		{
			var objects = new List<IStorageObject> { project };

			objects.AddRange(project.ProjectDocuments);

			foreach (var module in project.GetModules(ModuleCategory.UserModule))
			{
				objects.AddRange(module.GetDocuments(true, true));
				objects.AddRange(module.GetAllStorageObjects<IFolder>());

				if (module.GetProject().Security.SecurityLevel != SecurityLevel.None)
					objects.Add(module.ModuleSecurity);

				var domainModel = module.DomainModel;
				objects.Add(domainModel);
				objects.AddRange(domainModel.Entities);

				foreach (var entity in domainModel.Entities)
					objects.AddRange(entity.Attributes);

				objects.AddRange(domainModel.Associations);
				objects.AddRange(domainModel.CrossAssociations);
			}
			return objects;
		}

		private static string GetText(IStorageObject obj)
		{
			var name = GetName(obj);
			var module = GetModule(obj);
			// Display text, which is also what search terms are matched against; for example, an
			// entity Customer in module Sales gives "Customer [Sales]".
			return name + (module != null ? " [" + module.Name + "]" : "");
		}

		private static string GetName(IStorageObject obj)
		{
			if (obj is Project)
				return "Project";

			if (obj is DomainModel)
				return "Domain model";

			if (obj is INamedObject)
			{
				var name = ((INamedObject) obj).Name;
				// Attributes are shown qualified by their container, as in "Customer.Name", so a
				// search term can also match the entity name.
				var attr = obj as Attr;
				if (attr != null)
					return attr.Container.Name + "." + attr.Name;
				var namedDocument = obj as NamedDocument;
				// Excluded documents are wrapped in parentheses, and GetIcon draws them at half
				// opacity.
				return namedDocument != null && namedDocument.Excluded ? "(" + name + ")" : name;
			}

			if (obj is ModuleSecurity)
				return "Security";

			return Description.Type(obj);
		}

		private static IModule GetModule(IStorageObject obj)
		{
			if (obj is IDocumentObject)
				return ((IDocumentObject)obj).GetModule();
			
			// Modules are folders too, but they get no module suffix.
			if (obj is IFolder && !(obj is IModule))
				return ((IFolder)obj).GetModule();
			
			return null;
		}

		private static Image GetIcon(IStorageObject obj)
		{
			var image = DIContainer.ServiceLocator.Resolve<IIconManager>().GetLegacyIcon(obj);
			var namedDocument = obj as NamedDocument;
			if(namedDocument != null && namedDocument.Excluded)
				image = image.Transparent(0.5f);
			return image;
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Escape first clears a non-blank search box; it closes the dialog only when the box
			// is blank or not focused.
			if (keyData == Keys.Escape)
			{
				if (txtName.Focused && txtName.Text.Trim() != "")
					txtName.Text = "";
				else
					Close();
				return true;
			}
			// Up and Down move the tree selection while typing focus stays in the search box.
			if (txtName.Focused && keyData == Keys.Up)
			{
				tree.SelectPreviousNode();
				return true;
			}
			if (txtName.Focused && keyData == Keys.Down)
			{
				tree.SelectNextNode();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}
		
		private void txtName_TextChanged(object sender, EventArgs e)
		{
			FillTree();
		}

		private void FillTree()
		{
			// A null separator splits on whitespace, so "cust ord" gives two terms. IsMatch
			// requires each term to appear in the display text, ignoring case, and an empty box
			// matches every element.
			var needles = txtName.Text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			string firstSearchTerm = needles.FirstOrDefault() ?? "";

			// Entries that start with the first term come first, then the rest alphabetically,
			// capped at 250. With terms "ord Sales", "Order [Sales]" sorts ahead of "CustomerOrder
			// [Sales]".
			List<Node> nodes = objects.Where(o => IsMatch(o, needles))
				.OrderByDescending(d => GetText(d).StartsWith(firstSearchTerm, StringComparison.InvariantCultureIgnoreCase))
				.ThenBy(GetText)
				.Select(d => new Node(d, GetText(d), GetIcon(d), false, true, null, false, null, null))
				.Take(250)
				.ToList();

			tree.BuildTree(nodes);

			if (nodes.Count > 0)
				tree.SelectedObject = nodes[0].Object;

			btnGoto.Enabled = tree.SelectedObject != null;
		}

		private static bool IsMatch(IStorageObject obj, IEnumerable<string> needles)
		{
			string haystack = GetText(obj);
			return needles.All(needle => haystack.IndexOf(needle, StringComparison.InvariantCultureIgnoreCase) >= 0);
		}

		private void GotoDocumentForm_Shown(object sender, EventArgs e)
		{
			txtName.Focus();
			FillTree();
		}

		private void btnGoto_Click(object sender, EventArgs e)
		{
			GotoSelection();
		}

		private void GotoSelection()
		{
			var selection = tree.SelectedObject;
			if (selection != null)
			{
				// The dialog closes first, and navigation is queued through the GUI thread
				// executor. A document is opened; an object inside a document opens that document
				// focused on the object; anything else is selected in the project explorer.
				Close();
				
				guiThreadExecutor.ExecuteAsync(() =>
				{
					var document = selection as IDocument;
					if (document != null)
						DocumentUtil.Edit(document);
					else
					{
						var documentObject = selection as IDocumentObject;
						if (documentObject != null)
							DocumentUtil.Edit(documentObject.GetDocument(), new FocusInfo(documentObject));
						else
							projectExplorerManager.SelectElement(selection);
					}
				});
			}
		}

		private void tree_NodeActivated(Node obj)
		{
			GotoSelection();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.btnGoto = new Button();
			this.btnCancel = new Button();
			this.txtName = new TextBox();
			this.tree = new Tree();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Name";
			// 
			// btnGoto
			// 
			this.btnGoto.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnGoto.Location = new System.Drawing.Point(389, 492);
			this.btnGoto.Name = "btnGoto";
			this.btnGoto.Size = new System.Drawing.Size(75, 23);
			this.btnGoto.TabIndex = 3;
			this.btnGoto.Text = "Go to";
			this.btnGoto.UseVisualStyleBackColor = true;
			this.btnGoto.Click += new EventHandler(this.btnGoto_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(470, 492);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// txtName
			// 
			this.txtName.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(48, 4);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(497, 20);
			this.txtName.TabIndex = 1;
			this.txtName.TextChanged += new System.EventHandler(this.txtName_TextChanged);
			// 
			// tree
			// 
			this.tree.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.tree.BorderStyle = BorderStyle.FixedSingle;
			this.tree.Location = new System.Drawing.Point(10, 30);
			this.tree.Name = "tree";
			this.tree.ShowExpandCollapseButtons = false;
			this.tree.ShowFilter = false;
			this.tree.ShowLines = false;
			this.tree.Size = new System.Drawing.Size(535, 456);
			this.tree.TabIndex = 2;
			this.tree.NodeActivated += new System.Action<Node>(tree_NodeActivated);
			// 
			// GotoDocumentForm
			// 
			this.AcceptButton = this.btnGoto;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(551, 521);
			this.Controls.Add(this.tree);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnGoto);
			this.Controls.Add(this.label1);
			this.Name = "GotoDocumentForm";
			this.Text = "Go To";
			this.Shown += new System.EventHandler(this.GotoDocumentForm_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
