/*
 * An Eto text control handler that also exposes settable padding.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IPropertiesTextControlHandler : TextControl.IHandler
	{
		Padding Padding { get; set; }
	}
}
