/*
 * Adds from-string registrations for menu document, placeholder, page, snippet and layout
 * identifiers on top of those made by base.Init. The class is exported through MEF as an
 * IStorageTypeConvertersProvider.
 */
using System.ComponentModel.Composition;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Layouts;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.Menus;

namespace Zenranix.Modeler.WebUI
{
  [Export(typeof(IStorageTypeConvertersProvider))]
  [Service]
  public class WebUITypeConvertersProvider : StorageTypeConvertersProvider
  {
    public override void Init()
    {
      // Runs first so that the base registrations are in place before these are added.
      base.Init();

      RegisterFromString<MenuDocumentIdentifier>();
      RegisterFromString<PlaceholderIdentifier>();
      RegisterFromString<PageIdentifier>();
      RegisterFromString<SnippetIdentifier>();
      RegisterFromString<LayoutIdentifier>();
    }
  }
}
