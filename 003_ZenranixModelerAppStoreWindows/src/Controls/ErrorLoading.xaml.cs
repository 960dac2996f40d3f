namespace Zenranix.Modeler.AppStore.Windows.Controls
{
	/// <summary>
	/// The page shown in place of any other when sign-in to the Marketplace fails (written from
	/// its one caller, ErrorLoadingState).
	/// </summary>
	public partial class ErrorLoading
	{
		public ErrorLoading()
		{
			InitializeComponent();
		}
	}
}
