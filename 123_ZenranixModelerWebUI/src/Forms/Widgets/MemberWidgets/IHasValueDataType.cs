/*
 * A document object that can report the data type of its value.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets
{
	using Zenranix.Modeler.Undo;

	public interface IHasValueDataType : IDocumentObject
	{
		DataType GetValueDataType();
	}
}
