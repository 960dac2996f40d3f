/*
 * Declares a document that may supply a page, as an Option that can hold none.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Actions; 
public interface IMaybePageProvider 
    : IDocument {
        Option<Page> GetPage();
    }
