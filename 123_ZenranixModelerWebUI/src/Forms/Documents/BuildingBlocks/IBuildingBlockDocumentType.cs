using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks
{
	/// <summary>
	/// Type business class for <see cref="BuildingBlock"/>.
	/// </summary>
	public interface IBuildingBlockDocumentType : INamedDocumentType, IDocumentTypeView
	{
		/// <summary>
		/// Builds a building block whose content comes from the given widget.
		/// </summary>
		BuildingBlock CreateFromWidget(Widget widget);
	}
}
