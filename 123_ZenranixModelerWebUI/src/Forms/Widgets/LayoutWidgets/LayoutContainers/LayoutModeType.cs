/*
 * Model enum stored under the name LayoutType. ScrollContainerView builds a Headline or a Sidebar
 * grid from it.
 */
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.ScrollContainers
{
	[ModelEnum(Namespaces.Forms, "LayoutType")]
	public enum LayoutModeType
	{
		Headline,
		[UsedImplicitly]
		Sidebar
	}
}
