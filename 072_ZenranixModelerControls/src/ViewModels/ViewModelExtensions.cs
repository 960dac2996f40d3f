namespace Zenranix.Modeler.Controls.ViewModels
{
	/// <summary>
	/// Lets <see cref="ViewModel.WithAutomationId{TViewModel}"/> be chained without naming the view model type.
	/// </summary>
	public static class ViewModelExtensions
	{
		public static TViewModel WithAutomationId<TViewModel>(this TViewModel viewModel, string staticAutomationId) where TViewModel : ViewModel
		{
			return viewModel.WithAutomationId<TViewModel>(staticAutomationId);
		}
	}
}
