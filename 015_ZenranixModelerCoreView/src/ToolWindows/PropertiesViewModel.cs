/*
 * Pushes the active editor's selection to the properties view. Update runs once on construction
 * and again on each SelectedObjectChanged, raising SetSelectedObjectEvent with the selection and
 * an edit flag. SendKey and Refresh only forward to their events.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;

#pragma warning disable CS0067
namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public class PropertiesViewModel : ToolWindowContentViewModelBase
	{
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IProjectManager projectManager;
		public event Action<Selection, bool> SetSelectedObjectEvent;
		public event Action<char> SendKeyEvent;
		public event Action RefreshEvent;

		public PropertiesViewModel(ITabbedEditorManager tabbedEditorManager, IProjectManager projectManager)
		{
			this.tabbedEditorManager = tabbedEditorManager;
			this.projectManager = projectManager;
			this.tabbedEditorManager.SelectedObjectChanged += this.Update;
			// No handler is attached yet at this point, so this first Update raises nothing.
			this.Update();
		}
		
		public void SendKey(char keyChar) => SendKeyEvent?.Invoke(keyChar);

		public void Refresh() => RefreshEvent?.Invoke();

		private void Update()
		{
			// While the switch is set, the view keeps its previous selection.
			if (UIFramework.GeneralSelector.ProjectUpdateSwitch.DoNotUpdate)
			{
				return;
			}

			var tabbedEditor = tabbedEditorManager.ActiveEditor;
			if (projectManager.Project != null && tabbedEditor != null)
			{
				var selection = tabbedEditor.Selection.GetSingle();
				// Editability is judged on the single selected item, while the whole selection is
				// passed on.
				bool flag = tabbedEditor.CanEditProperties(selection);
				SetSelectedObjectEvent?.Invoke(tabbedEditor.Selection, flag);
			}
			else
			{
				// With no project or no active editor, the view gets a null selection and the
				// enabled flag set to true.
				SetSelectedObjectEvent?.Invoke(null, true);
			}
		}
	}
}
