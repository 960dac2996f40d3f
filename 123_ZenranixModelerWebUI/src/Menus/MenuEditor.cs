/*
 * Hosts a navigation tree that edits a menu document's item collection, and mirrors the tree's
 * selected item into the editor's Selection. The constructor wires the tree to the document and
 * subscribes to its selection changes. Rebuild and focus requests go straight to the tree, and
 * connector data is built from the document's navigation target nodes.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Menus
{
	public partial class MenuEditor : TabbedEditorControl, INavigationControlContainer
	{
		private readonly MenuDocument menuDocument;

		/// <summary>
		/// Initializes a new instance of the <see cref="MenuEditor"/> class.
		/// </summary>
		public MenuEditor(MenuDocument menuDocument, IDragDropHelper dragDropHelper)
			: base(menuDocument)
		{
			this.menuDocument = menuDocument;
			// InitializeComponent creates navigationControl, so it must run before the Init call
			// and the event subscription below, which would otherwise use a null field.
			InitializeComponent();
			this.navigationControl.Init(this, menuDocument.ItemCollection, dragDropHelper);
			this.navigationControl.SelectionChanged += this.navigationControl_SelectionChanged;
		}

		private void navigationControl_SelectionChanged(MenuItem item)
		{
			// A null item means the tree has nothing selected, so the shared selection is cleared
			// instead of being set to null.
			if (item == null)
			{
				Selection.Clear();
			}
			else
			{
				Selection.Set(item);
			}
		}

		#region TabbedEditorControl Members

		public override void RebuildContents()
		{
			this.navigationControl.RebuildContents();
		}

		public override void FocusElement(FocusInfo focusInfo)
		{
			this.navigationControl.FocusElement(focusInfo.Element);
		}

		public override IConnectorData GetConnectorData()
		{
			return new TreeConnectorData(SelectorUtil.GetNavigationTargetNodes(this.menuDocument, true));
		}

		#endregion
	}
}
