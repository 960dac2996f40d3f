/*
 * Drop zone that can also name the container view that receives added elements.
 */
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Tasks
{
	public interface IDropZoneWithAdd : IDropZone
	{
		IFormsContainerView GetElementContainerView();
	}
}
