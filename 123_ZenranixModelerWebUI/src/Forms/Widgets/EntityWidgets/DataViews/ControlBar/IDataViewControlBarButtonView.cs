using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	/// <summary>
	/// View of a button in a data view's control bar.
	/// </summary>
	public interface IDataViewControlBarButtonView : IControlBarItemView
	{
	}
}
