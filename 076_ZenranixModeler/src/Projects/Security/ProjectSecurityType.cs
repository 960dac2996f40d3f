/*
 * Registers project security as a project document type, named "Security", with key icons and a
 * modal editor. The password generator and updater factory it receives are kept only to pass into
 * each ProjectSecurityForm that CreateEditor builds.
 */
using System;
using System.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.Security
{
    [Service]
    class ProjectSecurityType : ProjectDocumentType<ProjectSecurity>
    {
        private readonly IPasswordGenerator passwordGenerator;
        private readonly IUpdaterFactory updaterFactory;

        public ProjectSecurityType(IPasswordGenerator passwordGenerator, IUpdaterFactory updaterFactory)
        {
            this.passwordGenerator = passwordGenerator;
            this.updaterFactory = updaterFactory;
        }

        public override float Weight { get { return 2.0f; } }
        public override String Name { get { return "Security"; } }
        public override Eto.Drawing.Image EtoIcon { get { return EtoIcons.Key; } }
        public override System.Drawing.Image Icon { get { return Icons.Key; } }
        public override bool HasUserInterfaceTexts { get { return false; } }
        public override bool HasModalEditor { get { return true; } }
        /// <summary>
        /// Each call builds a new form wrapped in a ModalPropertiesEditorControl. Its width is 800
        /// passed through DpiUtil.DpiAware, so it scales with display DPI.
        /// </summary>
        protected override System.Windows.Forms.Control CreateEditor(ProjectSecurity projectSecurity)
        {
            return new ModalPropertiesEditorControl(projectSecurity, new ProjectSecurityForm(projectSecurity, passwordGenerator, updaterFactory))
            {
                Width = DpiUtil.DpiAware(800)
            };
        }
    }
}
