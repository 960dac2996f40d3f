/*
 * Supplies key icons and a modal editor for ProjectSecurity documents through the
 * DocumentViewProviderBase path. CreateModalEditor builds the same ModalPropertiesEditorControl
 * around a ProjectSecurityForm, with width 800, as ProjectSecurityType.CreateEditor does. The
 * injected services are forwarded unchanged.
 */
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Icons = Zenranix.Modeler.Theming.Icons;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.Core.View.Security
{
    [Service]
    internal class ProjectSecurityViewProvider : DocumentViewProviderBase<ProjectSecurity>
    {
        private readonly IPasswordGenerator _passwordGenerator;
        private readonly IUpdaterFactory _updaterFactory;
        private readonly IDevSettingsProvider _devSettingsProvider;

        public override Image EtoIcon => EtoIcons.Key;
        public override System.Drawing.Image Icon => Icons.Key;

        public override bool HasModalEditor => true;
        
        /// <summary>
        /// The three services are kept only to be passed into every ProjectSecurityForm this
        /// provider creates.
        /// </summary>
        public ProjectSecurityViewProvider(IPasswordGenerator passwordGenerator, IUpdaterFactory updaterFactory, IDevSettingsProvider devSettingsProvider)
        {
            _passwordGenerator = passwordGenerator;
            _updaterFactory = updaterFactory;
            _devSettingsProvider = devSettingsProvider;
        }

        /// <summary>
        /// A new ProjectSecurityForm is built for each call; focusInfo and isNew are not passed on
        /// to it.
        /// </summary>
        protected override ModalEditorControl CreateModalEditor(ProjectSecurity document,
            FocusInfo focusInfo, bool isNew = false)
        {
            return new ModalPropertiesEditorControl(document,
                new ProjectSecurityForm(document, _passwordGenerator, _updaterFactory, _devSettingsProvider))
                { Width = DpiUtil.DpiAware(800) };
        }
    }
}
