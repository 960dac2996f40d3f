/*
 * Plugin contract for attaching to a StoriesControl and choosing the cursor shown for a tree node
 * cell.
 */
using System.Windows.Forms;
using Aga.Controls.Tree;
using Zenranix.Modeler.Sprintr;

namespace Zenranix.Modeler.Sprintr
{
	public interface IStoriesControlPlugin
	{
		void Init(StoriesControl control);

		Cursor GetDesiredCursor(TreeNodeAdv node, NodeControlInfo nodeControlInfo);
	}
}
