/*
 * View helper that also reports a minimum width, an optional preferred width and a grow factor;
 * ColumnSize picks either fixed or growing columns.
 */
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers
{
	public interface IDynamicViewHelper : IViewHelper
	{
		int GetMinimumWidth(Graphics graphics);
		int? GetPreferredWidth(Graphics graphics);
		double Grow { get; }
  }

  public enum ColumnSize
	{
		Fixed,
		Grow
	}
}
