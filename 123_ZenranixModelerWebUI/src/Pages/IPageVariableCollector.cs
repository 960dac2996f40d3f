/*
 * Receives selection variables hoisted from widgets, each with its data type; the widget must not
 * be null.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Pages
{
	public interface IPageVariableCollector
	{
		void AddHoistedSelection([NotNull] Widget selectionWidget, DataType type);
	}
}
