/*
 * Declares an internal check of whether a given list widget is on a select page.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Common.SelectPages
{
    internal interface ISelectPageTracker
    {
        bool IsOnSelectPage(IListWidget widget);
    }
}
