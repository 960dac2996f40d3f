/*
 * Describes the published web service document type, whose documents are edited in a modal
 * properties dialog rather than a tab. CreateModalEditor wraps a VersionedServiceControl for the
 * document's versioned service in a ModalPropertiesEditorControl. CreateTabbedEditor throws,
 * matching HasModalEditor being true, and AfterEditorOpened does nothing.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DocumentTypeViews
{
  [Service]
  public class PublishedWebServiceDocumentTypeView : NamedDocumentTypeView<PublishedWebService>, IDocumentViewProvider
  {
    /// <summary>
    /// These services are only passed on to VersionedServiceControl.
    /// </summary>
    private readonly IBackgroundCheckerUI backgroundCheckerUI;
    private readonly IDialogs dialogs;
    private readonly IFileSystem fileSystem;

    public PublishedWebServiceDocumentTypeView(IBackgroundCheckerUI backgroundCheckerUI, IDialogs dialogs,
      IFileSystem fileSystem)
    {
      this.backgroundCheckerUI = backgroundCheckerUI;
      this.dialogs = dialogs;
      this.fileSystem = fileSystem;
    }

    public override Eto.Drawing.Image EtoIcon => Theming.EtoIcons.PublishedWebService;

    public override Image Icon => Theming.Icons.PublishedWebService;

    public override INamedDocumentCategory Category => IntegrationPlugin.SERVICES;

    public Type DocumentType => Type;

    public bool HasModalEditor => true;

    public bool IsEnabled => true;

    public void AfterEditorOpened(IDocument document, bool isNew)
    {
    }

    public ModalEditorControl CreateModalEditor(IDocument document, FocusInfo focusInfo, bool isNew = false)
    {
      // The cast throws if the document is not a PublishedWebService. The inner control edits the
      // document's VersionedService, and the outer control wraps the document itself.
      PublishedWebService publishedWebService = (PublishedWebService) document;
      var publishedWebServicePropertiesEditor = new VersionedServiceControl(publishedWebService.VersionedService,
        backgroundCheckerUI, dialogs, fileSystem);
      return new ModalPropertiesEditorControl(publishedWebService, publishedWebServicePropertiesEditor);
    }

    public ITabbedEditor CreateTabbedEditor(IDocument document)
    {
      throw new InvalidOperationException("Attempting to create a tabbed editor for a document with a modal editor.");
    }
  }
}
