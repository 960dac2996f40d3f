/*
 * Registers project security as a project document type named "Security" with weight 2, key icons,
 * no user-interface texts and a modal editor. CreateEditor wraps a new ProjectSecurityForm in a
 * ModalPropertiesEditorControl with a DPI-scaled width of 800. It passes along the three services
 * injected into the constructor.
 */
using System.Windows.Forms;
using Eto.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Icons = Zenranix.Modeler.Theming.Icons;

namespace Zenranix.Modeler.Core.View.Security
{
    [Service]
    internal class ProjectSecurityType : ProjectDocumentType<ProjectSecurity>
    {
        private readonly IPasswordGenerator _passwordGenerator;
        private readonly IUpdaterFactory _updaterFactory;
        private readonly IDevSettingsProvider _devSettingsProvider;

        /// <summary>
        /// The services are held only so that each editor's new ProjectSecurityForm can receive
        /// them.
        /// </summary>
        public ProjectSecurityType(IPasswordGenerator passwordGenerator, IUpdaterFactory updaterFactory, IDevSettingsProvider devSettingsProvider)
        {
            _passwordGenerator = passwordGenerator;
            _updaterFactory = updaterFactory;
            _devSettingsProvider = devSettingsProvider;
        }

        public override float Weight => 2f;
        public override string Name => "Security";
        public override Image EtoIcon => EtoIcons.Key;
        public override System.Drawing.Image Icon => Icons.Key;
        public override bool HasUserInterfaceTexts => false;
        public override bool HasModalEditor => true;

        /// <summary>
        /// A new form is created per call, so no form state is shared between editors.
        /// </summary>
        protected override Control CreateEditor(ProjectSecurity projectSecurity)
        {
            return new ModalPropertiesEditorControl(projectSecurity, new ProjectSecurityForm(projectSecurity, _passwordGenerator, _updaterFactory, _devSettingsProvider)) { Width = DpiUtil.DpiAware(800) };
        }
    }
}
