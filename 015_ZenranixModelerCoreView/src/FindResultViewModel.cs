/*
 * Wraps one find result as a display row: index, icon, module name, document name, per-column
 * text, and actions to open the document or run a follow-up search. The follow-up search provider
 * is requested lazily, the first time SearchRecursively or ContextMenu needs it, and is then
 * reused. When no provider exists, those actions are left out.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View;

namespace Zenranix.Modeler.Core.View
{
	internal class FindResultViewModel
	{
		/// <summary>
		/// Used by ColumnValue to collapse any run of whitespace, newlines included, into one
		/// space, so "a\r\n  b" becomes "a b".
		/// </summary>
		private static readonly Regex whitespace = new Regex(@"\s+", RegexOptions.Compiled);

		private readonly FindResult findResult;
		private readonly Action<IFindResultsProvider> searchRecursively;
		private readonly Lazy<IFindResultsProvider> recursiveProvider;
		private readonly IDocumentViewManager documentViewManager;

		public FindResultViewModel(int index, FindResult findResult, Action<IFindResultsProvider> searchRecursively,
			IFindResultsRecursivelyProvider findResultsRecursivelyProvider, IIconManager iconManager, IDocumentViewManager documentViewManager)
		{
			this.findResult = findResult;
			this.searchRecursively = searchRecursively;
			this.documentViewManager = documentViewManager;
			// findResultsRecursivelyProvider may be null, and then the lazy value is null and no
			// recursive search is offered.
			recursiveProvider =
				new Lazy<IFindResultsProvider>(() => findResultsRecursivelyProvider?.GetRecursiveProvider(findResult));

			Index = index;
			Icon = iconManager.GetIcon(findResult.Document) ?? EtoIcons.Page;
			ModuleName = findResult.Document.GetModule()?.Name ?? "";
			var namedDocument = findResult.Document as NamedDocument;
			// A document without a name shows its type in parentheses instead.
			DocumentName = namedDocument != null ? namedDocument.Name : "(" + Description.Type(findResult.Document, false) + ")";
		}

		public int Index { get; }

		public Eto.Drawing.Image Icon { get; }

		public string ModuleName { get; }

		public string DocumentName { get; }

		/// <summary>
		/// Null when no recursive provider exists; otherwise a closure that passes the cached
		/// provider to the callback.
		/// </summary>
		public Action SearchRecursively => recursiveProvider.Value == null
			? null
			: () => searchRecursively(recursiveProvider.Value);

		public void Navigate()
		{
			documentViewManager.EditDocument(findResult.Document, new FocusInfo(findResult.Element, true));
		}

		public IEnumerable<MenuItemModel> ContextMenu
		{
			get
			{
				yield return new ActionMenuItemModel("Open " + findResult.Document.TypeAndName(true), Navigate);
				if (recursiveProvider.Value != null)
					yield return new ActionMenuItemModel("Find " + recursiveProvider.Value.SearchText, SearchRecursively);
			}
		}

		public string ColumnValue(int index)
		{
			var value = findResult.ColumnValues[index]?.ToString();
			return value == null ? null : whitespace?.Replace(value, " ");
		}
	}
}
