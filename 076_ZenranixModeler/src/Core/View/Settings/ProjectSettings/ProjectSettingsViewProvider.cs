/*
 * Opens project settings documents in a modal editor. For each document it creates a
 * ProjectSettingsProperties spec and passes the same injected provider list, so the form is
 * assembled from whatever parts those providers create for that document.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Settings.ProjectSettings
{
    [Service]
    class ProjectSettingsViewProvider : ModalDocumentViewProvider<Zenranix.Modeler.Settings.ProjectSettings>
    {
        private readonly IEnumerable<IProjectSettingsUIPartProvider> uiPartProviders;

        public ProjectSettingsViewProvider(IEnumerable<IProjectSettingsUIPartProvider> uiPartProviders, IModalEditorUI modalEditorUI) : base(modalEditorUI)
        {
            this.uiPartProviders = uiPartProviders;
        }

        protected override IModalPropertiesSpec CreatePropertiesSpec(Zenranix.Modeler.Settings.ProjectSettings document) => new ProjectSettingsProperties(document, uiPartProviders);
    }
}
