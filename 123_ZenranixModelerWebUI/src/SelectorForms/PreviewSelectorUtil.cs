/*
 * Adds a resizable preview selector control to a UI group and wires its events to callbacks
 * supplied by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.WebUI.SelectorForms
{
	public static class PreviewSelectorUtil
	{
		public static void AddPreviewSelector<T>(this IGroup grp, IUIFrameworkForm form, IEnumerable<T> items,
			T initialSelection, Action<T> selectionChanged, Action<T> itemActivated) where T : class, IPreviewProvider
		{
			// The factory builds the control on demand. The second delegate hands the same items
			// to an existing control again.
			grp.AddUserControl(() => CreateControl(form, items, initialSelection, selectionChanged, itemActivated), psc => psc.SetItems(items), psc => { }).Resizable();
		}

		private static PreviewSelectorControl CreateControl<T>(IUIFrameworkForm form, IEnumerable<T> items,
			T initialSelection, Action<T> selectionChanged, Action<T> itemActivated) where T : class, IPreviewProvider
		{
			var previewSelectorControl = new PreviewSelectorControl();
			
			previewSelectorControl.SetPreviewSize(new System.Drawing.Size(128, 128));
			previewSelectorControl.Height = 325;

			// The caller's callback runs before the form is rebuilt, so the rebuilt contents can
			// reflect the new selection.
			previewSelectorControl.SelectionChanged += () =>
			{
				selectionChanged((T) previewSelectorControl.Selection);
				form.RebuildContents();
			};

			previewSelectorControl.ItemActivated += () =>
				itemActivated((T)previewSelectorControl.Selection);
			
			// Items are set before the initial selection so that the selection refers to items
			// already loaded.
			previewSelectorControl.SetItems(items);
			previewSelectorControl.Selection = initialSelection;

			return previewSelectorControl;
		}
	}
}
