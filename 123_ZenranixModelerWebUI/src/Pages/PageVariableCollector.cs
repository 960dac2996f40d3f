/*
 * Builds and caches page variable definitions for one form, grouped by their scope element. The
 * first ResolveFor call on a form subscribes the collector to that form's undo manager. It also
 * asks each IPageVariableProvider that GetAllStorageObjects returns to report its variables, and
 * those providers can call back through AddHoistedSelection. The next BeforeChange from the undo
 * manager drops the cache, so the following ResolveFor rebuilds it. ResolveFor returns only the
 * definitions whose scope is exactly the given element.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.TemplateGrids;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ListViews;
using MoreLinq.Extensions;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.WebUI.Pages;

public class PageVariableCollector : IPageVariableCollector
{
    /// <summary>
    /// The true argument lets a scope element hold the same definition more than once.
    /// </summary>
    private readonly MultiDictionary<IDocumentObject, PageVariableDef> variablesByScope = new MultiDictionary<IDocumentObject, PageVariableDef>(true);
    /// <summary>
    /// The form whose variables are cached; null means there is no cache and no undo subscription.
    /// </summary>
    private IFormBase form;

    private void Collect(IPageVariableProvider provider)
    {
        provider.CollectVariables(this);
    }

    private void Clear()
    {
        if (form == null)
        {
            return;
        }

        // Emptying the map, unsubscribing and nulling the form together make the next EnsureCache
        // rebuild from scratch and keep Clear from running more than once per build.
        variablesByScope.Clear();
        form.GetUndoManager().BeforeChange -= Clear;
        form = null;
    }

    private void EnsureCache(IFormBase formBase)
    {
        if (form == null)
        {
            form = formBase;
            form.GetUndoManager().BeforeChange += Clear;
            // Providers report back into this collector while the loop runs, which is why form is
            // set before collection starts.
            form.GetAllStorageObjects<IPageVariableProvider>().ForEach(Collect);
        }
    }

    void IPageVariableCollector.AddHoistedSelection(Widget selectionWidget, DataType type)
    {
        // TakeUntil yields elements up to and including the first repeater, so the scope is that
        // repeater, or the sequence's last element when none is one; Last throws on an empty
        // sequence.
        IDocumentObject scope = (from o in selectionWidget.FindAllContaining<IDocumentObject>().TakeUntil(IsRepeater)
                                 select o).Last();
        Add(new PageVariableDef(selectionWidget, null, false, PageVariableSource.Selection, type, scope));
    }

    private void Add(PageVariableDef pageVariable)
    {
        variablesByScope.Add(pageVariable.Scope, pageVariable);
    }

    public IEnumerable<PageVariableDef> ResolveFor(IDocumentObject element)
    {
        EnsureCache(ElementUtil.GetForm(element));
        // Only definitions keyed by this exact element are returned, not those of its ancestors.
        return variablesByScope[element];
    }

    /// <summary>
    /// A WidgetValue counts when IsRepeatableContainer says so, while ListView, ListViewTemplate
    /// and TemplateGridContents always count.
    /// </summary>
    private static bool IsRepeater(IDocumentObject element)
    {
        if (element is WidgetValue widgetValue)
        {
            return widgetValue.IsRepeatableContainer();
        }

        if (!(element is ListView) && !(element is ListViewTemplate))
        {
            return element is TemplateGridContents;
        }

        return true;
    }
}
