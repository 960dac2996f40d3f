using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.TabContainers
{
	/// <summary>
	/// A container of tab pages, of which one is shown at a time.
	/// </summary>
	[ModelClass("Forms", "TabControl", SdkName = "Pages$TabContainer")]
	public class TabContainer : ConditionallyVisibleWidget, IFormsElementContainer
	{
		private readonly UndoAwareList<TabPage> tabPages;

		public TabContainer(IWidgetContainer container)
			: base(container)
		{
			tabPages = new UndoAwareList<TabPage>(this);
		}

		/// <summary>
		/// With init the container starts with one page, as it does when taken from the toolbox.
		/// </summary>
		public TabContainer(IWidgetContainer container, bool init)
			: this(container)
		{
			if (init)
			{
				tabPages.Add(new TabPage(this, "Page 1"));
			}
		}

		[ModelProperty("TabPages", RetentionType.Embedded, SdkName = "tabPages")]
		public IList<TabPage> TabPages => tabPages;

		public override bool HasTabIndex => false;

		public override bool IsLayoutWidget => true;

		public void InsertTabPage(int index, TabPage tabPage)
		{
			ElementUtil.InsertChild(this, tabPages, index, tabPage, true);
		}

		public void RemoveChild(IFormsElement child)
		{
			tabPages.Remove((TabPage) child);
		}
	}
}
