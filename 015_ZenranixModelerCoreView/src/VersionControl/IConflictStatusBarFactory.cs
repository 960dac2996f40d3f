/*
 * Creates a conflict status bar control for a document as an Option, so the result may hold no
 * control.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Eto.Forms;

namespace Zenranix.Modeler.Core.View.VersionControl
{
	public interface IConflictStatusBarFactory
	{
		Option<Control> CreateStatusBar(IDocument document);
	}
}
