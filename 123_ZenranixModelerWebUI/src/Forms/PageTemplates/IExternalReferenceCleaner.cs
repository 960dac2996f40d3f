/*
 * Declares an internal step that cleans references from a stored object; the parameter is named
 * widget but is typed as any IStorageObject.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Security;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    internal interface IExternalReferenceCleaner {
        void CleanReferences(IStorageObject widget);
    }
}
