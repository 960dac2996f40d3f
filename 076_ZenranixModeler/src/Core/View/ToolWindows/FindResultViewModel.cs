/*
 * Wraps one find result for display as a row in a results list. The constructor fixes the row's
 * index, icon, module name and document label up front, while column text, navigation and the
 * context menu are worked out on demand. A follow-up search provider is built lazily from the
 * result on first use and then shared by the recursive-search text, the action and the menu entry.
 * Navigation checks that the document still exists before opening an editor focused on the matched
 * element, and shows an error otherwise.
 */
using System;
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Text.RegularExpressions;
using IDialogs = Zenranix.Modeler.Utility.IDialogs;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	class FindResultViewModel
	{
		private readonly FindResult findResult;
		private readonly Action<IFindResultsProvider> searchRecursively;
		private readonly Lazy<IFindResultsProvider> recursiveProvider;
		private readonly IDocumentViewManager documentViewManager;
		private readonly IDocumentManager documentManager;
		private readonly IDialogs dialogs;

		public FindResultViewModel(int index, FindResult findResult, Action<IFindResultsProvider> searchRecursively,
			IFindResultsRecursivelyProvider findResultsRecursivelyProvider,
			IIconManager iconManager, IDocumentViewManager documentViewManager,
			IDocumentManager documentManager, IDialogs dialogs)
		{
			this.findResult = findResult;
			this.searchRecursively = searchRecursively;
			this.documentViewManager = documentViewManager;
			this.documentManager = documentManager;
			this.dialogs = dialogs;
			// Lazy caches the result, including null, so the provider is asked at most once; a
			// missing factory or a null return leaves Value null, which hides recursive search in
			// the text, the action and the menu.
			this.recursiveProvider = new Lazy<IFindResultsProvider>(() => findResultsRecursivelyProvider?.GetRecursiveProvider(findResult));

			Index = index;
			Icon = findResult.Document != null
				? iconManager.GetIcon(findResult.Document) ?? EtoIcons.Page
				: EtoIcons.Page;
			// A null module gives an empty name rather than null.
			ModuleName = ((IFolder)findResult.Module)?.Name ?? "";
			// Named documents show their name, other documents show their type in parentheses, and
			// a result with no document shows a dash.
			DocumentName = findResult.Document != null
				? findResult.Document is NamedDocument namedDocument ? namedDocument.Name : $"({Description.Type(findResult.Document)})"
				: "-";
		}

		public int Index { get; }

		public Eto.Drawing.Image Icon { get; }

		public string ModuleName { get; }

		public string DocumentName { get; }

		public LocalizableString RecursiveSearchText =>
			recursiveProvider.Value != null
				? Localizations.I18n("Find {0}", recursiveProvider.Value.SearchText)
				: string.Empty;

		/// <summary>
		/// Null when there is no recursive provider, so callers can leave the action out.
		/// </summary>
		public Action SearchRecursively =>
			recursiveProvider.Value != null
				? () => searchRecursively(recursiveProvider.Value)
				: (Action)null;

		public void Navigate()
		{
			if (!documentManager.IsValidDocument(findResult.Document))
			{
				dialogs.Error(Localizations.I18n("Cannot open {0}. It has been removed.",
					Description.TypeAndName(findResult.Document, includeModuleName: true)));
				return;
			}

			documentViewManager.EditDocument(findResult.Document, new FocusInfo(findResult.Element, justifyToTop: true));
		}

		public IEnumerable<MenuItemModel> ContextMenu
		{
			get
			{
				if (findResult.Document != null)
				{
					yield return new ActionMenuItemModel(
						Localizations.I18n("Open {0}", Description.TypeAndName(findResult.Document, includeModuleName: true)),
						Navigate);
				}

				if (recursiveProvider.Value != null)
				{
					yield return new ActionMenuItemModel(
						Localizations.I18n("Find {0}", recursiveProvider.Value.SearchText),
						SearchRecursively);
				}
			}
		}

		private static readonly Regex whitespace = new Regex(@"\s+", RegexOptions.Compiled);

		/// <summary>
		/// Collapses each run of whitespace to a single space, for example "a\n\t b" becomes "a b";
		/// a null cell stays null.
		/// </summary>
		public string ColumnValue(int index)
		{
			string value = findResult.ColumnValues[index]?.ToString();
			return value != null ? whitespace?.Replace(value, " ") : null;
		}
	}
}
