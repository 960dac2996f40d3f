/*
 * Gives ProjectSecurity documents the key icon and a modal editor that wraps a ProjectSecurityForm
 * in a ModalPropertiesEditorControl, whose 800-unit width is scaled by DpiUtil for the screen.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Projects.Security
{
	[Service]
	internal class ProjectSecurityViewProvider : DocumentViewProviderBase<ProjectSecurity>
	{
		public override Image Icon
		{
			get { return Resources.key; }
		}

		public override bool HasModalEditor
		{
			get { return true; }
		}

		protected override Control CreateEditorInternal(ProjectSecurity document)
		{
			return new ModalPropertiesEditorControl(document, new ProjectSecurityForm(document)) {Width = DpiUtil.DpiAware(800)};
		}
	}
}
