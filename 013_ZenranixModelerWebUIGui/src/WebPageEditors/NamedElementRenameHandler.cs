/*
 * Handles renames for named elements by calling NamedElementUtil.RefactorRename in CheckAndDo mode
 * and returning its result as the success flag.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebEditors.ModelServer;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Gui.WebPageEditors
{
	[Service]
	public class NamedElementRenameHandler : SdkRenameHandler<INamedElement>
	{
		protected override bool Rename(INamedElement element, string newName)
		{
			return NamedElementUtil.RefactorRename(element, ActionMode.CheckAndDo, newName);
		}
	}
}
