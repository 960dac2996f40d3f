/*
 * Supplies the modal properties editor for ProjectConversion documents. The provider reports that
 * a modal editor exists and builds one by wrapping a ProjectConversionForm around the given
 * document. That form shows a single fixed label and binds no properties.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Projects
{
	/// <summary>
	/// Creates a dialog for viewing ProjectConversion objects.
	/// </summary>
	[Service]
	public class ProjectConversionDocumentViewProvider : DocumentViewProviderBase<ProjectConversion>
	{
		public override Eto.Drawing.Image EtoIcon => Zenranix.Modeler.Theming.EtoIcons.GenericObject;

		public override System.Drawing.Image Icon => Zenranix.Modeler.Theming.Icons.GenericObject;

		public override bool HasModalEditor => true;

		/// <summary>
		/// The focusInfo and isNew arguments are ignored, so new and existing conversions get the
		/// same editor.
		/// </summary>
		protected override ModalEditorControl CreateModalEditor(ProjectConversion document, FocusInfo focusInfo, bool isNew = false)
		{
			return new ModalPropertiesEditorControl(document, new ProjectConversionForm(document));
		}
	}

	/// <summary>
	/// This form does not really do anything.
	/// </summary>
	class ProjectConversionForm: DocumentObjectModalPropertiesSpec<ProjectConversion>
	{
		public ProjectConversionForm(ProjectConversion document) : base(document){}

		/// <summary>
		/// Only a static label is added, so there is nothing to edit or validate.
		/// </summary>
		public override void CollectControls(IGroup grp, IUIFrameworkControl control)
		{
			grp.AddLabel("Nothing to see here. Move along.");
		}
	}
}
