/*
 * Container view that exposes the form it belongs to.
 */
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
	public interface IFormsContainerView : IContainerView
	{
		IFormBase Form { get; }
	}
}
