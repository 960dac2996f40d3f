/*
 * WPF handler for interactive cell panels: it reports the native control as visible only while
 * that control is connected to a presentation source.
 */
using System.Windows;
using Eto.Wpf.Forms.Controls;
using static Zenranix.Modeler.Controls.Tree.InteractiveCellContentPanel;

namespace Zenranix.Modeler.UIFramework.Windows
{
	public class InteractiveCellContentPanelHandler : PanelHandler, IInteractiveCellContentPanelHandler
	{
		public bool IsNativeControlVisible => PresentationSource.FromVisual(Control) != null;
	}
}
