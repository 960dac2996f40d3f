/*
 * View model for one control: Enabled and Visible start true and are bound to the control's
 * same-named properties, so setting them through SetField updates the control.
 */
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.ToolBar.ViewModels;

public class ItemViewModel : ViewModel
{
	protected readonly Control control;

	private bool enabled = true;
	public bool Enabled {
		get { return enabled; }
		set { SetField (ref enabled, value); }
	}

	private bool visible = true;
	public bool Visible {
		get { return visible; }
		set { SetField (ref visible, value); }
	}
		
	public ItemViewModel (Control control)
	{
		this.control = control;

		// The bindings are made in the constructor, so a null control fails here rather than
		// later.
		control.Bind (r => r.Enabled, this, r => r.Enabled);
		control.Bind (r => r.Visible, this, r => r.Visible);
	}
	
	public void Focus ()
	{
		control.Focus ();
	}
}
