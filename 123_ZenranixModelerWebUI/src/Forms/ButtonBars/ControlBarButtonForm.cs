using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.ButtonBars
{
	/// <summary>
	/// Properties form shared by the buttons of a control bar (data view and grid buttons); the
	/// button forms add their own controls to the General and Common groups.
	/// </summary>
	internal abstract class ControlBarButtonForm<TButton> : CommonForm<TButton>
		where TButton : ControlBarButton
	{
		protected ControlBarButtonForm(ControlBarButtonView<TButton> view)
			: this(view.Element)
		{
		}

		protected ControlBarButtonForm(TButton element)
			: base(element)
		{
		}
	}
}
