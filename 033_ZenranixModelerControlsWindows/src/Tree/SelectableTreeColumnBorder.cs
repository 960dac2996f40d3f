/*
 * A marker subtype of EtoBorder with no added members, used as SelectableTreeColumnPanelHandler's
 * native control.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using Eto.Wpf.Forms;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
	public class SelectableTreeColumnBorder : EtoBorder
	{
	}
}
