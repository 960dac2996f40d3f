/*
 * A document object that carries a settable ActionBase action.
 */
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	public interface IActionItem : IDocumentObject
	{
		ActionBase Action { get; set; }
	}
}
