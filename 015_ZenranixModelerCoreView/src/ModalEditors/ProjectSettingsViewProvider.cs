/*
 * Supplies the icons for the project settings document and opens it in a modal
 * ProjectSettingsProperties form. That form receives every registered settings UI part provider.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ModalEditors
{
    /// <summary>
    /// Provides a view for a project settings with a modal form.
    /// </summary>
    [Service]
    class ProjectSettingsViewProvider : DocumentViewProviderBase<ProjectSettings>
    {
        /// <summary>
        /// Holds the injected collection of part providers; the same enumerable is passed to every
        /// form, so each form gets whatever parts the collection yields.
        /// </summary>
        private readonly IEnumerable<IProjectSettingsUIPartProvider> uiPartProviders;

        public ProjectSettingsViewProvider(IEnumerable<IProjectSettingsUIPartProvider> uiPartProviders)
        {
            this.uiPartProviders = uiPartProviders;
        }

        public override Image EtoIcon
        {
            get { return EtoIcons.Settings; }
        }

        public override System.Drawing.Image Icon
        {
            get { return Icons.Settings; }
        }

        public override bool HasModalEditor
        {
            get { return true; }
        }

        protected override ModalEditorControl CreateModalEditor(ProjectSettings document, FocusInfo focusInfo, bool isNew = false)
        {
            // The form is built from the settings document and all part providers, then wrapped in
            // a ModalPropertiesEditorControl.
            var spec = new ProjectSettingsProperties(document, uiPartProviders);

            return new ModalPropertiesEditorControl(document, spec);
        }
    }
}
