#region Using directives

using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Utility;

#endregion

namespace Zenranix.Modeler.Core.View.Constants
{
	/// <summary>
	/// View provider for <see cref="IConstant"/> elements.
	/// </summary>
	[Service]
	internal class ConstantViewProvider : ModalDocumentViewProvider<Constant>
	{
		#region Constructor

		/// <summary>
		/// Instantiates a new <see cref="ConstantViewProvider"/> instance.
		/// </summary>
		/// <param name="modalEditorUI">The modal editor to be used for showing properties.</param>
		public ConstantViewProvider(IModalEditorUI modalEditorUI) : base(modalEditorUI)
		{
		}

		#endregion

		/// <see cref="IModalDocumentViewProvider.CreatePropertiesSpec"/>
		protected override IModalPropertiesSpec CreatePropertiesSpec(Constant document)
		{
			// A new form is built each time properties are shown. The pending name and the
			// password visibility therefore start fresh on every opening.
			return new ConstantForm(document);
		}
	}
}
