/*
 * Declares creating a page template from a page, plus an obsolete flags enum of template kinds.
 */
using System;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates {
    public interface IPageTemplateCreator {
        PageTemplate CreateFromPage(Page source);
    }

    [Obsolete]
    [Flags]
    public enum OldPageTemplateType : int {
        Standard = 1 << 0,
        Edit = 1 << 1,
        Select = 1 << 2,
    }
}
