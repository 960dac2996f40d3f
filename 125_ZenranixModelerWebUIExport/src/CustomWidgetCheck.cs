/*
 * Reports custom widgets found in a project's pages, page templates and building blocks by calling
 * CheckBlacklisted on each. Widgets reachable from pages, directly or through layout and snippet
 * calls, are checked with blocking set. Widgets reachable only from templates or building blocks
 * are checked without it. One visited set is shared by every traversal, so each form is walked at
 * most once per check.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Changes;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Zenranix.Modeler.WebUI.Export;

[Service]
public class CustomWidgetCheck : IProjectCheck
{
	public int Weight
	{
		get
		{
			return 3;
		}
	}

	public void Check(IProject project, ProjectChanges changes, IProblems problems, CancellationToken cancellationToken)
	{
		IEnumerable<Page> pages = ProjectUtil.GetDocuments<Page>(project, ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Both, false);
		IEnumerable<PageTemplate> pageTemplates = ProjectUtil.GetDocuments<PageTemplate>(project, ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Both, false);
		IEnumerable<BuildingBlock> buildingBlocks = ProjectUtil.GetDocuments<BuildingBlock>(project, ModuleTypeFilter.SourceOrProtected, AppStoreModuleFilter.Both, false);
		// Shared by both queries. Pages are walked first because ToSet materializes their widgets
		// before the template and building block query runs.
		HashSet<FormBase> visited = new HashSet<FormBase>();
		HashSet<CustomWidget> errorWidgets = (from p in pages
			select FindCustomWidgets(p, visited) into c
			from w in c
			select w).ToSet();
		// Deferred: this runs only when enumerated below. It skips widgets already collected from
		// pages, so a widget used by both a page and a template is checked once, as blocking.
		IEnumerable<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget> widgets = from c in pageTemplates.Concat<FormBase>(buildingBlocks).SelectMany((FormBase b) => FindCustomWidgets(b, visited))
			where !errorWidgets.Contains(c)
			select c;
		errorWidgets.ForEach(delegate(Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget c)
		{
			c.CheckBlacklisted(problems, blocking: true);
		});
		widgets.Distinct().ForEach(delegate(Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget c)
		{
			c.CheckBlacklisted(problems, blocking: false);
		});
	}

	public void OnProjectClosed()
	{
	}

	/// <summary>
	/// Returns the widgets stored in the form plus those of the layouts and snippets it calls,
	/// recursively. A null or excluded form yields nothing.
	/// </summary>
	private static IEnumerable<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget> FindCustomWidgets(FormBase formBase, ISet<FormBase> visited)
	{
		if (formBase != null && !((NamedDocument)formBase).Excluded)
		{
			// A form seen before yields nothing. This stops cycles between layouts and snippets
			// and keeps widgets that were already collected from being gathered again.
			if (visited.Contains(formBase))
			{
				return Array.Empty<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget>();
			}
			visited.Add(formBase);
			// The layout and snippet recursion below is deferred until the result is enumerated.
			IEnumerable<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget> ownWidgets = ((StorageObject)formBase).GetAllStorageObjects<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget>();
			IEnumerable<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget> layoutWidgets = from lc in ((StorageObject)formBase).GetAllStorageObjects<LayoutCall>()
				from w in FindCustomWidgets(lc.Layout, visited)
				select w;
			IEnumerable<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget> snippetWidgets = from sc in ((StorageObject)formBase).GetAllStorageObjects<SnippetCall>()
				from w in FindCustomWidgets(sc.Snippet, visited)
				select w;
			// Distinct removes a widget that is reached by more than one route.
			return ownWidgets.Concat(layoutWidgets).Concat(snippetWidgets).Distinct();
		}
		return Array.Empty<Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets.CustomWidget>();
	}
}
