using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Widgets.BaseWidgets.Actions;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.WebExporter;
using Zenranix.Modeler.WebUI.MetaModel;
using Zenranix.Modeler.WebUI.Pages;
using Zenranix.Modeler.Locations.Microflows;
using Zenranix.Modeler.Locations.DomainModels;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Actions;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates {
    internal interface IExternalReferenceCleaner {
        /// <summary>
        /// Removes references from the copied object to things outside it.
        /// </summary>
        void CleanReferences(IStorageObject widget);
    }
}
