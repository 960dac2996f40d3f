/*
 * Defines what docked windows share: content that can report whether it is visible, and a view
 * model that tracks activation, selection and title.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	public interface IDockableWindowContent : IBindable
	{
		bool Visible { get; }
	}

	public interface IDockableWindowViewModel
	{
		bool IsActive { get; set; }
		long ActivationTimestamp { get; }
		IDockableWindowContent Content { get; }
		bool IsSelected { get; set; }
		LocalizableString Title { get; set; }
		event Action<IDockableWindowViewModel> Activated;
	}
}
