/*
 * Stacks a toolbar of radio buttons above a panel that shows the selected page. The page
 * collection calls AddPage or RemovePage after changing its list, so the control always sees the
 * updated Pages. Selecting a page shows it in the panel, checks its button and raises
 * SelectedIndexChanged. A selectedIndex of -1 means no page is selected.
 */
using System;
using System.Collections.ObjectModel;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls.ToolBar;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal class ToolboxTabControl : StackLayout
	{
		private readonly Panel tabContent;
		private ToolBar toolBar;
		private int selectedIndex;

		public event Action SelectedIndexChanged;

		public ToolboxTabPageCollection Pages { get; }
		
		[CanBeNull] public ToolboxTabPage SelectedPage => selectedIndex > -1 ? Pages[selectedIndex] : null;

		public ToolboxTabControl()
		{
			toolBar = new ToolBar();
			tabContent = new Panel();
			PopulateStackLayout();

			// Pages is created after the toolbar, because adding pages adds buttons to it.
			Pages = new ToolboxTabPageCollection(this);
			selectedIndex = -1;
		}

		private void PopulateStackLayout()
		{
			SuspendLayout();
			Items.Clear();
			Items.Add(new StackLayoutItem(toolBar, HorizontalAlignment.Stretch));
			Items.Add(new StackLayoutItem(tabContent, HorizontalAlignment.Stretch, true));
			ResumeLayout();
		}

		public void AddPage(ToolboxTabPage addedPage)
		{
			addedPage.ToolBarButton = toolBar.AddRadioButton(
				"pages",
				image: null,
				() => SelectPage(addedPage),
				addedPage.Text,
				toolTip: null,
				radioChecked: Pages.Count == 1);
			// Every add selects the first page again, not the one just added.
			SelectPage(Pages[0]);
		}

		public void RemovePage(ToolboxTabPage removedPage)
		{
			// The toolbar is rebuilt from scratch with one button for each remaining page, and
			// then put back into the layout.
			toolBar.Dispose();
			toolBar = new ToolBar();
			foreach (var page in Pages)
			{
				page.ToolBarButton = toolBar.AddRadioButton(
					"pages",
					image: null,
					() => SelectPage(page),
					page.Text,
					toolTip: null,
					radioChecked: Pages.Count == 1);
			}
			PopulateStackLayout();
			SelectPage(Pages.Count > 0 ? Pages[0] : null);
			// The removed page is disposed only after another page, or none, has replaced it in
			// the panel.
			removedPage.Dispose();
		}

		private void SelectPage(ToolboxTabPage page)
		{
			tabContent.Content = page;
			if (page == null)
			{
				selectedIndex = -1;
			}
			else
			{
				selectedIndex = Pages.IndexOf(page);
				page.ToolBarButton.Checked = true;
			}
			SelectedIndexChanged?.Invoke();
		}
	}
	
	internal class ToolboxTabPage : Panel
	{
		private string text;
		public string Text
		{
			get => text;
			set
			{
				text = value;
				// Keeps the button label in step with the page text once a button has been
				// assigned.
				if (ToolBarButton != null)
				{
					ToolBarButton.Label = text;
				}
			}
		}

		public Zenranix.Modeler.Controls.ToolBar.ViewModels.RadioButtonViewModel ToolBarButton { get; set; }
	}

	internal class ToolboxTabPageCollection : Collection<ToolboxTabPage>
	{
		private readonly ToolboxTabControl control;
		
		public ToolboxTabPageCollection(ToolboxTabControl control)
		{
			this.control = control;
		}

		protected override void InsertItem(int index, ToolboxTabPage item)
		{
			// The base insert runs first, so Pages.Count already includes the new page; on the
			// first add it is 1, so that page's button starts checked.
			base.InsertItem(index, item);
			control.AddPage(item);
		}

		protected override void RemoveItem(int index)
		{
			var item = base[index];
			base.RemoveItem(index);
			control.RemovePage(item);
		}
	}
}
