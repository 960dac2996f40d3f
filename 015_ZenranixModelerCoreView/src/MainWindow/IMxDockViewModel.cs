using System.Windows.Input;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	/// <summary>
	/// View model of the dock bar, with its title and the start, stop and publish commands.
	/// </summary>
	public interface IMxDockViewModel
	{
		string Title { get; }

		ICommand StartCommand { get; }

		ICommand StopCommand { get; }

		ICommand PublishCommand { get; }

		/// <summary>
		/// The top bar's buttons (the providers' and the extensions').
		/// </summary>
		System.Collections.ObjectModel.ObservableCollection<MxDockButtonViewModel> ButtonViewModels { get; }

		void Init();
	}
}
